/*
 * Shows one panel per decoder of an MX1_2 unit, and lets the user pick a decoder, change its input
 * source and SDI embedded audio setting, and send those settings to the unit. The constructor
 * first builds a label for each hardware input slot. It then sets the panel count from the card
 * type, fills the input combo box alongside the parallel CurrInputs code table, and draws the
 * panels from the unit's cached decoder and status data. Clicking a panel asks the unit for that
 * decoder's info and display data, caches the replies on Unit.Decoders, and opens the edit
 * controls. Apply builds command messages from those cached packs plus the UI values. Double-click
 * runs service selection. Every failed send calls the connection loss handler and stops the
 * handler early.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using MXFramework;
using MXMessageClasses.DataPacks;
using MXMessageClasses;
using PanelsComponent;
using OSProgressCSharp;

namespace MXWatcher
{
	/// <summary>
	/// Summary description for MX1_2_DecodersForm.
	/// </summary>
	public class MX1_2_DecodersForm : System.Windows.Forms.UserControl, IMXUnitControl, IUITab
	{
    #region GUI Members

    private System.Windows.Forms.Panel DecInfoPanel;

    private System.Windows.Forms.Label label1;

    private System.Windows.Forms.Panel DecAudVidDispPanel;

    /// <summary>
    /// Told about every failed send to the unit; each send path calls it and returns without
    /// updating the UI further.
    /// </summary>
    private IConnectionLossHandler m_ConnectionLossHandler;
    private Stimulsoft.Controls.StiComboBox DecInputComboBox;
    private Stimulsoft.Controls.StiButton VidInfButton;
    private Stimulsoft.Controls.StiButton AudInfoButton;
    private Stimulsoft.Controls.StiButton ApplyConfigurationButton;
    private Stimulsoft.Controls.StiButton ServiceSwitchTimerButton;

    #endregion
    /// <summary>
    /// The unit whose config, status and per-decoder caches this tab reads, and whose Communicator
    /// carries every request and command.
    /// </summary>
    private MXUnit m_Unit;
    public MXUnit Unit
    {
      get { return m_Unit; }
      set { m_Unit = value; }
    }
    #region GUI Components
    private PanelsComponent.PanelsComponent DecodersComponent;
    #endregion
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
    private bool Clicked = false;
    /// <summary>
    /// Index of the selected decoder panel, used as decoder id, display id and Unit.Decoders index.
    /// It is set only in DecodersComponent_PanelClicked, so it stays 0 until a panel is clicked.
    /// </summary>
    private byte CurrSelectedPanel = 0;
    /// <summary>
    /// Maps each combo box item index to the input code sent as InputSrc; the constructor fills it
    /// in the same order it adds items. Example: slots 0 and 3 present plus CAM 1 enabled give
    /// items [label0, label3, "CAM 1"] and CurrInputs beginning {0, 3, 8}.
    /// </summary>
    private byte[] CurrInputs = new byte[32];
    /// <summary>
    /// Display label for each hardware input slot, indexed by slot number and built by
    /// InputArranger; slots whose type it does not handle keep a null entry.
    /// </summary>
    private string[] InputStrings = new string[32];
    private Stimulsoft.Controls.StiButton DisplayInfoButton;
    private Stimulsoft.Controls.StiButton VBIInfoButton;
    private MX1_2_DisplayInfoForm m_DisInfoForm;
    private MX1_2_AudioInfoForm m_AudForm;
    private MXFramework.MX1_2_VideoInfoForm m_VidForm;
    private MX1_2_VBIInfoForm m_VBIInfo;
    private System.Windows.Forms.Label label2;
    private Stimulsoft.Controls.StiNumericUpDown SDIEmbeddedAudioCount;
    private Stimulsoft.Controls.StiButton BissInfoButton;
    private MX1_2_FormType m_FormType = MX1_2_FormType.MX1_2_DecoderFormType;

    /// <summary>
    /// Needs a unit whose config pack is an MX1_2_ConfigDataPack, because the pack is cast to that
    /// type throughout.
    /// </summary>
    public MX1_2_DecodersForm(MXUnit ForUnit, 
                                 IConnectionLossHandler ConnectionLossHandler)
		{
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();
      m_Unit = ForUnit;
      m_ConnectionLossHandler = ConnectionLossHandler;
      // Inner panels are not used; only the top-level panel count set below matters.
      DecodersComponent.InnerPanelCount = 0;

      // Labels must exist before the combo box loop below, which reads InputStrings by slot.
      InputArranger(((MX1_2_ConfigDataPack)Unit.SaveToConfigDataPack()).HwInputType);

      MXConfigDataPack ConfPack = m_Unit.SaveToConfigDataPack();
      if (null != ConfPack)
      {
        // The card type decides how many decoder panels are drawn: one, two, or one per decoder
        // for the BB_ASI card. Any other card type keeps the designer value of zero panels.
        switch(ConfPack.CardType)
        {
          case MXCardType.MX1_2_8ASI:
          case MXCardType.MX1_2_8IP:
          case MXCardType.MX1_2_8TS_Genlock:
          case MXCardType.MX1_2_8TS:
            DecodersComponent.PanelCount = 1;
            break;
          case MXCardType.MX1_2_8QAM:
          case MXCardType.MX1_2_8QPSK:
          case MXCardType.MX1_2_8QPSK_4B_CAM:
          case MXCardType.MX1_2_8_ATSC:
            DecodersComponent.PanelCount = 2;
            break;
          case MXCardType.MX1_2_8_BB_ASI:
            DecodersComponent.PanelCount = m_Unit.Decoders.Count;
            break;
        }
      }

      int CurrInputsCount = 0;
      // Scans all 32 hardware slots. Each present slot adds its label and records its slot number
      // at the next free CurrInputs position, so combo index and code stay aligned.
      for(byte i = 0 ; i < 32 ; i ++)
      {
        if(((MX1_2_ConfigDataPack)Unit.SaveToConfigDataPack()).HwInputType[i] != MX1_2_InputType.HW_INPUT_NONE)
        {
          this.DecInputComboBox.Items.Add(InputStrings[i]);
          CurrInputs[CurrInputsCount] = i;
          CurrInputsCount ++;
        }
      }

      // Each enabled CAM adds an item with a fixed input code, appended after the hardware inputs
      // in CAM order.
      if (((MX1_2_ConfigDataPack)Unit.SaveToConfigDataPack()).CAMCfg[0])
      {
        this.DecInputComboBox.Items.Add("CAM 1");
        CurrInputs[CurrInputsCount] = 8; 
        CurrInputsCount++;
      }
      if (((MX1_2_ConfigDataPack)Unit.SaveToConfigDataPack()).CAMCfg[1])
      {
        this.DecInputComboBox.Items.Add("CAM 2");
        CurrInputs[CurrInputsCount] = 9; 
        CurrInputsCount++;
      }
      if (((MX1_2_ConfigDataPack)Unit.SaveToConfigDataPack()).CAMCfg[2])
      {
        this.DecInputComboBox.Items.Add("CAM 3");
        CurrInputs[CurrInputsCount] = 20; 
        CurrInputsCount++;
      }
      if (((MX1_2_ConfigDataPack)Unit.SaveToConfigDataPack()).CAMCfg[3])
      {
        this.DecInputComboBox.Items.Add("CAM 4");
        CurrInputs[CurrInputsCount] = 21; 
        CurrInputsCount++;
      }

      // MUX and descrambler entries are offered only on the BB_ASI card, and only when the config
      // enables them.
      if (MXCardType.MX1_2_8_BB_ASI == ConfPack.CardType)
      {
        if (((MX1_2_ConfigDataPack)Unit.SaveToConfigDataPack()).MUXEnabled)
        {
          this.DecInputComboBox.Items.Add("MUX 1");
          CurrInputs[CurrInputsCount] = 26;
          CurrInputsCount ++;

          this.DecInputComboBox.Items.Add("MUX 2");
          CurrInputs[CurrInputsCount] = 27;
          CurrInputsCount ++;

          this.DecInputComboBox.Items.Add("MUX 3");
          CurrInputs[CurrInputsCount] = 28;
          CurrInputsCount ++;

          this.DecInputComboBox.Items.Add("MUX 4");
          CurrInputs[CurrInputsCount] = 29;
          CurrInputsCount ++;
        }
        if (((MX1_2_ConfigDataPack)Unit.SaveToConfigDataPack()).MCDBissCfg)
        {
          this.DecInputComboBox.Items.Add("DESCRAMBLER");
          CurrInputs[CurrInputsCount] = 31;
          CurrInputsCount ++;
        }
      }

      // Order matters: ProjectDecoderName clears and recreates all panel labels, so the alarm
      // labels from the status pack must be added after it.
      ProjectDecoderName();
      ProjectStatusDataPackToUI(Unit.SaveToStatusDataPack());
      ProjectConfigDataPackToUI((MX1_2_ConfigDataPack) Unit.SaveToConfigDataPack());
		}

    #region MX1_2 InputArranger
    /// <summary>
    /// Numbers the inputs of each type separately, counting from 1 in slot order. Example: {ASI,
    /// QPSK, ASI} gives "&lt;ASI&gt; 1", "&lt;QPSK&gt; 1", "&lt;ASI&gt; 2". Types not listed,
    /// including HW_INPUT_NONE, leave the entry unchanged. Inputs must have at most 32 entries to
    /// fit InputStrings.
    /// </summary>
    private void InputArranger(MX1_2_InputType[] Inputs)
    {
        int TempComVidNum = 1,
            TempAudioNum = 1,
            TempSDINum = 1,
            TempPIPOComVidNum = 1,
            TempPIPEComVidNum = 1,
            TempInjectComVidNum = 1,
            TempSpliceOComVidNum = 1,
            TempSpliceEComVidNum = 1,
            TempHDSDIInDirectionMappingOrSwitching = 1,
            TempBackcarrierNum = 1,  //MX1_9_
            TempHDSDINum = 1,        //MX1_9_
            TempExtendSDINum = 1;
        for (int i = 0; i < Inputs.Length; i++)
        {
            switch (Inputs[i])
            {
                case MX1_2_InputType.HW_INPUT_ASI:
                    InputStrings[i] = MX1_2_InputTypeConvertor.MX1_2_InputTypeToString(Inputs[i]) + " " + TempComVidNum;
                    TempComVidNum++;
                    break;
                case MX1_2_InputType.HW_INPUT_FASI:
                    InputStrings[i] = MX1_2_InputTypeConvertor.MX1_2_InputTypeToString(Inputs[i]) + " " + TempAudioNum;
                    TempAudioNum++;
                    break;
                case MX1_2_InputType.HW_INPUT_QPSK:
                    InputStrings[i] = MX1_2_InputTypeConvertor.MX1_2_InputTypeToString(Inputs[i]) + " " + TempSDINum;
                    TempSDINum++;
                    break;
                case MX1_2_InputType.HW_INPUT_8PSK:
                    InputStrings[i] = MX1_2_InputTypeConvertor.MX1_2_InputTypeToString(Inputs[i]) + " " + TempPIPOComVidNum;
                    TempPIPOComVidNum++;
                    break;
                case MX1_2_InputType.HW_INPUT_QAM:
                    InputStrings[i] = MX1_2_InputTypeConvertor.MX1_2_InputTypeToString(Inputs[i]) + " " + TempPIPEComVidNum;
                    TempPIPEComVidNum++;
                    break;
                case MX1_2_InputType.HW_INPUT_DS3:
                    InputStrings[i] = MX1_2_InputTypeConvertor.MX1_2_InputTypeToString(Inputs[i]) + " " + TempInjectComVidNum;
                    TempInjectComVidNum++;
                    break;
                case MX1_2_InputType.HW_INPUT_E3:
                    InputStrings[i] = MX1_2_InputTypeConvertor.MX1_2_InputTypeToString(Inputs[i]) + " " + TempSpliceOComVidNum;
                    TempSpliceOComVidNum++;
                    break;
                case MX1_2_InputType.HW_INPUT_IP:
                    InputStrings[i] = MX1_2_InputTypeConvertor.MX1_2_InputTypeToString(Inputs[i]) + " " + TempSpliceEComVidNum;
                    TempSpliceEComVidNum++;
                    break;
                case MX1_2_InputType.HW_INPUT_HDD:
                    InputStrings[i] = MX1_2_InputTypeConvertor.MX1_2_InputTypeToString(Inputs[i]) + " " + TempHDSDIInDirectionMappingOrSwitching;
                    TempHDSDIInDirectionMappingOrSwitching++;
                    break;
                case MX1_2_InputType.HW_INPUT_GE: //MX1_9_
                    InputStrings[i] = MX1_2_InputTypeConvertor.MX1_2_InputTypeToString(Inputs[i]) + " " + TempBackcarrierNum;
                    TempBackcarrierNum++;
                    break;
                case MX1_2_InputType.HW_INPUT_DVBT: //MX1_9_
                    InputStrings[i] = MX1_2_InputTypeConvertor.MX1_2_InputTypeToString(Inputs[i]) + " " + TempHDSDINum;
                    TempHDSDINum++;
                    break;
                case MX1_2_InputType.HW_INPUT_DVB_S2:
                    InputStrings[i] = MX1_2_InputTypeConvertor.MX1_2_InputTypeToString(Inputs[i]) + " " + TempExtendSDINum;
                    TempExtendSDINum++;
                    break;
            }
        }
    }
    #endregion

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed disposal releases the designer container; the base class then disposes
			// the child controls.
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
      this.DecInfoPanel = new System.Windows.Forms.Panel();
      this.label1 = new System.Windows.Forms.Label();
      this.DecAudVidDispPanel = new System.Windows.Forms.Panel();
      this.label2 = new System.Windows.Forms.Label();
      this.SDIEmbeddedAudioCount = new Stimulsoft.Controls.StiNumericUpDown();
      this.BissInfoButton = new Stimulsoft.Controls.StiButton();
      this.ApplyConfigurationButton = new Stimulsoft.Controls.StiButton();
      this.VBIInfoButton = new Stimulsoft.Controls.StiButton();
      this.DisplayInfoButton = new Stimulsoft.Controls.StiButton();
      this.ServiceSwitchTimerButton = new Stimulsoft.Controls.StiButton();
      this.AudInfoButton = new Stimulsoft.Controls.StiButton();
      this.VidInfButton = new Stimulsoft.Controls.StiButton();
      this.DecInputComboBox = new Stimulsoft.Controls.StiComboBox();
      this.DecodersComponent = new PanelsComponent.PanelsComponent();
      this.DecInfoPanel.SuspendLayout();
      this.DecAudVidDispPanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // DecInfoPanel
      // 
      this.DecInfoPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
      this.DecInfoPanel.Controls.Add(this.label1);
      this.DecInfoPanel.Controls.Add(this.DecAudVidDispPanel);
      this.DecInfoPanel.Controls.Add(this.DecInputComboBox);
      this.DecInfoPanel.Location = new System.Drawing.Point(8, 0);
      this.DecInfoPanel.Name = "DecInfoPanel";
      this.DecInfoPanel.Size = new System.Drawing.Size(168, 464);
      this.DecInfoPanel.TabIndex = 28;
      // 
      // label1
      // 
      this.label1.Location = new System.Drawing.Point(16, 16);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(40, 16);
      this.label1.TabIndex = 0;
      this.label1.Text = "Input:";
      // 
      // DecAudVidDispPanel
      // 
      this.DecAudVidDispPanel.Controls.Add(this.label2);
      this.DecAudVidDispPanel.Controls.Add(this.SDIEmbeddedAudioCount);
      this.DecAudVidDispPanel.Controls.Add(this.BissInfoButton);
      this.DecAudVidDispPanel.Controls.Add(this.ApplyConfigurationButton);
      this.DecAudVidDispPanel.Controls.Add(this.VBIInfoButton);
      this.DecAudVidDispPanel.Controls.Add(this.DisplayInfoButton);
      this.DecAudVidDispPanel.Controls.Add(this.ServiceSwitchTimerButton);
      this.DecAudVidDispPanel.Controls.Add(this.AudInfoButton);
      this.DecAudVidDispPanel.Controls.Add(this.VidInfButton);
      this.DecAudVidDispPanel.Location = new System.Drawing.Point(-16, 40);
      this.DecAudVidDispPanel.Name = "DecAudVidDispPanel";
      this.DecAudVidDispPanel.Size = new System.Drawing.Size(184, 392);
      this.DecAudVidDispPanel.TabIndex = 30;
      this.DecAudVidDispPanel.Visible = false;
      // 
      // label2
      // 
      this.label2.Location = new System.Drawing.Point(16, 152);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(120, 16);
      this.label2.TabIndex = 95;
      this.label2.Text = "SDI Embedded Audio:";
      // 
      // SDIEmbeddedAudioCount
      // 
      this.SDIEmbeddedAudioCount.BackColor = System.Drawing.SystemColors.Window;
      this.SDIEmbeddedAudioCount.Increment = 1;
      this.SDIEmbeddedAudioCount.Location = new System.Drawing.Point(136, 152);
      this.SDIEmbeddedAudioCount.Maximum = 2;
      this.SDIEmbeddedAudioCount.Name = "SDIEmbeddedAudioCount";
      this.SDIEmbeddedAudioCount.Size = new System.Drawing.Size(32, 16);
      this.SDIEmbeddedAudioCount.TabIndex = 94;
      this.SDIEmbeddedAudioCount.Value = 1;
      // 
      // BissInfoButton
      // 
      this.BissInfoButton.Location = new System.Drawing.Point(56, 112);
      this.BissInfoButton.Name = "BissInfoButton";
      this.BissInfoButton.Size = new System.Drawing.Size(72, 24);
      this.BissInfoButton.TabIndex = 93;
      this.BissInfoButton.Text = "BISS Info";
      this.BissInfoButton.UseVisualStyleBackColor = false;
      this.BissInfoButton.Click += new System.EventHandler(this.BissInfoButton_Click);
      // 
      // ApplyConfigurationButton
      // 
      this.ApplyConfigurationButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
      this.ApplyConfigurationButton.Enabled = false;
      this.ApplyConfigurationButton.Location = new System.Drawing.Point(19, 351);
      this.ApplyConfigurationButton.Name = "ApplyConfigurationButton";
      this.ApplyConfigurationButton.Size = new System.Drawing.Size(149, 24);
      this.ApplyConfigurationButton.TabIndex = 81;
      this.ApplyConfigurationButton.Text = "Apply Configuration";
      this.ApplyConfigurationButton.UseVisualStyleBackColor = false;
      this.ApplyConfigurationButton.Click += new System.EventHandler(this.ApplyConfigurationButton_Click);
      // 
      // VBIInfoButton
      // 
      this.VBIInfoButton.Location = new System.Drawing.Point(104, 80);
      this.VBIInfoButton.Name = "VBIInfoButton";
      this.VBIInfoButton.Size = new System.Drawing.Size(72, 24);
      this.VBIInfoButton.TabIndex = 91;
      this.VBIInfoButton.Text = "VBI Info";
      this.VBIInfoButton.UseVisualStyleBackColor = false;
      this.VBIInfoButton.Click += new System.EventHandler(this.VBIInfoButton_Click);
      // 
      // DisplayInfoButton
      // 
      this.DisplayInfoButton.Location = new System.Drawing.Point(16, 80);
      this.DisplayInfoButton.Name = "DisplayInfoButton";
      this.DisplayInfoButton.Size = new System.Drawing.Size(72, 24);
      this.DisplayInfoButton.TabIndex = 90;
      this.DisplayInfoButton.Text = "Display Info";
      this.DisplayInfoButton.UseVisualStyleBackColor = false;
      this.DisplayInfoButton.Click += new System.EventHandler(this.DisplayInfoButton_Click);
      // 
      // ServiceSwitchTimerButton
      // 
      this.ServiceSwitchTimerButton.Location = new System.Drawing.Point(28, 18);
      this.ServiceSwitchTimerButton.Name = "ServiceSwitchTimerButton";
      this.ServiceSwitchTimerButton.Size = new System.Drawing.Size(128, 24);
      this.ServiceSwitchTimerButton.TabIndex = 82;
      this.ServiceSwitchTimerButton.Text = "Service Switch Timer";
      this.ServiceSwitchTimerButton.UseVisualStyleBackColor = false;
      this.ServiceSwitchTimerButton.Click += new System.EventHandler(this.ServiceSwitchTimerButton_Click);
      // 
      // AudInfoButton
      // 
      this.AudInfoButton.Location = new System.Drawing.Point(16, 48);
      this.AudInfoButton.Name = "AudInfoButton";
      this.AudInfoButton.Size = new System.Drawing.Size(72, 24);
      this.AudInfoButton.TabIndex = 72;
      this.AudInfoButton.Text = "Audio Info";
      this.AudInfoButton.UseVisualStyleBackColor = false;
      this.AudInfoButton.Click += new System.EventHandler(this.AudInfoButton_Click);
      // 
      // VidInfButton
      // 
      this.VidInfButton.Location = new System.Drawing.Point(104, 48);
      this.VidInfButton.Name = "VidInfButton";
      this.VidInfButton.Size = new System.Drawing.Size(72, 24);
      this.VidInfButton.TabIndex = 71;
      this.VidInfButton.Text = "Video Info";
      this.VidInfButton.UseVisualStyleBackColor = false;
      this.VidInfButton.Click += new System.EventHandler(this.VidInfButton_Click);
      // 
      // DecInputComboBox
      // 
      this.DecInputComboBox.Enabled = false;
      this.DecInputComboBox.Location = new System.Drawing.Point(56, 13);
      this.DecInputComboBox.Name = "DecInputComboBox";
      this.DecInputComboBox.Size = new System.Drawing.Size(104, 21);
      this.DecInputComboBox.TabIndex = 71;
      // 
      // DecodersComponent
      // 
      this.DecodersComponent.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.DecodersComponent.InnerPanelCount = 0;
      this.DecodersComponent.Location = new System.Drawing.Point(182, 8);
      this.DecodersComponent.Name = "DecodersComponent";
      this.DecodersComponent.PanelCount = 0;
      this.DecodersComponent.Size = new System.Drawing.Size(535, 448);
      this.DecodersComponent.TabIndex = 29;
      this.DecodersComponent.Load += new System.EventHandler(this.DecodersComponent_Load);
      this.DecodersComponent.PanelDoubleClicked += new PanelsComponent.PanelsComponent.PanelDoubleClickedEventHandler(this.DecodersComponent_PanelDoubleClicked);
      this.DecodersComponent.PanelClicked += new PanelsComponent.PanelsComponent.PanelClickedEventHandler(this.DecodersComponent_PanelClicked);
      // 
      // MX1_2_DecodersForm
      // 
      this.Controls.Add(this.DecInfoPanel);
      this.Controls.Add(this.DecodersComponent);
      this.Name = "MX1_2_DecodersForm";
      this.Size = new System.Drawing.Size(720, 464);
      this.DecInfoPanel.ResumeLayout(false);
      this.DecAudVidDispPanel.ResumeLayout(false);
      this.ResumeLayout(false);

    }
		#endregion
    /// <summary>
    /// Input codes 0 through 5 count as board inputs. Example: code 3 gives true and code 8 gives
    /// false.
    /// </summary>
    private bool IsBoardInput(byte InputByte)
    {
      if ((InputByte >= 0) && 
        (InputByte <= 5))
        return true;
      else
        return false;
    }
    /// <summary>
    /// Turns the selected combo item back into its input code through CurrInputs; an item must be
    /// selected, because a SelectedIndex of -1 is not a valid index.
    /// </summary>
    private void SaveUIToDecoderInfoDataPack(ref MX1_2_DecoderInfoDataPack DataPack)
    {
      DataPack.InputSrc = CurrInputs[this.DecInputComboBox.SelectedIndex];
    }
    private void SaveUIToDisplayDataPack(ref MX1_2_DisplayDataPack DataPack)
    {
      // The spinner value is cast directly to the enum, so spinner values 1 and 2 map to the enum
      // members with those numbers.
      DataPack.SdiEmbeddedAudio = (MX1_2_SDI_Embedded_Audio)this.SDIEmbeddedAudioCount.Value;
    }
    /// <summary>
    /// On the BB_ASI card the shown name comes from the unit's board input table. Otherwise codes
    /// 0–5 use this tab's slot labels and other codes use the board inputs convertor. Example:
    /// InputSrc 8 goes to the convertor.
    /// </summary>
    private void ProjectDecoderInfoToUI(MX1_2_DecoderInfoDataPack DataPackToProject)
    {
      // For MX2
      MXConfigDataPack ConfPack = m_Unit.SaveToConfigDataPack();
      if (null != ConfPack)
      {
        switch(ConfPack.CardType)
        {
          case MXCardType.MX1_2_8_BB_ASI:
            // Returns early so the generic lookup below is skipped for this card.
            DecInputComboBox.Text = m_Unit.BoardInputs.GetInputName(DataPackToProject.InputSrc);
            return;
        }
      }

      if (this.IsBoardInput(DataPackToProject.InputSrc))
        DecInputComboBox.Text = InputStrings[DataPackToProject.InputSrc];
      else
        DecInputComboBox.Text = MX1_2_BoardInputsConvertor.MX1_2_BoardInputsToString((MX1_2_BoardInputs)DataPackToProject.InputSrc);

    }
    private void ProjectDisplayDataPackToUI(MX1_2_DisplayDataPack DataPackToProject)
    {
      // Clamps the reported value to the spinner maximum, which DecodersComponent_PanelClicked
      // sets to 1 or 2. Example: a reported 2 shows as 1 when the channel has no second audio.
      if ((int)DataPackToProject.SdiEmbeddedAudio > this.SDIEmbeddedAudioCount.Maximum)
        this.SDIEmbeddedAudioCount.Value = this.SDIEmbeddedAudioCount.Maximum;
      else
        this.SDIEmbeddedAudioCount.Value = (int)DataPackToProject.SdiEmbeddedAudio;
    }
    /// <summary>
    /// Rebuilds every panel's labels from the cached decoder info. Each label carries a key name
    /// that ReloadDecoder later looks up with GetLabelByName. The same three keys hold different
    /// text depending on whether the service is known, the ID is known but not yet in the service
    /// tables, or no service is set.
    /// </summary>
    private void ProjectDecoderName()
    {
      DecodersComponent.ClearPanels(); // First, we clear the control
      

      for (int i = 0; i < DecodersComponent.PanelCount; i ++)
      {
        // Always creates the name label first, at the top of the panel, under the key
        // ReloadDecoder and DecodersComponent_PanelClicked use to recolor the selected decoder.
        DecodersComponent.addLabelToPanel(i, new Point(0,0), "Decoder " + (i+1), 
          UIConsts.DecoderNameFont, UIConsts.DecoderNameFontColor, DockStyle.None,
          UIConsts.DecoderLabelNameText);
        // If the service id is <service_id> print info for the service
        MXService CurrService;
        // Services are looked up by the decimal string form of the service ID.
        CurrService = Unit.Decoders[i].DecoderServices.GetServiceByID(((MX1_2_DecoderInfoDataPack)Unit.Decoders[i].DecoderInfo).ServiceId.ToString());
        // A service ID of 0 means no service is set, so it is treated like an unknown service even
        // if a lookup matched.
        if ((null != CurrService) && (((MX1_2_DecoderInfoDataPack)Unit.Decoders[i].DecoderInfo).ServiceId != 0))
        {
          // Print the order and flow of the information here:
          if (CurrService.ServiceName != "") // Print the name of the service
            DecodersComponent.addLabelToPanel(i, new Point(0,60), "Service Name: " + 
              CurrService.ServiceName, UIConsts.DecoderServiceNameFont, UIConsts.DecoderServiceNameFontColor,
              DockStyle.None, UIConsts.DecoderLabelServiceNameText);

          // An empty provider name adds no label in this branch.
          if (CurrService.ServiceProviderName != "") // Print the name of the service provider
            DecodersComponent.addLabelToPanel(i, new Point(2,86), "Provider Name: " + 
            CurrService.ServiceProviderName, UIConsts.DecoderServiceProviderFont, UIConsts.DecoderServiceProviderFontColor,
              DockStyle.None, UIConsts.DecoderLabelServiceProviderText);

          // DecToStringHexOrDec formats the ID as hex or decimal according to the watcher config.
          DecodersComponent.addLabelToPanel(i, new Point(0, 104), "Service ID: " +
            MXWatcherConfigGetter.GetConfig().DecToStringHexOrDec(((MX1_2_DecoderInfoDataPack)Unit.Decoders[i].DecoderInfo).ServiceId), UIConsts.DecoderServiceNameFont, UIConsts.DecoderServiceNameFontColor,
            DockStyle.None, UIConsts.DecoderLabelServiceIDText);

        }
        else
        {
          // If we had no service defined (Service ID == 0) or we got a service ID before the service tables got out
          // Print a different format
          if (((MX1_2_DecoderInfoDataPack)Unit.Decoders[i].DecoderInfo).ServiceId != 0)
          {
            // The ID is set but the service tables do not list it. Empty name and provider labels
            // are still created so their keys exist for later in-place updates.
            DecodersComponent.addLabelToPanel(i, new Point(0,104), "Service ID: " + 
              MXWatcherConfigGetter.GetConfig().DecToStringHexOrDec(((MX1_2_DecoderInfoDataPack)Unit.Decoders[i].DecoderInfo).ServiceId), UIConsts.DecoderServiceNameFont, UIConsts.DecoderServiceNameFontColor,
              DockStyle.None, UIConsts.DecoderLabelServiceIDText);

            DecodersComponent.addLabelToPanel(i, new Point(0,60), "", UIConsts.DecoderServiceNameFont, UIConsts.DecoderServiceNameFontColor,
              DockStyle.None, UIConsts.DecoderLabelServiceNameText);

            DecodersComponent.addLabelToPanel(i, new Point(2,86), "", UIConsts.DecoderServiceProviderFont, UIConsts.DecoderServiceProviderFontColor,
              DockStyle.None, UIConsts.DecoderLabelServiceProviderText);
          }
          else
          {
            // Print PIDs
            DecodersComponent.addLabelToPanel(i, new Point(0,60), "Video PID: " + 
              MXWatcherConfigGetter.GetConfig().DecToStringHexOrDec(((MX1_2_DecoderInfoDataPack)Unit.Decoders[i].DecoderInfo).VideoPid), 
              UIConsts.DecoderServiceNameFont, UIConsts.DecoderServiceNameFontColor,
              DockStyle.None, UIConsts.DecoderLabelServiceNameText);

            // In the no-service case, the provider key holds the first audio PID and the name key
            // (above) holds the video PID.
            DecodersComponent.addLabelToPanel(i, new Point(2,86), "Audio PID (1): " + 
              MXWatcherConfigGetter.GetConfig().DecToStringHexOrDec(((MX1_2_DecoderInfoDataPack)Unit.Decoders[i].DecoderInfo).AudioPid_1), 
              UIConsts.DecoderServiceProviderFont, UIConsts.DecoderServiceProviderFontColor,
              DockStyle.None, UIConsts.DecoderLabelServiceProviderText);
            
            // The ID key shows the second audio PID only when the channel config says a second
            // audio exists; otherwise the label is created empty.
            DecodersComponent.addLabelToPanel(i, new Point(0,104),
              ((MX1_2_ConfigDataPack)Unit.SaveToConfigDataPack()).ChannelCfg[i].ChannAudio[1].AudioExist?"Audio PID (2): " + 
              MXWatcherConfigGetter.GetConfig().DecToStringHexOrDec(((MX1_2_DecoderInfoDataPack)Unit.Decoders[i].DecoderInfo).AudioPid_2):"", 
              UIConsts.DecoderServiceProviderFont, UIConsts.DecoderServiceProviderFontColor,
              DockStyle.None, UIConsts.DecoderLabelServiceIDText);
          }
        }
      }
    }
    private void ProjectConfigDataPackToUI(MX1_2_ConfigDataPack DataPackToProject)
    {
      // The BISS button is hidden when MCDBissCfg is set; in that case the BB_ASI card lists a
      // DESCRAMBLER input instead.
      if (DataPackToProject.MCDBissCfg)
        this.BissInfoButton.Visible = false;
      else
        this.BissInfoButton.Visible = true;
    }
    /// <summary>
    /// Draws each decoder's alarm strings docked at the bottom of its panel, stacked upward 20
    /// pixels apart. Example: with a panel height of 200, alarms land at y = 200, 180, 160. A null
    /// status pack or null DecAlarms draws nothing. DecAlarms needs an entry for every decoder in
    /// Unit.Decoders.
    /// </summary>
    public void ProjectStatusDataPackToUI(MXStatusDataPack StatusToProject)
    {
      int AlarmLineHeight = DecodersComponent.CalculateEachPanelHeight();
      if (StatusToProject != null)
      {
        if (StatusToProject.DecAlarms != null)
        {
          for (int i = 0; i < Unit.Decoders.Count ; i ++)
            for (int j = 0 ; j < StatusToProject.DecAlarms[i].Count ; j ++)
              DecodersComponent.addLabelToPanel(i, new Point(0, AlarmLineHeight-(20*j)),
                StatusToProject.DecAlarms[i][j], UIConsts.DecoderAlarmsFont,
                UIConsts.DecoderAlarmsFontColor, DockStyle.Bottom, "");
        }
      }
    }
    /// <summary>
    /// Re-requests the selected decoder's info and display data, as a panel click does. It then
    /// updates the existing keyed labels of all panels in place instead of recreating them.
    /// </summary>
    private void ReloadDecoder()
    {
      DecoderMX1_2_RequestMessage Msg = new DecoderMX1_2_RequestMessage();
      Msg.DataPack.DecoderId = CurrSelectedPanel;
      // After the send, Msg.DataPack is read as the unit's reply and cached.
      if (!m_Unit.Communicator.SendMXMessage(Msg, this.Unit.Alias, true))
      {
        m_ConnectionLossHandler.HandleConnectionLoss();
        return;
      }
      Unit.Decoders[CurrSelectedPanel].DecoderInfo = Msg.DataPack;
      ProjectDecoderInfoToUI((MX1_2_DecoderInfoDataPack)m_Unit.Decoders[DecodersComponent.SelectedPanel].DecoderInfo);

      // Send a Display request as well to get Display data
      DisplayMX1_2_RequestMessage DispMsg = new DisplayMX1_2_RequestMessage();
      // Decoder id and display id are both the panel index.
      DispMsg.DataPack.DecoderId = CurrSelectedPanel;
      DispMsg.DataPack.DisplayId = CurrSelectedPanel;
      if (!m_Unit.Communicator.SendMXMessage(DispMsg, this.Unit.Alias, true))
      {
        m_ConnectionLossHandler.HandleConnectionLoss();
        return;
      }
      ProjectDisplayDataPackToUI(DispMsg.DataPack);
      // Cached so ApplyConfigurationButton_Click can base its display command on the latest
      // display data.
      Unit.Decoders[CurrSelectedPanel].DisplayData = DispMsg.DataPack;

      // Update Txt
      Label Dummy;
      for (int i = 0 ; i < DecodersComponent.PanelCount ; i ++)
      {
        // select the name of the mediator as "DecoderPanel+Index+.LABEL_NAME"
        Dummy = DecodersComponent.GetLabelByName(i, UIConsts.DecoderLabelNameText);

        // Highlights the selected decoder's name and resets the others.
        if (i == DecodersComponent.SelectedPanel)
          Dummy.ForeColor = UIConsts.SelectedDecoderNameColor;
        else
          Dummy.ForeColor = UIConsts.DecoderNameFontColor;
        
        MXService CurrService;
        CurrService = Unit.Decoders[i].DecoderServices.GetServiceByID(((MX1_2_DecoderInfoDataPack)Unit.Decoders[i].DecoderInfo).ServiceId.ToString());
        
        // Same three cases as ProjectDecoderName, writing into the labels that already exist.
        if ((null != CurrService) && (((MX1_2_DecoderInfoDataPack)Unit.Decoders[i].DecoderInfo).ServiceId != 0))
        {
          // Print the order and flow of the information here:
          // Print the name of the service
          Dummy = DecodersComponent.GetLabelByName(i, UIConsts.DecoderLabelServiceNameText);
          Dummy.Text = "Service Name: " + CurrService.ServiceName;

          // Print the name of the service provider
          Dummy = DecodersComponent.GetLabelByName(i, UIConsts.DecoderLabelServiceProviderText);
          Dummy.Text = "Provider Name: " + CurrService.ServiceProviderName;

          Dummy = DecodersComponent.GetLabelByName(i, UIConsts.DecoderLabelServiceIDText);
          Dummy.Text = "Service ID: " + 
            MXWatcherConfigGetter.GetConfig().DecToStringHexOrDec(((MX1_2_DecoderInfoDataPack)Unit.Decoders[i].DecoderInfo).ServiceId);
        }
        else
        {
          // If we had no service defined (Service Id == 0) print different format
          if (((MX1_2_DecoderInfoDataPack)Unit.Decoders[i].DecoderInfo).ServiceId != 0)
          {
            Dummy = DecodersComponent.GetLabelByName(i, UIConsts.DecoderLabelServiceIDText);
            Dummy.Text = "Service ID: " + 
              MXWatcherConfigGetter.GetConfig().DecToStringHexOrDec(((MX1_2_DecoderInfoDataPack)Unit.Decoders[i].DecoderInfo).ServiceId);
            
            Dummy = DecodersComponent.GetLabelByName(i, UIConsts.DecoderLabelServiceNameText);
            Dummy.Text = "";

            Dummy = DecodersComponent.GetLabelByName(i, UIConsts.DecoderLabelServiceProviderText);
            Dummy.Text = "";
          }
          else
          {
            // Print PIDs
            Dummy = DecodersComponent.GetLabelByName(i, UIConsts.DecoderLabelServiceIDText);
            Dummy.Text = "Video PID: " + 
              MXWatcherConfigGetter.GetConfig().DecToStringHexOrDec(((MX1_2_DecoderInfoDataPack)Unit.Decoders[i].DecoderInfo).VideoPid);

            Dummy = DecodersComponent.GetLabelByName(i, UIConsts.DecoderLabelServiceProviderText);
            Dummy.Text = "Audio PID (1): " + 
              MXWatcherConfigGetter.GetConfig().DecToStringHexOrDec(((MX1_2_DecoderInfoDataPack)Unit.Decoders[i].DecoderInfo).AudioPid_1);

            Dummy = DecodersComponent.GetLabelByName(i, UIConsts.DecoderLabelServiceNameText);
            Dummy.Text = ((MX1_2_ConfigDataPack)Unit.SaveToConfigDataPack()).ChannelCfg[i].ChannAudio[1].AudioExist?"Audio PID (2): " + 
              MXWatcherConfigGetter.GetConfig().DecToStringHexOrDec(((MX1_2_DecoderInfoDataPack)Unit.Decoders[i].DecoderInfo).AudioPid_2):"";
          }
        }
      }
    }
    

    /// <summary>
    /// Handles a panel click. It fetches the clicked decoder's info and display data, caches them,
    /// shows them, and opens the edit controls. A failed send returns before the edit panel is
    /// shown or the combo box is enabled.
    /// </summary>
    private void DecodersComponent_PanelClicked(object sender, PanelsComponent.PanelEventArgs e)
    {
      // A negative index means no panel is selected.
      if (DecodersComponent.SelectedPanel < 0)
        return;
        
      Clicked = true;
      CurrSelectedPanel = (byte)this.DecodersComponent.SelectedPanel;

      // The maximum must be set before ProjectDisplayDataPackToUI below, which clamps the reported
      // value to it.
      if (((MX1_2_ConfigDataPack)Unit.SaveToConfigDataPack()).ChannelCfg[CurrSelectedPanel].ChannAudio[1].AudioExist == true)
        this.SDIEmbeddedAudioCount.Maximum = 2;
      else
        this.SDIEmbeddedAudioCount.Maximum = 1;

      DecoderMX1_2_RequestMessage DecMsg = new DecoderMX1_2_RequestMessage();
      DecMsg.DataPack.DecoderId = CurrSelectedPanel;
      if (!Unit.Communicator.SendMXMessage(DecMsg, Unit.Alias, true))
      {
        m_ConnectionLossHandler.HandleConnectionLoss();
        return;
      }
      // The reply is cached on the unit first, and then the cached data is shown.
      Unit.Decoders[CurrSelectedPanel].DecoderInfo = DecMsg.DataPack;
      ProjectDecoderInfoToUI((MX1_2_DecoderInfoDataPack)m_Unit.Decoders[DecodersComponent.SelectedPanel].DecoderInfo);
      
      // Send a Display request as well to get Display data
      DisplayMX1_2_RequestMessage DispMsg = new DisplayMX1_2_RequestMessage();
      DispMsg.DataPack.DecoderId = CurrSelectedPanel;
      DispMsg.DataPack.DisplayId = CurrSelectedPanel;
      if (!Unit.Communicator.SendMXMessage(DispMsg, Unit.Alias, true))
      {
        m_ConnectionLossHandler.HandleConnectionLoss();
        return;
      }
      ProjectDisplayDataPackToUI(DispMsg.DataPack);
      // This cached pack is what ApplyConfigurationButton_Click later edits and sends.
      Unit.Decoders[CurrSelectedPanel].DisplayData = DispMsg.DataPack;

      // select the name of the mediator as "DecoderPanel+Index+.LABEL_NAME"
      Label Dummy;
      // Only recolors the name labels; service text is left as ProjectDecoderName drew it.
      for (int i = 0 ; i < DecodersComponent.PanelCount ; i ++)
      {
        Dummy = DecodersComponent.GetLabelByName(i, UIConsts.DecoderLabelNameText);
        if (i == DecodersComponent.SelectedPanel)
          Dummy.ForeColor = UIConsts.SelectedDecoderNameColor;
        else
          Dummy.ForeColor = UIConsts.DecoderNameFontColor;
      }

      // Editing controls open only after both replies arrived.
      DecAudVidDispPanel.Visible = true;

      ApplyConfigurationButton.Enabled = true;
      DecInputComboBox.Enabled = true;

      Clicked = false;
      DecInputComboBox.BackColor = SystemColors.Window;
    }

    /// <summary>
    /// Called when this tab becomes the selected tab. It reloads the selected decoder if there is
    /// one. It then reloads each info form opened from this tab when the matching refresh flag in
    /// the status pack is set. The VBI form is gated on the DisplayRefresh flag.
    /// </summary>
    public void GotSelected()
    {
      // Ask the selected panel for processing of its parameters
      if (DecodersComponent.SelectedPanel >= 0)
        this.ReloadDecoder();

      // If there SHOULD BE a Audio Form and it is active, reload it!
      if ((null != m_AudForm) && (((MX1_2_StatusDataPack)Unit.SaveToStatusDataPack()).AudioRefresh))
        m_AudForm.ReloadButton_Click(new Object(), new EventArgs());

      // If there SHOULD BE a Video Form and it is active, reload it!
      if ((null != m_VidForm) && (((MX1_2_StatusDataPack)Unit.SaveToStatusDataPack()).VideoRefresh))
        m_VidForm.ReloadButton_Click(new Object(), new EventArgs());

      // If there SHOULD BE a Display Form and it is active, reload it!
      if ((null != m_DisInfoForm) && (((MX1_2_StatusDataPack)Unit.SaveToStatusDataPack()).DisplayRefresh))
        m_DisInfoForm.ReloadButton_Click(new Object(), new EventArgs());

      // If there SHOULD BE a VBI Form and it is active, reload it!
      if ((null != m_VBIInfo) && (((MX1_2_StatusDataPack)Unit.SaveToStatusDataPack()).DisplayRefresh))
        m_VBIInfo.ReloadButton_Click(new Object(), new EventArgs());
    }

    /// <summary>
    /// Identifies this tab as the decoder form type.
    /// </summary>
    public MX1_2_FormType GetFormType()
    {
      return m_FormType;
    }

    /// <summary>
    /// Handles a panel double-click. It loads the decoder's services, shows the service selection
    /// dialog, and on OK sends a decoder command with the chosen service, then redraws the panels.
    /// </summary>
    private void DecodersComponent_PanelDoubleClicked(object sender, PanelsComponent.PanelEventArgs e)
    {
      // Disable "unsupported service" error pop ups
      // since the user will be receiving options to choose
      try
      {
        // Suppresses connection popups while services load. The finally block restores the flag
        // even if loading throws.
        ConnectionAttempt.IgnoreShow = true;     
        
        // Load the services to the relevant leaf
        Unit.LoadServicesForMX1_2_Decoder(e.PanelNumber);
      }
      finally
      {
        ConnectionAttempt.IgnoreShow = false;
      }


      // Show the service selection form
      MXServicesForm SelForm = new MXServicesForm(Unit.Decoders[e.PanelNumber].DecoderServices, 
                                                  7+e.PanelNumber,
                                                  Unit.Communicator, 
                                                  MXServiceFormOpenType.ServicesOnly, 
                                                  Unit.Alias, MXType.MX1_2);
      // Only an OK result sends anything; cancelling leaves the unit and the UI unchanged.
      if (SelForm.ShowDialog() == DialogResult.OK)
      {
        // Update that we have a service id
        MX1_2_DecoderInfoDataPack CopyDataPack;
        // Starts from the unit's decoder pack for this panel and lets the dialog write the chosen
        // service into it.
        CopyDataPack = (MX1_2_DecoderInfoDataPack)Unit.SaveToDecoderDataPack().Decoders[e.PanelNumber];
        SelForm.SaveUIToMX1_2_DataPack(ref CopyDataPack);
        
        DecoderMX1_2_CommandMessage Msg = new DecoderMX1_2_CommandMessage();
        Msg.DataPack = CopyDataPack;
       
        // Unlike the other send paths, this one also marks the unit disconnected before calling
        // the handler.
        if (!m_Unit.Communicator.SendMXMessage(Msg, false))
        {
          // Mark the connection as lost
          Unit.Connected = false;
          m_ConnectionLossHandler.HandleConnectionLoss();
          return;
        }
        // Caches the sent pack so ProjectDecoderName draws the new service.
        Unit.Decoders[e.PanelNumber].DecoderInfo = Msg.DataPack;

        // Closes the edit state; the user must click a panel again to edit.
        DecAudVidDispPanel.Visible = false;
        ProjectDecoderName();
        DecInputComboBox.Enabled = false;

        ApplyConfigurationButton.Enabled = false;
      }
    }





    /// <summary>
    /// Sends the selected decoder's settings. The decoder command takes the unit's decoder pack
    /// with the chosen input. The display command takes the cached DisplayData with the spinner
    /// value. The decoder command goes first, so if it fails the display command is not sent.
    /// </summary>
    private void ApplyConfigurationButton_Click(object sender, System.EventArgs e)
    {
      if (DecodersComponent.SelectedPanel < 0)
        return;
        
      MX1_2_DecoderInfoDataPack CopyDataPack;
      // The index is CurrSelectedPanel, set by the last panel click.
      CopyDataPack = (MX1_2_DecoderInfoDataPack)(Unit.SaveToDecoderDataPack().Decoders[(int)CurrSelectedPanel]);

      SaveUIToDecoderInfoDataPack(ref CopyDataPack);

      DecoderMX1_2_CommandMessage DecMsg = new DecoderMX1_2_CommandMessage();
      DecMsg.DataPack = CopyDataPack;
      if (!Unit.Communicator.SendMXMessage(DecMsg, Unit.Alias, false))
      {
        m_ConnectionLossHandler.HandleConnectionLoss();
        return;
      }
      
      // Now send a display card message as well
      DisplayMX1_2_CommandMessage DispMsg = new DisplayMX1_2_CommandMessage();
      // Reuses the display pack cached by the last click or reload, so a panel must have been
      // clicked before Apply is enabled.
      DispMsg.DataPack = Unit.Decoders[CurrSelectedPanel].DisplayData;
      DispMsg.DataPack.DecoderId = CurrSelectedPanel;
      DispMsg.DataPack.DisplayId = CurrSelectedPanel;
      SaveUIToDisplayDataPack(ref DispMsg.DataPack);
      if (!Unit.Communicator.SendMXMessage(DispMsg, Unit.Alias, false))
      {
        m_ConnectionLossHandler.HandleConnectionLoss();
        return;
      }

      // After both sends succeed the edit controls close again until the next panel click.
      DecAudVidDispPanel.Visible = false;
      this.ProjectDecoderName();
      // Shows the input from the pack just sent, so the combo box reflects the applied choice.
      ProjectDecoderInfoToUI(CopyDataPack);
      DecInputComboBox.Enabled = false;

      ApplyConfigurationButton.Enabled = false;
    }

    private void VidInfButton_Click(object sender, System.EventArgs e)
    {
      // The reference is kept so GotSelected can reload this form when the tab is selected again;
      // each click opens a new form.
      m_VidForm = new MX1_2_VideoInfoForm(Unit, m_ConnectionLossHandler, CurrSelectedPanel);
      m_VidForm.Show();
    }

    private void AudInfoButton_Click(object sender, System.EventArgs e)
    {
      m_AudForm = new MX1_2_AudioInfoForm(Unit, m_ConnectionLossHandler, CurrSelectedPanel);
      m_AudForm.Show();
    }
    /// <summary>
    /// Created on first use and reused for later clicks.
    /// </summary>
    DecoderTimer DecoderTimerForm = null;
    private void ServiceSwitchTimerButton_Click(object sender, System.EventArgs e)
    {
      if (DecoderTimerForm == null)
        DecoderTimerForm = new DecoderTimer(m_Unit);

      // Reloads the timer form with the current selection each time, which is -1 if no panel is
      // selected.
      DecoderTimerForm.LoadDecoderId(DecodersComponent.SelectedPanel);
      DecoderTimerForm.ShowDialog();
    }

    private void DisplayInfoButton_Click(object sender, System.EventArgs e)
    {
      m_DisInfoForm = new MX1_2_DisplayInfoForm(Unit, CurrSelectedPanel, m_ConnectionLossHandler);
      m_DisInfoForm.Show();
    }

    private void BissInfoButton_Click(object sender, System.EventArgs e)
    {
      // The BISS form is not kept, so GotSelected never reloads it.
      MX1_2_BISSForm BissForm = new MX1_2_BISSForm(Unit, CurrSelectedPanel, m_ConnectionLossHandler, MX1_2_BISSOpenType.BISS_NORMAL,null, 0);
      BissForm.Show();
    }

    private void VBIInfoButton_Click(object sender, System.EventArgs e)
    {
      m_VBIInfo = new MX1_2_VBIInfoForm(Unit, CurrSelectedPanel, m_ConnectionLossHandler);
      m_VBIInfo.Show();
    }

    /// <summary>
    /// Wired to the panels component Load event but does nothing.
    /// </summary>
    private void DecodersComponent_Load(object sender, System.EventArgs e)
    {
    
    }
  }
}
