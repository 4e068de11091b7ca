/*
 * Shows and edits the receiver settings of one MX4/16 unit as a tab, and sends edited settings
 * back to the unit. Data comes in two ways: when the Unit property is set, from the unit's saved
 * packs; when the tab is selected, from a request message. In both cases
 * ProjectReceiverDataPackToUI writes the pack into the controls and picks the LNB layout or the
 * QAM layout from the config pack's RfType. Apply starts from the unit's current receiver pack,
 * overlays the control values through SaveReceiverUIToDataPack, and sends a command message. A
 * failed send marks the unit disconnected and calls the connection loss handler. The Viterbi combo
 * indexes and the QAM button order are mapped in both directions, so the projecting and saving
 * methods must be changed together.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using MXFramework;
using MXMessageClasses.DataPacks;
using MXMessageClasses;

namespace MXWatcher
{
	/// <summary>
	/// Summary description for MX4_16_ReceiverForm.
	/// </summary>
	public class MX4_16_ReceiverForm : UserControl, MXFramework.IMXUnitControl, MXFramework.IMX16Form, IUITab
	{
		/// <summary>
		/// Holds the mode last set through SwitchToMode or one of the SwitchTo methods.
		/// </summary>
		MXFramework.MX16Mode m_MX16Mode = MX16Mode.InNormalMode;

		/// <summary>
		/// Edit flags for the two polarization DC boxes. Each Change/Set button press flips one
		/// flag and passes it to the matching Set...EditState method; Apply forces the boxes
		/// read-only but leaves these flags as they are.
		/// </summary>
		bool m_HorizontalPolarizationEditable = false;
		bool m_VerticalPolarizationEditable = false;

		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.Label LNBFreqLabel;
		private System.Windows.Forms.Label label2;
		private Stimulsoft.Controls.StiButton LNBStat;
		private System.ComponentModel.Container components = null;
		private Stimulsoft.Controls.StiButton ReceiverApplyBtn;
		private Stimulsoft.Controls.StiGroupBox ViterbiGroupBox;
		private Stimulsoft.Controls.StiRadioButton AutoViterbiRadioBtn;
		private Stimulsoft.Controls.StiRadioButton ManualViterbiRadioBtn;
		private Stimulsoft.Controls.StiComboBox ViterbiCombo;
		private Stimulsoft.Controls.StiGroupBox PolarizationGroupBox;
		private Stimulsoft.Controls.StiRadioButton PolarizationOffRadioBtn;
		private Stimulsoft.Controls.StiRadioButton HorizontalPolarizationRadioBtn;
		private Stimulsoft.Controls.StiRadioButton VerticalPolarizationRadioBtn;
		private Stimulsoft.Controls.StiTextBox HorizontalPolarizationTextBox;
		private Stimulsoft.Controls.StiTextBox VerticalPolarizationTextBox;

		/// <summary>
		/// GetFormType returns this field unchanged.
		/// </summary>
		private MXFramework.MX1_2_FormType m_FormType = MX1_2_FormType.MX1_2_UnknownFormType;
		/// <summary>
		/// Unit shown by this tab. Assign it through the Unit property so the controls are
		/// refreshed at the same time.
		/// </summary>
		private MXFramework.MXUnit m_Unit; 
		/// <summary>
		/// Called by Apply and GotSelected when SendMXMessage returns false.
		/// </summary>
		private IConnectionLossHandler m_ConnectionLossHandler;

		private Stimulsoft.Controls.StiButton ChangeHorizontalPolarizationBtn;
		private Stimulsoft.Controls.StiButton ChangeVerticalPolarizationBtn;
		private Stimulsoft.Controls.StiTextBox InputFrequencyTextBox;
		private Stimulsoft.Controls.StiTextBox SymbolRateTextBox;
		private Stimulsoft.Controls.StiTextBox LNBFrequencyTextBox;
		private Stimulsoft.Controls.StiGroupBox QAMGroupBox1;
		private Stimulsoft.Controls.StiRadioButton QAM16;
		private Stimulsoft.Controls.StiRadioButton QAM32;
		private Stimulsoft.Controls.StiRadioButton QAM64;
		private Stimulsoft.Controls.StiRadioButton QAM128;
		private Stimulsoft.Controls.StiRadioButton QAM256;
		private System.Windows.Forms.Panel HorizontalPolarizationPanel;
		private System.Windows.Forms.Panel VerticalPolarizationPanel;
		private Stimulsoft.Controls.StiCheckBox KHz22ControlCheckBox;

		public MX4_16_ReceiverForm(MXUnit ForUnit, IConnectionLossHandler ConnectionLossHandler)
		{		
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// This assignment must come after InitializeComponent, because the Unit setter writes
			// into controls that InitializeComponent creates; in the other order the setter would
			// meet null control fields.
			Unit = ForUnit;
			m_ConnectionLossHandler = ConnectionLossHandler;

			// The check compares the field against its own initializer, so m_MX16Mode stays in
			// normal mode until SwitchToMode is called.
			if (MX16Mode.InNormalMode == m_MX16Mode)
			{
				m_MX16Mode = MX16Mode.InNormalMode;
			}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed disposal releases the designer container; base.Dispose runs in both
			// cases.
			if( disposing )
			{
				if( components != null )
					components.Dispose();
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
			this.label17 = new System.Windows.Forms.Label();
			this.LNBFreqLabel = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.LNBStat = new Stimulsoft.Controls.StiButton();
			this.ReceiverApplyBtn = new Stimulsoft.Controls.StiButton();
			this.ViterbiGroupBox = new Stimulsoft.Controls.StiGroupBox();
			this.AutoViterbiRadioBtn = new Stimulsoft.Controls.StiRadioButton();
			this.ManualViterbiRadioBtn = new Stimulsoft.Controls.StiRadioButton();
			this.ViterbiCombo = new Stimulsoft.Controls.StiComboBox();
			this.PolarizationGroupBox = new Stimulsoft.Controls.StiGroupBox();
			this.PolarizationOffRadioBtn = new Stimulsoft.Controls.StiRadioButton();
			this.HorizontalPolarizationRadioBtn = new Stimulsoft.Controls.StiRadioButton();
			this.VerticalPolarizationRadioBtn = new Stimulsoft.Controls.StiRadioButton();
			this.HorizontalPolarizationTextBox = new Stimulsoft.Controls.StiTextBox();
			this.VerticalPolarizationTextBox = new Stimulsoft.Controls.StiTextBox();
			this.ChangeHorizontalPolarizationBtn = new Stimulsoft.Controls.StiButton();
			this.ChangeVerticalPolarizationBtn = new Stimulsoft.Controls.StiButton();
			this.InputFrequencyTextBox = new Stimulsoft.Controls.StiTextBox();
			this.SymbolRateTextBox = new Stimulsoft.Controls.StiTextBox();
			this.LNBFrequencyTextBox = new Stimulsoft.Controls.StiTextBox();
			this.QAMGroupBox1 = new Stimulsoft.Controls.StiGroupBox();
			this.QAM16 = new Stimulsoft.Controls.StiRadioButton();
			this.QAM32 = new Stimulsoft.Controls.StiRadioButton();
			this.QAM64 = new Stimulsoft.Controls.StiRadioButton();
			this.QAM128 = new Stimulsoft.Controls.StiRadioButton();
			this.QAM256 = new Stimulsoft.Controls.StiRadioButton();
			this.KHz22ControlCheckBox = new Stimulsoft.Controls.StiCheckBox();
			this.HorizontalPolarizationPanel = new System.Windows.Forms.Panel();
			this.VerticalPolarizationPanel = new System.Windows.Forms.Panel();
			this.ViterbiGroupBox.SuspendLayout();
			this.PolarizationGroupBox.SuspendLayout();
			this.QAMGroupBox1.SuspendLayout();
			this.HorizontalPolarizationPanel.SuspendLayout();
			this.VerticalPolarizationPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// label17
			// 
			this.label17.Location = new System.Drawing.Point(24, 64);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(128, 16);
			this.label17.TabIndex = 15;
			this.label17.Text = "Symbol Rate (KBound):";
			// 
			// LNBFreqLabel
			// 
			this.LNBFreqLabel.Location = new System.Drawing.Point(24, 96);
			this.LNBFreqLabel.Name = "LNBFreqLabel";
			this.LNBFreqLabel.Size = new System.Drawing.Size(120, 16);
			this.LNBFreqLabel.TabIndex = 11;
			this.LNBFreqLabel.Text = "LNB Frequency (MHz):";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(24, 32);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(128, 16);
			this.label2.TabIndex = 10;
			this.label2.Text = "Input Frequency (MHz):";
			// 
			// LNBStat
			// 
			this.LNBStat.BackColor = System.Drawing.Color.Transparent;
			this.LNBStat.Image = null;
			this.LNBStat.Location = new System.Drawing.Point(48, 200);
			this.LNBStat.Name = "LNBStat";
			this.LNBStat.Size = new System.Drawing.Size(96, 24);
			this.LNBStat.TabIndex = 22;
			this.LNBStat.Text = "Receiver Status";
			this.LNBStat.Click += new System.EventHandler(this.LNBStat_Click);
			// 
			// ReceiverApplyBtn
			// 
			this.ReceiverApplyBtn.BackColor = System.Drawing.Color.Transparent;
			this.ReceiverApplyBtn.Image = null;
			this.ReceiverApplyBtn.Location = new System.Drawing.Point(32, 232);
			this.ReceiverApplyBtn.Name = "ReceiverApplyBtn";
			this.ReceiverApplyBtn.Size = new System.Drawing.Size(136, 24);
			this.ReceiverApplyBtn.TabIndex = 23;
			this.ReceiverApplyBtn.Text = "Apply Configuration";
			this.ReceiverApplyBtn.Click += new System.EventHandler(this.ReceiverApplyBtn_Click);
			// 
			// ViterbiGroupBox
			// 
			this.ViterbiGroupBox.Controls.Add(this.ViterbiCombo);
			this.ViterbiGroupBox.Controls.Add(this.ManualViterbiRadioBtn);
			this.ViterbiGroupBox.Controls.Add(this.AutoViterbiRadioBtn);
			this.ViterbiGroupBox.DockPadding.Bottom = 6;
			this.ViterbiGroupBox.DockPadding.Left = 6;
			this.ViterbiGroupBox.DockPadding.Right = 6;
			this.ViterbiGroupBox.DockPadding.Top = 16;
			this.ViterbiGroupBox.Location = new System.Drawing.Point(240, 16);
			this.ViterbiGroupBox.Name = "ViterbiGroupBox";
			this.ViterbiGroupBox.Size = new System.Drawing.Size(144, 80);
			this.ViterbiGroupBox.TabIndex = 24;
			this.ViterbiGroupBox.Text = "FEC";
			// 
			// AutoViterbiRadioBtn
			// 
			this.AutoViterbiRadioBtn.Checked = true;
			this.AutoViterbiRadioBtn.Image = null;
			this.AutoViterbiRadioBtn.Location = new System.Drawing.Point(8, 24);
			this.AutoViterbiRadioBtn.Name = "AutoViterbiRadioBtn";
			this.AutoViterbiRadioBtn.Size = new System.Drawing.Size(72, 16);
			this.AutoViterbiRadioBtn.TabIndex = 0;
			this.AutoViterbiRadioBtn.TabStop = true;
			this.AutoViterbiRadioBtn.Text = "Auto";
			this.AutoViterbiRadioBtn.CheckedChanged += new System.EventHandler(this.AutoViterbiRadioBtn_CheckedChanged);
			// 
			// ManualViterbiRadioBtn
			// 
			this.ManualViterbiRadioBtn.Image = null;
			this.ManualViterbiRadioBtn.Location = new System.Drawing.Point(8, 56);
			this.ManualViterbiRadioBtn.Name = "ManualViterbiRadioBtn";
			this.ManualViterbiRadioBtn.Size = new System.Drawing.Size(64, 16);
			this.ManualViterbiRadioBtn.TabIndex = 1;
			this.ManualViterbiRadioBtn.Text = "Manual";
			this.ManualViterbiRadioBtn.CheckedChanged += new System.EventHandler(this.ManualViterbiRadioBtn_CheckedChanged);
			// 
			// ViterbiCombo
			// 
			this.ViterbiCombo.Items.AddRange(new object[] {
																																									"1/2",
																																									"2/3",
																																									"3/4",
																																									"4/5",
																																									"5/6",
																																									"6/7",
																																									"7/8",
																																									"8/9"});
			this.ViterbiCombo.Location = new System.Drawing.Point(80, 52);
			this.ViterbiCombo.Name = "ViterbiCombo";
			this.ViterbiCombo.Size = new System.Drawing.Size(56, 21);
			this.ViterbiCombo.TabIndex = 2;
			// 
			// PolarizationGroupBox
			// 
			this.PolarizationGroupBox.Controls.Add(this.VerticalPolarizationRadioBtn);
			this.PolarizationGroupBox.Controls.Add(this.HorizontalPolarizationRadioBtn);
			this.PolarizationGroupBox.Controls.Add(this.PolarizationOffRadioBtn);
			this.PolarizationGroupBox.Controls.Add(this.HorizontalPolarizationPanel);
			this.PolarizationGroupBox.Controls.Add(this.VerticalPolarizationPanel);
			this.PolarizationGroupBox.DockPadding.Bottom = 6;
			this.PolarizationGroupBox.DockPadding.Left = 6;
			this.PolarizationGroupBox.DockPadding.Right = 6;
			this.PolarizationGroupBox.DockPadding.Top = 16;
			this.PolarizationGroupBox.Location = new System.Drawing.Point(240, 112);
			this.PolarizationGroupBox.Name = "PolarizationGroupBox";
			this.PolarizationGroupBox.Size = new System.Drawing.Size(256, 128);
			this.PolarizationGroupBox.TabIndex = 25;
			this.PolarizationGroupBox.Text = "Polarization";
			this.PolarizationGroupBox.Click += new System.EventHandler(this.PolarizationGroupBox_Click);
			// 
			// PolarizationOffRadioBtn
			// 
			this.PolarizationOffRadioBtn.Image = null;
			this.PolarizationOffRadioBtn.Location = new System.Drawing.Point(16, 32);
			this.PolarizationOffRadioBtn.Name = "PolarizationOffRadioBtn";
			this.PolarizationOffRadioBtn.Size = new System.Drawing.Size(96, 16);
			this.PolarizationOffRadioBtn.TabIndex = 0;
			this.PolarizationOffRadioBtn.Text = "Off";
			this.PolarizationOffRadioBtn.CheckedChanged += new System.EventHandler(this.PolarizationOffRadioBtn_CheckedChanged);
			// 
			// HorizontalPolarizationRadioBtn
			// 
			this.HorizontalPolarizationRadioBtn.Image = null;
			this.HorizontalPolarizationRadioBtn.Location = new System.Drawing.Point(16, 64);
			this.HorizontalPolarizationRadioBtn.Name = "HorizontalPolarizationRadioBtn";
			this.HorizontalPolarizationRadioBtn.Size = new System.Drawing.Size(88, 16);
			this.HorizontalPolarizationRadioBtn.TabIndex = 1;
			this.HorizontalPolarizationRadioBtn.Text = "Horizontal";
			this.HorizontalPolarizationRadioBtn.CheckedChanged += new System.EventHandler(this.HorizontalPolarizationRadioBtn_CheckedChanged);
			// 
			// VerticalPolarizationRadioBtn
			// 
			this.VerticalPolarizationRadioBtn.Image = null;
			this.VerticalPolarizationRadioBtn.Location = new System.Drawing.Point(16, 96);
			this.VerticalPolarizationRadioBtn.Name = "VerticalPolarizationRadioBtn";
			this.VerticalPolarizationRadioBtn.Size = new System.Drawing.Size(88, 16);
			this.VerticalPolarizationRadioBtn.TabIndex = 2;
			this.VerticalPolarizationRadioBtn.Text = "Vertical";
			this.VerticalPolarizationRadioBtn.CheckedChanged += new System.EventHandler(this.VerticalPolarizationRadioBtn_CheckedChanged);
			// 
			// HorizontalPolarizationTextBox
			// 
			this.HorizontalPolarizationTextBox.Location = new System.Drawing.Point(8, 7);
			this.HorizontalPolarizationTextBox.Name = "HorizontalPolarizationTextBox";
			this.HorizontalPolarizationTextBox.Size = new System.Drawing.Size(40, 20);
			this.HorizontalPolarizationTextBox.TabIndex = 3;
			this.HorizontalPolarizationTextBox.Text = "";
			// 
			// VerticalPolarizationTextBox
			// 
			this.VerticalPolarizationTextBox.Location = new System.Drawing.Point(8, 8);
			this.VerticalPolarizationTextBox.Name = "VerticalPolarizationTextBox";
			this.VerticalPolarizationTextBox.Size = new System.Drawing.Size(40, 20);
			this.VerticalPolarizationTextBox.TabIndex = 4;
			this.VerticalPolarizationTextBox.Text = "";
			// 
			// ChangeHorizontalPolarizationBtn
			// 
			this.ChangeHorizontalPolarizationBtn.BackColor = System.Drawing.Color.Transparent;
			this.ChangeHorizontalPolarizationBtn.Image = null;
			this.ChangeHorizontalPolarizationBtn.Location = new System.Drawing.Point(64, 4);
			this.ChangeHorizontalPolarizationBtn.Name = "ChangeHorizontalPolarizationBtn";
			this.ChangeHorizontalPolarizationBtn.Size = new System.Drawing.Size(72, 24);
			this.ChangeHorizontalPolarizationBtn.TabIndex = 5;
			this.ChangeHorizontalPolarizationBtn.Text = "Change";
			this.ChangeHorizontalPolarizationBtn.Click += new System.EventHandler(this.ChangeHorizontalPolarizationBtn_Click);
			// 
			// ChangeVerticalPolarizationBtn
			// 
			this.ChangeVerticalPolarizationBtn.BackColor = System.Drawing.Color.Transparent;
			this.ChangeVerticalPolarizationBtn.Image = null;
			this.ChangeVerticalPolarizationBtn.Location = new System.Drawing.Point(64, 4);
			this.ChangeVerticalPolarizationBtn.Name = "ChangeVerticalPolarizationBtn";
			this.ChangeVerticalPolarizationBtn.Size = new System.Drawing.Size(72, 24);
			this.ChangeVerticalPolarizationBtn.TabIndex = 7;
			this.ChangeVerticalPolarizationBtn.Text = "Change";
			this.ChangeVerticalPolarizationBtn.Click += new System.EventHandler(this.ChangeVerticalPolarizationBtn_Click);
			// 
			// InputFrequencyTextBox
			// 
			this.InputFrequencyTextBox.Location = new System.Drawing.Point(144, 32);
			this.InputFrequencyTextBox.Name = "InputFrequencyTextBox";
			this.InputFrequencyTextBox.Size = new System.Drawing.Size(40, 20);
			this.InputFrequencyTextBox.TabIndex = 26;
			this.InputFrequencyTextBox.Text = "";
			// 
			// SymbolRateTextBox
			// 
			this.SymbolRateTextBox.Location = new System.Drawing.Point(144, 64);
			this.SymbolRateTextBox.Name = "SymbolRateTextBox";
			this.SymbolRateTextBox.Size = new System.Drawing.Size(40, 20);
			this.SymbolRateTextBox.TabIndex = 27;
			this.SymbolRateTextBox.Text = "";
			// 
			// LNBFrequencyTextBox
			// 
			this.LNBFrequencyTextBox.Location = new System.Drawing.Point(144, 96);
			this.LNBFrequencyTextBox.Name = "LNBFrequencyTextBox";
			this.LNBFrequencyTextBox.Size = new System.Drawing.Size(40, 20);
			this.LNBFrequencyTextBox.TabIndex = 28;
			this.LNBFrequencyTextBox.Text = "";
			// 
			// QAMGroupBox1
			// 
			this.QAMGroupBox1.Controls.Add(this.QAM256);
			this.QAMGroupBox1.Controls.Add(this.QAM128);
			this.QAMGroupBox1.Controls.Add(this.QAM64);
			this.QAMGroupBox1.Controls.Add(this.QAM32);
			this.QAMGroupBox1.Controls.Add(this.QAM16);
			this.QAMGroupBox1.DockPadding.Bottom = 6;
			this.QAMGroupBox1.DockPadding.Left = 6;
			this.QAMGroupBox1.DockPadding.Right = 6;
			this.QAMGroupBox1.DockPadding.Top = 16;
			this.QAMGroupBox1.Location = new System.Drawing.Point(32, 104);
			this.QAMGroupBox1.Name = "QAMGroupBox1";
			this.QAMGroupBox1.Size = new System.Drawing.Size(144, 80);
			this.QAMGroupBox1.TabIndex = 29;
			this.QAMGroupBox1.Text = "QAM";
			// 
			// QAM16
			// 
			this.QAM16.Image = null;
			this.QAM16.Location = new System.Drawing.Point(16, 24);
			this.QAM16.Name = "QAM16";
			this.QAM16.Size = new System.Drawing.Size(40, 16);
			this.QAM16.TabIndex = 30;
			this.QAM16.Text = "16";
			// 
			// QAM32
			// 
			this.QAM32.Image = null;
			this.QAM32.Location = new System.Drawing.Point(64, 24);
			this.QAM32.Name = "QAM32";
			this.QAM32.Size = new System.Drawing.Size(32, 16);
			this.QAM32.TabIndex = 31;
			this.QAM32.Text = "32";
			// 
			// QAM64
			// 
			this.QAM64.Image = null;
			this.QAM64.Location = new System.Drawing.Point(104, 24);
			this.QAM64.Name = "QAM64";
			this.QAM64.Size = new System.Drawing.Size(32, 16);
			this.QAM64.TabIndex = 32;
			this.QAM64.Text = "64";
			// 
			// QAM128
			// 
			this.QAM128.Image = null;
			this.QAM128.Location = new System.Drawing.Point(16, 56);
			this.QAM128.Name = "QAM128";
			this.QAM128.Size = new System.Drawing.Size(40, 16);
			this.QAM128.TabIndex = 33;
			this.QAM128.Text = "128";
			// 
			// QAM256
			// 
			this.QAM256.Image = null;
			this.QAM256.Location = new System.Drawing.Point(64, 56);
			this.QAM256.Name = "QAM256";
			this.QAM256.Size = new System.Drawing.Size(40, 16);
			this.QAM256.TabIndex = 34;
			this.QAM256.Text = "256";
			// 
			// KHz22ControlCheckBox
			// 
			this.KHz22ControlCheckBox.Image = null;
			this.KHz22ControlCheckBox.Location = new System.Drawing.Point(24, 144);
			this.KHz22ControlCheckBox.Name = "KHz22ControlCheckBox";
			this.KHz22ControlCheckBox.Size = new System.Drawing.Size(112, 16);
			this.KHz22ControlCheckBox.TabIndex = 30;
			this.KHz22ControlCheckBox.Text = "22 Khz Control";
			// 
			// HorizontalPolarizationPanel
			// 
			this.HorizontalPolarizationPanel.Controls.Add(this.HorizontalPolarizationTextBox);
			this.HorizontalPolarizationPanel.Controls.Add(this.ChangeHorizontalPolarizationBtn);
			this.HorizontalPolarizationPanel.Location = new System.Drawing.Point(104, 56);
			this.HorizontalPolarizationPanel.Name = "HorizontalPolarizationPanel";
			this.HorizontalPolarizationPanel.Size = new System.Drawing.Size(136, 32);
			this.HorizontalPolarizationPanel.TabIndex = 31;
			// 
			// VerticalPolarizationPanel
			// 
			this.VerticalPolarizationPanel.Controls.Add(this.VerticalPolarizationTextBox);
			this.VerticalPolarizationPanel.Controls.Add(this.ChangeVerticalPolarizationBtn);
			this.VerticalPolarizationPanel.Location = new System.Drawing.Point(104, 88);
			this.VerticalPolarizationPanel.Name = "VerticalPolarizationPanel";
			this.VerticalPolarizationPanel.Size = new System.Drawing.Size(136, 32);
			this.VerticalPolarizationPanel.TabIndex = 31;
			// 
			// MX4_16_ReceiverForm
			// 
			this.Controls.Add(this.KHz22ControlCheckBox);
			this.Controls.Add(this.QAMGroupBox1);
			this.Controls.Add(this.LNBFrequencyTextBox);
			this.Controls.Add(this.SymbolRateTextBox);
			this.Controls.Add(this.InputFrequencyTextBox);
			this.Controls.Add(this.PolarizationGroupBox);
			this.Controls.Add(this.ViterbiGroupBox);
			this.Controls.Add(this.ReceiverApplyBtn);
			this.Controls.Add(this.LNBStat);
			this.Controls.Add(this.label17);
			this.Controls.Add(this.LNBFreqLabel);
			this.Controls.Add(this.label2);
			this.Name = "MX4_16_ReceiverForm";
			this.Size = new System.Drawing.Size(536, 416);
			this.ViterbiGroupBox.ResumeLayout(false);
			this.PolarizationGroupBox.ResumeLayout(false);
			this.QAMGroupBox1.ResumeLayout(false);
			this.HorizontalPolarizationPanel.ResumeLayout(false);
			this.VerticalPolarizationPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region IMXUnitControl methods

		public virtual MXUnit Unit 
		{
			get { return m_Unit; }
			set
			{
				// The setter refreshes the whole UI right away, so value must not be null. The
				// unit must also return an MX4_16_ConfigDataPack, because the `as` cast gives null
				// otherwise.
				m_Unit = value;
				
				ProjectReceiverDataPackToUI(m_Unit.SaveToReceiverDataPack(), m_Unit.SaveToConfigDataPack() as MX4_16_ConfigDataPack);
			}
		}
		#endregion

		#region IMX16Form methods
		/// <summary>
		/// Only normal mode leaves the tab enabled. Both channel modes disable it, which blocks
		/// edits and Apply. A mode not listed here changes nothing.
		/// </summary>
		public void SwitchToMode(MX16Mode Mode)
		{
			switch (Mode)
			{
				case MX16Mode.InNormalMode:
					SwitchToNormalMode();
				break;
				case MX16Mode.In10ChannelsMode:
					SwitchTo10ChannelsMode();
				break;
				case MX16Mode.In16ChannelsMode:
					SwitchTo16ChannelsMode();
				break;
			}
		}

		/// <summary>
		/// Enabling the UserControl also enables all its child controls again, so edits and Apply
		/// work again.
		/// </summary>
		public void SwitchToNormalMode()
		{
			m_MX16Mode = MX16Mode.InNormalMode;
			
			Enabled = true;
		}

		/// <summary>
		/// Setting Enabled on the UserControl greys out every child control at once, so no single
		/// control needs to be disabled.
		/// </summary>
		public void SwitchTo10ChannelsMode()
		{
			m_MX16Mode = MX16Mode.In10ChannelsMode;

			Enabled = false;
		}

		public void SwitchTo16ChannelsMode()
		{
			m_MX16Mode = MX16Mode.In16ChannelsMode;

			Enabled = false;
		}
		#endregion

		#region MX4/16 specific methods

		/// <summary>
		/// Shows the receiver settings and switches the controls between the TypeC layout (FEC,
		/// LNB, polarization, 22 kHz) and the QAM layout. The config pack must not be null. For
		/// TypeC, a null receiver pack only updates visibility and returns before the frequency and
		/// rate boxes are touched.
		/// </summary>
		public void ProjectReceiverDataPackToUI(MX4_16_ReceiverDataPack ReceiverToProject, MX4_16_ConfigDataPack ConfigDataPackToProject)
		{
			// LNBRf selects the satellite layout and every other RF type gets the QAM layout.
			// Visibility is set before the null check so the layout is right even when there is no
			// receiver data to show.
			if (ConfigDataPackToProject.RfType == MXRfType.LNBRf)
			{
				ViterbiGroupBox.Visible = true;
				LNBFrequencyTextBox.Visible = true;
				LNBFreqLabel.Visible = true;
				PolarizationGroupBox.Visible = true;
				KHz22ControlCheckBox.Visible = true;
				QAMGroupBox1.Visible = false;

				if (null == ReceiverToProject)
				{
					return;
				}
				KHz22ControlCheckBox.Checked = ReceiverToProject.Control22Khz;

				// Setting Checked on a radio button raises its CheckedChanged handler, which shows
				// or hides ViterbiCombo. Example: Viterbi3Per4 checks Manual and then selects
				// index 2, the "3/4" item.
				if (MXViterbiType.Auto == ReceiverToProject.Viterbi)
				{
					AutoViterbiRadioBtn.Checked = true;
				}
				else
				{
					ManualViterbiRadioBtn.Checked = true;

					// These indexes must stay in step with the order of ViterbiCombo.Items and
					// with SaveReceiverUIToDataPack. A value outside the listed cases leaves the
					// previous selection in place.
					switch (ReceiverToProject.Viterbi)
					{
						case MXViterbiType.Viterbi1Per2:
							ViterbiCombo.SelectedIndex=0;
						break;
						case MXViterbiType.Viterbi2Per3:
							ViterbiCombo.SelectedIndex=1;
						break;
						case MXViterbiType.Viterbi3Per4:
							ViterbiCombo.SelectedIndex=2;
						break;
						case MXViterbiType.Viterbi4Per5:
							ViterbiCombo.SelectedIndex=3;
						break;
						case MXViterbiType.Viterbi5Per6:
							ViterbiCombo.SelectedIndex=4;
						break;
						case MXViterbiType.Viterbi6Per7:
							ViterbiCombo.SelectedIndex=5;
						break;
						case MXViterbiType.Viterbi7Per8:
							ViterbiCombo.SelectedIndex=6;
						break;
						case MXViterbiType.Viterbi8Per9:
							ViterbiCombo.SelectedIndex=7;
						break;
					}
				}

				// Checking a polarization radio button runs its CheckedChanged handler, which
				// shows the DC panel for that choice.
				if (MXPolarizationType.Off == ReceiverToProject.Polarization)
				{
					PolarizationOffRadioBtn.Checked = true;
				}
				else
				{
					// Anything other than Off or Horizontal is shown as Vertical. Only the DC box
					// for the chosen polarization is refreshed; the other box keeps its old text.
					if (MXPolarizationType.Horizontal == ReceiverToProject.Polarization)
					{
						HorizontalPolarizationRadioBtn.Checked = true;

						HorizontalPolarizationTextBox.Text = ReceiverToProject.HorizontalDC.ToString();
					}
					else
					{
						VerticalPolarizationRadioBtn.Checked = true;

						VerticalPolarizationTextBox.Text = ReceiverToProject.VerticalDC.ToString();
					}
				}

				// The LNB frequency is written only in this branch; in the QAM layout its box is
				// hidden and keeps its old text.
				LNBFrequencyTextBox.Text = ReceiverToProject.LNBFreq.ToString();
			}
			else
			{
				// Hides every LNB-only control so that only the QAM choices and the shared
				// frequency and rate boxes are shown.
				ViterbiGroupBox.Visible = false;
				LNBFrequencyTextBox.Visible = false;
				LNBFreqLabel.Visible = false;
				PolarizationGroupBox.Visible = false;
				KHz22ControlCheckBox.Visible = false;
				QAMGroupBox1.Visible = true;

				// Cable units carry the QAM level in the Viterbi field, so the enum is converted
				// to int and read as MXQAMType. Unlike the TypeC branch, there is no null check on
				// ReceiverToProject here, so a null pack throws on this line.
				switch ((MXQAMType)MXViterbiTypeConvertor.MXViterbiTypeToInt(ReceiverToProject.Viterbi))
				{
					case MXQAMType.QAM16:
						QAM16.Checked = true;
					break;
					case MXQAMType.QAM32:
						QAM32.Checked = true;
					break;
					case MXQAMType.QAM64:
						QAM64.Checked = true;
					break;
					case MXQAMType.QAM128:
						QAM128.Checked = true;
					break;
					case MXQAMType.QAM256:
						QAM256.Checked = true;
					break;
				}

			}
			// Both layouts share these two boxes. ToString gives plain decimal text, for example
			// 1200 becomes "1200", which SaveReceiverUIToDataPack parses back with
			// Convert.ToUInt32.
			InputFrequencyTextBox.Text = ReceiverToProject.InpFreq.ToString();
			SymbolRateTextBox.Text = ReceiverToProject.SymbRate.ToString();
		}

		/// <summary>
		/// Fills ReceiverDataPack from the controls for the RF type in ConfigDataPack. A null pack
		/// leaves it unchanged. Empty or non-numeric text in a frequency, rate or DC box makes
		/// Convert.ToUInt32 throw, and fields assigned before that point keep their new values.
		/// </summary>
		void SaveReceiverUIToDataPack(ref MX4_16_ReceiverDataPack ReceiverDataPack, MX4_16_ConfigDataPack ConfigDataPack)
		{
			// Returning here skips all parsing, so a null pack never throws on bad text.
			if (null == ReceiverDataPack)
			{
				return;
			}

			// ConfigDataPack is dereferenced here, so a null config pack, such as a failed `as`
			// cast in the caller, throws at this point.
			if (ConfigDataPack.RfType == MXRfType.LNBRf)
			{

				// In the LNB layout every LNB field is overwritten from the controls. Fields of
				// the other layout keep the values the pack came with.
				ReceiverDataPack.Control22Khz = KHz22ControlCheckBox.Checked;
				if (AutoViterbiRadioBtn.Checked)
				{
					ReceiverDataPack.Viterbi = MXViterbiType.Auto;
				}
				else
				{
					// Each index must match the position of the same rate in ViterbiCombo.Items,
					// from "1/2" at 0 to "8/9" at 7. With index -1 no case matches and Viterbi
					// keeps its previous value.
					switch (ViterbiCombo.SelectedIndex)
					{
						case 0:
							ReceiverDataPack.Viterbi = MXViterbiType.Viterbi1Per2;
						break;
						case 1:
							ReceiverDataPack.Viterbi = MXViterbiType.Viterbi2Per3;
						break;
						case 2:
							ReceiverDataPack.Viterbi = MXViterbiType.Viterbi3Per4;
						break;
						case 3:
							ReceiverDataPack.Viterbi = MXViterbiType.Viterbi4Per5;
						break;
						case 4:
							ReceiverDataPack.Viterbi = MXViterbiType.Viterbi5Per6;
						break;
						case 5:
							ReceiverDataPack.Viterbi = MXViterbiType.Viterbi6Per7;
						break;
						case 6:
							ReceiverDataPack.Viterbi = MXViterbiType.Viterbi7Per8;
						break;
						case 7:
							ReceiverDataPack.Viterbi = MXViterbiType.Viterbi8Per9;
						break;
					}
				}

				// Only the DC value of the chosen polarization is parsed. The other DC field keeps
				// the value already in the pack, so a stale hidden box cannot break Apply.
				if (PolarizationOffRadioBtn.Checked)
				{
					ReceiverDataPack.Polarization = MXPolarizationType.Off;
				}
				else
				{
					if (HorizontalPolarizationRadioBtn.Checked)
					{
						ReceiverDataPack.Polarization = MXPolarizationType.Horizontal;

						// Convert.ToUInt32 parses decimal text. For example, "13" gives 13, ""
						// throws FormatException and "-1" throws OverflowException.
						ReceiverDataPack.HorizontalDC = System.Convert.ToUInt32(HorizontalPolarizationTextBox.Text);
					}
					else
					{
						ReceiverDataPack.Polarization = MXPolarizationType.Vertical;

						ReceiverDataPack.VerticalDC = System.Convert.ToUInt32(VerticalPolarizationTextBox.Text);
					}
				}

				// The LNB frequency is parsed after polarization, so a bad DC box throws before
				// this line runs.
				ReceiverDataPack.LNBFreq = System.Convert.ToUInt32(LNBFrequencyTextBox.Text);
			}
			else
			{
				// These checks are independent ifs, not else-ifs, so the last checked box wins. If
				// none is checked, Viterbi keeps the value it had in the pack. Index 0 to 4 maps
				// QAM16 to QAM256, matching the casts read back in ProjectReceiverDataPackToUI.
				if (QAM16.Checked)
				{
					ReceiverDataPack.Viterbi = MXViterbiTypeConvertor.IntToMXViterbiType(0);
				}
				if (QAM32.Checked)
				{
					ReceiverDataPack.Viterbi = MXViterbiTypeConvertor.IntToMXViterbiType(1);
				}
				if (QAM64.Checked)
				{
					ReceiverDataPack.Viterbi = MXViterbiTypeConvertor.IntToMXViterbiType(2);
				}
				if (QAM128.Checked)
				{
					ReceiverDataPack.Viterbi = MXViterbiTypeConvertor.IntToMXViterbiType(3);
				}
				if (QAM256.Checked)
				{
					ReceiverDataPack.Viterbi = MXViterbiTypeConvertor.IntToMXViterbiType(4);
				}

			}

			// These two fields are parsed last in both layouts, so a bad input frequency throws
			// only after the RF-specific fields have been written.
			ReceiverDataPack.InpFreq = System.Convert.ToUInt32(InputFrequencyTextBox.Text);
			ReceiverDataPack.SymbRate = System.Convert.ToUInt32(SymbolRateTextBox.Text);
		}

		/// <summary>
		/// This fires on both check and uncheck, so it runs alongside the Manual handler.
		/// </summary>
		private void AutoViterbiRadioBtn_CheckedChanged(object sender, System.EventArgs e)
		{
			// Only hides the combo; SelectedIndex is kept, so going back to Manual shows the rate
			// chosen earlier.
			ViterbiCombo.Visible = false;
		}

		/// <summary>
		/// CheckedChanged fires both when the button is checked and when it is unchecked, so the
		/// combo is also shown when switching back to Auto. Whether that leaves it visible or
		/// hidden depends on which handler runs last. A default selection of "1/2" is made so
		/// saving never meets an empty index.
		/// </summary>
		private void ManualViterbiRadioBtn_CheckedChanged(object sender, System.EventArgs e)
		{
			ViterbiCombo.Visible = true;

			if (ViterbiCombo.SelectedIndex < 0)
			{
				ViterbiCombo.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Each of the three polarization handlers sets both panels explicitly, so the result does
		/// not depend on which panel was visible before.
		/// </summary>
		private void PolarizationOffRadioBtn_CheckedChanged(object sender, System.EventArgs e)
		{
			HorizontalPolarizationPanel.Visible = false;
			VerticalPolarizationPanel.Visible = false;
		}

		private void HorizontalPolarizationRadioBtn_CheckedChanged(object sender, System.EventArgs e)
		{
			HorizontalPolarizationPanel.Visible = true;
			VerticalPolarizationPanel.Visible = false;
		}

		private void VerticalPolarizationRadioBtn_CheckedChanged(object sender, System.EventArgs e)
		{
			HorizontalPolarizationPanel.Visible = false;
			VerticalPolarizationPanel.Visible = true;
		}



		/// <summary>
		/// Each press toggles between edit ("Set") and read-only ("Change"). The flag is not reset
		/// by Apply, so the next press after Apply re-enables editing.
		/// </summary>
		private void ChangeHorizontalPolarizationBtn_Click(object sender, System.EventArgs e)
		{
			// The flag starts false, so the first press makes the box editable and changes the
			// caption to "Set"; the next press locks it again.
			m_HorizontalPolarizationEditable = !m_HorizontalPolarizationEditable;

			SetHorizontalPolarizationEditState(m_HorizontalPolarizationEditable);
		}

		private void ChangeVerticalPolarizationBtn_Click(object sender, System.EventArgs e)
		{
			m_VerticalPolarizationEditable = !m_VerticalPolarizationEditable;

			SetVerticalPolarizationEditState(m_VerticalPolarizationEditable);
		}

		/// <summary>
		/// ReadOnly and the button caption always change together: "Set" means the box can be
		/// edited, "Change" means it is locked.
		/// </summary>
		private void SetHorizontalPolarizationEditState(bool Editable)
		{
			if (Editable)
			{
				HorizontalPolarizationTextBox.ReadOnly = false;
				ChangeHorizontalPolarizationBtn.Text = "Set";
			}
			else
			{
				HorizontalPolarizationTextBox.ReadOnly = true;
				ChangeHorizontalPolarizationBtn.Text = "Change";
			}
		}

		/// <summary>
		/// Same as the horizontal version, but for the vertical DC box and its button.
		/// </summary>
		private void SetVerticalPolarizationEditState(bool Editable)
		{
			if (Editable)
			{
				VerticalPolarizationTextBox.ReadOnly = false;
				ChangeVerticalPolarizationBtn.Text = "Set";
			}
			else
			{
				VerticalPolarizationTextBox.ReadOnly = true;
				ChangeVerticalPolarizationBtn.Text = "Change";
			}
		}

		/// <summary>
		/// Starts from the unit's current receiver pack so fields hidden for this RF type keep the
		/// unit's values. The edit states are locked first, so the polarization boxes are read-only
		/// after Apply. Any exception, including bad number text, is swallowed and nothing is sent.
		/// </summary>
		private void ReceiverApplyBtn_Click(object sender, System.EventArgs e)
		{
			SetHorizontalPolarizationEditState(false);
			SetVerticalPolarizationEditState(false);
			ReceiverMX4_16_CommandMessage Message = new ReceiverMX4_16_CommandMessage();
					
			try
			{
				// The pack is copied into a local variable because a property cannot be passed by
				// ref. SaveReceiverUIToDataPack edits the object through that local without
				// reassigning it.
				Message.DataPack = Unit.SaveToReceiverDataPack();
				
				MX4_16_ReceiverDataPack ReceiverDataPack = Message.DataPack;

				SaveReceiverUIToDataPack(ref ReceiverDataPack, Unit.SaveToConfigDataPack() as MX4_16_ConfigDataPack);

				// A failed send marks the unit disconnected and hands over to the connection loss
				// handler. Nothing is shown to the user here.
				if (false == Unit.Communicator.SendMXMessage(Message, Unit.Alias, false))
				{
					Unit.Connected = false;
					m_ConnectionLossHandler.HandleConnectionLoss();
				}
			}
			catch
			{
				
			}		
		}

		/// <summary>
		/// Opens a modal status dialog over the unit's communicator. It blocks this tab until the
		/// dialog is closed.
		/// </summary>
		private void LNBStat_Click(object sender, System.EventArgs e)
		{
			// The dialog gets the unit's communicator, not the unit, so it talks to the device
			// through the same connection as this tab.
			MX4_16_LNBStat LNB = new MX4_16_LNBStat(m_Unit.Communicator);

			LNB.ShowDialog();
		}
		#endregion

		#region IUITab methods

		/// <summary>
		/// Requests fresh settings each time the tab is selected. On success the unit is updated
		/// first, and then the UI is rebuilt from the same pack.
		/// </summary>
		public void GotSelected()
		{
			// The send call is what fills Message.DataPack, which is read only on success. On
			// failure the tab keeps showing the values it had before.
			ReceiverMX4_16_RequestMessage Message = new ReceiverMX4_16_RequestMessage();
			if (false == m_Unit.Communicator.SendMXMessage(Message, m_Unit.Alias, false))
			{
				m_Unit.Connected = false;
				m_ConnectionLossHandler.HandleConnectionLoss();
			}
			else
			{
				// The unit is loaded before the UI is projected, so the unit and the controls show
				// the same pack.
				m_Unit.LoadFromReceiverDataPack(Message.DataPack);				
				ProjectReceiverDataPackToUI(Message.DataPack, Unit.SaveToConfigDataPack() as MX4_16_ConfigDataPack);
			}	
		}

		public MX1_2_FormType GetFormType()
		{
			return m_FormType;
		}
		#endregion

		private void PolarizationGroupBox_Click(object sender, System.EventArgs e)
		{
		
		}
	}
}
