/*
 * Shows and edits one unit's decoding settings: CAM input routing, the transport stream output
 * source, ASI packet lengths, output screen mode and genlock. Data comes in through the
 * Project*ToUI methods, which turn enum values from the unit's data packs into combo box indices
 * and checked states. It goes back out through the SaveUITo* methods, which reverse those same
 * mappings. Assigning Unit projects the decoder, output and status packs. GotSelected fetches
 * fresh packs from the device, and the apply button sends command messages. Every failed send
 * marks the unit disconnected, calls the connection loss handler and skips the remaining steps.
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
	/// Summary description for GeneralDecodingForm.
	/// </summary>
	public class GeneralDecodingForm : System.Windows.Forms.UserControl, IMXUnitControl , IUITab
	{
		/// <summary>
		/// Only assigned through the Unit setter, so storing a unit always projects its decoder,
		/// output and status packs onto the controls.
		/// </summary>
		private MXUnit               m_Unit = null ;
		
		

		private System.Windows.Forms.GroupBox Cam2GroupBox;
		private System.Windows.Forms.ListView Cam2ListView;
		private System.Windows.Forms.Label label21;
		private System.Windows.Forms.GroupBox ASIPacketLengthGroupBox;
		private System.Windows.Forms.Label label24;
		private System.Windows.Forms.Label label23;
		private System.Windows.Forms.Label label22;
		private System.Windows.Forms.GroupBox Cam1GroupBox;
		private System.Windows.Forms.ListView Cam1ListView;
		private System.Windows.Forms.Label label20;
		private System.Windows.Forms.ColumnHeader Ready;
		private System.Windows.Forms.GroupBox GenLockGroupBox;
		private System.Windows.Forms.ColumnHeader CamName;
		private System.Windows.Forms.ColumnHeader Ready2;
		private System.Windows.Forms.ColumnHeader CamName2;
		private Stimulsoft.Controls.StiButton GeneralDecodingApplyConfigurationBtn;
		private Stimulsoft.Controls.StiComboBox TSOutputComboBox;
		private Stimulsoft.Controls.StiRadioButton RegularRadioBtn;
		private Stimulsoft.Controls.StiRadioButton QuadRadioBtn;
		private Stimulsoft.Controls.StiGroupBox QuadGroupBox;
		private Stimulsoft.Controls.StiComboBox QuadPalNTSCCombo;
		private Stimulsoft.Controls.StiComboBox CAM1InputComboBox;
		private Stimulsoft.Controls.StiComboBox CAM2InputComboBox;
		private Stimulsoft.Controls.StiComboBox GenLockPalNTSCCombo;
		private Stimulsoft.Controls.StiCheckBox GenLockCheckBox;
		private Stimulsoft.Controls.StiComboBox IN1PacketLengthComboBox;
		private Stimulsoft.Controls.StiComboBox IN2PacketLengthComboBox;


		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Called after a send fails, right after Unit.Connected is cleared.
		/// </summary>
		private MXFramework.IConnectionLossHandler m_ConnectionLossHandler = null;



		/// <summary>
		/// The order matters: the Unit setter writes to controls, so InitializeComponent must run
		/// first. ProjectConfigDataPackToUI reads m_Unit, so it must come after the assignment.
		/// </summary>
		public GeneralDecodingForm(MXUnit ForUnit, MXFramework.IConnectionLossHandler ConnectionLossHandler)
		{
			InitializeComponent ();
			Unit = ForUnit;
			m_ConnectionLossHandler = ConnectionLossHandler;
			// The MCD pack is only read when the card type check passes, because &&
			// short-circuits.
			ProjectConfigDataPackToUI (m_Unit.SaveToConfigDataPack (), m_Unit.SaveToMCDDataPack () as MX4_16_MCDDataPack);			
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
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
			this.Cam2GroupBox = new System.Windows.Forms.GroupBox();
			this.Cam2ListView = new System.Windows.Forms.ListView();
			this.Ready2 = new System.Windows.Forms.ColumnHeader();
			this.CamName2 = new System.Windows.Forms.ColumnHeader();
			this.label21 = new System.Windows.Forms.Label();
			this.CAM2InputComboBox = new Stimulsoft.Controls.StiComboBox();
			this.ASIPacketLengthGroupBox = new System.Windows.Forms.GroupBox();
			this.label24 = new System.Windows.Forms.Label();
			this.label23 = new System.Windows.Forms.Label();
			this.IN1PacketLengthComboBox = new Stimulsoft.Controls.StiComboBox();
			this.IN2PacketLengthComboBox = new Stimulsoft.Controls.StiComboBox();
			this.label22 = new System.Windows.Forms.Label();
			this.Cam1GroupBox = new System.Windows.Forms.GroupBox();
			this.Cam1ListView = new System.Windows.Forms.ListView();
			this.Ready = new System.Windows.Forms.ColumnHeader();
			this.CamName = new System.Windows.Forms.ColumnHeader();
			this.label20 = new System.Windows.Forms.Label();
			this.CAM1InputComboBox = new Stimulsoft.Controls.StiComboBox();
			this.GenLockGroupBox = new System.Windows.Forms.GroupBox();
			this.GenLockCheckBox = new Stimulsoft.Controls.StiCheckBox();
			this.GenLockPalNTSCCombo = new Stimulsoft.Controls.StiComboBox();
			this.GeneralDecodingApplyConfigurationBtn = new Stimulsoft.Controls.StiButton();
			this.TSOutputComboBox = new Stimulsoft.Controls.StiComboBox();
			this.RegularRadioBtn = new Stimulsoft.Controls.StiRadioButton();
			this.QuadRadioBtn = new Stimulsoft.Controls.StiRadioButton();
			this.QuadGroupBox = new Stimulsoft.Controls.StiGroupBox();
			this.QuadPalNTSCCombo = new Stimulsoft.Controls.StiComboBox();
			this.Cam2GroupBox.SuspendLayout();
			this.ASIPacketLengthGroupBox.SuspendLayout();
			this.Cam1GroupBox.SuspendLayout();
			this.GenLockGroupBox.SuspendLayout();
			this.QuadGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// Cam2GroupBox
			// 
			this.Cam2GroupBox.Controls.Add(this.Cam2ListView);
			this.Cam2GroupBox.Controls.Add(this.label21);
			this.Cam2GroupBox.Controls.Add(this.CAM2InputComboBox);
			this.Cam2GroupBox.Location = new System.Drawing.Point(248, 96);
			this.Cam2GroupBox.Name = "Cam2GroupBox";
			this.Cam2GroupBox.Size = new System.Drawing.Size(216, 104);
			this.Cam2GroupBox.TabIndex = 41;
			this.Cam2GroupBox.TabStop = false;
			this.Cam2GroupBox.Text = "Cam 2";
			// 
			// Cam2ListView
			// 
			this.Cam2ListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						   this.Ready2,
																						   this.CamName2});
			this.Cam2ListView.FullRowSelect = true;
			this.Cam2ListView.Location = new System.Drawing.Point(16, 24);
			this.Cam2ListView.Name = "Cam2ListView";
			this.Cam2ListView.Size = new System.Drawing.Size(184, 40);
			this.Cam2ListView.TabIndex = 16;
			this.Cam2ListView.View = System.Windows.Forms.View.Details;
			// 
			// Ready2
			// 
			this.Ready2.Text = "Ready";
			// 
			// CamName2
			// 
			this.CamName2.Text = "Name";
			this.CamName2.Width = 120;
			// 
			// label21
			// 
			this.label21.Location = new System.Drawing.Point(24, 80);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(64, 16);
			this.label21.TabIndex = 13;
			this.label21.Text = "CAM2 Input";
			// 
			// CAM2InputComboBox
			// 
			this.CAM2InputComboBox.Items.AddRange(new object[] {
																   "ASI1",
																   "ASI2",
																   "QPSK/QAM",
																   "CAM1"});
			this.CAM2InputComboBox.Location = new System.Drawing.Point(96, 76);
			this.CAM2InputComboBox.Name = "CAM2InputComboBox";
			this.CAM2InputComboBox.Size = new System.Drawing.Size(96, 21);
			this.CAM2InputComboBox.TabIndex = 48;
			// 
			// ASIPacketLengthGroupBox
			// 
			this.ASIPacketLengthGroupBox.Controls.Add(this.label24);
			this.ASIPacketLengthGroupBox.Controls.Add(this.label23);
			this.ASIPacketLengthGroupBox.Controls.Add(this.IN1PacketLengthComboBox);
			this.ASIPacketLengthGroupBox.Controls.Add(this.IN2PacketLengthComboBox);
			this.ASIPacketLengthGroupBox.Location = new System.Drawing.Point(248, 16);
			this.ASIPacketLengthGroupBox.Name = "ASIPacketLengthGroupBox";
			this.ASIPacketLengthGroupBox.Size = new System.Drawing.Size(216, 64);
			this.ASIPacketLengthGroupBox.TabIndex = 39;
			this.ASIPacketLengthGroupBox.TabStop = false;
			this.ASIPacketLengthGroupBox.Text = "Packet Length";
			// 
			// label24
			// 
			this.label24.Location = new System.Drawing.Point(112, 27);
			this.label24.Name = "label24";
			this.label24.Size = new System.Drawing.Size(32, 16);
			this.label24.TabIndex = 1;
			this.label24.Text = "ASI 2";
			// 
			// label23
			// 
			this.label23.Location = new System.Drawing.Point(8, 27);
			this.label23.Name = "label23";
			this.label23.Size = new System.Drawing.Size(32, 16);
			this.label23.TabIndex = 0;
			this.label23.Text = "ASI 1";
			// 
			// IN1PacketLengthComboBox
			// 
			this.IN1PacketLengthComboBox.Items.AddRange(new object[] {
																		 "188",
																		 "204"});
			this.IN1PacketLengthComboBox.Location = new System.Drawing.Point(40, 24);
			this.IN1PacketLengthComboBox.Name = "IN1PacketLengthComboBox";
			this.IN1PacketLengthComboBox.Size = new System.Drawing.Size(56, 21);
			this.IN1PacketLengthComboBox.TabIndex = 47;
			// 
			// IN2PacketLengthComboBox
			// 
			this.IN2PacketLengthComboBox.Items.AddRange(new object[] {
																		 "188",
																		 "204"});
			this.IN2PacketLengthComboBox.Location = new System.Drawing.Point(152, 24);
			this.IN2PacketLengthComboBox.Name = "IN2PacketLengthComboBox";
			this.IN2PacketLengthComboBox.Size = new System.Drawing.Size(56, 21);
			this.IN2PacketLengthComboBox.TabIndex = 48;
			// 
			// label22
			// 
			this.label22.Location = new System.Drawing.Point(32, 224);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(56, 16);
			this.label22.TabIndex = 38;
			this.label22.Text = "TS Output";
			// 
			// Cam1GroupBox
			// 
			this.Cam1GroupBox.Controls.Add(this.Cam1ListView);
			this.Cam1GroupBox.Controls.Add(this.label20);
			this.Cam1GroupBox.Controls.Add(this.CAM1InputComboBox);
			this.Cam1GroupBox.Location = new System.Drawing.Point(8, 96);
			this.Cam1GroupBox.Name = "Cam1GroupBox";
			this.Cam1GroupBox.Size = new System.Drawing.Size(216, 104);
			this.Cam1GroupBox.TabIndex = 37;
			this.Cam1GroupBox.TabStop = false;
			this.Cam1GroupBox.Text = "Cam 1";
			// 
			// Cam1ListView
			// 
			this.Cam1ListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						   this.Ready,
																						   this.CamName});
			this.Cam1ListView.FullRowSelect = true;
			this.Cam1ListView.Location = new System.Drawing.Point(16, 24);
			this.Cam1ListView.Name = "Cam1ListView";
			this.Cam1ListView.Size = new System.Drawing.Size(184, 40);
			this.Cam1ListView.TabIndex = 15;
			this.Cam1ListView.View = System.Windows.Forms.View.Details;
			// 
			// Ready
			// 
			this.Ready.Text = "Ready";
			// 
			// CamName
			// 
			this.CamName.Text = "Name";
			this.CamName.Width = 120;
			// 
			// label20
			// 
			this.label20.Location = new System.Drawing.Point(24, 80);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(64, 16);
			this.label20.TabIndex = 12;
			this.label20.Text = "CAM1 Input";
			// 
			// CAM1InputComboBox
			// 
			this.CAM1InputComboBox.Items.AddRange(new object[] {
																   "ASI1",
																   "ASI2",
																   "QPSK/QAM"});
			this.CAM1InputComboBox.Location = new System.Drawing.Point(96, 76);
			this.CAM1InputComboBox.Name = "CAM1InputComboBox";
			this.CAM1InputComboBox.Size = new System.Drawing.Size(96, 21);
			this.CAM1InputComboBox.TabIndex = 47;
			// 
			// GenLockGroupBox
			// 
			this.GenLockGroupBox.Controls.Add(this.GenLockCheckBox);
			this.GenLockGroupBox.Controls.Add(this.GenLockPalNTSCCombo);
			this.GenLockGroupBox.Location = new System.Drawing.Point(8, 16);
			this.GenLockGroupBox.Name = "GenLockGroupBox";
			this.GenLockGroupBox.Size = new System.Drawing.Size(216, 64);
			this.GenLockGroupBox.TabIndex = 36;
			this.GenLockGroupBox.TabStop = false;
			this.GenLockGroupBox.Text = "GenLock";
			// 
			// GenLockCheckBox
			// 
			this.GenLockCheckBox.Image = null;
			this.GenLockCheckBox.Location = new System.Drawing.Point(16, 32);
			this.GenLockCheckBox.Name = "GenLockCheckBox";
			this.GenLockCheckBox.Size = new System.Drawing.Size(96, 16);
			this.GenLockCheckBox.TabIndex = 48;
			this.GenLockCheckBox.Text = "Genlock";
			this.GenLockCheckBox.CheckedChanged += new System.EventHandler(this.GenLockCheckBox_CheckedChanged);
			// 
			// GenLockPalNTSCCombo
			// 
			this.GenLockPalNTSCCombo.Items.AddRange(new object[] {
																	 "PAL",
																	 "Inner PAL",
																	 "NTSC",
																	 "Inner NTSC"});
			this.GenLockPalNTSCCombo.Location = new System.Drawing.Point(112, 29);
			this.GenLockPalNTSCCombo.Name = "GenLockPalNTSCCombo";
			this.GenLockPalNTSCCombo.Size = new System.Drawing.Size(88, 21);
			this.GenLockPalNTSCCombo.TabIndex = 47;
			// 
			// GeneralDecodingApplyConfigurationBtn
			// 
			this.GeneralDecodingApplyConfigurationBtn.BackColor = System.Drawing.Color.Transparent;
			this.GeneralDecodingApplyConfigurationBtn.Image = null;
			this.GeneralDecodingApplyConfigurationBtn.Location = new System.Drawing.Point(40, 264);
			this.GeneralDecodingApplyConfigurationBtn.Name = "GeneralDecodingApplyConfigurationBtn";
			this.GeneralDecodingApplyConfigurationBtn.Size = new System.Drawing.Size(144, 24);
			this.GeneralDecodingApplyConfigurationBtn.TabIndex = 42;
			this.GeneralDecodingApplyConfigurationBtn.Text = "Apply Configuration";
			this.GeneralDecodingApplyConfigurationBtn.Click += new System.EventHandler(this.GeneralDecodingApplyConfigurationBtn_Click);
			// 
			// TSOutputComboBox
			// 
			this.TSOutputComboBox.Items.AddRange(new object[] {
																  "Decoder1",
																  "Decoder2",
																  "Decoder3",
																  "Decoder4",
																  "IN1",
																  "LNB"});
			this.TSOutputComboBox.Location = new System.Drawing.Point(96, 224);
			this.TSOutputComboBox.Name = "TSOutputComboBox";
			this.TSOutputComboBox.Size = new System.Drawing.Size(96, 21);
			this.TSOutputComboBox.TabIndex = 43;
			// 
			// RegularRadioBtn
			// 
			this.RegularRadioBtn.Checked = true;
			this.RegularRadioBtn.Image = null;
			this.RegularRadioBtn.Location = new System.Drawing.Point(8, 24);
			this.RegularRadioBtn.Name = "RegularRadioBtn";
			this.RegularRadioBtn.Size = new System.Drawing.Size(96, 16);
			this.RegularRadioBtn.TabIndex = 44;
			this.RegularRadioBtn.TabStop = true;
			this.RegularRadioBtn.Text = "Regular";
			this.RegularRadioBtn.CheckedChanged += new System.EventHandler(this.RegularRadioBtn_CheckedChanged);
			// 
			// QuadRadioBtn
			// 
			this.QuadRadioBtn.Image = null;
			this.QuadRadioBtn.Location = new System.Drawing.Point(8, 56);
			this.QuadRadioBtn.Name = "QuadRadioBtn";
			this.QuadRadioBtn.Size = new System.Drawing.Size(88, 16);
			this.QuadRadioBtn.TabIndex = 45;
			this.QuadRadioBtn.Text = "Quad";
			this.QuadRadioBtn.CheckedChanged += new System.EventHandler(this.QuadRadioBtn_CheckedChanged);
			// 
			// QuadGroupBox
			// 
			this.QuadGroupBox.Controls.Add(this.QuadPalNTSCCombo);
			this.QuadGroupBox.Controls.Add(this.RegularRadioBtn);
			this.QuadGroupBox.Controls.Add(this.QuadRadioBtn);
			this.QuadGroupBox.DockPadding.Bottom = 6;
			this.QuadGroupBox.DockPadding.Left = 6;
			this.QuadGroupBox.DockPadding.Right = 6;
			this.QuadGroupBox.DockPadding.Top = 16;
			this.QuadGroupBox.Location = new System.Drawing.Point(248, 216);
			this.QuadGroupBox.Name = "QuadGroupBox";
			this.QuadGroupBox.Size = new System.Drawing.Size(216, 80);
			this.QuadGroupBox.TabIndex = 46;
			this.QuadGroupBox.Text = "Output Mode";
			// 
			// QuadPalNTSCCombo
			// 
			this.QuadPalNTSCCombo.Items.AddRange(new object[] {
																  "PAL",
																  "NTSC"});
			this.QuadPalNTSCCombo.Location = new System.Drawing.Point(112, 51);
			this.QuadPalNTSCCombo.Name = "QuadPalNTSCCombo";
			this.QuadPalNTSCCombo.Size = new System.Drawing.Size(72, 21);
			this.QuadPalNTSCCombo.TabIndex = 46;
			// 
			// GeneralDecodingForm
			// 
			this.Controls.Add(this.QuadGroupBox);
			this.Controls.Add(this.TSOutputComboBox);
			this.Controls.Add(this.GeneralDecodingApplyConfigurationBtn);
			this.Controls.Add(this.Cam2GroupBox);
			this.Controls.Add(this.ASIPacketLengthGroupBox);
			this.Controls.Add(this.label22);
			this.Controls.Add(this.Cam1GroupBox);
			this.Controls.Add(this.GenLockGroupBox);
			this.Name = "GeneralDecodingForm";
			this.Size = new System.Drawing.Size(568, 414);
			this.Cam2GroupBox.ResumeLayout(false);
			this.ASIPacketLengthGroupBox.ResumeLayout(false);
			this.Cam1GroupBox.ResumeLayout(false);
			this.GenLockGroupBox.ResumeLayout(false);
			this.QuadGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Only changes which controls are enabled; it selects no values. TSOutputComboBox and
		/// QuadGroupBox are only ever disabled here, while the CAM input boxes are set either way.
		/// </summary>
		public void ProjectConfigDataPackToUI( MXConfigDataPack ConfigToProject, MX4_16_MCDDataPack MCDToProject)
		{
			MX4_16_ConfigDataPack Config = ConfigToProject as MX4_16_ConfigDataPack;
			// The TS output source stays editable only when the input type is SingleASIInOut.
			if (Config.InDbType!=MXInDbType.SingleASIInOut) TSOutputComboBox.Enabled =false ;
			//disable the Quad option: 4 input only
			if (!MXOutDbTypeConvertor.HasQuad(Config.OutDbType)) QuadGroupBox.Enabled = false;
			// The comparison is strict. For example, a card type of 216 with MCDMode true disables
			// both CAM boxes, while a card type of exactly 200 enables them whatever the MCD mode
			// is.
			if (MXCardTypeConvertor.MXCardTypeToInt(Config.CardType)>200 && MCDToProject.MCDMode) 
			{
				//Watch out, we are in MCD mode so disable!!!
				CAM1InputComboBox.Enabled =false ;
				CAM2InputComboBox.Enabled =false ;
			}
			else
			{
				CAM1InputComboBox.Enabled =true ;
				CAM2InputComboBox.Enabled =true ;
			}
				

		}

		/// <summary>
		/// A null pack returns early and leaves every control as it was. Setting Checked raises the
		/// CheckedChanged handlers below, which also set the visibility of the PAL/NTSC combos.
		/// </summary>
		public void ProjectOutputDataPackToUI(MXOutputDataPack OutputToProject)
		{
			if (OutputToProject==null) return;
			switch (OutputToProject.ScreenType)
			{
				case MXScreenType.Normal:
					RegularRadioBtn.Checked = true;
					break;
				case MXScreenType.QuadPAL:
					QuadRadioBtn.Checked = true;
					// Index 0 is "PAL" and index 1 is "NTSC" in QuadPalNTSCCombo.
					// SaveUIToOutputDataPack reads these indices back in the same way.
					QuadPalNTSCCombo.SelectedIndex = 0;
					break;
				case MXScreenType.QuadNTSC:
					QuadRadioBtn.Checked = true;
					QuadPalNTSCCombo.SelectedIndex = 1;
					break;
			}
			if (OutputToProject.GenLock == MXGenLockType.OFF)
			{
				GenLockCheckBox.Checked=false;
				GenLockPalNTSCCombo.Visible = false;
			}
			else
			{
				GenLockCheckBox.Checked=true;
				GenLockPalNTSCCombo.Visible = true;
				// The indices follow the item order PAL, Inner PAL, NTSC, Inner NTSC.
				// SaveUIToOutputDataPack reverses this mapping.
				switch (OutputToProject.GenLock)
				{
					case MXGenLockType.PAL:
						GenLockPalNTSCCombo.SelectedIndex = 0;
						break;
					case MXGenLockType.INT_PAL:
						GenLockPalNTSCCombo.SelectedIndex = 1;
						break;
					case MXGenLockType.NTSC:
						GenLockPalNTSCCombo.SelectedIndex = 2;
						break;
					case MXGenLockType.INT_NTSC:
						GenLockPalNTSCCombo.SelectedIndex = 3;
						break;
				}
			}


		}

		/// <summary>
		/// Any enum value without a case leaves that combo's current selection unchanged.
		/// </summary>
		public void ProjectDecoderDataPackToUI(MXDecoderDataPack DecoderToProject)
		{
			if (DecoderToProject==null) return;
			// CAM1's list has only three entries, so Cam1Src is handled only for CAM2, at index 3.
			switch (DecoderToProject.CAMInput[0])
			{
				case MXInputType.ASI1BoardSrc:
					CAM1InputComboBox.SelectedIndex = 0; 
					break;
				case MXInputType.ASI2BoardSrc:
					CAM1InputComboBox.SelectedIndex=1;
					break;
				case MXInputType.NIMSrc:
					CAM1InputComboBox.SelectedIndex=2;
					break;
			}


			switch (DecoderToProject.CAMInput[1])
			{
				case MXInputType.ASI1BoardSrc:
					CAM2InputComboBox.SelectedIndex =0 ;
					break;
				case MXInputType.ASI2BoardSrc:
					CAM2InputComboBox.SelectedIndex=1;
					break;
				case MXInputType.NIMSrc:
					CAM2InputComboBox.SelectedIndex=2;
					break;
				case MXInputType.Cam1Src:
					CAM2InputComboBox.SelectedIndex=3;
					break;
			}


			// In the item list "IN1" is at index 4 and "LNB" at index 5, so the ASI source maps to
			// 4 and the NIM source to 5, not in case order.
			switch (DecoderToProject.TSOutSrc)
			{
				case MXTSOutSrcType.TSOutDecoder1:
					TSOutputComboBox.SelectedIndex = 0;
					break;
				case MXTSOutSrcType.TSOutDecoder2:
					TSOutputComboBox.SelectedIndex = 1;
					break;
				case MXTSOutSrcType.TSOutDecoder3:
					TSOutputComboBox.SelectedIndex = 2;
					break;
				case MXTSOutSrcType.TSOutDecoder4:
					TSOutputComboBox.SelectedIndex = 3;
					break;
				case MXTSOutSrcType.TSOutNIMSrc:
					TSOutputComboBox.SelectedIndex = 5;
					break;
				case MXTSOutSrcType.TSOutASISrc:
					TSOutputComboBox.SelectedIndex = 4;
					break;
			}
			
					
			switch (DecoderToProject.PacketLength[0])
			{
				case MXASIPacketLengthType.ASIPacketLength188:
					IN1PacketLengthComboBox.SelectedIndex = 0; 
					break;
				case MXASIPacketLengthType.ASIPacketLength204:
					IN1PacketLengthComboBox.SelectedIndex=1;
					break;
			}
			switch (DecoderToProject.PacketLength[1])
			{
				case MXASIPacketLengthType.ASIPacketLength188:
					IN2PacketLengthComboBox.SelectedIndex = 0; 
					break;
				case MXASIPacketLengthType.ASIPacketLength204:
					IN2PacketLengthComboBox.SelectedIndex=1;
					break;
			}
					
		}

		/// <summary>
		/// Each list is rebuilt with exactly one row: a "True" or "False" Ready column plus the CAM
		/// message. For example, IsReady true with Msg "OK" gives the row True | OK. Entries 0 and
		/// 1 of CamStatus must exist.
		/// </summary>
		public void ProjectStatusDataPackToUI(MX4_16_StatusDataPack StatusToProject)
		{
			Cam1ListView.Items.Clear();
			Cam2ListView.Items.Clear();

			ListViewItem NewItem;
			if (StatusToProject.CamStatus[0].IsReady==true) NewItem = new ListViewItem( "True" ); else NewItem = new ListViewItem( "False" ); 
			NewItem.SubItems.Add(StatusToProject.CamStatus[0].Msg);
			Cam1ListView.Items.Add(NewItem); 
			
			if (StatusToProject.CamStatus[1].IsReady==true) NewItem = new ListViewItem( "True" ); else NewItem = new ListViewItem( "False" ); 
			NewItem.SubItems.Add(StatusToProject.CamStatus[1].Msg);
			Cam2ListView.Items.Add(NewItem); 
		}



		/// <summary>
		/// Only fields of the pack are assigned; ref is not needed to replace it. Fields with no
		/// matching UI state keep the values the pack came in with.
		/// </summary>
		private void SaveUIToOutputDataPack (ref MXOutputDataPack OutputDataPack)
		{
			//Double check - this should never happend
			if (OutputDataPack==null) return;
			//Save ScreenType
			if (RegularRadioBtn.Checked==true) OutputDataPack.ScreenType = MXScreenType.Normal;
			else
				if (QuadRadioBtn.Checked==true)
				{
					// Any index other than 0 gives QuadNTSC. QuadRadioBtn_CheckedChanged selects 0
					// whenever nothing is selected.
					if (QuadPalNTSCCombo.SelectedIndex ==0) OutputDataPack.ScreenType = MXScreenType.QuadPAL;
						else OutputDataPack.ScreenType = MXScreenType.QuadNTSC;
					// QuadPids needs at least Decoders.Count entries. For each decoder, the code
					// looks up a service whose ID equals ServiceIdOrVideoPid as a string. If one
					// is found, the service ID and its PCR PID are used. If not, ServicePID is 0
					// and PID is the raw value; for example, 101 with no match gives ServicePID 0
					// and PID 101.
					for (int i = 0; i< Unit.Decoders.Count;i++)
					{
						MXService srv=Unit.Decoders[i].DecoderServices.GetServiceByID((Unit.Decoders[i].DecoderInfo as MX4_16_DecoderInfoDataPack).ServiceIdOrVideoPid.ToString());
						if (srv!=null)
						{
							OutputDataPack.QuadPids[i].ServicePID = (int)srv.ServiceID;
							OutputDataPack.QuadPids[i].PID =(int) srv.ServicePCRPID;
							OutputDataPack.QuadPids[i].Encrypted = false;
						}
						else
						{
							OutputDataPack.QuadPids[i].ServicePID = 0;
							OutputDataPack.QuadPids[i].PID =(int) (Unit.Decoders[i].DecoderInfo as MX4_16_DecoderInfoDataPack).ServiceIdOrVideoPid;
							OutputDataPack.QuadPids[i].Encrypted = false;
						}
					}

				}
			if (GenLockCheckBox.Checked==false ) OutputDataPack.GenLock = MXGenLockType.OFF;
			else
			{
				
				// An index outside 0 to 3 leaves GenLock at the value the pack already held.
				switch(GenLockPalNTSCCombo.SelectedIndex)
				{
					case 0: //PAL
						OutputDataPack.GenLock = MXGenLockType.PAL ;
						break;
					case 1: //Inner pal
						OutputDataPack.GenLock = MXGenLockType.INT_PAL ;
						break;
					case 2: //NTSC
						OutputDataPack.GenLock = MXGenLockType.NTSC;
						break;
					case 3: //Inner NTSC
						OutputDataPack.GenLock = MXGenLockType.INT_NTSC;
						break;
				}
			}
		}

		/// <summary>
		/// Each switch reverses the matching one in ProjectDecoderDataPackToUI. A SelectedIndex of
		/// -1 (nothing chosen) leaves that field as it was when passed in.
		/// </summary>
		private void SaveUIToDecoderDataPack (ref MXDecoderDataPack DecoderDataPack)

		{
			//Double check - this should never happend
			if (DecoderDataPack==null) return;
			
			switch (CAM1InputComboBox.SelectedIndex)
			{
				case 0:
					DecoderDataPack.CAMInput[0] = MXInputType.ASI1BoardSrc;
					break;
				case 1:
					DecoderDataPack.CAMInput[0] = MXInputType.ASI2BoardSrc;
					break;
				case 2:
					DecoderDataPack.CAMInput[0] = MXInputType.NIMSrc;
					break;
			}

			switch (CAM2InputComboBox.SelectedIndex)
			{
				case 0:
					DecoderDataPack.CAMInput[1] = MXInputType.ASI1BoardSrc;
					break;
				case 1:
					DecoderDataPack.CAMInput[1] = MXInputType.ASI2BoardSrc;
					break;
				case 2:
					DecoderDataPack.CAMInput[1] = MXInputType.NIMSrc;
					break;
				case 3:
					DecoderDataPack.CAMInput[1] = MXInputType.Cam1Src;
					break;
			}

			switch (TSOutputComboBox.SelectedIndex)
			{
				case 0:
					DecoderDataPack.TSOutSrc = MXTSOutSrcType.TSOutDecoder1;
					break;
				case 1:
					DecoderDataPack.TSOutSrc = MXTSOutSrcType.TSOutDecoder2;
					break;
				case 2:
					DecoderDataPack.TSOutSrc = MXTSOutSrcType.TSOutDecoder3;
					break;
				case 3:
					DecoderDataPack.TSOutSrc = MXTSOutSrcType.TSOutDecoder4;
					break;
				case 4:
					DecoderDataPack.TSOutSrc = MXTSOutSrcType.TSOutASISrc;
					break;
				case 5:
					DecoderDataPack.TSOutSrc = MXTSOutSrcType.TSOutNIMSrc;
					break;
			}
			
					
			switch (IN1PacketLengthComboBox.SelectedIndex)
			{
				case 0:
					DecoderDataPack.PacketLength[0] = MXASIPacketLengthType.ASIPacketLength188;
					break;
				case 1:
					DecoderDataPack.PacketLength[0] = MXASIPacketLengthType.ASIPacketLength204;
					break;
			}

			switch (IN2PacketLengthComboBox.SelectedIndex)
			{
				case 0:
					DecoderDataPack.PacketLength[1] = MXASIPacketLengthType.ASIPacketLength188;
					break;
				case 1:
					DecoderDataPack.PacketLength[1] = MXASIPacketLengthType.ASIPacketLength204;
					break;
			}
		}

		/// <summary>
		/// The setter dereferences the value at once, so it must not be null. The config and MCD
		/// packs are not projected here, so control enabling is left to the constructor and
		/// GotSelected.
		/// </summary>
		public virtual MXUnit Unit 
		{
			get
			{
				return m_Unit;
			}
			set
			{
				m_Unit = value;
				ProjectDecoderDataPackToUI(m_Unit.SaveToDecoderDataPack());
				ProjectOutputDataPackToUI(m_Unit.SaveToOutputDataPack());
				ProjectStatusDataPackToUI(m_Unit.SaveToStatusDataPack() as MX4_16_StatusDataPack);
				
			}
		}

		/// <summary>
		/// The handler does not check Checked, so it runs on any change to the Regular button.
		/// </summary>
		private void RegularRadioBtn_CheckedChanged(object sender, System.EventArgs e)
		{
			QuadPalNTSCCombo.Visible = false;
		}

		/// <summary>
		/// Ensures a visible Quad combo always has a selection, so a save never reads -1 from it.
		/// </summary>
		private void QuadRadioBtn_CheckedChanged(object sender, System.EventArgs e)
		{
			QuadPalNTSCCombo.Visible = true;
			if(QuadPalNTSCCombo.SelectedIndex<0)
				QuadPalNTSCCombo.SelectedIndex = 0;
		}

		/// <summary>
		/// When genlock is switched on with no standard chosen yet, PAL (index 0) is selected so
		/// the save switch has a case to match.
		/// </summary>
		private void GenLockCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			if (GenLockCheckBox.Checked==true) 
			{
				GenLockPalNTSCCombo.Visible = true;
				if(GenLockPalNTSCCombo.SelectedIndex<0)
					GenLockPalNTSCCombo.SelectedIndex = 0;
			}
			else
				GenLockPalNTSCCombo.Visible = false;
		}

		/// <summary>
		/// The packs start from the unit's current state and the UI values are laid over them. The
		/// output message is sent first, then the decoder message. The unit is updated only after
		/// both sends succeed, so a failure on the second send leaves the unit unchanged even
		/// though the output message went out. Passing ref Decoder.DataPack only compiles if
		/// DataPack is a field.
		/// </summary>
		private void GeneralDecodingApplyConfigurationBtn_Click(object sender, System.EventArgs e)
		{
			OutputMXCommandMessage Output = new OutputMXCommandMessage();
			DecoderMX4_16_CommandMessage Decoder = new DecoderMX4_16_CommandMessage();
			Output.DataPack = Unit.SaveToOutputDataPack();
			Decoder.DataPack = Unit.SaveToDecoderDataPack();
			SaveUIToDecoderDataPack(ref Decoder.DataPack);
			SaveUIToOutputDataPack(ref Output.DataPack);	
			if (Unit.Communicator.SendMXMessage(Output,Unit.Alias,false)==false)
			{
				Unit.Connected=false;
				m_ConnectionLossHandler.HandleConnectionLoss();
				return;
			}
			if (Unit.Communicator.SendMXMessage(Decoder,Unit.Alias,false)==false)
			{
				Unit.Connected=false;
				m_ConnectionLossHandler.HandleConnectionLoss();
				return;
			}
			Unit.LoadFromDecoderDataPack(Decoder.DataPack);
			Unit.LoadFromOutputDataPack(Output.DataPack);
			

		}

		/// <summary>
		/// Requests the decoder, output and status packs in that order. Each reply is loaded into
		/// the unit before the next request, and the first failed send stops the sequence.
		/// </summary>
		public void GotSelected()
		{
			DecoderMX4_16_RequestMessage Decoder = new DecoderMX4_16_RequestMessage();
			OutputMXRequestMessage Output = new OutputMXRequestMessage();
			StatusMXRequestMessage Status = new StatusMXRequestMessage();
			if (Unit.Communicator.SendMXMessage(Decoder,Unit.Alias,false)==false)
			{
				Unit.Connected=false;
				m_ConnectionLossHandler.HandleConnectionLoss();
				return;
			}
			Unit.LoadFromDecoderDataPack(Decoder.DataPack);
			ProjectDecoderDataPackToUI(Decoder.DataPack);
			if (Unit.Communicator.SendMXMessage(Output,Unit.Alias,false)==false)
			{
				Unit.Connected=false;
				m_ConnectionLossHandler.HandleConnectionLoss();
				return;
			}
			// The output pack is only stored in the unit; ProjectOutputDataPackToUI is not called
			// here.
			m_Unit.LoadFromOutputDataPack(Output.DataPack);
			if (Unit.Communicator.SendMXMessage(Status,Unit.Alias,false)==false)
			{
				Unit.Connected=false;
				m_ConnectionLossHandler.HandleConnectionLoss();
				return;
			}
			Unit.LoadFromStatusDataPack(Status.DataPack);
			ProjectStatusDataPackToUI(Status.DataPack as MX4_16_StatusDataPack);
			// Runs last, so enabling follows the config and MCD state the unit holds after the
			// status reply.
			ProjectConfigDataPackToUI(Unit.SaveToConfigDataPack(), Unit.SaveToMCDDataPack()  as MX4_16_MCDDataPack);					

		}


		/// <summary>
		/// This private field has no assignment besides its initializer, so GetFormType always
		/// returns the unknown form type.
		/// </summary>
		private MXFramework.MX1_2_FormType m_FormType = MXFramework.MX1_2_FormType.MX1_2_UnknownFormType;			
		public MXFramework.MX1_2_FormType GetFormType()
		{
			return m_FormType;
		}


		}
}
