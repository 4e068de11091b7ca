/*
 * Shows and edits the DVB-T settings of one receiver slot of a unit. It works on the
 * MX1_2_ReceiverDataPack at index m_PlaceInIndex in Unit.SaveToReceiverCollection(). GotSelected
 * sends a request message, passes the message's pack to the unit's LoadAndReplaceReceiverDataPack,
 * and then UpdateForm copies the pack's values into the controls. ApplyButton_Click reads the
 * controls back into the pack and sends it as a command message. When a send fails, the
 * IConnectionLossHandler given to the constructor is called.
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
	/// The UI for a MX1_2_Master-like unit running in DVBT mode.
	/// </summary>
	public class MX1_2_DVBTForm : System.Windows.Forms.UserControl, IMXUnitControl, IUITab
	{
		/// <summary>
		/// Getter and setter have no checks. Replacing the unit changes where later requests and
		/// commands go, but m_PlaceInIndex stays the same.
		/// </summary>
		public MXUnit Unit
		{
			get { return m_Unit; }
			set { m_Unit = value; }
		}

		private MXUnit m_Unit;
		/// <summary>
		/// Slot index used on every collection lookup. Each lookup casts the element with `as`, so
		/// an element of another type comes back as null.
		/// </summary>
		private int m_PlaceInIndex;
		/// <summary>
		/// Called from ApplyButton_Click and GotSelected whenever SendMXMessage returns false.
		/// </summary>
		private IConnectionLossHandler m_ConnectionLossHandler;
		
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private Stimulsoft.Controls.StiButton ApplyButton;
		private Stimulsoft.Controls.StiButton LNBStatusButton;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// The red and green LED boxes sit at the same point, (172, 27). ProjectReceiverDataPack
		/// shows exactly one of them.
		/// </summary>
		private System.Windows.Forms.PictureBox RedSyncLedPictureBox;
		private System.Windows.Forms.PictureBox GreenSyncLedPictureBox;
		private Stimulsoft.Controls.StiTextBox InputFrequencyTextBox;
		private System.Windows.Forms.Label label2;
		private Stimulsoft.Controls.StiGroupBox GuardGroupBox1;
		private Stimulsoft.Controls.StiRadioButton Guard1_4RadioButton;
		private Stimulsoft.Controls.StiRadioButton Guard1_8RadioButton;
		private Stimulsoft.Controls.StiRadioButton Guard1_16RadioButton;
		private Stimulsoft.Controls.StiRadioButton Guard1_32RadioButton;
		private Stimulsoft.Controls.StiGroupBox ModeGroupBox;
		private Stimulsoft.Controls.StiRadioButton Mode8KRadioButton;
		private Stimulsoft.Controls.StiRadioButton Mode2KRadioButton;

		private System.ComponentModel.IContainer components = null;


		/// <summary>
		/// Constructs a MX1_2_DVBTForm control.
		/// </summary>
		/// <param name="NewUnit">The MXUnit whose data will be represented in the form.</param>
		/// <param name="PlaceInIndex">The associated receiver in the give unit.</param>
		/// <param name="ConnectionLossHandler">An object to be called when the controller
		/// detects that communication with its unit has been lost.</param>
		public MX1_2_DVBTForm(MXUnit NewUnit, int PlaceInIndex, IConnectionLossHandler ConnectionLossHandler)
		{
			// Runs first because the later methods use the controls that are created here.
			InitializeComponent();

			m_Unit = NewUnit;
			m_PlaceInIndex = PlaceInIndex;
			m_ConnectionLossHandler = ConnectionLossHandler;
		}

		/*******************************************************************************************
		 * Function Name: UpdateForm
		 * Function Purpose: Updates the form to the current state of its data packs.  
		 * Chronology: Created (1/25/2006)
		 *******************************************************************************************/
		 private void UpdateForm()
		{
			// Fetches the pack from the unit on each call instead of keeping a copy in the form,
			// so the form shows whatever the unit holds at that moment.
			ProjectReceiverDataPack(Unit.SaveToReceiverCollection()[m_PlaceInIndex] as MX1_2_ReceiverDataPack);
		}


		/*******************************************************************************************
		 * Function Name: ProjectReceiverDataPack
		 * Function Purpose: Transfers data to the UI elements from 
		 * a MX1_2_ReceiverDataPack.
		 * Chronology: Created (1/28/2003)
		 *******************************************************************************************/
		 private void ProjectReceiverDataPack(MX1_2_ReceiverDataPack DataPack)
		{
			// A true InputSyncStatus shows the green LED, and a false one shows the red LED.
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

			InputFrequencyTextBox.Text = DataPack.Parameters.DVBTGetParams.Frequency.ToString();

			// Guard values other than the four listed leave the radio buttons as they were. The
			// mode switch below works the same way for values other than 2K and 8K.
			switch(DataPack.Parameters.DVBTGetParams.Guard)
			{
				case MXDVBTGuard.DVBT132:
					Guard1_32RadioButton.Checked = true;
					break;
				case MXDVBTGuard.DVBT116:
					Guard1_16RadioButton.Checked = true;
					break;
				case MXDVBTGuard.DVBT18:
					Guard1_8RadioButton.Checked = true;
					break;
				case MXDVBTGuard.DVBT14:
					Guard1_4RadioButton.Checked = true;
					break;
			}
			switch(DataPack.Parameters.DVBTGetParams.Mode)
			{
				case MXDVBTMode._2K:
					Mode2KRadioButton.Checked = true;
					break;
				case MXDVBTMode._8K:
					Mode8KRadioButton.Checked = true;
					break;
			}
		}


		/*******************************************************************************************
		 * Function Name: SaveUIToReceiverDataPack
		 * Function Purpose: Transfers data from the UI elements to 
		 * a MX1_2_ReceiverDataPack.
		 * Chronology: Created (1/28/2003)
		 *******************************************************************************************/
		private void SaveUIToReceiverDataPack(ref MX1_2_ReceiverDataPack DataPackToSave)
		{
			// Convert.ToUInt32 throws for text that is not a number, for negative text and for
			// values above 4294967295. For example, "-5" raises an OverflowException. The throw
			// happens before any field is written, so a bad frequency leaves guard and mode
			// unchanged too.
			DataPackToSave.Parameters.DVBTGetParams.Frequency = Convert.ToUInt32(InputFrequencyTextBox.Text);

			// Each check runs on its own. The buttons share one group box, so at most one of them
			// is checked. If none is checked, the pack keeps its earlier guard value, and the same
			// holds for mode below.
			if(Guard1_32RadioButton.Checked) DataPackToSave.Parameters.DVBTGetParams.Guard = MXDVBTGuard.DVBT132;
			if(Guard1_16RadioButton.Checked) DataPackToSave.Parameters.DVBTGetParams.Guard = MXDVBTGuard.DVBT116;
			if(Guard1_8RadioButton.Checked) DataPackToSave.Parameters.DVBTGetParams.Guard = MXDVBTGuard.DVBT18;
			if(Guard1_4RadioButton.Checked) DataPackToSave.Parameters.DVBTGetParams.Guard = MXDVBTGuard.DVBT14;
			if(Mode2KRadioButton.Checked) DataPackToSave.Parameters.DVBTGetParams.Mode = MXDVBTMode._2K;
			if(Mode8KRadioButton.Checked) DataPackToSave.Parameters.DVBTGetParams.Mode = MXDVBTMode._8K;
		}

		/*******************************************************************************************
		 * Function Name: ApplyButton_Click
		 * Function Purpose: The configuration update action
		 * Chronology: Created (1/25/2006)
		 *******************************************************************************************/
		 private void ApplyButton_Click(object sender, System.EventArgs e)
		{
			// The pack taken from this slot is the object SaveUIToReceiverDataPack writes into,
			// and it then becomes the command's payload.
			MX1_2_ReceiverDataPack CurReceiverPack = Unit.SaveToReceiverCollection()[m_PlaceInIndex] as MX1_2_ReceiverDataPack;
			try
			{
				SaveUIToReceiverDataPack(ref CurReceiverPack);
			}
			catch(Exception)
			{
				// Any exception from the save shows this message and returns before a command
				// message is built, so nothing is sent.
				MessageBox.Show("Input frequency must be a whole non-negative number.");
				return;
			}
			ReceiverMX1_2_CommandMessage CommandMsg = new ReceiverMX1_2_CommandMessage();
			CommandMsg.DataPack = CurReceiverPack;
			
			// When the send fails, the unit is marked as disconnected before the handler is told.
			if(!(Unit.Communicator.SendMXMessage(CommandMsg, false)))
			{
				//Communication has been lost!
				Unit.Connected = false;
				m_ConnectionLossHandler.HandleConnectionLoss();
			}
		}

		#region TabControl Interface Members

		/*******************************************************************************************
		 * Function Name: GotSelected
		 * Function Purpose: When this tab gets selected, send a request to the unit to update the
		 * data for this form.
		 *******************************************************************************************/
		public void GotSelected()
		{
			// The request carries the slot's current pack. After a successful send, that same pack
			// object is what gets loaded back into the unit.
			ReceiverMX1_2_RequestMessage CommandMsg = new ReceiverMX1_2_RequestMessage();
			CommandMsg.DataPack = Unit.SaveToReceiverCollection()[m_PlaceInIndex] as MX1_2_ReceiverDataPack;
			
			if(!(m_Unit.Communicator.SendMXMessage(CommandMsg, false)))
			{
				//Communication has been lost!
				m_ConnectionLossHandler.HandleConnectionLoss();
			}
			else
			{
				// Runs only after a successful send. The pack is loaded into the unit first, and
				// UpdateForm then reads it back out of the unit.
				m_Unit.LoadAndReplaceReceiverDataPack(CommandMsg.DataPack);
				UpdateForm();
			}
		}
		#endregion	

		#region IMXUnitControl Interface Members

		/*******************************************************************************************
		 * Function Name: GetFormType
		 * Function Purpose: Returns my form type.
		 *******************************************************************************************/
		public MX1_2_FormType GetFormType()
		{
			// Fixed value that identifies this control as the DVB-T form.
			return MX1_2_FormType.MX1_2_DVBTFormType;
		}

		#endregion

		/*******************************************************************************************
		 * Function Name: LNBStatusButton_Click
		 * Function Purpose: Spawns the LNB status form.
		 *******************************************************************************************/
		private void LNBStatusButton_Click(object sender, System.EventArgs e)
		{
			// Each click opens a new modeless window that shares this form's unit, slot index and
			// loss handler.
			MXFramework.MX1_2_LNBStat LNBStatusForm = new MXFramework.MX1_2_LNBStat(Unit, m_PlaceInIndex, m_ConnectionLossHandler);
			LNBStatusForm.Show();
		}


		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are freed only on an explicit dispose. The base class is always
			// called.
			if( disposing )
			{
				if (components != null) 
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MX1_2_DVBTForm));
			this.ApplyButton = new Stimulsoft.Controls.StiButton();
			this.LNBStatusButton = new Stimulsoft.Controls.StiButton();
			this.label1 = new System.Windows.Forms.Label();
			this.RedSyncLedPictureBox = new System.Windows.Forms.PictureBox();
			this.GreenSyncLedPictureBox = new System.Windows.Forms.PictureBox();
			this.InputFrequencyTextBox = new Stimulsoft.Controls.StiTextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.GuardGroupBox1 = new Stimulsoft.Controls.StiGroupBox();
			this.Guard1_4RadioButton = new Stimulsoft.Controls.StiRadioButton();
			this.Guard1_8RadioButton = new Stimulsoft.Controls.StiRadioButton();
			this.Guard1_16RadioButton = new Stimulsoft.Controls.StiRadioButton();
			this.Guard1_32RadioButton = new Stimulsoft.Controls.StiRadioButton();
			this.ModeGroupBox = new Stimulsoft.Controls.StiGroupBox();
			this.Mode8KRadioButton = new Stimulsoft.Controls.StiRadioButton();
			this.Mode2KRadioButton = new Stimulsoft.Controls.StiRadioButton();
			((System.ComponentModel.ISupportInitialize)(this.RedSyncLedPictureBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.GreenSyncLedPictureBox)).BeginInit();
			this.GuardGroupBox1.SuspendLayout();
			this.ModeGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// ApplyButton
			// 
			this.ApplyButton.Location = new System.Drawing.Point(37, 286);
			this.ApplyButton.Name = "ApplyButton";
			this.ApplyButton.Size = new System.Drawing.Size(128, 24);
			this.ApplyButton.TabIndex = 61;
			this.ApplyButton.Text = "Apply Configuration";
			this.ApplyButton.UseVisualStyleBackColor = false;
			this.ApplyButton.Click += new System.EventHandler(this.ApplyButton_Click);
			// 
			// LNBStatusButton
			// 
			this.LNBStatusButton.Location = new System.Drawing.Point(53, 247);
			this.LNBStatusButton.Name = "LNBStatusButton";
			this.LNBStatusButton.Size = new System.Drawing.Size(96, 24);
			this.LNBStatusButton.TabIndex = 60;
			this.LNBStatusButton.Text = "Receiver Status";
			this.LNBStatusButton.UseVisualStyleBackColor = false;
			this.LNBStatusButton.Click += new System.EventHandler(this.LNBStatusButton_Click);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(24, 27);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(72, 16);
			this.label1.TabIndex = 59;
			this.label1.Text = "Sync Status:";
			// 
			// RedSyncLedPictureBox
			// 
			this.RedSyncLedPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("RedSyncLedPictureBox.Image")));
			this.RedSyncLedPictureBox.Location = new System.Drawing.Point(172, 27);
			this.RedSyncLedPictureBox.Name = "RedSyncLedPictureBox";
			this.RedSyncLedPictureBox.Size = new System.Drawing.Size(16, 16);
			this.RedSyncLedPictureBox.TabIndex = 58;
			this.RedSyncLedPictureBox.TabStop = false;
			// 
			// GreenSyncLedPictureBox
			// 
			this.GreenSyncLedPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("GreenSyncLedPictureBox.Image")));
			this.GreenSyncLedPictureBox.Location = new System.Drawing.Point(172, 27);
			this.GreenSyncLedPictureBox.Name = "GreenSyncLedPictureBox";
			this.GreenSyncLedPictureBox.Size = new System.Drawing.Size(16, 16);
			this.GreenSyncLedPictureBox.TabIndex = 57;
			this.GreenSyncLedPictureBox.TabStop = false;
			// 
			// InputFrequencyTextBox
			// 
			this.InputFrequencyTextBox.Location = new System.Drawing.Point(160, 59);
			this.InputFrequencyTextBox.Name = "InputFrequencyTextBox";
			this.InputFrequencyTextBox.Size = new System.Drawing.Size(40, 20);
			this.InputFrequencyTextBox.TabIndex = 55;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(24, 59);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(128, 16);
			this.label2.TabIndex = 53;
			this.label2.Text = "Input Frequency (MHz):";
			// 
			// GuardGroupBox1
			// 
			this.GuardGroupBox1.Controls.Add(this.Guard1_4RadioButton);
			this.GuardGroupBox1.Controls.Add(this.Guard1_8RadioButton);
			this.GuardGroupBox1.Controls.Add(this.Guard1_16RadioButton);
			this.GuardGroupBox1.Controls.Add(this.Guard1_32RadioButton);
			this.GuardGroupBox1.Location = new System.Drawing.Point(37, 147);
			this.GuardGroupBox1.Name = "GuardGroupBox1";
			this.GuardGroupBox1.Padding = new System.Windows.Forms.Padding(6, 16, 6, 6);
			this.GuardGroupBox1.ResHeight = 0;
			this.GuardGroupBox1.Size = new System.Drawing.Size(125, 80);
			this.GuardGroupBox1.TabIndex = 52;
			this.GuardGroupBox1.Text = "Guard";
			// 
			// Guard1_4RadioButton
			// 
			this.Guard1_4RadioButton.Flat = true;
			this.Guard1_4RadioButton.Image = null;
			this.Guard1_4RadioButton.Location = new System.Drawing.Point(64, 55);
			this.Guard1_4RadioButton.Name = "Guard1_4RadioButton";
			this.Guard1_4RadioButton.Size = new System.Drawing.Size(40, 16);
			this.Guard1_4RadioButton.TabIndex = 33;
			this.Guard1_4RadioButton.Text = "1/4";
			// 
			// Guard1_8RadioButton
			// 
			this.Guard1_8RadioButton.Flat = true;
			this.Guard1_8RadioButton.Image = null;
			this.Guard1_8RadioButton.Location = new System.Drawing.Point(16, 55);
			this.Guard1_8RadioButton.Name = "Guard1_8RadioButton";
			this.Guard1_8RadioButton.Size = new System.Drawing.Size(40, 16);
			this.Guard1_8RadioButton.TabIndex = 32;
			this.Guard1_8RadioButton.Text = "1/8";
			// 
			// Guard1_16RadioButton
			// 
			this.Guard1_16RadioButton.Flat = true;
			this.Guard1_16RadioButton.Image = null;
			this.Guard1_16RadioButton.Location = new System.Drawing.Point(64, 24);
			this.Guard1_16RadioButton.Name = "Guard1_16RadioButton";
			this.Guard1_16RadioButton.Size = new System.Drawing.Size(40, 16);
			this.Guard1_16RadioButton.TabIndex = 31;
			this.Guard1_16RadioButton.Text = "1/16";
			// 
			// Guard1_32RadioButton
			// 
			this.Guard1_32RadioButton.Flat = true;
			this.Guard1_32RadioButton.Image = null;
			this.Guard1_32RadioButton.Location = new System.Drawing.Point(16, 24);
			this.Guard1_32RadioButton.Name = "Guard1_32RadioButton";
			this.Guard1_32RadioButton.Size = new System.Drawing.Size(40, 16);
			this.Guard1_32RadioButton.TabIndex = 30;
			this.Guard1_32RadioButton.Text = "1/32";
			// 
			// ModeGroupBox
			// 
			this.ModeGroupBox.Controls.Add(this.Mode8KRadioButton);
			this.ModeGroupBox.Controls.Add(this.Mode2KRadioButton);
			this.ModeGroupBox.Location = new System.Drawing.Point(46, 90);
			this.ModeGroupBox.Name = "ModeGroupBox";
			this.ModeGroupBox.Padding = new System.Windows.Forms.Padding(6, 16, 6, 6);
			this.ModeGroupBox.ResHeight = 0;
			this.ModeGroupBox.Size = new System.Drawing.Size(106, 51);
			this.ModeGroupBox.TabIndex = 53;
			this.ModeGroupBox.Text = "Mode";
			// 
			// Mode8KRadioButton
			// 
			this.Mode8KRadioButton.Flat = true;
			this.Mode8KRadioButton.Image = null;
			this.Mode8KRadioButton.Location = new System.Drawing.Point(62, 24);
			this.Mode8KRadioButton.Name = "Mode8KRadioButton";
			this.Mode8KRadioButton.Size = new System.Drawing.Size(32, 16);
			this.Mode8KRadioButton.TabIndex = 31;
			this.Mode8KRadioButton.Text = "8K";
			// 
			// Mode2KRadioButton
			// 
			this.Mode2KRadioButton.Flat = true;
			this.Mode2KRadioButton.Image = null;
			this.Mode2KRadioButton.Location = new System.Drawing.Point(16, 24);
			this.Mode2KRadioButton.Name = "Mode2KRadioButton";
			this.Mode2KRadioButton.Size = new System.Drawing.Size(40, 16);
			this.Mode2KRadioButton.TabIndex = 30;
			this.Mode2KRadioButton.Text = "2K";
			// 
			// MX1_2_DVBTForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.ModeGroupBox);
			this.Controls.Add(this.ApplyButton);
			this.Controls.Add(this.LNBStatusButton);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.RedSyncLedPictureBox);
			this.Controls.Add(this.GreenSyncLedPictureBox);
			this.Controls.Add(this.InputFrequencyTextBox);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.GuardGroupBox1);
			this.Name = "MX1_2_DVBTForm";
			this.Size = new System.Drawing.Size(606, 416);
			((System.ComponentModel.ISupportInitialize)(this.RedSyncLedPictureBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.GreenSyncLedPictureBox)).EndInit();
			this.GuardGroupBox1.ResumeLayout(false);
			this.ModeGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
