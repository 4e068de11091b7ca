/*
 * Edits the DVB settings of one receiver input, the entry at m_PlaceInIndex in the list that
 * Unit.SaveToReceiverCollection returns. GotSelected requests that input's values, stores the
 * reply in the unit and projects it onto the controls. Apply reads the controls back into that
 * entry and sends it as a command. Advanced and Receiver Status open further windows for the same
 * input, and each failed send calls the connection-loss handler.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MXMessageClasses.DataPacks;
using MXMessageClasses;
using MXFramework;
using Stimulsoft.Controls;

namespace MXWatcher
{
	/// <summary>
	/// The DVB-S2 receiver tab of an MX1_2 unit: frequencies, symbol rate, LNB polarization, 22 kHz
	/// and power, and the DVB type; Advanced opens the PLS and redundancy settings.
	/// </summary>
	public class MX1_2_DVBReceiverForm : System.Windows.Forms.UserControl, IMXUnitControl, IUITab
	{
		private MXUnit m_Unit;
		/// <summary>
		/// Index into the unit's receiver collection. Each method expects the entry at this index
		/// to be an MX1_2_ReceiverDataPack; otherwise the as-cast gives null and the next member
		/// access throws.
		/// </summary>
		private int m_PlaceInIndex;
		private IConnectionLossHandler m_ConnectionLossHandler;

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label SyncLabel;
		private Stimulsoft.Controls.StiTextBox InputFrequencyTextBox;
		private Stimulsoft.Controls.StiTextBox LNBFrequencyTextBox;
		private Stimulsoft.Controls.StiTextBox SymbolRateTextBox;
		private Stimulsoft.Controls.StiGroupBox PolarizationGroupBox;
		private Stimulsoft.Controls.StiRadioButton PolarizationNoneRadioButton;
		private Stimulsoft.Controls.StiRadioButton PolarizationHorizontalRadioButton;
		private Stimulsoft.Controls.StiRadioButton PolarizationVerticalRadioButton;
		private Stimulsoft.Controls.StiGroupBox DVBTypeGroupBox;
		private Stimulsoft.Controls.StiRadioButton S2RadioButton;
		private Stimulsoft.Controls.StiRadioButton DSNGRadioButton;
		private Stimulsoft.Controls.StiCheckBox KHz22ControlCheckBox;
		private Stimulsoft.Controls.StiCheckBox LNBPowerCheckBox;
		private Stimulsoft.Controls.StiButton ApplyButton;
		private Stimulsoft.Controls.StiButton LNBStatusButton;
		private Stimulsoft.Controls.StiButton AdvancedButton;

		public MXUnit Unit
		{
			get { return m_Unit; }
			set { m_Unit = value; }
		}

		public MX1_2_DVBReceiverForm(MXUnit NewUnit, int PlaceInIndex, IConnectionLossHandler ConnectionLossHandler)
		{
			InitializeComponent();
			m_Unit = NewUnit;
			m_PlaceInIndex = PlaceInIndex;
			m_ConnectionLossHandler = ConnectionLossHandler;
		}

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.SyncLabel = new System.Windows.Forms.Label();
			this.InputFrequencyTextBox = new Stimulsoft.Controls.StiTextBox();
			this.LNBFrequencyTextBox = new Stimulsoft.Controls.StiTextBox();
			this.SymbolRateTextBox = new Stimulsoft.Controls.StiTextBox();
			this.PolarizationGroupBox = new Stimulsoft.Controls.StiGroupBox();
			this.PolarizationNoneRadioButton = new Stimulsoft.Controls.StiRadioButton();
			this.PolarizationHorizontalRadioButton = new Stimulsoft.Controls.StiRadioButton();
			this.PolarizationVerticalRadioButton = new Stimulsoft.Controls.StiRadioButton();
			this.DVBTypeGroupBox = new Stimulsoft.Controls.StiGroupBox();
			this.S2RadioButton = new Stimulsoft.Controls.StiRadioButton();
			this.DSNGRadioButton = new Stimulsoft.Controls.StiRadioButton();
			this.KHz22ControlCheckBox = new Stimulsoft.Controls.StiCheckBox();
			this.LNBPowerCheckBox = new Stimulsoft.Controls.StiCheckBox();
			this.ApplyButton = new Stimulsoft.Controls.StiButton();
			this.LNBStatusButton = new Stimulsoft.Controls.StiButton();
			this.AdvancedButton = new Stimulsoft.Controls.StiButton();
			this.PolarizationGroupBox.SuspendLayout();
			this.DVBTypeGroupBox.SuspendLayout();
			this.SuspendLayout();
			this.label1.Location = new System.Drawing.Point(16, 24);
			this.label1.Size = new System.Drawing.Size(136, 16);
			this.label1.Text = "Input Frequency [MHz]:";
			this.label2.Location = new System.Drawing.Point(16, 56);
			this.label2.Size = new System.Drawing.Size(136, 16);
			this.label2.Text = "LNB Frequency [MHz]:";
			this.label3.Location = new System.Drawing.Point(16, 88);
			this.label3.Size = new System.Drawing.Size(136, 16);
			this.label3.Text = "Symbol Rate [KSps]:";
			this.SyncLabel.Location = new System.Drawing.Point(320, 24);
			this.SyncLabel.Size = new System.Drawing.Size(96, 16);
			this.SyncLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.InputFrequencyTextBox.Location = new System.Drawing.Point(160, 22);
			this.InputFrequencyTextBox.Name = "InputFrequencyTextBox";
			this.InputFrequencyTextBox.Size = new System.Drawing.Size(120, 20);
			this.InputFrequencyTextBox.TabIndex = 0;
			this.LNBFrequencyTextBox.Location = new System.Drawing.Point(160, 54);
			this.LNBFrequencyTextBox.Name = "LNBFrequencyTextBox";
			this.LNBFrequencyTextBox.Size = new System.Drawing.Size(120, 20);
			this.LNBFrequencyTextBox.TabIndex = 1;
			this.SymbolRateTextBox.Location = new System.Drawing.Point(160, 86);
			this.SymbolRateTextBox.Name = "SymbolRateTextBox";
			this.SymbolRateTextBox.Size = new System.Drawing.Size(120, 20);
			this.SymbolRateTextBox.TabIndex = 2;
			this.PolarizationNoneRadioButton.Flat = true;
			this.PolarizationNoneRadioButton.Location = new System.Drawing.Point(16, 24);
			this.PolarizationNoneRadioButton.Size = new System.Drawing.Size(96, 20);
			this.PolarizationNoneRadioButton.Text = "None";
			this.PolarizationHorizontalRadioButton.Flat = true;
			this.PolarizationHorizontalRadioButton.Location = new System.Drawing.Point(16, 48);
			this.PolarizationHorizontalRadioButton.Size = new System.Drawing.Size(96, 20);
			this.PolarizationHorizontalRadioButton.Text = "Horizontal";
			this.PolarizationVerticalRadioButton.Flat = true;
			this.PolarizationVerticalRadioButton.Location = new System.Drawing.Point(16, 72);
			this.PolarizationVerticalRadioButton.Size = new System.Drawing.Size(96, 20);
			this.PolarizationVerticalRadioButton.Text = "Vertical";
			this.PolarizationGroupBox.Controls.Add(this.PolarizationNoneRadioButton);
			this.PolarizationGroupBox.Controls.Add(this.PolarizationHorizontalRadioButton);
			this.PolarizationGroupBox.Controls.Add(this.PolarizationVerticalRadioButton);
			this.PolarizationGroupBox.Location = new System.Drawing.Point(16, 120);
			this.PolarizationGroupBox.Padding = new System.Windows.Forms.Padding(6, 16, 6, 6);
			this.PolarizationGroupBox.Size = new System.Drawing.Size(128, 104);
			this.PolarizationGroupBox.Text = "Polarization";
			this.S2RadioButton.Flat = true;
			this.S2RadioButton.Location = new System.Drawing.Point(16, 24);
			this.S2RadioButton.Size = new System.Drawing.Size(96, 20);
			this.S2RadioButton.Text = "DVB-S2";
			this.DSNGRadioButton.Flat = true;
			this.DSNGRadioButton.Location = new System.Drawing.Point(16, 48);
			this.DSNGRadioButton.Size = new System.Drawing.Size(96, 20);
			this.DSNGRadioButton.Text = "DSNG";
			this.DVBTypeGroupBox.Controls.Add(this.S2RadioButton);
			this.DVBTypeGroupBox.Controls.Add(this.DSNGRadioButton);
			this.DVBTypeGroupBox.Location = new System.Drawing.Point(152, 120);
			this.DVBTypeGroupBox.Padding = new System.Windows.Forms.Padding(6, 16, 6, 6);
			this.DVBTypeGroupBox.Size = new System.Drawing.Size(128, 104);
			this.DVBTypeGroupBox.Text = "DVB Type";
			this.KHz22ControlCheckBox.Location = new System.Drawing.Point(16, 232);
			this.KHz22ControlCheckBox.Size = new System.Drawing.Size(128, 20);
			this.KHz22ControlCheckBox.Text = "22 KHz Control";
			this.LNBPowerCheckBox.Location = new System.Drawing.Point(152, 232);
			this.LNBPowerCheckBox.Size = new System.Drawing.Size(128, 20);
			this.LNBPowerCheckBox.Text = "LNB Power";
			this.ApplyButton.Location = new System.Drawing.Point(16, 264);
			this.ApplyButton.Name = "ApplyButton";
			this.ApplyButton.Size = new System.Drawing.Size(80, 24);
			this.ApplyButton.Text = "Apply";
			this.ApplyButton.Click += new System.EventHandler(this.ApplyButton_Click);
			this.LNBStatusButton.Location = new System.Drawing.Point(104, 264);
			this.LNBStatusButton.Name = "LNBStatusButton";
			this.LNBStatusButton.Size = new System.Drawing.Size(112, 24);
			this.LNBStatusButton.Text = "Receiver Status";
			this.LNBStatusButton.Click += new System.EventHandler(this.LNBStatusButton_Click);
			this.AdvancedButton.Location = new System.Drawing.Point(224, 264);
			this.AdvancedButton.Name = "AdvancedButton";
			this.AdvancedButton.Size = new System.Drawing.Size(80, 24);
			this.AdvancedButton.Text = "Advanced";
			this.AdvancedButton.Click += new System.EventHandler(this.AdvancedButton_Click);
			this.Controls.AddRange(new Control[] { this.label1, this.label2, this.label3, this.SyncLabel, this.InputFrequencyTextBox, this.LNBFrequencyTextBox, this.SymbolRateTextBox, this.PolarizationGroupBox, this.DVBTypeGroupBox, this.KHz22ControlCheckBox, this.LNBPowerCheckBox, this.ApplyButton, this.LNBStatusButton, this.AdvancedButton });
			this.Name = "MX1_2_DVBReceiverForm";
			this.Size = new System.Drawing.Size(440, 304);
			this.PolarizationGroupBox.ResumeLayout(false);
			this.DVBTypeGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private void ProjectReceiverDataPack(MX1_2_ReceiverDataPack DataPack)
		{
			GuiDVBGet Params = DataPack.Parameters.DVBGetParams;
			// The sync flag sets both the label's text and its colour: green with Synced, red with
			// Not Synced.
			SyncLabel.Text = DataPack.InputSyncStatus ? "Synced" : "Not Synced";
			SyncLabel.BackColor = DataPack.InputSyncStatus ? Color.LimeGreen : Color.Red;
			InputFrequencyTextBox.Text = Params.uFrequency.ToString();
			LNBFrequencyTextBox.Text = Params.uLnbFrequency.ToString();
			SymbolRateTextBox.Text = Params.uSymbolRate.ToString();
			// Any polarization other than horizontal or vertical, including GUI_POLAR_NONE, checks
			// None.
			if (Params.Polarization == GUI_DVB_LNB_POLAR.GUI_POLAR_HORIZ)
				PolarizationHorizontalRadioButton.Checked = true;
			else if (Params.Polarization == GUI_DVB_LNB_POLAR.GUI_POLAR_VERT)
				PolarizationVerticalRadioButton.Checked = true;
			else
				PolarizationNoneRadioButton.Checked = true;
			// Only the S2 mask checks DVB-S2; every other DvbType value checks DSNG.
			if (Params.DvbType == GUI_DVB_TYPE.GUI_S2_MODE_MASK)
				S2RadioButton.Checked = true;
			else
				DSNGRadioButton.Checked = true;
			KHz22ControlCheckBox.Checked = Params._22KhzControl == GUI_DVB_LNB_22K.GUI_LNB_22K_ON;
			LNBPowerCheckBox.Checked = Params.LnbPower == GUI_DVB_LNB_POWER.GUI_LNB_POWER_ON;
		}

		/// <summary>
		/// Convert.ToUInt32 throws on text that is not a number, before anything is sent.
		/// </summary>
		private void SaveUIToReceiverDataPack(ref MX1_2_ReceiverDataPack DataPackToSave)
		{
			GuiDVBGet Params = DataPackToSave.Parameters.DVBGetParams;
			// Negative text such as -5, or a number above 4294967295, throws OverflowException.
			// The fields are parsed in order, so a bad symbol rate is found only after both
			// frequencies are already written into Params.
			Params.uFrequency = Convert.ToUInt32(InputFrequencyTextBox.Text);
			Params.uLnbFrequency = Convert.ToUInt32(LNBFrequencyTextBox.Text);
			Params.uSymbolRate = Convert.ToUInt32(SymbolRateTextBox.Text);
			if (PolarizationHorizontalRadioButton.Checked)
				Params.Polarization = GUI_DVB_LNB_POLAR.GUI_POLAR_HORIZ;
			else if (PolarizationVerticalRadioButton.Checked)
				Params.Polarization = GUI_DVB_LNB_POLAR.GUI_POLAR_VERT;
			else
				Params.Polarization = GUI_DVB_LNB_POLAR.GUI_POLAR_NONE;
			Params.DvbType = S2RadioButton.Checked ? GUI_DVB_TYPE.GUI_S2_MODE_MASK : GUI_DVB_TYPE.GUI_DSNG_MODE_MASK;
			Params.CurrentDvbType = Params.DvbType;
			Params._22KhzControl = KHz22ControlCheckBox.Checked ? GUI_DVB_LNB_22K.GUI_LNB_22K_ON : GUI_DVB_LNB_22K.GUI_LNB_22K_OFF;
			Params.LnbPower = LNBPowerCheckBox.Checked ? GUI_DVB_LNB_POWER.GUI_LNB_POWER_ON : GUI_DVB_LNB_POWER.GUI_LNB_POWER_OFF;
		}

		private void UpdateForm()
		{
			// Reads the entry back from the unit rather than from the controls, so the form shows
			// what the unit object holds after the last load.
			ProjectReceiverDataPack(Unit.SaveToReceiverCollection()[m_PlaceInIndex] as MX1_2_ReceiverDataPack);
		}

		private void ApplyButton_Click(object sender, System.EventArgs e)
		{
			MX1_2_ReceiverDataPack CurrentReceiverDataPack = Unit.SaveToReceiverCollection()[m_PlaceInIndex] as MX1_2_ReceiverDataPack;
			try
			{
				SaveUIToReceiverDataPack(ref CurrentReceiverDataPack);
			}
			catch (Exception)
			{
				// Any exception from the parse lands here, and the method returns before a message
				// is built, so nothing is sent.
				MessageBox.Show("Frequencies and symbol rate must be whole non-negative numbers.");
				return;
			}
			ReceiverMX1_2_CommandMessage ApplyMessage = new ReceiverMX1_2_CommandMessage();
			ApplyMessage.DataPack = CurrentReceiverDataPack;
			// On a failed send the unit is marked disconnected before the handler runs.
			if (!Unit.Communicator.SendMXMessage(ApplyMessage, false))
			{
				Unit.Connected = false;
				m_ConnectionLossHandler.HandleConnectionLoss();
			}
		}

		/// <summary>
		/// Shows the unit's advanced settings of this input, and sends them when Set is pressed.
		/// </summary>
		private void AdvancedButton_Click(object sender, System.EventArgs e)
		{
			// When the unit has no stored advanced pack, a new default one is used, so the dialog
			// always has a pack to show.
			MX1_2_DVBS2AdvancedDataPack AdvancedDataPack = Unit.SaveToDVBS2AdvancedSettings();
			if (AdvancedDataPack == null)
				AdvancedDataPack = new MX1_2_DVBS2AdvancedDataPack();
			// Ties the dialog and the message to this tab's hardware input; the byte cast keeps
			// only the low eight bits of HwInputNumber.
			AdvancedDataPack.InputId = (byte)(Unit.SaveToReceiverCollection()[m_PlaceInIndex] as MX1_2_ReceiverDataPack).HwInputNumber;
			MXAdvancedDVBS2Form AdvancedForm = new MXAdvancedDVBS2Form(Unit, m_ConnectionLossHandler);
			AdvancedForm.ProjectDataPackToUI(AdvancedDataPack);
			// Any result other than OK, such as closing the dialog, sends nothing and leaves the
			// unit untouched.
			if (AdvancedForm.ShowDialog() != DialogResult.OK)
				return;
			AdvancedForm.SaveUItoDataPack(ref AdvancedDataPack);
			DVBS2AdvancedMX1_2_CommandMessage AdvancedMessage = new DVBS2AdvancedMX1_2_CommandMessage();
			AdvancedMessage.DataPack = AdvancedDataPack;
			// The unit's stored advanced pack is replaced only after the send succeeds; on failure
			// it keeps the old values.
			if (!Unit.Communicator.SendMXMessage(AdvancedMessage, false))
			{
				Unit.Connected = false;
				m_ConnectionLossHandler.HandleConnectionLoss();
			}
			else
				Unit.LoadAndReplaceDVBS2AdvancedDataPack(AdvancedDataPack);
		}

		public void GotSelected()
		{
			ReceiverMX1_2_RequestMessage RequestMessage = new ReceiverMX1_2_RequestMessage();
			RequestMessage.DataPack = Unit.SaveToReceiverCollection()[m_PlaceInIndex] as MX1_2_ReceiverDataPack;
			// Unlike Apply and Advanced, a failed request leaves Unit.Connected as it is and only
			// calls the handler, and the controls keep their previous values.
			if (!m_Unit.Communicator.SendMXMessage(RequestMessage, false))
			{
				m_ConnectionLossHandler.HandleConnectionLoss();
				return;
			}
			// The reply in RequestMessage.DataPack is stored in the unit first, because UpdateForm
			// reads the entry back from the unit, not from the message.
			m_Unit.LoadAndReplaceReceiverDataPack(RequestMessage.DataPack);
			UpdateForm();
		}

		public MX1_2_FormType GetFormType()
		{
			return MX1_2_FormType.MX1_2_DVBFormType;
		}

		private void LNBStatusButton_Click(object sender, System.EventArgs e)
		{
			// Show is modeless, so the status window stays open beside this tab, and repeated
			// clicks open more than one.
			MX1_2_LNBStat LNBStatus = new MX1_2_LNBStat(Unit, m_PlaceInIndex, m_ConnectionLossHandler);
			LNBStatus.Show();
		}
	}
}
