/*
 * A settings tab for one MX1_2 unit that shows and edits its two TS outputs, two private data
 * channels and genlock settings. The constructor, and GotSelected after each device refresh, copy
 * the unit's cached packs into the controls. Apply copies the controls back into packs and sends
 * them as command messages. InputArranger fills InputStrings first, because every later step looks
 * up input labels there by hardware position. ASI1Inputs and ASI2Inputs are filled alongside the
 * two output lists, so a selected item index can be turned back into the input byte that gets
 * sent; any failed send hands off to the connection loss handler and stops the rest of the
 * sequence.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using MXFramework;
using MXMessageClasses;
using MXMessageClasses.DataPacks;

namespace MXWatcher
{
	/// <summary>
	/// Implements IUITab: GotSelected refreshes every section from the device, and GetFormType
	/// returns a fixed form type.
	/// </summary>
	public class MX1_2_GeneralDecoding : System.Windows.Forms.UserControl, IUITab
	{
		#region Members
		private Stimulsoft.Controls.StiGroupBox stiGroupBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		/// <summary>
		/// Second TS output list; its items and ASI2Inputs are filled together and may end with a
		/// CAM 2 entry that the first list never gets.
		/// </summary>
		private Stimulsoft.Controls.StiComboBox ASIOut2ComboBox;
		/// <summary>
		/// First TS output list; item k of this list maps to ASI1Inputs[k].
		/// </summary>
		private Stimulsoft.Controls.StiComboBox ASIOut1ComboBox;
		private Stimulsoft.Controls.StiButton ApplyButton;

		/// <summary>
		/// The unit whose cached packs are read and written here; its Communicator sends every
		/// request and command from this tab.
		/// </summary>
		private MXUnit m_Unit;
		/// <summary>
		/// Called whenever SendMXMessage returns false, after which the current refresh or apply
		/// stops without sending anything further.
		/// </summary>
		private IConnectionLossHandler m_ConnectionLossHandler;

        /// <summary>
        /// Disabled as a whole when the unit reports OldVersion, and private data is then neither
        /// requested nor shown.
        /// </summary>
        private Stimulsoft.Controls.StiGroupBox PrivateDataGroupBox;
        private Stimulsoft.Controls.StiGroupBox stiGroupBox2;
        private Stimulsoft.Controls.StiGroupBox stiGroupBox3;
        private Stimulsoft.Controls.StiGroupBox stiGroupBox5;
        private Stimulsoft.Controls.StiGroupBox stiGroupBox6;
        private Stimulsoft.Controls.StiGroupBox stiGroupBox7;
        private Stimulsoft.Controls.StiGroupBox stiGroupBox9;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private Stimulsoft.Controls.StiRadioButton Prv1FlowNoneRadioButton;
        private Stimulsoft.Controls.StiRadioButton Prv1FlowXonXoffRadioButton;
        private Stimulsoft.Controls.StiRadioButton Prv1DataFilterPESRadioButton;
        private Stimulsoft.Controls.StiRadioButton Prv1DataFilterRAWRadioButton;
        private Stimulsoft.Controls.StiRadioButton Prv1LSBFirstOutRadioButton;
        private Stimulsoft.Controls.StiRadioButton Prv1MSBFirstOutRadioButton;
        private Stimulsoft.Controls.StiRadioButton Prv2FlowXonXoffRadioButton;
        private Stimulsoft.Controls.StiRadioButton Prv2FlowNoneRadioButton;
        private Stimulsoft.Controls.StiRadioButton Prv2DataFilterPESRadioButton;
        private Stimulsoft.Controls.StiRadioButton Prv2DataFilterRAWRadioButton;
        private Stimulsoft.Controls.StiRadioButton Prv2LSBFirstOutRadioButton;
        private Stimulsoft.Controls.StiRadioButton Prv2MSBFirstOutRadioButton;
        private Stimulsoft.Controls.StiComboBox Prv1InputComboBox;
        private Stimulsoft.Controls.StiComboBox Prv2InputComboBox;
        private Stimulsoft.Controls.StiComboBox Prv2OutRateComboBox;
        private Stimulsoft.Controls.StiComboBox Prv1OutRateComboBox;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label Prv2DataTypeLabel;
        private System.Windows.Forms.Label Prv1DataTypeLabel;
        private Stimulsoft.Controls.StiTextBox Prv2InputPIDTextBox;
        private Stimulsoft.Controls.StiButton Prv2InputPIDSButton;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private Stimulsoft.Controls.StiButton Prv1InputPIDSButton;
        private Stimulsoft.Controls.StiTextBox Prv1InputPIDTextBox;
        /// <summary>
        /// Disabled when serial type 0 is GUI_RS_NONE; the save and apply paths skip channel 0
        /// under the same test.
        /// </summary>
        private Stimulsoft.Controls.StiGroupBox Prv1GroupBox;
        private Stimulsoft.Controls.StiGroupBox Prv2GroupBox;
        /// <summary>
        /// Enabled exactly when the config pack's Genlock flag is set.
        /// </summary>
        private Stimulsoft.Controls.StiGroupBox GenlockGroupBox;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label11;
        private Stimulsoft.Controls.StiTextBox GenlockXOffsetTextBox;
        private Stimulsoft.Controls.StiTextBox GenlockYoffsetTextBox;
        private Stimulsoft.Controls.StiComboBox GenlockModeComboBox;
        private System.Windows.Forms.Label label13;
        /// <summary>
        /// Designer component container, released in Dispose when it is not null.
        /// </summary>
        private System.ComponentModel.Container components = null;
		/// <summary>
		/// Output 1 item index to input byte: hardware inputs store their zero-based position, and
		/// a CAM entry stores INPUT_SRC_CAM_1. Eight slots hold up to six inputs plus CAM entries.
		/// </summary>
		private byte[] ASI1Inputs = new byte[8];
        /// <summary>
        /// Same mapping for output 2, which can also hold an INPUT_SRC_CAM_2 entry.
        /// </summary>
        private byte[] ASI2Inputs = new byte[8];
        /// <summary>
        /// Fixed value returned by GetFormType.
        /// </summary>
        private MX1_2_FormType m_FormType = MX1_2_FormType.MX1_2_GeneralDecodingFormType;
		#endregion 
        /// <summary>
        /// Display label for each zero-based hardware input position, filled once by InputArranger;
        /// a slot whose type matches no case stays null.
        /// </summary>
        public string[] InputStrings = new string[32];

		/// <summary>
		/// Order matters: labels are built before the output lists and the projections read them,
		/// and the lists are filled before the TS output text is set.
		/// </summary>
		public MX1_2_GeneralDecoding(MXUnit Unit, IConnectionLossHandler ConnectionLossHanlder)
		{
			InitializeComponent();
			m_Unit = Unit;
			m_ConnectionLossHandler = ConnectionLossHanlder;
            
            // The config pack must be an MX1_2_ConfigDataPack; otherwise the as cast yields null
            // and reading HwInputType throws NullReferenceException.
            InputArranger((m_Unit.SaveToConfigDataPack() as MX1_2_ConfigDataPack).HwInputType);
            
            // Project Data to UI
            ArrangeASIOutputItems();
            ProjectTSOutDataPackToUI(m_Unit.SaveToTSOutDataPackArray(), m_Unit.SaveToCamDataPackArray());

            // For MX1_2_8DVB_BB_ASI and MX1_2_8TS_IP, null is passed instead of decoder 0's info,
            // so m_Unit.Decoders is not read for those cards.
            if (m_Unit.SaveToConfigDataPack().CardType != MXCardType.MX1_2_8DVB_BB_ASI && m_Unit.SaveToConfigDataPack().CardType != MXCardType.MX1_2_8TS_IP)
                ProjectDecoderConfigDataPackToUI(m_Unit.SaveToConfigDataPack() as MX1_2_ConfigDataPack, m_Unit.Decoders[0].DecoderInfo as MX1_2_DecoderInfoDataPack);
            else
                ProjectDecoderConfigDataPackToUI(m_Unit.SaveToConfigDataPack() as MX1_2_ConfigDataPack, null);


            // With OldVersion true, the private data controls keep their designer defaults and the
            // whole group is disabled.
            if( m_Unit.OldVersion() == false )
                ProjectPrivateDataDataPackToUI(m_Unit.SaveToPrivateDataPackArray());
            else
                PrivateDataGroupBox.Enabled = false;

            // Genlock values are shown only when the unit returns a pack; otherwise the mode list
            // keeps no selection.
            if (Unit.SaveToGenlockDataPack() != null)
                ProjectGenlockDataPackToUI(Unit.SaveToGenlockDataPack());
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on an explicit dispose; the base call then
			// handles the control itself and its children.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
        /// <summary>
        /// Numbers inputs of each type in position order. Inputs.Length must not exceed the 32
        /// slots of InputStrings, or the write throws IndexOutOfRangeException.
        /// </summary>
        private void InputArranger(MX1_2_InputType[] Inputs)
        {
            // Each counter starts at 1 and counts only the positions of one input type.
            int ASIndex = 1;
            int DecoderIndex = 1;
            int IPIndex = 1;
            int GenlockIndex = 1;
            int InsertionTableIndex = 1;
            int IframeIndex = 1;
            int MosaicIndex = 1;
            int RASIndex = 1;
            int EvContentIndex = 1;
            int TDMIndex = 1;
            int JPIDIndex = 1;
            int SVCIndex = 1;

            for (int i = 0; i < Inputs.Length; i++)
            {
                // Each case advances its own counter, so for types [ASI, IP, ASI] the labels are
                // "<ASI name> 1", "<IP name> 1" and "<ASI name> 2". Types with no case, such as
                // HW_INPUT_NONE, leave the slot untouched.
                switch (Inputs[i])
                {
                    case MX1_2_InputType.HW_INPUT_ASI:
                        // The label is the converter's type name, a space, and the per-type count.
                        InputStrings[i] = (MX1_2_InputTypeConvertor.MX1_2_InputTypeToString(Inputs[i]) + " " + ASIndex.ToString());
                        ASIndex++; break;

                    case MX1_2_InputType.HW_INPUT_FASI:
                        InputStrings[i] = (MX1_2_InputTypeConvertor.MX1_2_InputTypeToString(Inputs[i]) + " " + DecoderIndex.ToString());
                        DecoderIndex++; break;

                    case MX1_2_InputType.HW_INPUT_IP:
                        InputStrings[i] = (MX1_2_InputTypeConvertor.MX1_2_InputTypeToString(Inputs[i]) + " " + IPIndex.ToString());
                        IPIndex++; break;

                    case MX1_2_InputType.HW_INPUT_QPSK:
                        InputStrings[i] = (MX1_2_InputTypeConvertor.MX1_2_InputTypeToString(Inputs[i]) + " " + GenlockIndex.ToString());
                        GenlockIndex++; break;

                    case MX1_2_InputType.HW_INPUT_8PSK:
                        InputStrings[i] = (MX1_2_InputTypeConvertor.MX1_2_InputTypeToString(Inputs[i]) + " " + InsertionTableIndex.ToString());
                        InsertionTableIndex++; break;

                    case MX1_2_InputType.HW_INPUT_QAM:
                        InputStrings[i] = (MX1_2_InputTypeConvertor.MX1_2_InputTypeToString(Inputs[i]) + " " + IframeIndex.ToString()); 
                        IframeIndex++; break;
                    
                    case MX1_2_InputType.HW_INPUT_DS3:
                        InputStrings[i] = (MX1_2_InputTypeConvertor.MX1_2_InputTypeToString(Inputs[i]) + " " + MosaicIndex.ToString()); 
                        MosaicIndex++; break;
                   
                    case MX1_2_InputType.HW_INPUT_E3:
                        InputStrings[i] = (MX1_2_InputTypeConvertor.MX1_2_InputTypeToString(Inputs[i]) + " " + RASIndex.ToString()); 
                        RASIndex++; break;
                    
                    case MX1_2_InputType.HW_INPUT_HDD:
                        InputStrings[i] = (MX1_2_InputTypeConvertor.MX1_2_InputTypeToString(Inputs[i]) + " " + EvContentIndex.ToString()); 
                        EvContentIndex++; break;

                    case MX1_2_InputType.HW_INPUT_GE:
                        InputStrings[i] = (MX1_2_InputTypeConvertor.MX1_2_InputTypeToString(Inputs[i]) + " " + TDMIndex.ToString());
                        TDMIndex++; break;

                    case MX1_2_InputType.HW_INPUT_DVBT:
                        InputStrings[i] = (MX1_2_InputTypeConvertor.MX1_2_InputTypeToString(Inputs[i]) + " " + JPIDIndex.ToString());
                        JPIDIndex++; break;

                    case MX1_2_InputType.HW_INPUT_DVB_S2:
                        InputStrings[i] = (MX1_2_InputTypeConvertor.MX1_2_InputTypeToString(Inputs[i]) + " " + SVCIndex.ToString());
                        SVCIndex++; break;

                    default: break;
                }
            }
        }
        /// <summary>
        /// Accepts bytes 1 to 6 as one-based hardware positions. Callers subtract 1 to index
        /// InputStrings, so 3 reads InputStrings[2]; any other value is named by the CAM input
        /// converter.
        /// </summary>
        private bool IsBoardInput(byte InputByte)
        {
            if (InputByte >= 1 && InputByte <= 6)
                return true;
            else
                return false;
        }
        /// <summary>
        /// Rebuilds both output lists and refills the index maps in step. It runs from the
        /// constructor and again on every GotSelected.
        /// </summary>
        private void ArrangeASIOutputItems()
        {
            // Clearing first keeps repeated calls from stacking items; the maps are overwritten
            // from slot 0 by the same counter.
            this.ASIOut1ComboBox.Items.Clear();
            this.ASIOut2ComboBox.Items.Clear();

            int ItemsCounter = 0;
            // Only the first six positions are offered, so HwInputType needs at least six entries.
            // For types [ASI, NONE, IP, NONE, NONE, NONE], items 0 and 1 map to positions 0 and 2.
            for (byte i = 0; i < 6; i ++)
                if ((m_Unit.SaveToConfigDataPack() as MX1_2_ConfigDataPack).HwInputType[i] != MX1_2_InputType.HW_INPUT_NONE)
                {
                    ASIOut1ComboBox.Items.Add(InputStrings[i]);
                    ASIOut2ComboBox.Items.Add(InputStrings[i]);
                    ASI1Inputs[ItemsCounter] = i;
                    ASI2Inputs[ItemsCounter] = i;
                    ItemsCounter++;
                }

            // A CAM 1 entry is added only when CAMCfg[0] is set and the unit has a CAM 1 pack.
            // Both lists get it, and it maps to INPUT_SRC_CAM_1.
            if ((m_Unit.SaveToConfigDataPack() as MX1_2_ConfigDataPack).CAMCfg[0])
            {
                if (null != m_Unit.SaveToCamDataPackArray()[0])
                {
                    // The entry is labelled with the CAM's own source and then "->CAM 1". A board
                    // source of 2 shows InputStrings[1] + "->CAM 1".
                    if (IsBoardInput((byte)m_Unit.SaveToCamDataPackArray()[0].InputSrc))
                    {
                        ASIOut1ComboBox.Items.Add(InputStrings[(byte)m_Unit.SaveToCamDataPackArray()[0].InputSrc - 1] + "->CAM 1");
                        ASIOut2ComboBox.Items.Add(InputStrings[(byte)m_Unit.SaveToCamDataPackArray()[0].InputSrc - 1] + "->CAM 1");
                    }
                    else
                    {
                        ASIOut1ComboBox.Items.Add(MX1_2_CamInputConvertor.MX1_2_CamInputToString(m_Unit.SaveToCamDataPackArray()[0].InputSrc) + "->CAM 1");
                        ASIOut2ComboBox.Items.Add(MX1_2_CamInputConvertor.MX1_2_CamInputToString(m_Unit.SaveToCamDataPackArray()[0].InputSrc) + "->CAM 1");
                    }
                    ASI1Inputs[ItemsCounter] = (byte)MX1_2_BoardInputs.INPUT_SRC_CAM_1;
                    ASI2Inputs[ItemsCounter] = (byte)MX1_2_BoardInputs.INPUT_SRC_CAM_1;
                    ItemsCounter++;
                }
            }
            // CAM 2 goes only into the second list, so ASI2Inputs can hold one entry more than
            // ASI1Inputs; ItemsCounter is not advanced because nothing is added after it.
            if ((m_Unit.SaveToConfigDataPack() as MX1_2_ConfigDataPack).CAMCfg[1])
            {
                if (null != m_Unit.SaveToCamDataPackArray()[1])
                {
                    if (IsBoardInput((byte)m_Unit.SaveToCamDataPackArray()[1].InputSrc))
                        ASIOut2ComboBox.Items.Add(InputStrings[(byte)m_Unit.SaveToCamDataPackArray()[1].InputSrc - 1] + "->CAM 2");
                    else
                        ASIOut2ComboBox.Items.Add(MX1_2_CamInputConvertor.MX1_2_CamInputToString(m_Unit.SaveToCamDataPackArray()[1].InputSrc) + "->CAM 2");

                    ASI2Inputs[ItemsCounter] = (byte)MX1_2_BoardInputs.INPUT_SRC_CAM_2;
                }
            }
        }
		/// <summary>
		/// Sets which controls are usable from the card type and config flags, and fills the
		/// decoder choices for the private data input lists.
		/// </summary>
		private void ProjectDecoderConfigDataPackToUI(MX1_2_ConfigDataPack ConfigDataPack, MX1_2_DecoderInfoDataPack DecoderDataPack)
		{
            // 8DVB_BB_ASI and 8TS_IP allow output 1 only, and 8ASI and 8IP allow output 2 only.
            // 8TS_Genlock, 8TS, 8QAM, 8QPSK, 8QPSK_4B_CAM and 8_ATSC allow neither, and any other
            // card type allows both.
            switch (ConfigDataPack.CardType)
            {
                case MXCardType.MX1_2_8DVB_BB_ASI:
                case MXCardType.MX1_2_8TS_IP:
                    ASIOut1ComboBox.Enabled = true;
                    ASIOut2ComboBox.Enabled = false;
                    break;
                case MXCardType.MX1_2_8ASI:
                case MXCardType.MX1_2_8IP:
                    ASIOut1ComboBox.Enabled = false;
                    ASIOut2ComboBox.Enabled = true;
                    break;
                case MXCardType.MX1_2_8TS_Genlock:
                case MXCardType.MX1_2_8TS:
                    ASIOut1ComboBox.Enabled = false;
                    ASIOut2ComboBox.Enabled = false;
                    break;
                case MXCardType.MX1_2_8QAM:
                case MXCardType.MX1_2_8QPSK:
                case MXCardType.MX1_2_8QPSK_4B_CAM:
                case MXCardType.MX1_2_8_ATSC:
                    ASIOut1ComboBox.Enabled = false;
                    ASIOut2ComboBox.Enabled = false;
                    break;
                default:
                    ASIOut1ComboBox.Enabled = true;
                    ASIOut2ComboBox.Enabled = true;
                    break;
            }
            
            // These checks only disable a group and never re-enable it; they match the SerialType
            // tests in the save and apply paths.
            if (ConfigDataPack.SerialType[0] == MX1_2_SerialTypes.GUI_RS_NONE)
                Prv1GroupBox.Enabled = false;

            if (ConfigDataPack.SerialType[1] == MX1_2_SerialTypes.GUI_RS_NONE)
                Prv2GroupBox.Enabled = false;

            // Adds one decoder entry for 8ASI and 8TS_Genlock and two for 8QAM and 8QPSK, with
            // none for other cards. Items are appended without clearing, which is why this runs
            // only from the constructor. The trailing digit of each entry is what the save path
            // and PID buttons parse.
            if (ConfigDataPack.CardType == MXCardType.MX1_2_8ASI || ConfigDataPack.CardType == MXCardType.MX1_2_8TS_Genlock)
            {
                this.Prv1InputComboBox.Items.Add("Decoder 1");
                this.Prv2InputComboBox.Items.Add("Decoder 1");
            }
            else if (ConfigDataPack.CardType == MXCardType.MX1_2_8QAM || ConfigDataPack.CardType == MXCardType.MX1_2_8QPSK)
            {
                this.Prv1InputComboBox.Items.Add("Decoder 1");
                this.Prv2InputComboBox.Items.Add("Decoder 1");
                this.Prv1InputComboBox.Items.Add("Decoder 2");
                this.Prv2InputComboBox.Items.Add("Decoder 2");
            }
            // The genlock group is enabled or disabled to match the flag on every call.
            if (ConfigDataPack.Genlock)
                GenlockGroupBox.Enabled = true;
            else
                GenlockGroupBox.Enabled = false;
		}
        /// <summary>
        /// The mode's numeric value is used directly as the list index, so 0 selects "Off" and 1
        /// selects "External", the two designer items.
        /// </summary>
        private void ProjectGenlockDataPackToUI(MX1_2_GenlockDataPack DataPackToProject)
        {
            GenlockModeComboBox.SelectedIndex = (byte)DataPackToProject.Mode;
            GenlockXOffsetTextBox.Text = DataPackToProject.XOffset.ToString();
            GenlockYoffsetTextBox.Text = DataPackToProject.YOffset.ToString();
        }
        /// <summary>
        /// Produces the CAM source label, "-&gt;", and whatever ASIOut1ComboBox shows at that
        /// moment. The caller therefore sets that text to the converter name first: source 2 with
        /// text X gives InputStrings[1] + "-&gt;" + X.
        /// </summary>
        private string GetInputStringForCam(MX1_2_CamInput Input)
        {
            if (IsBoardInput((byte)Input))
                return (InputStrings[(byte)Input - 1] + "->" + this.ASIOut1ComboBox.Text);
            else
                return (MX1_2_CamInputConvertor.MX1_2_CamInputToString(Input) + "->" + this.ASIOut1ComboBox.Text);
        }
        /// <summary>
        /// Sets output 1's shown text from its pack's InputSrc; CamDataPack must be non-null with
        /// two entries wherever a CAM branch reads it.
        /// </summary>
        private void ProjectTSOut1_DataPackToUI(MX1_2_TSOutDataPack DataPack, MX1_2_CamDataPack[] CamDataPack) 
        {
            MX1_2_BoardInputs bInput = (MX1_2_BoardInputs)DataPack.InputSrc;
            // Values below 7 index InputStrings with the raw InputSrc value and append "->CAM1".
            if (DataPack.InputSrc < 7)
            {
                this.ASIOut1ComboBox.Text = InputStrings[(byte)bInput] + "->CAM1";
            }
            else if (DataPack.InputSrc == 7)
            {
                // A value of exactly 7 disables the list and leaves its text unchanged.
                this.ASIOut1ComboBox.Enabled = false;
            }
            else
            {
                // The converter name is written first because GetInputStringForCam appends the
                // box's current text to the CAM source label.
                this.ASIOut1ComboBox.Text = MX1_2_BoardInputsConvertor.MX1_2_BoardInputsToString(bInput);
                switch (bInput)
                {
                    case MX1_2_BoardInputs.INPUT_SRC_CAM_1:
                        // Without the CAM flag, the plain converter name stays as the shown text.
                        if ((m_Unit.SaveToConfigDataPack() as MX1_2_ConfigDataPack).CAMCfg[0])
                        {
                            this.ASIOut1ComboBox.Text = GetInputStringForCam(CamDataPack[0].InputSrc);
                        }
                        break;
                    case MX1_2_BoardInputs.INPUT_SRC_CAM_2:
                        if ((m_Unit.SaveToConfigDataPack() as MX1_2_ConfigDataPack).CAMCfg[1])
                        {
                            this.ASIOut1ComboBox.Text = GetInputStringForCam(CamDataPack[1].InputSrc);
                        }
                        break;
                    default:
                        break;
                }
                
            }
            
        }
        /// <summary>
        /// Output 1 is projected only when a CAM pack array is present; output 2 is always
        /// projected. DataPackToProject needs at least two entries.
        /// </summary>
        private void ProjectTSOutDataPackToUI(MX1_2_TSOutDataPack[] DataPackToProject, MX1_2_CamDataPack[] CamDataPack)
		{
            if (null != CamDataPack)
            {
                ProjectTSOut1_DataPackToUI(DataPackToProject[0], CamDataPack);
            }

            // Below 7, output 2 shows InputStrings at the raw InputSrc value with no suffix.
            if (DataPackToProject[1].InputSrc < 7)
                this.ASIOut2ComboBox.Text = InputStrings[DataPackToProject[1].InputSrc];
            else
            {
                if (DataPackToProject[1].InputSrc == 7)
                    this.ASIOut2ComboBox.Enabled = false;
                else
                {
                    // Larger values show the converter name. For an enabled CAM 1 or CAM 2 it is
                    // prefixed, giving "<CAM source>-><converter name>".
                    this.ASIOut2ComboBox.Text = 
                    MX1_2_BoardInputsConvertor.MX1_2_BoardInputsToString((MX1_2_BoardInputs)DataPackToProject[1].InputSrc);
                    if (DataPackToProject[1].InputSrc == (byte)MX1_2_BoardInputs.INPUT_SRC_CAM_1)
                    {
                        if ((m_Unit.SaveToConfigDataPack() as MX1_2_ConfigDataPack).CAMCfg[0])
                        {
                            // A board source is labelled from InputStrings at source minus 1; any
                            // other source is labelled by the CAM converter.
                            if (IsBoardInput((byte)CamDataPack[0].InputSrc))
                                this.ASIOut2ComboBox.Text = InputStrings[(byte)CamDataPack[0].InputSrc - 1] + "->" + this.ASIOut2ComboBox.Text;
                            else
                                this.ASIOut2ComboBox.Text = MX1_2_CamInputConvertor.MX1_2_CamInputToString(CamDataPack[0].InputSrc) + "->" + this.ASIOut2ComboBox.Text;
                        }
                    }
                    else if (DataPackToProject[1].InputSrc == (byte)MX1_2_BoardInputs.INPUT_SRC_CAM_2)
                    {
                        if ((m_Unit.SaveToConfigDataPack() as MX1_2_ConfigDataPack).CAMCfg[1])
                        {
                            if (IsBoardInput((byte)CamDataPack[1].InputSrc))
                                this.ASIOut2ComboBox.Text = InputStrings[(byte)CamDataPack[1].InputSrc - 1] + "->" + this.ASIOut2ComboBox.Text;
                            else
                                this.ASIOut2ComboBox.Text = MX1_2_CamInputConvertor.MX1_2_CamInputToString(CamDataPack[1].InputSrc) + "->" + this.ASIOut2ComboBox.Text;
                        }
                    }
                }
            }
			
		}

		/// <summary>
		/// Projects channel 0 into the Prv1 controls and channel 1 into the Prv2 controls with the
		/// same steps. The array needs two entries.
		/// </summary>
		private void ProjectPrivateDataDataPackToUI(MX1_2_PrivateDataDataPack[] DataPackToProject)
		{
			Prv1DataTypeLabel.Text = MX1_2_PrivateDataTypeConvertor.MX1_2_PrivateDataTypeToString(DataPackToProject[0].DataType);
			// Cleared because GotSelected calls this again, and the rate list depends on the data
			// type, which may have changed.
			Prv1OutRateComboBox.Items.Clear();

            // RS232 serial offers nine fixed rates from 1200 to 115200; other data types offer
            // multiples of 64000.
            if (DataPackToProject[0].DataType == MX1_2_PrivateDataType.GUI_RS232_SERIAL)
            {
                this.Prv1OutRateComboBox.Items.Add("1200");
                this.Prv1OutRateComboBox.Items.Add("2400");
                this.Prv1OutRateComboBox.Items.Add("4800");
                this.Prv1OutRateComboBox.Items.Add("9600");
                this.Prv1OutRateComboBox.Items.Add("14400");
                this.Prv1OutRateComboBox.Items.Add("19200");
                this.Prv1OutRateComboBox.Items.Add("38400");
                this.Prv1OutRateComboBox.Items.Add("57600");
                this.Prv1OutRateComboBox.Items.Add("115200");
            }
            else
            {
			    // i from 1 to 31 gives 31 rates, from 64000 up to 1984000.
			    for (int i=1; i < 32; i ++)
				    Prv1OutRateComboBox.Items.Add((64000 * i).ToString());
            }
			// Any filter other than RAW shows as PES. Likewise, any format other than LSB first
			// shows as MSB first, and any flow control other than XON/XOFF shows as none.
			if( DataPackToProject[0].DataFilter == MX1_2_PrivateDataFilter.GUI_GET_DATA_RAW )
				Prv1DataFilterRAWRadioButton.Checked = true;
			else
				Prv1DataFilterPESRadioButton.Checked = true;

			if( DataPackToProject[0].DataFormat == MX1_2_PrivateDataFormat.GUI_DATA_LSB_FIRST_OUT )
				Prv1LSBFirstOutRadioButton.Checked = true;
			else
				Prv1MSBFirstOutRadioButton.Checked = true;

            // The rate is shown as decimal text, which SaveUIToPrivateDataDataPack reads back with
            // Convert.ToUInt64.
            Prv1OutRateComboBox.Text = DataPackToProject[0].OutRate.ToString();
			// DataInputSrc is zero-based but shown one-based, so 0 becomes "Decoder 1" to match
			// the items added by ProjectDecoderConfigDataPackToUI.
			Prv1InputComboBox.Text = "Decoder " + (DataPackToProject[0].DataInputSrc + 1).ToString();

			if( DataPackToProject[0].FlowControl == MX1_2_FlowControl.GUI_FLOW_CTRL_XON_XOFF )
				Prv1FlowXonXoffRadioButton.Checked = true;
			else
				Prv1FlowNoneRadioButton.Checked = true;

            // The PID is formatted as hex or decimal per the watcher config, and
            // StringHexOrDecToInt parses it back on save.
            Prv1InputPIDTextBox.Text = MXWatcherConfigGetter.GetConfig().DecToStringHexOrDec(DataPackToProject[0].DataPid);

			// Channel 1 repeats the channel 0 steps against the Prv2 controls.
			Prv2DataTypeLabel.Text = MX1_2_PrivateDataTypeConvertor.MX1_2_PrivateDataTypeToString(DataPackToProject[1].DataType);
			Prv2OutRateComboBox.Items.Clear();

            if (DataPackToProject[1].DataType == MX1_2_PrivateDataType.GUI_RS232_SERIAL)
            {
                this.Prv2OutRateComboBox.Items.Add("1200");
                this.Prv2OutRateComboBox.Items.Add("2400");
                this.Prv2OutRateComboBox.Items.Add("4800");
                this.Prv2OutRateComboBox.Items.Add("9600");
                this.Prv2OutRateComboBox.Items.Add("14400");
                this.Prv2OutRateComboBox.Items.Add("19200");
                this.Prv2OutRateComboBox.Items.Add("38400");
                this.Prv2OutRateComboBox.Items.Add("57600");
                this.Prv2OutRateComboBox.Items.Add("115200");
            }
            else
            {
			    // i from 1 to 32 gives 32 rates, from 64000 up to 2048000.
			    for (int i=1; i < 33; i ++)
				    Prv2OutRateComboBox.Items.Add((64000 * i).ToString());
            }
			if( DataPackToProject[1].DataFilter == MX1_2_PrivateDataFilter.GUI_GET_DATA_RAW )
				Prv2DataFilterRAWRadioButton.Checked = true;
			else
				Prv2DataFilterPESRadioButton.Checked = true;

			if( DataPackToProject[1].DataFormat == MX1_2_PrivateDataFormat.GUI_DATA_LSB_FIRST_OUT )
				Prv2LSBFirstOutRadioButton.Checked = true;
			else
				Prv2MSBFirstOutRadioButton.Checked = true;

			Prv2OutRateComboBox.Text= DataPackToProject[1].OutRate.ToString();
			Prv2InputComboBox.Text = "Decoder " + (DataPackToProject[1].DataInputSrc+1).ToString();

			if( DataPackToProject[1].FlowControl == MX1_2_FlowControl.GUI_FLOW_CTRL_XON_XOFF )
				Prv2FlowXonXoffRadioButton.Checked = true;
			else
				Prv2FlowNoneRadioButton.Checked = true;

            Prv2InputPIDTextBox.Text = MXWatcherConfigGetter.GetConfig().DecToStringHexOrDec( DataPackToProject[1].DataPid);
        }
        /// <summary>
        /// Writes through the reference; in ApplyButton_Click that reference is the new command
        /// message's own DataPack field.
        /// </summary>
        private void SaveUIToGenlockDataPack(ref MX1_2_GenlockDataPack DataPackToSave)
        {
            // Reverses the projection: the list index is cast straight back to GUI_Genlock_Type.
            DataPackToSave.Mode = (GUI_Genlock_Type)GenlockModeComboBox.SelectedIndex;
            // Empty or non-numeric text leaves that offset as it is in the pack. This path runs
            // whenever the unit supports genlock, even when the mode is Off.
            uint offset;
            if (UInt32.TryParse(GenlockXOffsetTextBox.Text, out offset))
                DataPackToSave.XOffset = offset;
            if (UInt32.TryParse(GenlockYoffsetTextBox.Text, out offset))
                DataPackToSave.YOffset = offset;
        }
		/// <summary>
		/// Writes each channel only when its serial type isn't GUI_RS_NONE. This is the same test
		/// that disabled its group box, so a skipped channel keeps the values the array already
		/// held.
		/// </summary>
		private void SaveUIToPrivateDataDataPack( ref MX1_2_PrivateDataDataPack[] DataPackToSave)
		{
			if( (m_Unit.SaveToConfigDataPack() as MX1_2_ConfigDataPack).SerialType[0] != MX1_2_SerialTypes.GUI_RS_NONE )
			{
               // The data type round-trips through its label text and the converter's
               // string-to-type lookup.
               DataPackToSave[0].DataType = MX1_2_PrivateDataTypeConvertor.MX1_2_StringToPrivateDataType(Prv1DataTypeLabel.Text);
               DataPackToSave[0].DataFilter = Prv1DataFilterRAWRadioButton.Checked ? MX1_2_PrivateDataFilter.GUI_GET_DATA_RAW : MX1_2_PrivateDataFilter.GUI_GET_DATA_PES;
               DataPackToSave[0].DataFormat = Prv1LSBFirstOutRadioButton.Checked ? MX1_2_PrivateDataFormat.GUI_DATA_LSB_FIRST_OUT : MX1_2_PrivateDataFormat.GUI_DATA_MSB_FIRST_OUT;
			   // Convert.ToUInt64 throws FormatException on empty or non-numeric rate text, and
			   // the fields after it are then not written.
			   DataPackToSave[0].OutRate = Convert.ToUInt64(Prv1OutRateComboBox.Text);
			   // Subtracts 49, the character code of '1', from the last character: "Decoder 2"
			   // ends in '2' (50), giving 1. Only single-digit decoder numbers round-trip, and
			   // empty text throws IndexOutOfRangeException.
			   DataPackToSave[0].DataInputSrc =(byte)((byte)Prv1InputComboBox.Text[Prv1InputComboBox.Text.Length - 1] - 49);
               DataPackToSave[0].FlowControl = Prv1FlowXonXoffRadioButton.Checked ? MX1_2_FlowControl.GUI_FLOW_CTRL_XON_XOFF : MX1_2_FlowControl.GUI_FLOW_CTRL_NONE;
               // Accepts the PID in hex or decimal form through the same config helper used for
               // display.
               DataPackToSave[0].DataPid = MXWatcherConfigGetter.GetConfig().StringHexOrDecToInt(Prv1InputPIDTextBox.Text);

			}
			if( (m_Unit.SaveToConfigDataPack() as MX1_2_ConfigDataPack).SerialType[1] != MX1_2_SerialTypes.GUI_RS_NONE )
			{
                // Channel 1 repeats the channel 0 steps from the Prv2 controls.
                DataPackToSave[1].DataType = MX1_2_PrivateDataTypeConvertor.MX1_2_StringToPrivateDataType(Prv2DataTypeLabel.Text);
                DataPackToSave[1].DataFilter = Prv2DataFilterRAWRadioButton.Checked ? MX1_2_PrivateDataFilter.GUI_GET_DATA_RAW : MX1_2_PrivateDataFilter.GUI_GET_DATA_PES;
                DataPackToSave[1].DataFormat = Prv2LSBFirstOutRadioButton.Checked ? MX1_2_PrivateDataFormat.GUI_DATA_LSB_FIRST_OUT : MX1_2_PrivateDataFormat.GUI_DATA_MSB_FIRST_OUT;
				DataPackToSave[1].OutRate = Convert.ToUInt64( Prv2OutRateComboBox.Text);
				DataPackToSave[1].DataInputSrc = (byte)((byte)Prv2InputComboBox.Text[Prv2InputComboBox.Text.Length-1] - 49);
                DataPackToSave[1].FlowControl = Prv2FlowXonXoffRadioButton.Checked ? MX1_2_FlowControl.GUI_FLOW_CTRL_XON_XOFF : MX1_2_FlowControl.GUI_FLOW_CTRL_NONE;
				DataPackToSave[1].DataPid = MXWatcherConfigGetter.GetConfig().StringHexOrDecToInt( Prv2InputPIDTextBox.Text);
			}
		}

        /// <summary>
        /// Maps each list's selected index back to the byte recorded by ArrangeASIOutputItems. With
        /// no selection (index -1), that output's InputSrc is left as it was in the array.
        /// </summary>
        private void SaveUIToTSOutDataPack(ref MX1_2_TSOutDataPack[] DataPackToProject)
		{
            if( ASIOut1ComboBox.SelectedIndex >= 0 ) 
                DataPackToProject[0].InputSrc = ASI1Inputs[ASIOut1ComboBox.SelectedIndex];
            if( ASIOut2ComboBox.SelectedIndex >= 0 ) 
                DataPackToProject[1].InputSrc = ASI2Inputs[ASIOut2ComboBox.SelectedIndex];
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.stiGroupBox1 = new Stimulsoft.Controls.StiGroupBox();
            this.ASIOut2ComboBox = new Stimulsoft.Controls.StiComboBox();
            this.ASIOut1ComboBox = new Stimulsoft.Controls.StiComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.ApplyButton = new Stimulsoft.Controls.StiButton();
            this.PrivateDataGroupBox = new Stimulsoft.Controls.StiGroupBox();
            this.Prv1GroupBox = new Stimulsoft.Controls.StiGroupBox();
            this.label7 = new System.Windows.Forms.Label();
            this.Prv1DataTypeLabel = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.Prv1InputComboBox = new Stimulsoft.Controls.StiComboBox();
            this.stiGroupBox2 = new Stimulsoft.Controls.StiGroupBox();
            this.Prv1FlowXonXoffRadioButton = new Stimulsoft.Controls.StiRadioButton();
            this.Prv1FlowNoneRadioButton = new Stimulsoft.Controls.StiRadioButton();
            this.stiGroupBox3 = new Stimulsoft.Controls.StiGroupBox();
            this.Prv1DataFilterPESRadioButton = new Stimulsoft.Controls.StiRadioButton();
            this.Prv1DataFilterRAWRadioButton = new Stimulsoft.Controls.StiRadioButton();
            this.stiGroupBox5 = new Stimulsoft.Controls.StiGroupBox();
            this.Prv1LSBFirstOutRadioButton = new Stimulsoft.Controls.StiRadioButton();
            this.Prv1MSBFirstOutRadioButton = new Stimulsoft.Controls.StiRadioButton();
            this.Prv1OutRateComboBox = new Stimulsoft.Controls.StiComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.Prv1InputPIDTextBox = new Stimulsoft.Controls.StiTextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.Prv1InputPIDSButton = new Stimulsoft.Controls.StiButton();
            this.Prv2GroupBox = new Stimulsoft.Controls.StiGroupBox();
            this.label5 = new System.Windows.Forms.Label();
            this.Prv2InputPIDSButton = new Stimulsoft.Controls.StiButton();
            this.Prv2InputPIDTextBox = new Stimulsoft.Controls.StiTextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.Prv2OutRateComboBox = new Stimulsoft.Controls.StiComboBox();
            this.Prv2DataTypeLabel = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.stiGroupBox6 = new Stimulsoft.Controls.StiGroupBox();
            this.Prv2FlowXonXoffRadioButton = new Stimulsoft.Controls.StiRadioButton();
            this.Prv2FlowNoneRadioButton = new Stimulsoft.Controls.StiRadioButton();
            this.stiGroupBox7 = new Stimulsoft.Controls.StiGroupBox();
            this.Prv2DataFilterPESRadioButton = new Stimulsoft.Controls.StiRadioButton();
            this.Prv2DataFilterRAWRadioButton = new Stimulsoft.Controls.StiRadioButton();
            this.stiGroupBox9 = new Stimulsoft.Controls.StiGroupBox();
            this.Prv2LSBFirstOutRadioButton = new Stimulsoft.Controls.StiRadioButton();
            this.Prv2MSBFirstOutRadioButton = new Stimulsoft.Controls.StiRadioButton();
            this.Prv2InputComboBox = new Stimulsoft.Controls.StiComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.GenlockGroupBox = new Stimulsoft.Controls.StiGroupBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.GenlockXOffsetTextBox = new Stimulsoft.Controls.StiTextBox();
            this.GenlockYoffsetTextBox = new Stimulsoft.Controls.StiTextBox();
            this.GenlockModeComboBox = new Stimulsoft.Controls.StiComboBox();
            this.stiGroupBox1.SuspendLayout();
            this.PrivateDataGroupBox.SuspendLayout();
            this.Prv1GroupBox.SuspendLayout();
            this.stiGroupBox2.SuspendLayout();
            this.stiGroupBox3.SuspendLayout();
            this.stiGroupBox5.SuspendLayout();
            this.Prv2GroupBox.SuspendLayout();
            this.stiGroupBox6.SuspendLayout();
            this.stiGroupBox7.SuspendLayout();
            this.stiGroupBox9.SuspendLayout();
            this.GenlockGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // stiGroupBox1
            // 
            this.stiGroupBox1.Controls.Add(this.ASIOut2ComboBox);
            this.stiGroupBox1.Controls.Add(this.ASIOut1ComboBox);
            this.stiGroupBox1.Controls.Add(this.label2);
            this.stiGroupBox1.Controls.Add(this.label1);
            this.stiGroupBox1.Location = new System.Drawing.Point(16, 8);
            this.stiGroupBox1.Name = "stiGroupBox1";
            this.stiGroupBox1.Padding = new System.Windows.Forms.Padding(6, 16, 6, 6);
            this.stiGroupBox1.ResHeight = 0;
            this.stiGroupBox1.Size = new System.Drawing.Size(224, 96);
            this.stiGroupBox1.TabIndex = 0;
            this.stiGroupBox1.Text = "TS Out";
            // 
            // ASIOut2ComboBox
            // 
            this.ASIOut2ComboBox.Location = new System.Drawing.Point(88, 59);
            this.ASIOut2ComboBox.Name = "ASIOut2ComboBox";
            this.ASIOut2ComboBox.Size = new System.Drawing.Size(112, 23);
            this.ASIOut2ComboBox.TabIndex = 3;
            // 
            // ASIOut1ComboBox
            // 
            this.ASIOut1ComboBox.Location = new System.Drawing.Point(88, 28);
            this.ASIOut1ComboBox.Name = "ASIOut1ComboBox";
            this.ASIOut1ComboBox.Size = new System.Drawing.Size(112, 23);
            this.ASIOut1ComboBox.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(16, 64);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(64, 16);
            this.label2.TabIndex = 1;
            this.label2.Text = "ASI Out 2";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(16, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(64, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "ASI Out 1";
            // 
            // ApplyButton
            // 
            this.ApplyButton.Location = new System.Drawing.Point(552, 56);
            this.ApplyButton.Name = "ApplyButton";
            this.ApplyButton.Size = new System.Drawing.Size(80, 24);
            this.ApplyButton.TabIndex = 1;
            this.ApplyButton.Text = "Apply";
            this.ApplyButton.UseVisualStyleBackColor = false;
            this.ApplyButton.Click += new System.EventHandler(this.ApplyButton_Click);
            // 
            // PrivateDataGroupBox
            // 
            this.PrivateDataGroupBox.Controls.Add(this.Prv1GroupBox);
            this.PrivateDataGroupBox.Controls.Add(this.Prv2GroupBox);
            this.PrivateDataGroupBox.Location = new System.Drawing.Point(16, 120);
            this.PrivateDataGroupBox.Name = "PrivateDataGroupBox";
            this.PrivateDataGroupBox.Padding = new System.Windows.Forms.Padding(6, 16, 6, 6);
            this.PrivateDataGroupBox.ResHeight = 0;
            this.PrivateDataGroupBox.Size = new System.Drawing.Size(648, 328);
            this.PrivateDataGroupBox.TabIndex = 2;
            this.PrivateDataGroupBox.Text = "Private Data";
            // 
            // Prv1GroupBox
            // 
            this.Prv1GroupBox.Controls.Add(this.label7);
            this.Prv1GroupBox.Controls.Add(this.Prv1DataTypeLabel);
            this.Prv1GroupBox.Controls.Add(this.label3);
            this.Prv1GroupBox.Controls.Add(this.Prv1InputComboBox);
            this.Prv1GroupBox.Controls.Add(this.stiGroupBox2);
            this.Prv1GroupBox.Controls.Add(this.stiGroupBox3);
            this.Prv1GroupBox.Controls.Add(this.stiGroupBox5);
            this.Prv1GroupBox.Controls.Add(this.Prv1OutRateComboBox);
            this.Prv1GroupBox.Controls.Add(this.label10);
            this.Prv1GroupBox.Controls.Add(this.Prv1InputPIDTextBox);
            this.Prv1GroupBox.Controls.Add(this.label6);
            this.Prv1GroupBox.Controls.Add(this.Prv1InputPIDSButton);
            this.Prv1GroupBox.Location = new System.Drawing.Point(24, 16);
            this.Prv1GroupBox.Name = "Prv1GroupBox";
            this.Prv1GroupBox.Padding = new System.Windows.Forms.Padding(6, 16, 6, 6);
            this.Prv1GroupBox.ResHeight = 0;
            this.Prv1GroupBox.Size = new System.Drawing.Size(296, 304);
            this.Prv1GroupBox.TabIndex = 0;
            this.Prv1GroupBox.Text = "1";
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(16, 43);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(46, 14);
            this.label7.TabIndex = 5;
            this.label7.Text = "Input :";
            // 
            // Prv1DataTypeLabel
            // 
            this.Prv1DataTypeLabel.Location = new System.Drawing.Point(80, 16);
            this.Prv1DataTypeLabel.Name = "Prv1DataTypeLabel";
            this.Prv1DataTypeLabel.Size = new System.Drawing.Size(80, 16);
            this.Prv1DataTypeLabel.TabIndex = 4;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(16, 16);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(64, 16);
            this.label3.TabIndex = 3;
            this.label3.Text = "Data Type:";
            // 
            // Prv1InputComboBox
            // 
            this.Prv1InputComboBox.Location = new System.Drawing.Point(72, 40);
            this.Prv1InputComboBox.Name = "Prv1InputComboBox";
            this.Prv1InputComboBox.Size = new System.Drawing.Size(88, 23);
            this.Prv1InputComboBox.TabIndex = 2;
            // 
            // stiGroupBox2
            // 
            this.stiGroupBox2.Controls.Add(this.Prv1FlowXonXoffRadioButton);
            this.stiGroupBox2.Controls.Add(this.Prv1FlowNoneRadioButton);
            this.stiGroupBox2.Location = new System.Drawing.Point(16, 72);
            this.stiGroupBox2.Name = "stiGroupBox2";
            this.stiGroupBox2.Padding = new System.Windows.Forms.Padding(6, 16, 6, 6);
            this.stiGroupBox2.ResHeight = 0;
            this.stiGroupBox2.Size = new System.Drawing.Size(120, 72);
            this.stiGroupBox2.TabIndex = 0;
            this.stiGroupBox2.Text = "Flow Control";
            // 
            // Prv1FlowXonXoffRadioButton
            // 
            this.Prv1FlowXonXoffRadioButton.Flat = true;
            this.Prv1FlowXonXoffRadioButton.Image = null;
            this.Prv1FlowXonXoffRadioButton.Location = new System.Drawing.Point(8, 48);
            this.Prv1FlowXonXoffRadioButton.Name = "Prv1FlowXonXoffRadioButton";
            this.Prv1FlowXonXoffRadioButton.Size = new System.Drawing.Size(104, 16);
            this.Prv1FlowXonXoffRadioButton.TabIndex = 1;
            this.Prv1FlowXonXoffRadioButton.Text = "Xon Xoff";
            // 
            // Prv1FlowNoneRadioButton
            // 
            this.Prv1FlowNoneRadioButton.Flat = true;
            this.Prv1FlowNoneRadioButton.Image = null;
            this.Prv1FlowNoneRadioButton.Location = new System.Drawing.Point(8, 24);
            this.Prv1FlowNoneRadioButton.Name = "Prv1FlowNoneRadioButton";
            this.Prv1FlowNoneRadioButton.Size = new System.Drawing.Size(104, 16);
            this.Prv1FlowNoneRadioButton.TabIndex = 0;
            this.Prv1FlowNoneRadioButton.Text = "None";
            // 
            // stiGroupBox3
            // 
            this.stiGroupBox3.Controls.Add(this.Prv1DataFilterPESRadioButton);
            this.stiGroupBox3.Controls.Add(this.Prv1DataFilterRAWRadioButton);
            this.stiGroupBox3.Location = new System.Drawing.Point(80, 152);
            this.stiGroupBox3.Name = "stiGroupBox3";
            this.stiGroupBox3.Padding = new System.Windows.Forms.Padding(6, 16, 6, 6);
            this.stiGroupBox3.ResHeight = 0;
            this.stiGroupBox3.Size = new System.Drawing.Size(120, 72);
            this.stiGroupBox3.TabIndex = 1;
            this.stiGroupBox3.Text = "Data Filter";
            // 
            // Prv1DataFilterPESRadioButton
            // 
            this.Prv1DataFilterPESRadioButton.Flat = true;
            this.Prv1DataFilterPESRadioButton.Image = null;
            this.Prv1DataFilterPESRadioButton.Location = new System.Drawing.Point(8, 48);
            this.Prv1DataFilterPESRadioButton.Name = "Prv1DataFilterPESRadioButton";
            this.Prv1DataFilterPESRadioButton.Size = new System.Drawing.Size(104, 16);
            this.Prv1DataFilterPESRadioButton.TabIndex = 3;
            this.Prv1DataFilterPESRadioButton.Text = "Get Data PES";
            // 
            // Prv1DataFilterRAWRadioButton
            // 
            this.Prv1DataFilterRAWRadioButton.Flat = true;
            this.Prv1DataFilterRAWRadioButton.Image = null;
            this.Prv1DataFilterRAWRadioButton.Location = new System.Drawing.Point(8, 24);
            this.Prv1DataFilterRAWRadioButton.Name = "Prv1DataFilterRAWRadioButton";
            this.Prv1DataFilterRAWRadioButton.Size = new System.Drawing.Size(104, 16);
            this.Prv1DataFilterRAWRadioButton.TabIndex = 2;
            this.Prv1DataFilterRAWRadioButton.Text = "Get Data RAW";
            // 
            // stiGroupBox5
            // 
            this.stiGroupBox5.Controls.Add(this.Prv1LSBFirstOutRadioButton);
            this.stiGroupBox5.Controls.Add(this.Prv1MSBFirstOutRadioButton);
            this.stiGroupBox5.Location = new System.Drawing.Point(160, 72);
            this.stiGroupBox5.Name = "stiGroupBox5";
            this.stiGroupBox5.Padding = new System.Windows.Forms.Padding(6, 16, 6, 6);
            this.stiGroupBox5.ResHeight = 0;
            this.stiGroupBox5.Size = new System.Drawing.Size(120, 72);
            this.stiGroupBox5.TabIndex = 1;
            this.stiGroupBox5.Text = "Data Format";
            // 
            // Prv1LSBFirstOutRadioButton
            // 
            this.Prv1LSBFirstOutRadioButton.Flat = true;
            this.Prv1LSBFirstOutRadioButton.Image = null;
            this.Prv1LSBFirstOutRadioButton.Location = new System.Drawing.Point(8, 48);
            this.Prv1LSBFirstOutRadioButton.Name = "Prv1LSBFirstOutRadioButton";
            this.Prv1LSBFirstOutRadioButton.Size = new System.Drawing.Size(104, 16);
            this.Prv1LSBFirstOutRadioButton.TabIndex = 3;
            this.Prv1LSBFirstOutRadioButton.Text = "LSB First Out";
            // 
            // Prv1MSBFirstOutRadioButton
            // 
            this.Prv1MSBFirstOutRadioButton.Flat = true;
            this.Prv1MSBFirstOutRadioButton.Image = null;
            this.Prv1MSBFirstOutRadioButton.Location = new System.Drawing.Point(8, 24);
            this.Prv1MSBFirstOutRadioButton.Name = "Prv1MSBFirstOutRadioButton";
            this.Prv1MSBFirstOutRadioButton.Size = new System.Drawing.Size(104, 16);
            this.Prv1MSBFirstOutRadioButton.TabIndex = 2;
            this.Prv1MSBFirstOutRadioButton.Text = "MSB First Out";
            // 
            // Prv1OutRateComboBox
            // 
            this.Prv1OutRateComboBox.Location = new System.Drawing.Point(80, 240);
            this.Prv1OutRateComboBox.Name = "Prv1OutRateComboBox";
            this.Prv1OutRateComboBox.Size = new System.Drawing.Size(96, 23);
            this.Prv1OutRateComboBox.TabIndex = 9;
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(16, 242);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(56, 16);
            this.label10.TabIndex = 10;
            this.label10.Text = "Out Rate:";
            // 
            // Prv1InputPIDTextBox
            // 
            this.Prv1InputPIDTextBox.Location = new System.Drawing.Point(80, 272);
            this.Prv1InputPIDTextBox.MaxLength = 4;
            this.Prv1InputPIDTextBox.Name = "Prv1InputPIDTextBox";
            this.Prv1InputPIDTextBox.Size = new System.Drawing.Size(40, 22);
            this.Prv1InputPIDTextBox.TabIndex = 13;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(16, 274);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(64, 16);
            this.label6.TabIndex = 15;
            this.label6.Text = "Input PID:";
            // 
            // Prv1InputPIDSButton
            // 
            this.Prv1InputPIDSButton.Location = new System.Drawing.Point(128, 269);
            this.Prv1InputPIDSButton.Name = "Prv1InputPIDSButton";
            this.Prv1InputPIDSButton.Size = new System.Drawing.Size(72, 24);
            this.Prv1InputPIDSButton.TabIndex = 14;
            this.Prv1InputPIDSButton.Text = "Input PIDs";
            this.Prv1InputPIDSButton.UseVisualStyleBackColor = false;
            this.Prv1InputPIDSButton.Click += new System.EventHandler(this.Prv1InputPIDSButton_Click);
            // 
            // Prv2GroupBox
            // 
            this.Prv2GroupBox.Controls.Add(this.label5);
            this.Prv2GroupBox.Controls.Add(this.Prv2InputPIDSButton);
            this.Prv2GroupBox.Controls.Add(this.Prv2InputPIDTextBox);
            this.Prv2GroupBox.Controls.Add(this.label9);
            this.Prv2GroupBox.Controls.Add(this.Prv2OutRateComboBox);
            this.Prv2GroupBox.Controls.Add(this.Prv2DataTypeLabel);
            this.Prv2GroupBox.Controls.Add(this.label4);
            this.Prv2GroupBox.Controls.Add(this.stiGroupBox6);
            this.Prv2GroupBox.Controls.Add(this.stiGroupBox7);
            this.Prv2GroupBox.Controls.Add(this.stiGroupBox9);
            this.Prv2GroupBox.Controls.Add(this.Prv2InputComboBox);
            this.Prv2GroupBox.Controls.Add(this.label8);
            this.Prv2GroupBox.Location = new System.Drawing.Point(336, 16);
            this.Prv2GroupBox.Name = "Prv2GroupBox";
            this.Prv2GroupBox.Padding = new System.Windows.Forms.Padding(6, 16, 6, 6);
            this.Prv2GroupBox.ResHeight = 0;
            this.Prv2GroupBox.Size = new System.Drawing.Size(288, 304);
            this.Prv2GroupBox.TabIndex = 1;
            this.Prv2GroupBox.Text = "2";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(16, 274);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(64, 16);
            this.label5.TabIndex = 12;
            this.label5.Text = "Input PID:";
            // 
            // Prv2InputPIDSButton
            // 
            this.Prv2InputPIDSButton.Location = new System.Drawing.Point(128, 269);
            this.Prv2InputPIDSButton.Name = "Prv2InputPIDSButton";
            this.Prv2InputPIDSButton.Size = new System.Drawing.Size(72, 24);
            this.Prv2InputPIDSButton.TabIndex = 11;
            this.Prv2InputPIDSButton.Text = "Input PIDs";
            this.Prv2InputPIDSButton.UseVisualStyleBackColor = false;
            this.Prv2InputPIDSButton.Click += new System.EventHandler(this.Prv2InputPIDSButton_Click);
            // 
            // Prv2InputPIDTextBox
            // 
            this.Prv2InputPIDTextBox.Location = new System.Drawing.Point(80, 272);
            this.Prv2InputPIDTextBox.MaxLength = 4;
            this.Prv2InputPIDTextBox.Name = "Prv2InputPIDTextBox";
            this.Prv2InputPIDTextBox.Size = new System.Drawing.Size(40, 22);
            this.Prv2InputPIDTextBox.TabIndex = 10;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(16, 242);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(56, 16);
            this.label9.TabIndex = 9;
            this.label9.Text = "Out Rate:";
            // 
            // Prv2OutRateComboBox
            // 
            this.Prv2OutRateComboBox.Location = new System.Drawing.Point(80, 240);
            this.Prv2OutRateComboBox.Name = "Prv2OutRateComboBox";
            this.Prv2OutRateComboBox.Size = new System.Drawing.Size(96, 23);
            this.Prv2OutRateComboBox.TabIndex = 8;
            // 
            // Prv2DataTypeLabel
            // 
            this.Prv2DataTypeLabel.Location = new System.Drawing.Point(80, 16);
            this.Prv2DataTypeLabel.Name = "Prv2DataTypeLabel";
            this.Prv2DataTypeLabel.Size = new System.Drawing.Size(80, 16);
            this.Prv2DataTypeLabel.TabIndex = 7;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(16, 16);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(64, 16);
            this.label4.TabIndex = 6;
            this.label4.Text = "Data Type:";
            // 
            // stiGroupBox6
            // 
            this.stiGroupBox6.Controls.Add(this.Prv2FlowXonXoffRadioButton);
            this.stiGroupBox6.Controls.Add(this.Prv2FlowNoneRadioButton);
            this.stiGroupBox6.Location = new System.Drawing.Point(16, 72);
            this.stiGroupBox6.Name = "stiGroupBox6";
            this.stiGroupBox6.Padding = new System.Windows.Forms.Padding(6, 16, 6, 6);
            this.stiGroupBox6.ResHeight = 0;
            this.stiGroupBox6.Size = new System.Drawing.Size(120, 72);
            this.stiGroupBox6.TabIndex = 2;
            this.stiGroupBox6.Text = "Flow Control";
            // 
            // Prv2FlowXonXoffRadioButton
            // 
            this.Prv2FlowXonXoffRadioButton.Flat = true;
            this.Prv2FlowXonXoffRadioButton.Image = null;
            this.Prv2FlowXonXoffRadioButton.Location = new System.Drawing.Point(8, 48);
            this.Prv2FlowXonXoffRadioButton.Name = "Prv2FlowXonXoffRadioButton";
            this.Prv2FlowXonXoffRadioButton.Size = new System.Drawing.Size(104, 16);
            this.Prv2FlowXonXoffRadioButton.TabIndex = 1;
            this.Prv2FlowXonXoffRadioButton.Text = "Xon Xoff";
            // 
            // Prv2FlowNoneRadioButton
            // 
            this.Prv2FlowNoneRadioButton.Flat = true;
            this.Prv2FlowNoneRadioButton.Image = null;
            this.Prv2FlowNoneRadioButton.Location = new System.Drawing.Point(8, 24);
            this.Prv2FlowNoneRadioButton.Name = "Prv2FlowNoneRadioButton";
            this.Prv2FlowNoneRadioButton.Size = new System.Drawing.Size(104, 16);
            this.Prv2FlowNoneRadioButton.TabIndex = 0;
            this.Prv2FlowNoneRadioButton.Text = "None";
            // 
            // stiGroupBox7
            // 
            this.stiGroupBox7.Controls.Add(this.Prv2DataFilterPESRadioButton);
            this.stiGroupBox7.Controls.Add(this.Prv2DataFilterRAWRadioButton);
            this.stiGroupBox7.Location = new System.Drawing.Point(80, 152);
            this.stiGroupBox7.Name = "stiGroupBox7";
            this.stiGroupBox7.Padding = new System.Windows.Forms.Padding(6, 16, 6, 6);
            this.stiGroupBox7.ResHeight = 0;
            this.stiGroupBox7.Size = new System.Drawing.Size(120, 72);
            this.stiGroupBox7.TabIndex = 5;
            this.stiGroupBox7.Text = "Data Filter";
            // 
            // Prv2DataFilterPESRadioButton
            // 
            this.Prv2DataFilterPESRadioButton.Flat = true;
            this.Prv2DataFilterPESRadioButton.Image = null;
            this.Prv2DataFilterPESRadioButton.Location = new System.Drawing.Point(8, 48);
            this.Prv2DataFilterPESRadioButton.Name = "Prv2DataFilterPESRadioButton";
            this.Prv2DataFilterPESRadioButton.Size = new System.Drawing.Size(104, 16);
            this.Prv2DataFilterPESRadioButton.TabIndex = 3;
            this.Prv2DataFilterPESRadioButton.Text = "Get Data PES";
            // 
            // Prv2DataFilterRAWRadioButton
            // 
            this.Prv2DataFilterRAWRadioButton.Flat = true;
            this.Prv2DataFilterRAWRadioButton.Image = null;
            this.Prv2DataFilterRAWRadioButton.Location = new System.Drawing.Point(8, 24);
            this.Prv2DataFilterRAWRadioButton.Name = "Prv2DataFilterRAWRadioButton";
            this.Prv2DataFilterRAWRadioButton.Size = new System.Drawing.Size(104, 16);
            this.Prv2DataFilterRAWRadioButton.TabIndex = 2;
            this.Prv2DataFilterRAWRadioButton.Text = "Get Data RAW";
            // 
            // stiGroupBox9
            // 
            this.stiGroupBox9.Controls.Add(this.Prv2LSBFirstOutRadioButton);
            this.stiGroupBox9.Controls.Add(this.Prv2MSBFirstOutRadioButton);
            this.stiGroupBox9.Location = new System.Drawing.Point(152, 72);
            this.stiGroupBox9.Name = "stiGroupBox9";
            this.stiGroupBox9.Padding = new System.Windows.Forms.Padding(6, 16, 6, 6);
            this.stiGroupBox9.ResHeight = 0;
            this.stiGroupBox9.Size = new System.Drawing.Size(120, 72);
            this.stiGroupBox9.TabIndex = 3;
            this.stiGroupBox9.Text = "Data Format";
            // 
            // Prv2LSBFirstOutRadioButton
            // 
            this.Prv2LSBFirstOutRadioButton.Flat = true;
            this.Prv2LSBFirstOutRadioButton.Image = null;
            this.Prv2LSBFirstOutRadioButton.Location = new System.Drawing.Point(8, 48);
            this.Prv2LSBFirstOutRadioButton.Name = "Prv2LSBFirstOutRadioButton";
            this.Prv2LSBFirstOutRadioButton.Size = new System.Drawing.Size(104, 16);
            this.Prv2LSBFirstOutRadioButton.TabIndex = 3;
            this.Prv2LSBFirstOutRadioButton.Text = "LSB First Out";
            // 
            // Prv2MSBFirstOutRadioButton
            // 
            this.Prv2MSBFirstOutRadioButton.Flat = true;
            this.Prv2MSBFirstOutRadioButton.Image = null;
            this.Prv2MSBFirstOutRadioButton.Location = new System.Drawing.Point(8, 24);
            this.Prv2MSBFirstOutRadioButton.Name = "Prv2MSBFirstOutRadioButton";
            this.Prv2MSBFirstOutRadioButton.Size = new System.Drawing.Size(104, 16);
            this.Prv2MSBFirstOutRadioButton.TabIndex = 2;
            this.Prv2MSBFirstOutRadioButton.Text = "MSB First Out";
            // 
            // Prv2InputComboBox
            // 
            this.Prv2InputComboBox.Location = new System.Drawing.Point(66, 40);
            this.Prv2InputComboBox.Name = "Prv2InputComboBox";
            this.Prv2InputComboBox.Size = new System.Drawing.Size(94, 23);
            this.Prv2InputComboBox.TabIndex = 3;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(18, 43);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(48, 16);
            this.label8.TabIndex = 6;
            this.label8.Text = "Input :";
            // 
            // GenlockGroupBox
            // 
            this.GenlockGroupBox.Controls.Add(this.label13);
            this.GenlockGroupBox.Controls.Add(this.label12);
            this.GenlockGroupBox.Controls.Add(this.label11);
            this.GenlockGroupBox.Controls.Add(this.GenlockXOffsetTextBox);
            this.GenlockGroupBox.Controls.Add(this.GenlockYoffsetTextBox);
            this.GenlockGroupBox.Controls.Add(this.GenlockModeComboBox);
            this.GenlockGroupBox.Location = new System.Drawing.Point(262, 8);
            this.GenlockGroupBox.Name = "GenlockGroupBox";
            this.GenlockGroupBox.Padding = new System.Windows.Forms.Padding(6, 16, 6, 6);
            this.GenlockGroupBox.ResHeight = 0;
            this.GenlockGroupBox.Size = new System.Drawing.Size(242, 95);
            this.GenlockGroupBox.TabIndex = 3;
            this.GenlockGroupBox.Text = "Genlock";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(125, 67);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(59, 17);
            this.label13.TabIndex = 5;
            this.label13.Text = "Y Offset";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(28, 67);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(59, 17);
            this.label12.TabIndex = 4;
            this.label12.Text = "X Offset";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(19, 30);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(47, 17);
            this.label11.TabIndex = 3;
            this.label11.Text = "Mode:";
            // 
            // GenlockXOffsetTextBox
            // 
            this.GenlockXOffsetTextBox.Location = new System.Drawing.Point(88, 63);
            this.GenlockXOffsetTextBox.Name = "GenlockXOffsetTextBox";
            this.GenlockXOffsetTextBox.Size = new System.Drawing.Size(32, 22);
            this.GenlockXOffsetTextBox.TabIndex = 2;
            // 
            // GenlockYoffsetTextBox
            // 
            this.GenlockYoffsetTextBox.Location = new System.Drawing.Point(176, 63);
            this.GenlockYoffsetTextBox.Name = "GenlockYoffsetTextBox";
            this.GenlockYoffsetTextBox.Size = new System.Drawing.Size(32, 22);
            this.GenlockYoffsetTextBox.TabIndex = 1;
            // 
            // GenlockModeComboBox
            // 
            this.GenlockModeComboBox.FormattingEnabled = true;
            this.GenlockModeComboBox.Items.AddRange(new object[] {
            "Off",
            "External"});
            this.GenlockModeComboBox.Location = new System.Drawing.Point(62, 27);
            this.GenlockModeComboBox.Name = "GenlockModeComboBox";
            this.GenlockModeComboBox.Size = new System.Drawing.Size(108, 23);
            this.GenlockModeComboBox.TabIndex = 0;
            // 
            // MX1_2_GeneralDecoding
            // 
            this.Controls.Add(this.GenlockGroupBox);
            this.Controls.Add(this.PrivateDataGroupBox);
            this.Controls.Add(this.ApplyButton);
            this.Controls.Add(this.stiGroupBox1);
            this.Name = "MX1_2_GeneralDecoding";
            this.Size = new System.Drawing.Size(720, 456);
            this.Load += new System.EventHandler(this.MX1_2_GeneralDecoding_Load);
            this.stiGroupBox1.ResumeLayout(false);
            this.PrivateDataGroupBox.ResumeLayout(false);
            this.Prv1GroupBox.ResumeLayout(false);
            this.Prv1GroupBox.PerformLayout();
            this.stiGroupBox2.ResumeLayout(false);
            this.stiGroupBox3.ResumeLayout(false);
            this.stiGroupBox5.ResumeLayout(false);
            this.Prv2GroupBox.ResumeLayout(false);
            this.Prv2GroupBox.PerformLayout();
            this.stiGroupBox6.ResumeLayout(false);
            this.stiGroupBox7.ResumeLayout(false);
            this.stiGroupBox9.ResumeLayout(false);
            this.GenlockGroupBox.ResumeLayout(false);
            this.GenlockGroupBox.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// Validates the offsets, then sends the two TS output commands, the private data command
		/// for each channel with a serial type, and the genlock command if the unit supports it.
		/// The first failed send calls the loss handler and stops, so commands already sent stay
		/// applied.
		/// </summary>
		private void ApplyButton_Click(object sender, System.EventArgs e)
		{
            // Offsets are range-checked only when a mode after "Off" is selected; with Off or no
            // selection, this validation is skipped.
            if (GenlockModeComboBox.SelectedIndex > 0)
            {
                // Valid X range is 0 to 719. Convert.ToUInt32 throws instead of returning for
                // empty, non-numeric or negative text.
                if (Convert.ToUInt32(GenlockXOffsetTextBox.Text) > 719 ||
                        Convert.ToUInt32(GenlockXOffsetTextBox.Text) < 0)
                {
                    MessageBox.Show("Please insert a number between 0 and 719 in Genlock X Offset", "Error");
                    return;
                }
                // Valid Y range is 0 to 575, with the same conversion behaviour as the X check.
                if (Convert.ToUInt32(GenlockYoffsetTextBox.Text) > 575 ||
                    Convert.ToUInt32(GenlockYoffsetTextBox.Text) < 0)
                {
                    MessageBox.Show("Please insert a number between 0 and 575 in Genlock Y Offset", "Error");
                    return;
                }

            }
			// Starts from the packs the unit returns and overwrites only InputSrc from the UI.
			MX1_2_TSOutDataPack[] temp = m_Unit.SaveToTSOutDataPackArray();
           
			SaveUIToTSOutDataPack( ref temp);
            TSOutMX1_2_CommandMessage cmdmsg;
            // Both outputs are sent on every Apply, one fresh command per pack, for indexes 0 and
            // 1.
            for (int i = 0; i < 2; i++)
            {
                cmdmsg = new TSOutMX1_2_CommandMessage();
                cmdmsg.DataPack = temp[i];
                // SendMXMessage returning false counts as a lost connection.
                if (!m_Unit.Communicator.SendMXMessage(cmdmsg, m_Unit.Alias, false))
                {
                    m_ConnectionLossHandler.HandleConnectionLoss();
                    return;
                }
            }
            // Private data starts from the unit's packs, and only channels with a serial type are
            // overwritten from the UI.
            MX1_2_PrivateDataDataPack[] Prvtemp = m_Unit.SaveToPrivateDataPackArray();
            SaveUIToPrivateDataDataPack(ref Prvtemp);
            for (int i = 0; i < 2; i++)
            {
                // A channel with GUI_RS_NONE is neither saved nor sent.
                if ((m_Unit.SaveToConfigDataPack() as MX1_2_ConfigDataPack).SerialType[i] != MX1_2_SerialTypes.GUI_RS_NONE)
                {
                    PrivateDataMX1_2_CommandMessage prvDataCmdMsg = new PrivateDataMX1_2_CommandMessage();
                    prvDataCmdMsg.DataPack = Prvtemp[i];

                    if (!m_Unit.Communicator.SendMXMessage(prvDataCmdMsg, m_Unit.Alias, false))
                    {
                        m_ConnectionLossHandler.HandleConnectionLoss();
                        return;
                    }
                }
            }
            // Genlock is sent only when the config flag is set, which is also when its group box
            // is enabled.
            if ((m_Unit.SaveToConfigDataPack() as MX1_2_ConfigDataPack).Genlock == true)
            {
                GenlockMX1_2_CommandMessage GenlockCmdMessage = new GenlockMX1_2_CommandMessage();
                // Fills the new message's own DataPack, not the unit's cached genlock pack.
                SaveUIToGenlockDataPack(ref GenlockCmdMessage.DataPack);
                if (!m_Unit.Communicator.SendMXMessage(GenlockCmdMessage, m_Unit.Alias, false))
                {
                    m_ConnectionLossHandler.HandleConnectionLoss();
                    return;
                }
            }

		}
		#region MainTab Members
		#endregion
		#region IUITab Members
        /// <summary>
        /// Refreshes this tab from the device in a fixed order: output lists, both TS outputs,
        /// private data unless OldVersion, then genlock if supported. After a successful send, each
        /// request message's DataPack is loaded into the unit before anything is shown.
        /// </summary>
        public void GotSelected()
        {
            // The lists are rebuilt first so their CAM entries follow the unit's current CAM packs
            // before the output text is set.
            ArrangeASIOutputItems();
            TSOutMX1_2_RequestMessage MXRequestMessage;
            for (byte i = 0; i < 2; i++)
            {
                MXRequestMessage = new TSOutMX1_2_RequestMessage();
                // TSoutId picks output 0 or 1, and the reply is stored in the unit at the same
                // index.
                MXRequestMessage.DataPack.TSoutId = i;
                if (!m_Unit.Communicator.SendMXMessage(MXRequestMessage, m_Unit.Alias, false))
                {
                    m_ConnectionLossHandler.HandleConnectionLoss();
                    return;
                }
                m_Unit.LoadFromTSOutDataPack(MXRequestMessage.DataPack, i);
            }
            // Projection runs only after both outputs have been loaded into the unit.
            ProjectTSOutDataPackToUI(m_Unit.SaveToTSOutDataPackArray(), m_Unit.SaveToCamDataPackArray());

            if (m_Unit.OldVersion() == false)
            {
                for (byte i = 0; i < 2; i++)
                {
                    PrivateDataMX1_2_RequestMessage dataPackRequestMessage = new PrivateDataMX1_2_RequestMessage();
                    // DataChannelId picks channel 0 or 1, and the reply is stored in the unit at
                    // the same index.
                    dataPackRequestMessage.DataPack.DataChannelId = i;

                    if (!m_Unit.Communicator.SendMXMessage(dataPackRequestMessage, m_Unit.Alias, false))
                    {
                        m_ConnectionLossHandler.HandleConnectionLoss();
                        return;
                    }
                    m_Unit.LoadFromPrvDataDataPack(dataPackRequestMessage.DataPack, i);
                }
                // The rate lists are cleared inside the projection, so calling it on every
                // selection does not duplicate entries.
                ProjectPrivateDataDataPackToUI(m_Unit.SaveToPrivateDataPackArray());
            }
            else
            {
                // Older units get the private data group disabled instead of being queried.
                PrivateDataGroupBox.Enabled = false;
            }
           if ((m_Unit.SaveToConfigDataPack() as MX1_2_ConfigDataPack).Genlock == true)
               {
                   GenlockMX1_2_RequestMessage GenlockReqMsg = new GenlockMX1_2_RequestMessage();
                   // Unlike the other requests here, the genlock request uses the SendMXMessage
                   // overload that takes no unit alias.
                   if (!m_Unit.Communicator.SendMXMessage(GenlockReqMsg, false))
                   {
                       m_ConnectionLossHandler.HandleConnectionLoss();
                       return;
                   }
                   else
                   {
                       
                       // The reply is stored in the unit and shown from the same pack.
                       m_Unit.LoadFromGenlockDataPack(GenlockReqMsg.DataPack);
                       ProjectGenlockDataPackToUI(GenlockReqMsg.DataPack);
                   }
               }
           
        }
        /// <summary>
        /// Returns the fixed form type set at field initialization.
        /// </summary>
        public MX1_2_FormType GetFormType()
		{
            return m_FormType;
        }
		#endregion

        /// <summary>
        /// Picks the decoder from the last character of the input text: '2' (50) minus 1 minus 48
        /// gives 1, the zero-based index into m_Unit.Decoders. Empty text throws
        /// IndexOutOfRangeException.
        /// </summary>
        private void Prv2InputPIDSButton_Click(object sender, System.EventArgs e)
        {
            MXServicesForm sform = new MXServicesForm(m_Unit.Decoders[(byte)Prv2InputComboBox.Text[Prv2InputComboBox.Text.Length - 1]-1-48].DecoderServices, (byte)Prv2InputComboBox.Text[Prv2InputComboBox.Text.Length - 1], m_Unit.Communicator, MXServiceFormOpenType.ElementsOnly, m_Unit.Alias, MXType.MX1_2);
                                                                                                   
            // Only an OK result replaces the PID text, formatted as hex or decimal per the watcher
            // config.
            if ( sform.ShowDialog() == System.Windows.Forms.DialogResult.OK )
                Prv2InputPIDTextBox.Text = MXWatcherConfigGetter.GetConfig().DecToStringHexOrDec((uint)sform.MosaicPid.PID);
        }

        /// <summary>
        /// Same lookup for channel 0: "Decoder 1" ends in '1' (49), giving decoder index 0.
        /// </summary>
        private void Prv1InputPIDSButton_Click(object sender, System.EventArgs e)
        {
            MXServicesForm sform = new MXServicesForm(m_Unit.Decoders[(byte)Prv1InputComboBox.Text[Prv1InputComboBox.Text.Length - 1]-1-48].DecoderServices, (byte)Prv1InputComboBox.Text[Prv1InputComboBox.Text.Length - 1], m_Unit.Communicator, MXServiceFormOpenType.ElementsOnly, m_Unit.Alias, MXType.MX1_2);
                                                                                                                                                                               
            // The PID text changes only when the dialog closes with OK.
            if (sform.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                Prv1InputPIDTextBox.Text = MXWatcherConfigGetter.GetConfig().DecToStringHexOrDec((uint)sform.MosaicPid.PID);

        }

        private void MX1_2_GeneralDecoding_Load(object sender, EventArgs e)
        {

        }
	}
}
