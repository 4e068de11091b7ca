/*
 * Shows and edits the QPSK receiver settings held in one slot of a unit's receiver collection, as
 * a WinForms user control. UpdateForm fetches the pack at m_PlaceInIndex, and
 * ProjectReceiverDataPack writes its sync state, frequencies, symbol rate, tone, polarization and
 * FEC rate into the controls. SaveUIToReceiverDataPack copies the controls back into the pack.
 * GotSelected sends a request message and redraws on success, while the Apply button sends a
 * command message. Both paths hand a failed send to the shared connection loss handler.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace MXWatcher
{
	/// <summary>
	/// Holds one unit, one slot index and one loss handler, and every read and write in this class
	/// goes through that slot of that unit.
	/// </summary>
	public class MX1_2_ReceiverForm : System.Windows.Forms.UserControl, MXFramework.IMXUnitControl,IUITab
	{
		#region Properties

		//members for Unit prop
		private MXFramework.MXUnit m_Unit = null;
		/// <summary>
		/// Stays null until the constructor ends; it is called when a send fails and is passed on
		/// to each LNB status window.
		/// </summary>
		private MXFramework.IConnectionLossHandler m_ConnectionLossHandler = null;
		public MXFramework.MXUnit Unit
		{
			//set function used only once, when the form is created, to configure the events and the unit
			set
			{
				// Every assignment reprojects the slot, and a null unit throws as soon as
				// UpdateForm calls SaveToReceiverCollection on it.
				m_Unit = value;

				UpdateForm();
			}
			//read the unit
			get
			{
				return m_Unit;
			}
		}
		#endregion
 

		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.Label LNBFreqLabel;
		private System.Windows.Forms.Label label2;
	
		/// <summary>
		/// With neither Horizontal nor Vertical checked, the save writes Off, so None stands for
		/// Off.
		/// </summary>
		private Stimulsoft.Controls.StiRadioButton PolarizationNoneRadioButton;
		private Stimulsoft.Controls.StiRadioButton PolarizationHorizontalRadioButton;
		private Stimulsoft.Controls.StiRadioButton PolarizationVerticalRadioButton;
		
		
		private Stimulsoft.Controls.StiGroupBox stiGroupBox1;
		private Stimulsoft.Controls.StiButton LNBStatusButton;
		private Stimulsoft.Controls.StiButton ApplyButton;
		private Stimulsoft.Controls.StiCheckBox KHz22ControlCheckBox;
		private Stimulsoft.Controls.StiTextBox InputFrequencyTextBox;
		private Stimulsoft.Controls.StiTextBox SymbolRateTextBox;
		private Stimulsoft.Controls.StiTextBox LNBFrequencyTextBox;
		private Stimulsoft.Controls.StiGroupBox ViterbiGroupBox;
		private Stimulsoft.Controls.StiRadioButton AutoViterbiRadioBtn;
		/// <summary>
		/// The item order set in InitializeComponent, 1/2 up to 8/9, is what indices 0 to 7 in both
		/// switch statements refer to; inserting or reordering items shifts every mapping.
		/// </summary>
		private Stimulsoft.Controls.StiComboBox ViterbiCombo;
		private Stimulsoft.Controls.StiRadioButton ManualViterbiRadioBtn;
		private System.Windows.Forms.PictureBox GreenSyncLedPictureBox;
		private System.Windows.Forms.PictureBox RedSyncLedPictureBox;
		private System.Windows.Forms.Label label1;
        /// <summary>
        /// Fixed at construction and never range checked here; it is shared with the LNB status
        /// window.
        /// </summary>
        private int m_PlaceInIndex;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
	
		/// <summary>
		/// Nothing in this class reassigns it, so GetFormType always reports the QPSK form type.
		/// </summary>
		private MXFramework.MX1_2_FormType m_FormType = MXFramework.MX1_2_FormType.MX1_2_QPSKFormType;
		/// <summary>
		/// Requires a unit whose collection already holds a receiver pack at PlaceInIndex, because
		/// the Unit setter projects it at once.
		/// </summary>
		public MX1_2_ReceiverForm(MXFramework.MXUnit NewUnit,int PlaceInIndex,MXFramework.IConnectionLossHandler ConnectionLossHandler)
		{
			InitializeComponent();
			m_PlaceInIndex = PlaceInIndex;
			// The Unit setter calls UpdateForm, so InitializeComponent and m_PlaceInIndex must
			// both be set before this line or the projection would hit null controls or the wrong
			// slot.
			Unit = NewUnit;
			// Assigned after Unit, so nothing reached from the Unit setter may use the connection
			// loss handler.
			m_ConnectionLossHandler = ConnectionLossHandler;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer container is disposed here; child controls are released by the
			// base class.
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MX1_2_ReceiverForm));
			this.label17 = new System.Windows.Forms.Label();
			this.LNBFreqLabel = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.PolarizationNoneRadioButton = new Stimulsoft.Controls.StiRadioButton();
			this.PolarizationHorizontalRadioButton = new Stimulsoft.Controls.StiRadioButton();
			this.PolarizationVerticalRadioButton = new Stimulsoft.Controls.StiRadioButton();
			this.stiGroupBox1 = new Stimulsoft.Controls.StiGroupBox();
			this.LNBStatusButton = new Stimulsoft.Controls.StiButton();
			this.ApplyButton = new Stimulsoft.Controls.StiButton();
			this.KHz22ControlCheckBox = new Stimulsoft.Controls.StiCheckBox();
			this.InputFrequencyTextBox = new Stimulsoft.Controls.StiTextBox();
			this.SymbolRateTextBox = new Stimulsoft.Controls.StiTextBox();
			this.LNBFrequencyTextBox = new Stimulsoft.Controls.StiTextBox();
			this.ViterbiGroupBox = new Stimulsoft.Controls.StiGroupBox();
			this.AutoViterbiRadioBtn = new Stimulsoft.Controls.StiRadioButton();
			this.ViterbiCombo = new Stimulsoft.Controls.StiComboBox();
			this.ManualViterbiRadioBtn = new Stimulsoft.Controls.StiRadioButton();
			this.GreenSyncLedPictureBox = new System.Windows.Forms.PictureBox();
			this.RedSyncLedPictureBox = new System.Windows.Forms.PictureBox();
			this.label1 = new System.Windows.Forms.Label();
			this.stiGroupBox1.SuspendLayout();
			this.ViterbiGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.GreenSyncLedPictureBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.RedSyncLedPictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// label17
			// 
			this.label17.Location = new System.Drawing.Point(32, 135);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(128, 16);
			this.label17.TabIndex = 23;
			this.label17.Text = "Symbol Rate (KBound):";
			// 
			// LNBFreqLabel
			// 
			this.LNBFreqLabel.Location = new System.Drawing.Point(32, 102);
            this.LNBFreqLabel.Name = "LNBFreqLabel";
			this.LNBFreqLabel.Size = new System.Drawing.Size(120, 16);            
            this.LNBFreqLabel.TabIndex = 19;
			this.LNBFreqLabel.Text = "LNB Frequency (MHz):";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(32, 64);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(128, 16);
			this.label2.TabIndex = 18;
			this.label2.Text = "Input Frequency (MHz):";
			// 
			// PolarizationNoneRadioButton
			// 
			this.PolarizationNoneRadioButton.Flat = true;
			this.PolarizationNoneRadioButton.Image = null;
			this.PolarizationNoneRadioButton.Location = new System.Drawing.Point(16, 24);
			this.PolarizationNoneRadioButton.Name = "PolarizationNoneRadioButton";
			this.PolarizationNoneRadioButton.Size = new System.Drawing.Size(104, 16);
			this.PolarizationNoneRadioButton.TabIndex = 29;
			this.PolarizationNoneRadioButton.Text = "None";
			// 
			// PolarizationHorizontalRadioButton
			// 
			this.PolarizationHorizontalRadioButton.Flat = true;
			this.PolarizationHorizontalRadioButton.Image = null;
			this.PolarizationHorizontalRadioButton.Location = new System.Drawing.Point(16, 56);
			this.PolarizationHorizontalRadioButton.Name = "PolarizationHorizontalRadioButton";
			this.PolarizationHorizontalRadioButton.Size = new System.Drawing.Size(96, 16);
			this.PolarizationHorizontalRadioButton.TabIndex = 30;
			this.PolarizationHorizontalRadioButton.Text = "Horizontal";
			// 
			// PolarizationVerticalRadioButton
			// 
			this.PolarizationVerticalRadioButton.Flat = true;
			this.PolarizationVerticalRadioButton.Image = null;
			this.PolarizationVerticalRadioButton.Location = new System.Drawing.Point(16, 88);
			this.PolarizationVerticalRadioButton.Name = "PolarizationVerticalRadioButton";
			this.PolarizationVerticalRadioButton.Size = new System.Drawing.Size(96, 16);
			this.PolarizationVerticalRadioButton.TabIndex = 31;
			this.PolarizationVerticalRadioButton.Text = "Vertical";
			// 
			// stiGroupBox1
			// 
			this.stiGroupBox1.Controls.Add(this.PolarizationNoneRadioButton);
			this.stiGroupBox1.Controls.Add(this.PolarizationHorizontalRadioButton);
			this.stiGroupBox1.Controls.Add(this.PolarizationVerticalRadioButton);
			this.stiGroupBox1.Location = new System.Drawing.Point(280, 120);
			this.stiGroupBox1.Name = "stiGroupBox1";
			this.stiGroupBox1.Padding = new System.Windows.Forms.Padding(6, 16, 6, 6);
			this.stiGroupBox1.ResHeight = 0;
			this.stiGroupBox1.Size = new System.Drawing.Size(152, 120);
			this.stiGroupBox1.TabIndex = 32;
			this.stiGroupBox1.Text = "Polarization";
			// 
			// LNBStatusButton
			// 
			this.LNBStatusButton.Location = new System.Drawing.Point(48, 208);
			this.LNBStatusButton.Name = "LNBStatusButton";
			this.LNBStatusButton.Size = new System.Drawing.Size(112, 24);
			this.LNBStatusButton.TabIndex = 33;
			this.LNBStatusButton.Text = "Receiver Status";
			this.LNBStatusButton.UseVisualStyleBackColor = false;
			this.LNBStatusButton.Click += new System.EventHandler(this.LNBStatusButton_Click);
			// 
			// ApplyButton
			// 
			this.ApplyButton.Location = new System.Drawing.Point(35, 248);
			this.ApplyButton.Name = "ApplyButton";
			this.ApplyButton.Size = new System.Drawing.Size(141, 24);
			this.ApplyButton.TabIndex = 34;
			this.ApplyButton.Text = "Apply Configuration";
			this.ApplyButton.UseVisualStyleBackColor = false;
			this.ApplyButton.Click += new System.EventHandler(this.ApplyButton_Click);
			// 
			// KHz22ControlCheckBox
			// 
			this.KHz22ControlCheckBox.Image = null;
			this.KHz22ControlCheckBox.Location = new System.Drawing.Point(40, 168);
			this.KHz22ControlCheckBox.Name = "KHz22ControlCheckBox";
			this.KHz22ControlCheckBox.Size = new System.Drawing.Size(120, 16);
			this.KHz22ControlCheckBox.TabIndex = 35;
			this.KHz22ControlCheckBox.Text = "22 Khz Control";
			// 
			// InputFrequencyTextBox
			// 
			this.InputFrequencyTextBox.Location = new System.Drawing.Point(168, 64);
			this.InputFrequencyTextBox.Name = "InputFrequencyTextBox";
			this.InputFrequencyTextBox.Size = new System.Drawing.Size(40, 20);
			this.InputFrequencyTextBox.TabIndex = 36;
			// 
			// SymbolRateTextBox
			// 
			this.SymbolRateTextBox.Location = new System.Drawing.Point(168, 135);
			this.SymbolRateTextBox.Name = "SymbolRateTextBox";
			this.SymbolRateTextBox.Size = new System.Drawing.Size(40, 20);
			this.SymbolRateTextBox.TabIndex = 37;
			// 
			// LNBFrequencyTextBox
			// 
			this.LNBFrequencyTextBox.Location = new System.Drawing.Point(168, 102);
			this.LNBFrequencyTextBox.Name = "LNBFrequencyTextBox";
			this.LNBFrequencyTextBox.Size = new System.Drawing.Size(40, 20);
			this.LNBFrequencyTextBox.TabIndex = 38;
			// 
			// ViterbiGroupBox
			// 
			this.ViterbiGroupBox.Controls.Add(this.AutoViterbiRadioBtn);
			this.ViterbiGroupBox.Controls.Add(this.ViterbiCombo);
			this.ViterbiGroupBox.Controls.Add(this.ManualViterbiRadioBtn);
			this.ViterbiGroupBox.Location = new System.Drawing.Point(280, 24);
			this.ViterbiGroupBox.Name = "ViterbiGroupBox";
			this.ViterbiGroupBox.Padding = new System.Windows.Forms.Padding(6, 16, 6, 6);
			this.ViterbiGroupBox.ResHeight = 0;
			this.ViterbiGroupBox.Size = new System.Drawing.Size(152, 88);
			this.ViterbiGroupBox.TabIndex = 39;
			this.ViterbiGroupBox.Text = "FEC";
			// 
			// AutoViterbiRadioBtn
			// 
			this.AutoViterbiRadioBtn.Checked = true;
			this.AutoViterbiRadioBtn.Flat = true;
			this.AutoViterbiRadioBtn.Image = null;
			this.AutoViterbiRadioBtn.Location = new System.Drawing.Point(16, 24);
			this.AutoViterbiRadioBtn.Name = "AutoViterbiRadioBtn";
			this.AutoViterbiRadioBtn.Size = new System.Drawing.Size(80, 16);
			this.AutoViterbiRadioBtn.TabIndex = 40;
			this.AutoViterbiRadioBtn.TabStop = true;
			this.AutoViterbiRadioBtn.Text = "Auto";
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
			this.ViterbiCombo.Location = new System.Drawing.Point(88, 56);
			this.ViterbiCombo.Name = "ViterbiCombo";
			this.ViterbiCombo.Size = new System.Drawing.Size(48, 21);
			this.ViterbiCombo.TabIndex = 40;
			this.ViterbiCombo.Visible = false;
			// 
			// ManualViterbiRadioBtn
			// 
			this.ManualViterbiRadioBtn.Flat = true;
			this.ManualViterbiRadioBtn.Image = null;
			this.ManualViterbiRadioBtn.Location = new System.Drawing.Point(16, 56);
			this.ManualViterbiRadioBtn.Name = "ManualViterbiRadioBtn";
			this.ManualViterbiRadioBtn.Size = new System.Drawing.Size(72, 24);
			this.ManualViterbiRadioBtn.TabIndex = 40;
			this.ManualViterbiRadioBtn.Text = "Manual";
			this.ManualViterbiRadioBtn.CheckedChanged += new System.EventHandler(this.ManualViterbiRadioBtn_CheckedChanged);
			// 
			// GreenSyncLedPictureBox
			// 
			this.GreenSyncLedPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("GreenSyncLedPictureBox.Image")));
			this.GreenSyncLedPictureBox.Location = new System.Drawing.Point(180, 32);
			this.GreenSyncLedPictureBox.Name = "GreenSyncLedPictureBox";
			this.GreenSyncLedPictureBox.Size = new System.Drawing.Size(16, 16);
			this.GreenSyncLedPictureBox.TabIndex = 40;
			this.GreenSyncLedPictureBox.TabStop = false;
			// 
			// RedSyncLedPictureBox
			// 
			this.RedSyncLedPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("RedSyncLedPictureBox.Image")));
			this.RedSyncLedPictureBox.Location = new System.Drawing.Point(180, 32);
			this.RedSyncLedPictureBox.Name = "RedSyncLedPictureBox";
			this.RedSyncLedPictureBox.Size = new System.Drawing.Size(16, 16);
			this.RedSyncLedPictureBox.TabIndex = 41;
			this.RedSyncLedPictureBox.TabStop = false;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(32, 32);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(72, 16);
			this.label1.TabIndex = 42;
			this.label1.Text = "Sync Status:";
			// 
			// MX1_2_ReceiverForm
			// 
			this.Controls.Add(this.label1);
			this.Controls.Add(this.RedSyncLedPictureBox);
			this.Controls.Add(this.GreenSyncLedPictureBox);
			this.Controls.Add(this.ViterbiGroupBox);
			this.Controls.Add(this.LNBFrequencyTextBox);
			this.Controls.Add(this.SymbolRateTextBox);
			this.Controls.Add(this.InputFrequencyTextBox);
			this.Controls.Add(this.KHz22ControlCheckBox);
			this.Controls.Add(this.ApplyButton);
			this.Controls.Add(this.LNBStatusButton);
			this.Controls.Add(this.stiGroupBox1);
			this.Controls.Add(this.label17);
			this.Controls.Add(this.LNBFreqLabel);
			this.Controls.Add(this.label2);
			this.Name = "MX1_2_ReceiverForm";
			this.Size = new System.Drawing.Size(536, 416);
			this.Load += new System.EventHandler(this.MX1_2_ReceiverForm_Load);
			this.stiGroupBox1.ResumeLayout(false);
			this.ViterbiGroupBox.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.GreenSyncLedPictureBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.RedSyncLedPictureBox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// The slot is read again on each call rather than cached, so the controls show whatever
		/// pack the unit holds at that moment.
		/// </summary>
		private void UpdateForm()
		{
			// Throws if the collection entry at m_PlaceInIndex is not an MX1_2_ReceiverDataPack,
			// because the as cast yields null and the projection then dereferences it.
			ProjectReceiverDataPack(Unit.SaveToReceiverCollection()[m_PlaceInIndex] as MXMessageClasses.DataPacks.MX1_2_ReceiverDataPack);
		}

		/// <summary>
		/// Writes every control from the pack but never reads one back; SaveUIToReceiverDataPack is
		/// the reverse direction.
		/// </summary>
		private void ProjectReceiverDataPack(MXMessageClasses.DataPacks.MX1_2_ReceiverDataPack DataPack)
		{
			// Both LEDs sit at the same spot, so exactly one is made visible to show sync state.
			if(DataPack.InputSyncStatus)
			{
				GreenSyncLedPictureBox.Visible = true;
				RedSyncLedPictureBox.Visible = false;
			}
			else
			{
				GreenSyncLedPictureBox.Visible = false;
				RedSyncLedPictureBox.Visible = true;
			}

			// Numbers are shown with plain ToString, so a stored value of 1250 appears as "1250"
			// and parses back to 1250 when Apply runs.
			InputFrequencyTextBox.Text = DataPack.Parameters.QpskGetParams.Frequency.ToString();
			LNBFrequencyTextBox.Text = DataPack.Parameters.QpskGetParams.LnbFrequency.ToString();
			SymbolRateTextBox.Text = DataPack.Parameters.QpskGetParams.SymbolRate.ToString();

			// The check box mirrors the tone flag directly, and the save copies it back the same
			// way.
			KHz22ControlCheckBox.Checked = DataPack.Parameters.QpskGetParams.LnbToneState;

			// Any other polarization, including Off, selects None, so after an Apply it is written
			// back as Off.
			if(DataPack.Parameters.QpskGetParams.Polarization == MXFramework.MXPolarizationType.Horizontal)
				PolarizationHorizontalRadioButton.Checked = true;
			else if(DataPack.Parameters.QpskGetParams.Polarization == MXFramework.MXPolarizationType.Vertical)
				PolarizationVerticalRadioButton.Checked = true;
			else
				PolarizationNoneRadioButton.Checked = true;

			if(DataPack.Parameters.QpskGetParams.Viterbi == MXFramework.MXViterbiType.Auto)
				AutoViterbiRadioBtn.Checked = true;
			else
			{
				// Checking Manual raises CheckedChanged, which shows the combo before its index is
				// set.
				ManualViterbiRadioBtn.Checked = true;
				// A manual rate outside these eight cases leaves the combo selection unchanged
				// from its previous state.
				switch(DataPack.Parameters.QpskGetParams.Viterbi)
				{
					case MXFramework.MXViterbiType.Viterbi1Per2:
						ViterbiCombo.SelectedIndex = 0;
						break;
					case MXFramework.MXViterbiType.Viterbi2Per3:
						ViterbiCombo.SelectedIndex = 1;
						break;
					case MXFramework.MXViterbiType.Viterbi3Per4:
						ViterbiCombo.SelectedIndex = 2;
						break;
					case MXFramework.MXViterbiType.Viterbi4Per5:
						ViterbiCombo.SelectedIndex = 3;
						break;
					case MXFramework.MXViterbiType.Viterbi5Per6:
						ViterbiCombo.SelectedIndex = 4;
						break;
					case MXFramework.MXViterbiType.Viterbi6Per7:
						ViterbiCombo.SelectedIndex = 5;
						break;
					case MXFramework.MXViterbiType.Viterbi7Per8:
						ViterbiCombo.SelectedIndex = 6;
						break;
					case MXFramework.MXViterbiType.Viterbi8Per9:
						ViterbiCombo.SelectedIndex = 7;
						break;
				}
			}
		}
		
		/// <summary>
		/// Inverse of ProjectReceiverDataPack: combo indices 0 to 7 must map to the same rates in
		/// both methods and match the order of the items in ViterbiCombo.
		/// </summary>
		private void SaveUIToReceiverDataPack(ref MXMessageClasses.DataPacks.MX1_2_ReceiverDataPack DataPackToSave)
		{
			// Convert.ToUInt32 throws on empty, non-numeric, negative or too-large text, and
			// Apply then shows a message before anything is sent.
			DataPackToSave.Parameters.QpskGetParams.Frequency = System.Convert.ToUInt32(InputFrequencyTextBox.Text);
			// If this conversion throws, the frequency set on the line above has already been
			// written, and it stays written.
			DataPackToSave.Parameters.QpskGetParams.LnbFrequency = System.Convert.ToUInt32(LNBFrequencyTextBox.Text);
			DataPackToSave.Parameters.QpskGetParams.SymbolRate = System.Convert.ToUInt32(SymbolRateTextBox.Text);
			// Runs only after all three numeric conversions succeed.
			DataPackToSave.Parameters.QpskGetParams.LnbToneState = KHz22ControlCheckBox.Checked;
			
			//save polarity
			if(PolarizationHorizontalRadioButton.Checked)
				DataPackToSave.Parameters.QpskGetParams.Polarization = MXFramework.MXPolarizationType.Horizontal;
			else
				if(PolarizationVerticalRadioButton.Checked)
				DataPackToSave.Parameters.QpskGetParams.Polarization = MXFramework.MXPolarizationType.Vertical;
			else
				DataPackToSave.Parameters.QpskGetParams.Polarization = MXFramework.MXPolarizationType.Off;
			
			//save viterbi
			if(AutoViterbiRadioBtn.Checked)
				DataPackToSave.Parameters.QpskGetParams.Viterbi = MXFramework.MXViterbiType.Auto;
			else
			{
				// If Manual is chosen but no rate is selected, SelectedIndex is -1, no case
				// matches and the pack keeps the Viterbi value it already had.
				switch(ViterbiCombo.SelectedIndex)
				{
					case 0:
						DataPackToSave.Parameters.QpskGetParams.Viterbi = MXFramework.MXViterbiType.Viterbi1Per2;
						break;
					case 1:
						DataPackToSave.Parameters.QpskGetParams.Viterbi = MXFramework.MXViterbiType.Viterbi2Per3;
						break;
					case 2:
						DataPackToSave.Parameters.QpskGetParams.Viterbi = MXFramework.MXViterbiType.Viterbi3Per4;
						break;
					case 3:
						DataPackToSave.Parameters.QpskGetParams.Viterbi = MXFramework.MXViterbiType.Viterbi4Per5;
						break;
					case 4:
						DataPackToSave.Parameters.QpskGetParams.Viterbi = MXFramework.MXViterbiType.Viterbi5Per6;
						break;
					case 5:
						DataPackToSave.Parameters.QpskGetParams.Viterbi = MXFramework.MXViterbiType.Viterbi6Per7;
						break;
					case 6:
						DataPackToSave.Parameters.QpskGetParams.Viterbi = MXFramework.MXViterbiType.Viterbi7Per8;
						break;
					case 7:
						DataPackToSave.Parameters.QpskGetParams.Viterbi = MXFramework.MXViterbiType.Viterbi8Per9;
						break;
				}
			}
		}
		
		/// <summary>
		/// Called when the tab is selected; the request is sent synchronously, and only on success
		/// is the reply pack stored in the unit and shown, otherwise the handler is told the link
		/// is lost.
		/// </summary>
		public void GotSelected()
		{
			// The request carries the slot's current pack as its data pack.
			MXMessageClasses.ReceiverMX1_2_RequestMessage CurMessage = new MXMessageClasses.ReceiverMX1_2_RequestMessage();
			CurMessage.DataPack = Unit.SaveToReceiverCollection()[m_PlaceInIndex] as MXMessageClasses.DataPacks.MX1_2_ReceiverDataPack;
			// m_Unit and Unit refer to the same field, so this uses the same unit as the lines
			// around it.
			if(!m_Unit.Communicator.SendMXMessage(CurMessage,false))
			{
				m_ConnectionLossHandler.HandleConnectionLoss();
			}
			else
			{			
				// UpdateForm then reads the slot again, so the controls show what
				// LoadAndReplaceReceiverDataPack stored.
				Unit.LoadAndReplaceReceiverDataPack(CurMessage.DataPack);
				UpdateForm();
			}
		}
		/// <summary>
		/// Lets a caller tell which MX1_2 form this control is without testing its type.
		/// </summary>
		public MXFramework.MX1_2_FormType GetFormType()
		{
			return m_FormType;
		}

		private void ApplyButton_Click(object sender, System.EventArgs e)
		{
			// The pack is taken from the unit's collection and edited in place, so the unit's
			// stored values change even when the send below fails.
			MXMessageClasses.DataPacks.MX1_2_ReceiverDataPack CurDataPack = Unit.SaveToReceiverCollection()[m_PlaceInIndex] as MXMessageClasses.DataPacks.MX1_2_ReceiverDataPack;
			// Only the copy from the controls sits in the try. A failure partway leaves the fields
			// converted before it written into the pack: with input "1200", LNB "10600" and symbol
			// rate "abc", both frequencies are updated and nothing is sent.
			try
			{
				SaveUIToReceiverDataPack(ref CurDataPack);
			}
			catch(Exception)
			{
				// Any exception from the copy shows this one text, whichever field caused it.
				MessageBox.Show("Frequencies and symbol rate must be whole non-negative numbers.");
				// Returning here means no command message is built or sent.
				return;
			}

			MXMessageClasses.ReceiverMX1_2_CommandMessage CurMessage = new MXMessageClasses.ReceiverMX1_2_CommandMessage();
			CurMessage.DataPack = CurDataPack;
			// A false result is the only failure signal checked here, and a true result needs no
			// further step because the pack was already edited.
			if(!Unit.Communicator.SendMXMessage(CurMessage,false))
			{
				// Apply marks the unit disconnected before notifying the handler, while
				// GotSelected only notifies it.
				Unit.Connected = false;
				m_ConnectionLossHandler.HandleConnectionLoss();
			}
		}

		/// <summary>
		/// The rate combo is shown only in manual mode, so in auto mode its stale selection is
		/// hidden and ignored on save.
		/// </summary>
		private void ManualViterbiRadioBtn_CheckedChanged(object sender, System.EventArgs e)
		{
			// Visibility follows the Manual button in both directions, so switching back to Auto
			// hides the combo again.
			if(ManualViterbiRadioBtn.Checked)
				ViterbiCombo.Visible = true;
			else
				ViterbiCombo.Visible = false;
		}

		private void LNBStatusButton_Click(object sender, System.EventArgs e)
		{
			// Opens a modeless status window that shares this form's unit, slot index and loss
			// handler; each click opens another window.
			MXFramework.MX1_2_LNBStat LNBStatDlg = new MXFramework.MX1_2_LNBStat(Unit,m_PlaceInIndex,m_ConnectionLossHandler);
			// Show is modeless, so this form stays usable while the status window is open.
			LNBStatDlg.Show();
		}

		private void MX1_2_ReceiverForm_Load(object sender, System.EventArgs e)
		{
			
		}
	}
}
