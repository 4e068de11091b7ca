/*
 * A Windows Forms control that shows and edits the two CAM slots of an MXUnit. The constructor
 * gives each hardware input a display label, fills the two input combo boxes with the inputs a CAM
 * may take, and records in CurrInputs which hardware input each combo entry stands for. Setting
 * Unit or calling GotSelected draws the unit's CAM data packs into the labels, list boxes and
 * combo text; GotSelected first asks the unit for fresh data for both slots. The Apply and Restart
 * buttons copy the unit's CAM packs, put the combo choices into them, and send one slot's pack as
 * a command. A failed send is passed to the connection loss handler.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
namespace MXWatcher {
public class MX1_2_CAMForm : System.Windows.Forms.UserControl, MXFramework.IMXUnitControl, IUITab {
	private System.Windows.Forms.GroupBox CAM1GroupBox;
	private System.Windows.Forms.Label label1;
	private System.Windows.Forms.Label label2;
	private System.Windows.Forms.Label label3;
	private System.Windows.Forms.Label label4;
	private System.Windows.Forms.Label label5;
	private System.Windows.Forms.Label label6;
	private System.Windows.Forms.Label CAM1StatusLabel;
	private System.Windows.Forms.Label CAM1ApplicType;
	private System.Windows.Forms.Label CAM1ApplicManufacturer;
	private System.Windows.Forms.Label CAM1NameLabel;
	private System.Windows.Forms.Label CAM2NameLabel;
	private System.Windows.Forms.Label CAM2ApplicManufacturer;
	private System.Windows.Forms.Label CAM2ApplicType;
	private System.Windows.Forms.Label CAM2StatusLabel;
	private System.Windows.Forms.Label label11;
	private System.Windows.Forms.Label label12;
	private System.Windows.Forms.Label label13;
	private System.Windows.Forms.Label label14;
	private System.Windows.Forms.Label label15;
	private System.Windows.Forms.Label label16;
	/// <summary>
	/// Both are set once in the constructor; every failed send in this control reports to
	/// m_ConnectionLossHandler.
	/// </summary>
	private MXFramework.MXUnit m_Unit;
	private MXFramework.IConnectionLossHandler m_ConnectionLossHandler;
	/// <summary>
	/// The setter redraws at once, so InputStrings must already hold the input labels when it runs;
	/// the constructor calls InputArranger first for that reason.
	/// </summary>
	public MXFramework.MXUnit Unit {
		get { 
			return m_Unit;
		}
		set {
			m_Unit = value;
			ProjectDataPackToUI(m_Unit.SaveToCamDataPackArray());
		}
	}
	/// <summary>
	/// Labels each input with its type string and a running count kept per type and starting at 1.
	/// For example, inputs [QPSK, ASI, QPSK] give the QPSK text plus " 1", the ASI text plus " 1",
	/// then the QPSK text plus " 2". Each label goes to InputStrings at the same index as its
	/// input, and a type with no case leaves that entry unchanged. A second call restarts every
	/// count at 1 and overwrites the labels. InputStrings has 32 entries, so more inputs than that
	/// would throw.
	/// </summary>
	private void InputArranger(MXFramework.MX1_2_InputType[] Inputs) {
		int CAMNumber = 1;
		int ASINumber = 1;
		int DVBIN3Number = 1;
		int DVBIN2Number = 1;
		int DVBIN1Number = 1;
		int OFFNumber = 1;
		int VCRNumber = 1;
		int RFMnumber = 1;
		int EXTASINumber = 1;
		int EXTDVBNumber = 1;
		int USBIN2Number = 1;
		int USBIN1Number = 1;
		for(int n = 0; n < Inputs.Length; ++n) {
			switch (Inputs[n]) {
				case MXFramework.MX1_2_InputType.HW_INPUT_QPSK : 
					InputStrings[n] = MXFramework.MX1_2_InputTypeConvertor.MX1_2_InputTypeToString(Inputs[n])
						+ " " + CAMNumber.ToString();
					++CAMNumber;
					break;
				case MXFramework.MX1_2_InputType.HW_INPUT_ASI : 
					InputStrings[n] = MXFramework.MX1_2_InputTypeConvertor.MX1_2_InputTypeToString(Inputs[n])
						+ " " + ASINumber.ToString();
					++ASINumber;
					break;
				case MXFramework.MX1_2_InputType.HW_INPUT_DVB_S2 : 
					InputStrings[n] = MXFramework.MX1_2_InputTypeConvertor.MX1_2_InputTypeToString(Inputs[n])
						+ " " + DVBIN3Number.ToString();
					++DVBIN3Number;
					break;
				case MXFramework.MX1_2_InputType.HW_INPUT_DVBT : 
					InputStrings[n] = MXFramework.MX1_2_InputTypeConvertor.MX1_2_InputTypeToString(Inputs[n])
						+ " " + DVBIN2Number.ToString();
					++DVBIN2Number;
					break;
				case MXFramework.MX1_2_InputType.HW_INPUT_QAM : 
					InputStrings[n] = MXFramework.MX1_2_InputTypeConvertor.MX1_2_InputTypeToString(Inputs[n])
						+ " " + DVBIN1Number.ToString();
					++DVBIN1Number;
					break;
				case MXFramework.MX1_2_InputType.HW_INPUT_NONE : 
					InputStrings[n] = MXFramework.MX1_2_InputTypeConvertor.MX1_2_InputTypeToString(Inputs[n])
						+ " " + OFFNumber.ToString();
					++OFFNumber;
					break;
				case MXFramework.MX1_2_InputType.HW_INPUT_HDD : 
					InputStrings[n] = MXFramework.MX1_2_InputTypeConvertor.MX1_2_InputTypeToString(Inputs[n])
						+ " " + VCRNumber.ToString();
					++VCRNumber;
					break;
				case MXFramework.MX1_2_InputType.HW_INPUT_IP : 
					InputStrings[n] = MXFramework.MX1_2_InputTypeConvertor.MX1_2_InputTypeToString(Inputs[n])
						+ " " + RFMnumber.ToString();
					++RFMnumber;
					break;
				case MXFramework.MX1_2_InputType.HW_INPUT_FASI : 
					InputStrings[n] = MXFramework.MX1_2_InputTypeConvertor.MX1_2_InputTypeToString(Inputs[n])
						+ " " + EXTASINumber.ToString();
					++EXTASINumber;
					break;
				case MXFramework.MX1_2_InputType.HW_INPUT_8PSK : 
					InputStrings[n] = MXFramework.MX1_2_InputTypeConvertor.MX1_2_InputTypeToString(Inputs[n])
						+ " " + EXTDVBNumber.ToString();
					++EXTDVBNumber;
					break;
				case MXFramework.MX1_2_InputType.HW_INPUT_DS3 : 
					InputStrings[n] = MXFramework.MX1_2_InputTypeConvertor.MX1_2_InputTypeToString(Inputs[n])
						+ " " + USBIN2Number.ToString();
					++USBIN2Number;
					break;
				case MXFramework.MX1_2_InputType.HW_INPUT_GE : 
					InputStrings[n] = MXFramework.MX1_2_InputTypeConvertor.MX1_2_InputTypeToString(Inputs[n])
						+ " " + USBIN1Number.ToString();
					++USBIN1Number;
					break;
			}
		}
	}

	/// <summary>
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.Container components = null;
	private System.Windows.Forms.GroupBox CAM2GroupBox;
	private Stimulsoft.Controls.StiComboBox CAM1InputComboBox;
	private Stimulsoft.Controls.StiComboBox CAM2InputComboBox;
	private Stimulsoft.Controls.StiButton CAM1ApplyButton;
	private Stimulsoft.Controls.StiButton CAM2ApplyButton;
	private Stimulsoft.Controls.StiListBox CAM1CasIdsListBox;
	private Stimulsoft.Controls.StiListBox CAM2CasIdsListBox;
	private Stimulsoft.Controls.StiButton CAM1ResetButton;
	/// <summary>
	/// Fixed form type that GetFormType returns.
	/// </summary>
	private MXFramework.MX1_2_FormType m_FormType = MXFramework.MX1_2_FormType.MX1_2_CAMFormType;
	/// <summary>
	/// Maps a combo box index to a hardware input index (0 to 5), or to the marker 9 for the other
	/// CAM, as SaveUIToDataPack reads it.
	/// </summary>
	private byte[] CurrInputs = new byte[12];
	/// <summary>
	/// Input labels indexed by hardware input position, filled by InputArranger.
	/// </summary>
	private string[] InputStrings = new string[32];

	public MX1_2_CAMForm(MXFramework.MXUnit ForUnit, MXFramework.IConnectionLossHandler ConnectionLossHandler)
	{
		//
		// Required for Windows Form Designer support
		//
		InitializeComponent();
		m_ConnectionLossHandler = ConnectionLossHandler;

		// Labels are built before Unit is assigned because the Unit setter reads InputStrings
		// while it draws.
		InputArranger(((MXMessageClasses.DataPacks.MX1_2_ConfigDataPack)ForUnit.SaveToConfigDataPack()).HwInputType);
		Unit = ForUnit;
		InputArranger(((MXMessageClasses.DataPacks.MX1_2_ConfigDataPack)m_Unit.SaveToConfigDataPack()).HwInputType);
		int VirtualInputsCount = 0;
		// Only the first six hardware inputs are offered, and NONE, IP and HDD inputs are left
		// out. For example, if input 0 is QPSK, input 1 is NONE and input 2 is ASI, combo entry 0
		// maps to CurrInputs[0] = 0 and entry 1 maps to CurrInputs[1] = 2. Both combo boxes get
		// the same entries in the same order, so one CurrInputs table serves both.
		for(byte n = 0; n < 6; ++n) {
			if(((MXMessageClasses.DataPacks.MX1_2_ConfigDataPack)m_Unit.SaveToConfigDataPack()).HwInputType[n] != MXFramework.MX1_2_InputType.HW_INPUT_NONE
			 && ((MXMessageClasses.DataPacks.MX1_2_ConfigDataPack)m_Unit.SaveToConfigDataPack()).HwInputType[n] != MXFramework.MX1_2_InputType.HW_INPUT_IP
			 && ((MXMessageClasses.DataPacks.MX1_2_ConfigDataPack)m_Unit.SaveToConfigDataPack()).HwInputType[n] != MXFramework.MX1_2_InputType.HW_INPUT_HDD) {
				CAM1InputComboBox.Items.Add(InputStrings[n]);
				CAM2InputComboBox.Items.Add(InputStrings[n]);
				CurrInputs[VirtualInputsCount] = n;
				++VirtualInputsCount;
			}
		}
		// When slot 2 is configured, CAM 1 may take CAM 2 as its source. That entry is appended
		// last and recorded with the marker 9, which SaveUIToDataPack turns into GUI_CAM_HW_CAM_2.
		if(((MXMessageClasses.DataPacks.MX1_2_ConfigDataPack)m_Unit.SaveToConfigDataPack()).CAMCfg[1]) {
			CAM1InputComboBox.Items.Add("CAM 2");
			CurrInputs[VirtualInputsCount] = 9;
		}

		// A slot the unit's configuration marks as absent is greyed out as a whole.
		if(!((MXMessageClasses.DataPacks.MX1_2_ConfigDataPack)Unit.SaveToConfigDataPack()).CAMCfg[0]) {
			CAM1GroupBox.Enabled = false;
		}
		if(!((MXMessageClasses.DataPacks.MX1_2_ConfigDataPack)Unit.SaveToConfigDataPack()).CAMCfg[1]) {
			CAM2GroupBox.Enabled = false;
		}
	}

	/// <summary>
	/// Source values 1 to 6 are board inputs; ProjectDataPackToUI uses this test to choose between
	/// an InputStrings label and the converter's string.
	/// </summary>
	private bool IsBoardInput(byte InputByte) {
		if(InputByte >= 1 && InputByte <= 6) {					//this is an input of the board (not the modulator)
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns INPUT_SRC_NOT_EXIST when DecoderNumber is at or past the end of the decoder list, or
	/// when that entry is not an MX1_2 decoder info pack. Otherwise it casts the decoder's InputSrc
	/// to a board input.
	/// </summary>
	public MXFramework.MX1_2_BoardInputs GetInputOfDecoder(int DecoderNumber) {
		MXMessageClasses.DataPacks.MXDecoderDataPack DecodersOfUnit = Unit.SaveToDecoderDataPack();
		if(DecodersOfUnit.Decoders.Count <= DecoderNumber) {
			return MXFramework.MX1_2_BoardInputs.INPUT_SRC_NOT_EXIST;
		} else {
			MXMessageClasses.DataPacks.MX1_2_DecoderInfoDataPack TheDecoder =
				(DecodersOfUnit.Decoders[DecoderNumber] as MXMessageClasses.DataPacks.MX1_2_DecoderInfoDataPack);
			if(null == TheDecoder) {
				return MXFramework.MX1_2_BoardInputs.INPUT_SRC_NOT_EXIST;
			} else
				return (MXFramework.MX1_2_BoardInputs)TheDecoder.InputSrc;
		}
	}
	/// <summary>
	/// There is no bounds check here, so an index past the end of the TS out array throws.
	/// </summary>
	public MXFramework.MX1_2_BoardInputs GetInputOfTSOUT(int TSOUTNumber) {
		MXMessageClasses.DataPacks.MX1_2_TSOutDataPack[] TSOUTsOfUnit = Unit.SaveToTSOutDataPackArray();
		return (MXFramework.MX1_2_BoardInputs)TSOUTsOfUnit[TSOUTNumber].InputSrc;
	}
	/// <summary>
	/// Only the two decoders and the two TS outs are mapped; any other output gives
	/// INPUT_SRC_NOT_EXIST.
	/// </summary>
	public MXFramework.MX1_2_BoardInputs GetInputOfTheOutput(MXFramework.MX1_2_BoardOutputs Output) {
		switch (Output) {
			case MXFramework.MX1_2_BoardOutputs.BOARD_OUT_DECODER_1 :
				return GetInputOfDecoder(0);
			case MXFramework.MX1_2_BoardOutputs.BOARD_OUT_DECODER_2 :
				return GetInputOfDecoder(1);
			case MXFramework.MX1_2_BoardOutputs.BOARD_OUT_TSOUT_1 :
				return GetInputOfTSOUT(0);
			case MXFramework.MX1_2_BoardOutputs.BOARD_OUT_TSOUT_2 :
				return GetInputOfTSOUT(1);
		}
		return MXFramework.MX1_2_BoardInputs.INPUT_SRC_NOT_EXIST;
	}
	/// <summary>
	/// Stops at the first output whose source matches; an empty array gives false.
	/// </summary>
	public bool IsInputUsedByThoseOutputs(MXFramework.MX1_2_BoardInputs Input, MXFramework.MX1_2_BoardOutputs[] Outputs) {
		foreach(MXFramework.MX1_2_BoardOutputs Output in Outputs) {
			if(GetInputOfTheOutput(Output) == Input) {
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Each slot is drawn only when it is configured.
	/// </summary>
	private void ProjectDataPackToUI(MXMessageClasses.DataPacks.MX1_2_CamDataPack[] DataPackToProject) {
		// Draws only the slots that the unit's configuration enables, so a disabled group keeps
		// whatever text it had before. Index 0 of the array is CAM 1 and index 1 is CAM 2.
		int n;
		if(((MXMessageClasses.DataPacks.MX1_2_ConfigDataPack)Unit.SaveToConfigDataPack()).CAMCfg[0]) {
			//Inputs config for CAM1
			MXFramework.MX1_2_BoardOutputs[] PossibleFramingOn1stCAM =
				new MXFramework.MX1_2_BoardOutputs[] {MXFramework.MX1_2_BoardOutputs.BOARD_OUT_DECODER_1,MXFramework.MX1_2_BoardOutputs.BOARD_OUT_DECODER_2,
														 MXFramework.MX1_2_BoardOutputs.BOARD_OUT_TSOUT_2};
			// CAM 1's input can be changed only while decoder 1, decoder 2 or TS out 2 takes its
			// source from CAM 2; otherwise the combo is locked and the caption says so.
			if(IsInputUsedByThoseOutputs(MXFramework.MX1_2_BoardInputs.INPUT_SRC_CAM_2, PossibleFramingOn1stCAM)) {
				CAM1GroupBox.Text = "CAM 1";
				CAM1InputComboBox.Enabled = true;
			} else {
				CAM1GroupBox.Text = "CAM 1 (Not changeable for this configuration)";
				CAM1InputComboBox.Enabled = false;
			}
			// For example, InputSrc 3 shows InputStrings[2], the same label the constructor gave
			// hardware input 2.
			if(IsBoardInput((byte)DataPackToProject[0].InputSrc)) {
				CAM1InputComboBox.Text = InputStrings[(byte)DataPackToProject[0].InputSrc - 1/*-1 because inputs of the board on this enum are indexed from 1*/];
			} else {
				CAM1InputComboBox.Text = MXFramework.MX1_2_CamInputConvertor.MX1_2_CamInputToString(DataPackToProject[0].InputSrc);
			}
			CAM1ApplicType.Text = DataPackToProject[0].ApplicType.ToString();
			CAM1NameLabel.Text = DataPackToProject[0].MenuString;
			CAM1ApplicManufacturer.Text = DataPackToProject[0].ApplicManufacturer.ToString();
			CAM1StatusLabel.Text = MXFramework.MX1_2_CamStateConvertor.MX1_2_CamStateToString(DataPackToProject[0].CamState);
			CAM1CasIdsListBox.Items.Clear();
			// The list is cleared first so repeated redraws don't add duplicates. Each CAS id is
			// shown as uppercase hex with a 0x prefix; for example, 2816 becomes "0xB00".
			for(n=0;n<DataPackToProject[0].NumOfCasIds;++n)
				CAM1CasIdsListBox.Items.Add("0x" + Convert.ToString((long)DataPackToProject[0].CasId[n],16).ToUpper());
		}

		//CAM2
		if(((MXMessageClasses.DataPacks.MX1_2_ConfigDataPack)Unit.SaveToConfigDataPack()).CAMCfg[1]) {
			if(IsBoardInput((byte)DataPackToProject[1].InputSrc)) {
				CAM2InputComboBox.Text = InputStrings[(byte)DataPackToProject[1].InputSrc - 1/*-1 because inputs of the board on this enum are indexed from 1*/];
			} else {
				CAM2InputComboBox.Text = MXFramework.MX1_2_CamInputConvertor.MX1_2_CamInputToString(DataPackToProject[1].InputSrc);
			}
			CAM2ApplicType.Text = DataPackToProject[1].ApplicType.ToString();
			CAM2NameLabel.Text = DataPackToProject[1].MenuString;
			CAM2ApplicManufacturer.Text = DataPackToProject[1].ApplicManufacturer.ToString();
			CAM2StatusLabel.Text = MXFramework.MX1_2_CamStateConvertor.MX1_2_CamStateToString(DataPackToProject[1].CamState);
			CAM2CasIdsListBox.Items.Clear();
			for(n=0;n<DataPackToProject[1].NumOfCasIds;++n)
				CAM2CasIdsListBox.Items.Add("0x" + Convert.ToString((long)DataPackToProject[1].CasId[n],16).ToUpper());
		}
	}
	/// <summary>
	/// Changes only InputSrc. A combo box with nothing selected (-1) leaves that slot's source as
	/// it was. A selected entry is mapped through CurrInputs and then shifted by one into the enum.
	/// For example, entry 1 with CurrInputs[1] = 2 gives input value 3, while the marker 9 selects
	/// the other CAM.
	/// </summary>
	private void SaveUIToDataPack(ref MXMessageClasses.DataPacks.MX1_2_CamDataPack[] DataPackToSave) {
		if(CAM1InputComboBox.SelectedIndex != -1) {
			if(CurrInputs[CAM1InputComboBox.SelectedIndex] == 9) {
				DataPackToSave[0].InputSrc = MXFramework.MX1_2_CamInput.GUI_CAM_HW_CAM_2;
			} else {
				DataPackToSave[0].InputSrc = (MXFramework.MX1_2_CamInput)(CurrInputs[CAM1InputComboBox.SelectedIndex]+1);	//+1 because inputs of the board on this enum are indexed from 1
			}
		}

		if(CAM2InputComboBox.SelectedIndex != -1) {
			// For CAM 2 the marker 9 means CAM 1.
			if(CurrInputs[CAM2InputComboBox.SelectedIndex] == 9) {
				DataPackToSave[1].InputSrc = MXFramework.MX1_2_CamInput.GUI_CAM_HW_CAM_1;
			} else {
				DataPackToSave[1].InputSrc = (MXFramework.MX1_2_CamInput)(CurrInputs[CAM2InputComboBox.SelectedIndex]+1);	//+1 because inputs of the board on this enum are indexed from 1
			}
		}

	}
	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose( bool disposing )
	{
		// Designer components are released only on an explicit dispose, before the base control
		// disposes.
		if( disposing )
		{
			if(components != null)
			{
				components.Dispose();
			}
		}
		base.Dispose( disposing );
	}

	#region Component Designer generated code
	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		this.CAM1GroupBox = new System.Windows.Forms.GroupBox();
		this.CAM1CasIdsListBox = new Stimulsoft.Controls.StiListBox();
		this.CAM1ApplyButton = new Stimulsoft.Controls.StiButton();
		this.CAM1InputComboBox = new Stimulsoft.Controls.StiComboBox();
		this.CAM1NameLabel = new System.Windows.Forms.Label();
		this.CAM1ApplicManufacturer = new System.Windows.Forms.Label();
		this.CAM1ApplicType = new System.Windows.Forms.Label();
		this.CAM1StatusLabel = new System.Windows.Forms.Label();
		this.label6 = new System.Windows.Forms.Label();
		this.label5 = new System.Windows.Forms.Label();
		this.label4 = new System.Windows.Forms.Label();
		this.label3 = new System.Windows.Forms.Label();
		this.label2 = new System.Windows.Forms.Label();
		this.label1 = new System.Windows.Forms.Label();
		this.CAM2GroupBox = new System.Windows.Forms.GroupBox();
		this.CAM2CasIdsListBox = new Stimulsoft.Controls.StiListBox();
		this.CAM2ApplyButton = new Stimulsoft.Controls.StiButton();
		this.CAM2InputComboBox = new Stimulsoft.Controls.StiComboBox();
		this.CAM2NameLabel = new System.Windows.Forms.Label();
		this.CAM2ApplicManufacturer = new System.Windows.Forms.Label();
		this.CAM2ApplicType = new System.Windows.Forms.Label();
		this.CAM2StatusLabel = new System.Windows.Forms.Label();
		this.label11 = new System.Windows.Forms.Label();
		this.label12 = new System.Windows.Forms.Label();
		this.label13 = new System.Windows.Forms.Label();
		this.label14 = new System.Windows.Forms.Label();
		this.label15 = new System.Windows.Forms.Label();
		this.label16 = new System.Windows.Forms.Label();
		this.CAM1ResetButton = new Stimulsoft.Controls.StiButton();
		this.CAM1GroupBox.SuspendLayout();
		this.CAM2GroupBox.SuspendLayout();
		this.SuspendLayout();
		// 
		// CAM1GroupBox
		// 
		this.CAM1GroupBox.Controls.Add(this.CAM1CasIdsListBox);
		this.CAM1GroupBox.Controls.Add(this.CAM1ApplyButton);
		this.CAM1GroupBox.Controls.Add(this.CAM1InputComboBox);
		this.CAM1GroupBox.Controls.Add(this.CAM1NameLabel);
		this.CAM1GroupBox.Controls.Add(this.CAM1ApplicManufacturer);
		this.CAM1GroupBox.Controls.Add(this.CAM1ApplicType);
		this.CAM1GroupBox.Controls.Add(this.CAM1StatusLabel);
		this.CAM1GroupBox.Controls.Add(this.label6);
		this.CAM1GroupBox.Controls.Add(this.label5);
		this.CAM1GroupBox.Controls.Add(this.label4);
		this.CAM1GroupBox.Controls.Add(this.label3);
		this.CAM1GroupBox.Controls.Add(this.label2);
		this.CAM1GroupBox.Controls.Add(this.label1);
		this.CAM1GroupBox.Location = new System.Drawing.Point(16, 16);
		this.CAM1GroupBox.Name = "CAM1GroupBox";
		this.CAM1GroupBox.Size = new System.Drawing.Size(240, 387);
		this.CAM1GroupBox.TabIndex = 0;
		this.CAM1GroupBox.TabStop = false;
		this.CAM1GroupBox.Text = "CAM 1";
		// 
		// CAM1CasIdsListBox
		// 
		this.CAM1CasIdsListBox.Location = new System.Drawing.Point(96, 192);
		this.CAM1CasIdsListBox.Name = "CAM1CasIdsListBox";
		this.CAM1CasIdsListBox.Size = new System.Drawing.Size(96, 187);
		this.CAM1CasIdsListBox.TabIndex = 14;
		// 
		// CAM1ApplyButton
		// 
		this.CAM1ApplyButton.Location = new System.Drawing.Point(176, 30);
		this.CAM1ApplyButton.Name = "CAM1ApplyButton";
		this.CAM1ApplyButton.Size = new System.Drawing.Size(56, 24);
		this.CAM1ApplyButton.TabIndex = 13;
		this.CAM1ApplyButton.Text = "Apply";
		this.CAM1ApplyButton.UseVisualStyleBackColor = false;
		this.CAM1ApplyButton.Click += new System.EventHandler(this.CAM1ApplyButton_Click);
		// 
		// CAM1InputComboBox
		// 
		this.CAM1InputComboBox.Location = new System.Drawing.Point(64, 32);
		this.CAM1InputComboBox.Name = "CAM1InputComboBox";
		this.CAM1InputComboBox.Size = new System.Drawing.Size(96, 23);
		this.CAM1InputComboBox.TabIndex = 12;
		// 
		// CAM1NameLabel
		// 
		this.CAM1NameLabel.Location = new System.Drawing.Point(64, 160);
		this.CAM1NameLabel.Name = "CAM1NameLabel";
		this.CAM1NameLabel.Size = new System.Drawing.Size(152, 16);
		this.CAM1NameLabel.TabIndex = 10;
		// 
		// CAM1ApplicManufacturer
		// 
		this.CAM1ApplicManufacturer.Location = new System.Drawing.Point(160, 128);
		this.CAM1ApplicManufacturer.Name = "CAM1ApplicManufacturer";
		this.CAM1ApplicManufacturer.Size = new System.Drawing.Size(64, 16);
		this.CAM1ApplicManufacturer.TabIndex = 9;
		// 
		// CAM1ApplicType
		// 
		this.CAM1ApplicType.Location = new System.Drawing.Point(120, 96);
		this.CAM1ApplicType.Name = "CAM1ApplicType";
		this.CAM1ApplicType.Size = new System.Drawing.Size(96, 16);
		this.CAM1ApplicType.TabIndex = 8;
		// 
		// CAM1StatusLabel
		// 
		this.CAM1StatusLabel.Location = new System.Drawing.Point(72, 64);
		this.CAM1StatusLabel.Name = "CAM1StatusLabel";
		this.CAM1StatusLabel.Size = new System.Drawing.Size(104, 16);
		this.CAM1StatusLabel.TabIndex = 7;
		// 
		// label6
		// 
		this.label6.Location = new System.Drawing.Point(24, 192);
		this.label6.Name = "label6";
		this.label6.Size = new System.Drawing.Size(48, 16);
		this.label6.TabIndex = 5;
		this.label6.Text = "Cas IDs:";
		// 
		// label5
		// 
		this.label5.Location = new System.Drawing.Point(24, 160);
		this.label5.Name = "label5";
		this.label5.Size = new System.Drawing.Size(40, 16);
		this.label5.TabIndex = 4;
		this.label5.Text = "Name:";
		// 
		// label4
		// 
		this.label4.Location = new System.Drawing.Point(24, 128);
		this.label4.Name = "label4";
		this.label4.Size = new System.Drawing.Size(136, 16);
		this.label4.TabIndex = 3;
		this.label4.Text = "Application Manufacturer:";
		// 
		// label3
		// 
		this.label3.Location = new System.Drawing.Point(24, 96);
		this.label3.Name = "label3";
		this.label3.Size = new System.Drawing.Size(96, 16);
		this.label3.TabIndex = 2;
		this.label3.Text = "Application Type:";
		// 
		// label2
		// 
		this.label2.Location = new System.Drawing.Point(24, 64);
		this.label2.Name = "label2";
		this.label2.Size = new System.Drawing.Size(48, 16);
		this.label2.TabIndex = 1;
		this.label2.Text = "Status:";
		// 
		// label1
		// 
		this.label1.Location = new System.Drawing.Point(24, 34);
		this.label1.Name = "label1";
		this.label1.Size = new System.Drawing.Size(40, 16);
		this.label1.TabIndex = 0;
		this.label1.Text = "Input:";
		// 
		// CAM2GroupBox
		// 
		this.CAM2GroupBox.Controls.Add(this.CAM2CasIdsListBox);
		this.CAM2GroupBox.Controls.Add(this.CAM2ApplyButton);
		this.CAM2GroupBox.Controls.Add(this.CAM2InputComboBox);
		this.CAM2GroupBox.Controls.Add(this.CAM2NameLabel);
		this.CAM2GroupBox.Controls.Add(this.CAM2ApplicManufacturer);
		this.CAM2GroupBox.Controls.Add(this.CAM2ApplicType);
		this.CAM2GroupBox.Controls.Add(this.CAM2StatusLabel);
		this.CAM2GroupBox.Controls.Add(this.label11);
		this.CAM2GroupBox.Controls.Add(this.label12);
		this.CAM2GroupBox.Controls.Add(this.label13);
		this.CAM2GroupBox.Controls.Add(this.label14);
		this.CAM2GroupBox.Controls.Add(this.label15);
		this.CAM2GroupBox.Controls.Add(this.label16);
		this.CAM2GroupBox.Location = new System.Drawing.Point(272, 16);
		this.CAM2GroupBox.Name = "CAM2GroupBox";
		this.CAM2GroupBox.Size = new System.Drawing.Size(240, 387);
		this.CAM2GroupBox.TabIndex = 11;
		this.CAM2GroupBox.TabStop = false;
		this.CAM2GroupBox.Text = "CAM 2";
		this.CAM2GroupBox.Enter += new System.EventHandler(this.CAM2GroupBox_Enter);
		// 
		// CAM2CasIdsListBox
		// 
		this.CAM2CasIdsListBox.Location = new System.Drawing.Point(96, 192);
		this.CAM2CasIdsListBox.Name = "CAM2CasIdsListBox";
		this.CAM2CasIdsListBox.Size = new System.Drawing.Size(96, 187);
		this.CAM2CasIdsListBox.TabIndex = 15;
		// 
		// CAM2ApplyButton
		// 
		this.CAM2ApplyButton.Location = new System.Drawing.Point(168, 30);
		this.CAM2ApplyButton.Name = "CAM2ApplyButton";
		this.CAM2ApplyButton.Size = new System.Drawing.Size(56, 24);
		this.CAM2ApplyButton.TabIndex = 14;
		this.CAM2ApplyButton.Text = "Apply";
		this.CAM2ApplyButton.UseVisualStyleBackColor = false;
		this.CAM2ApplyButton.Click += new System.EventHandler(this.CAM2ApplyButton_Click);
		// 
		// CAM2InputComboBox
		// 
		this.CAM2InputComboBox.Location = new System.Drawing.Point(64, 32);
		this.CAM2InputComboBox.Name = "CAM2InputComboBox";
		this.CAM2InputComboBox.Size = new System.Drawing.Size(96, 23);
		this.CAM2InputComboBox.TabIndex = 13;
		// 
		// CAM2NameLabel
		// 
		this.CAM2NameLabel.Location = new System.Drawing.Point(64, 160);
		this.CAM2NameLabel.Name = "CAM2NameLabel";
		this.CAM2NameLabel.Size = new System.Drawing.Size(152, 16);
		this.CAM2NameLabel.TabIndex = 10;
		// 
		// CAM2ApplicManufacturer
		// 
		this.CAM2ApplicManufacturer.Location = new System.Drawing.Point(160, 128);
		this.CAM2ApplicManufacturer.Name = "CAM2ApplicManufacturer";
		this.CAM2ApplicManufacturer.Size = new System.Drawing.Size(64, 16);
		this.CAM2ApplicManufacturer.TabIndex = 9;
		// 
		// CAM2ApplicType
		// 
		this.CAM2ApplicType.Location = new System.Drawing.Point(120, 96);
		this.CAM2ApplicType.Name = "CAM2ApplicType";
		this.CAM2ApplicType.Size = new System.Drawing.Size(96, 16);
		this.CAM2ApplicType.TabIndex = 8;
		// 
		// CAM2StatusLabel
		// 
		this.CAM2StatusLabel.Location = new System.Drawing.Point(72, 64);
		this.CAM2StatusLabel.Name = "CAM2StatusLabel";
		this.CAM2StatusLabel.Size = new System.Drawing.Size(104, 16);
		this.CAM2StatusLabel.TabIndex = 7;
		// 
		// label11
		// 
		this.label11.Location = new System.Drawing.Point(24, 192);
		this.label11.Name = "label11";
		this.label11.Size = new System.Drawing.Size(48, 16);
		this.label11.TabIndex = 5;
		this.label11.Text = "Cas IDs:";
		// 
		// label12
		// 
		this.label12.Location = new System.Drawing.Point(24, 160);
		this.label12.Name = "label12";
		this.label12.Size = new System.Drawing.Size(40, 16);
		this.label12.TabIndex = 4;
		this.label12.Text = "Name:";
		// 
		// label13
		// 
		this.label13.Location = new System.Drawing.Point(24, 128);
		this.label13.Name = "label13";
		this.label13.Size = new System.Drawing.Size(136, 16);
		this.label13.TabIndex = 3;
		this.label13.Text = "Application Manufacturer:";
		// 
		// label14
		// 
		this.label14.Location = new System.Drawing.Point(24, 96);
		this.label14.Name = "label14";
		this.label14.Size = new System.Drawing.Size(96, 16);
		this.label14.TabIndex = 2;
		this.label14.Text = "Application Type:";
		// 
		// label15
		// 
		this.label15.Location = new System.Drawing.Point(24, 64);
		this.label15.Name = "label15";
		this.label15.Size = new System.Drawing.Size(48, 16);
		this.label15.TabIndex = 1;
		this.label15.Text = "Status:";
		// 
		// label16
		// 
		this.label16.Location = new System.Drawing.Point(24, 34);
		this.label16.Name = "label16";
		this.label16.Size = new System.Drawing.Size(40, 16);
		this.label16.TabIndex = 0;
		this.label16.Text = "Input:";
		// 
		// CAM1ResetButton
		// 
		this.CAM1ResetButton.Location = new System.Drawing.Point(230, 409);
		this.CAM1ResetButton.Name = "CAM1ResetButton";
		this.CAM1ResetButton.Size = new System.Drawing.Size(69, 44);
		this.CAM1ResetButton.TabIndex = 15;
		this.CAM1ResetButton.Text = "Restart CAMs";
		this.CAM1ResetButton.UseVisualStyleBackColor = true;
		this.CAM1ResetButton.Click += new System.EventHandler(this.CAM1ResetButton_Click);
		// 
		// MX1_2_CAMForm
		// 
		this.Controls.Add(this.CAM1ResetButton);
		this.Controls.Add(this.CAM1GroupBox);
		this.Controls.Add(this.CAM2GroupBox);
		this.Name = "MX1_2_CAMForm";
		this.Size = new System.Drawing.Size(524, 456);
		this.Load += new System.EventHandler(this.MX1_2_CAMForm_Load);
		this.CAM1GroupBox.ResumeLayout(false);
		this.CAM2GroupBox.ResumeLayout(false);
		this.ResumeLayout(false);

	}
	#endregion
	/// <summary>
	/// Requests slot 0 and then slot 1, loads each reply from the request's DataPack into the unit,
	/// and redraws once both have arrived. On the first failed send it reports the connection loss
	/// and returns without redrawing, so slot 0's data may already be loaded.
	/// </summary>
	public void GotSelected() {
		for(byte n = 0; n < 2; ++n) {
			MXMessageClasses.CamMX1_2_RequestMessage RequestMessage = new MXMessageClasses.CamMX1_2_RequestMessage(n);
			if(!m_Unit.Communicator.SendMXMessage(RequestMessage, m_Unit.Alias, false)) {
				m_ConnectionLossHandler.HandleConnectionLoss();
				return;
			}
			Unit.LoadFromCamDataPack(RequestMessage.DataPack,n);
		}
		ProjectDataPackToUI(Unit.SaveToCamDataPackArray());
	}
	public MXFramework.MX1_2_FormType GetFormType() {
		return m_FormType;
	}

	/// <summary>
	/// Starts from the unit's current packs so fields the form doesn't edit keep their values. Both
	/// combo choices are written, but only slot 0's pack is sent. On failure the handler is told
	/// first, and then the unit is marked disconnected.
	/// </summary>
	private void CAM1ApplyButton_Click(object sender, System.EventArgs e) {
		MXMessageClasses.DataPacks.MX1_2_CamDataPack[] DataPacks = Unit.SaveToCamDataPackArray();
		SaveUIToDataPack(ref DataPacks);
		MXMessageClasses.CamMX1_2_CommandMessage CommandMessage = new MXMessageClasses.CamMX1_2_CommandMessage();
		CommandMessage.DataPack = DataPacks[0];
		if(!Unit.Communicator.SendMXMessage(CommandMessage, Unit.Alias, false)) {
			m_ConnectionLossHandler.HandleConnectionLoss();
			Unit.Connected = false;
		}
	}

	/// <summary>
	/// Same sequence as the CAM 1 button, but it sends slot 1's pack.
	/// </summary>
	private void CAM2ApplyButton_Click(object sender, System.EventArgs e) {
		MXMessageClasses.DataPacks.MX1_2_CamDataPack[] DataPacks = Unit.SaveToCamDataPackArray();
		SaveUIToDataPack(ref DataPacks);
		MXMessageClasses.CamMX1_2_CommandMessage CommandMessage = new MXMessageClasses.CamMX1_2_CommandMessage();
		CommandMessage.DataPack = DataPacks[1];
		if(!Unit.Communicator.SendMXMessage(CommandMessage, Unit.Alias, false)) {
			m_ConnectionLossHandler.HandleConnectionLoss();
			Unit.Connected = false;
		}
	}

	private void CAM2GroupBox_Enter(object sender, System.EventArgs e)
	{
	
	}

	/// <summary>
	/// Sends slot 0's pack with SlotReset set to 85, then sets SlotReset back to 0 on both the
	/// success and the failure path.
	/// </summary>
	private void CAM1ResetButton_Click(object sender, System.EventArgs e)
	{
		MXMessageClasses.DataPacks.MX1_2_CamDataPack[] DataPacks = Unit.SaveToCamDataPackArray();
		SaveUIToDataPack(ref DataPacks);
		MXMessageClasses.CamMX1_2_CommandMessage CommandMessage = new MXMessageClasses.CamMX1_2_CommandMessage();
		CommandMessage.DataPack = DataPacks[0];
		CommandMessage.DataPack.SlotReset = 85;
		if(!Unit.Communicator.SendMXMessage(CommandMessage, Unit.Alias, false)) {
			CommandMessage.DataPack.SlotReset = 0;
			m_ConnectionLossHandler.HandleConnectionLoss();
			Unit.Connected = false;
		} else
			CommandMessage.DataPack.SlotReset = 0;
	}

	private void MX1_2_CAMForm_Load(object sender, System.EventArgs e)
	{
	
	}

}
}
