/*
 * Provides a WinForms tab that shows and edits one unit's general decoding settings: genlock mode,
 * ASI packet length per input, the source feeding each of two CAMs and the TS output source.
 * Assigning Unit copies the unit's cached decoder, output, status, config and MCD data packs into
 * the controls without contacting the device. GotSelected requests fresh decoder, output and
 * status packs through Unit.Communicator, stores them in the unit and redraws. The Apply button
 * copies the unit's packs, overwrites them from the controls, sends them, and stores them back
 * only after both sends succeed. A failed send marks the unit disconnected and passes control to
 * the connection loss handler; combo rows map to device values through the nested enums, whose
 * values are row indexes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using OSProgressCSharp;
using ChartControl;
using MXFramework;
using MXMessageClasses;
using XPExplorerBar;
using MXMessageClasses.DataPacks;
using Stimulsoft.Controls;
namespace MXWatcher
{
	/// <summary>
	/// The decoding combos are written by the Project methods and read by the SaveUI methods, and
	/// both sides go through the row-index enums at the end of the class.
	/// </summary>
	public class MX16GeneralDecoding : System.Windows.Forms.UserControl ,IMXUnitControl, IMX16Form, IUITab
	{
        private System.Windows.Forms.GroupBox ASIPacketLengthGroupBox;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label23;		
        private System.Windows.Forms.Label label22;		
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.GroupBox GenLockGroupBox;
		/// <summary>
		/// The unit whose packs this tab shows; every send and every cache read goes through it, so
		/// it must be set before GotSelected or Apply run.
		/// </summary>
		private MXUnit m_Unit;
		/// <summary>
		/// Called after any failed send, once the unit has been marked disconnected.
		/// </summary>
		private IConnectionLossHandler m_ConnectionLossHandler;
		private System.Windows.Forms.GroupBox Cam1GroupBox;
		private System.Windows.Forms.ListView Cam1ListView;
		private System.Windows.Forms.ColumnHeader Ready;
		private System.Windows.Forms.GroupBox Cam2GroupBox;
		private System.Windows.Forms.ListView Cam2ListView;
		private System.Windows.Forms.ColumnHeader CamName;
		private System.Windows.Forms.ColumnHeader Ready2;
		private System.Windows.Forms.ColumnHeader CamName2;
		/// <summary>
		/// Not reassigned anywhere in this class after its initializer, so GetFormType reports
		/// MX1_2_UnknownFormType.
		/// </summary>
		private MX1_2_FormType m_FormType = MX1_2_FormType.MX1_2_UnknownFormType;
		private StiButton GeneralDecodingApplyConfigurationBtn;

		private StiComboBox TSOutputComboBox;
		private StiComboBox CAM1InputComboBox;
		private StiComboBox CAM2InputComboBox;
		private StiComboBox IN2PacketLengthComboBox;
		private StiComboBox IN1PacketLengthComboBox;
		private StiComboBox GenLockPalNTSCCombo;
		private StiCheckBox GenLockCheckBox;

		/// <summary>
		/// Last mode applied by a Switch method; it starts as normal mode, matching the all-enabled
		/// state the designer leaves the groups in.
		/// </summary>
		private MX16Mode m_MX16Mode = MX16Mode.InNormalMode;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// InitializeComponent must run before Unit is assigned, because the Unit setter writes
		/// into the controls it creates; the handler is stored afterwards, which works only because
		/// the setter sends nothing.
		/// </summary>
		public MX16GeneralDecoding(MXUnit ForUnit, IConnectionLossHandler ConnectionLossHandler)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			Unit = ForUnit;
			m_ConnectionLossHandler = ConnectionLossHandler;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
	
			// The designer container is disposed only on the Dispose() path, not from the
			// finalizer; base disposal then handles the child controls.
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
		/// Builds the controls and their fixed item lists; the order of items in each combo defines
		/// the row indexes the nested enums rely on, e.g. TSOutputComboBox row 4 is "IN1" and
		/// matches EMX4_16TSOutputOption.IN1 = 4. Only the genlock check box, the Apply button and
		/// Load are wired to handlers here.
		/// </summary>
		private void InitializeComponent()
		{
			this.ASIPacketLengthGroupBox = new System.Windows.Forms.GroupBox();
			this.label24 = new System.Windows.Forms.Label();
			this.label23 = new System.Windows.Forms.Label();
			this.IN1PacketLengthComboBox = new Stimulsoft.Controls.StiComboBox();
			this.IN2PacketLengthComboBox = new Stimulsoft.Controls.StiComboBox();
			this.label22 = new System.Windows.Forms.Label();
			this.Cam1GroupBox = new System.Windows.Forms.GroupBox();
			this.CAM1InputComboBox = new Stimulsoft.Controls.StiComboBox();
			this.Cam1ListView = new System.Windows.Forms.ListView();
			this.Ready = new System.Windows.Forms.ColumnHeader();
			this.CamName = new System.Windows.Forms.ColumnHeader();
			this.label20 = new System.Windows.Forms.Label();
			this.label21 = new System.Windows.Forms.Label();
			this.GenLockGroupBox = new System.Windows.Forms.GroupBox();
			this.GenLockPalNTSCCombo = new Stimulsoft.Controls.StiComboBox();
			this.GenLockCheckBox = new Stimulsoft.Controls.StiCheckBox();
			this.Cam2GroupBox = new System.Windows.Forms.GroupBox();
			this.Cam2ListView = new System.Windows.Forms.ListView();
			this.Ready2 = new System.Windows.Forms.ColumnHeader();
			this.CamName2 = new System.Windows.Forms.ColumnHeader();
			this.CAM2InputComboBox = new Stimulsoft.Controls.StiComboBox();
			this.GeneralDecodingApplyConfigurationBtn = new Stimulsoft.Controls.StiButton();
			this.TSOutputComboBox = new Stimulsoft.Controls.StiComboBox();
			this.ASIPacketLengthGroupBox.SuspendLayout();
			this.Cam1GroupBox.SuspendLayout();
			this.GenLockGroupBox.SuspendLayout();
			this.Cam2GroupBox.SuspendLayout();
			this.SuspendLayout();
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
			this.ASIPacketLengthGroupBox.TabIndex = 32;
			this.ASIPacketLengthGroupBox.TabStop = false;
			this.ASIPacketLengthGroupBox.Text = "Packet Length";
			// 
			// label24
			// 
			this.label24.Location = new System.Drawing.Point(110, 27);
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
			this.IN1PacketLengthComboBox.TabIndex = 39;
			// 
			// IN2PacketLengthComboBox
			// 
			this.IN2PacketLengthComboBox.Items.AddRange(new object[] {
																		 "188",
																		 "204"});
			this.IN2PacketLengthComboBox.Location = new System.Drawing.Point(144, 24);
			this.IN2PacketLengthComboBox.Name = "IN2PacketLengthComboBox";
			this.IN2PacketLengthComboBox.Size = new System.Drawing.Size(56, 21);
			this.IN2PacketLengthComboBox.TabIndex = 38;
			// 
			// label22
			// 
			this.label22.Location = new System.Drawing.Point(32, 224);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(56, 16);
			this.label22.TabIndex = 31;
			this.label22.Text = "TS Output";
			// 
			// Cam1GroupBox
			// 
			this.Cam1GroupBox.Controls.Add(this.CAM1InputComboBox);
			this.Cam1GroupBox.Controls.Add(this.Cam1ListView);
			this.Cam1GroupBox.Controls.Add(this.label20);
			this.Cam1GroupBox.Location = new System.Drawing.Point(8, 96);
			this.Cam1GroupBox.Name = "Cam1GroupBox";
			this.Cam1GroupBox.Size = new System.Drawing.Size(216, 104);
			this.Cam1GroupBox.TabIndex = 30;
			this.Cam1GroupBox.TabStop = false;
			this.Cam1GroupBox.Text = "Cam 1";
			// 
			// CAM1InputComboBox
			// 
			this.CAM1InputComboBox.Items.AddRange(new object[] {
																   "IN1",
																   "IN2",
																   "LNB"});
			this.CAM1InputComboBox.Location = new System.Drawing.Point(88, 77);
			this.CAM1InputComboBox.Name = "CAM1InputComboBox";
			this.CAM1InputComboBox.Size = new System.Drawing.Size(88, 21);
			this.CAM1InputComboBox.TabIndex = 16;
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
			// label21
			// 
			this.label21.Location = new System.Drawing.Point(24, 80);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(64, 16);
			this.label21.TabIndex = 13;
			this.label21.Text = "CAM2 Input";
			// 
			// GenLockGroupBox
			// 
			this.GenLockGroupBox.Controls.Add(this.GenLockPalNTSCCombo);
			this.GenLockGroupBox.Controls.Add(this.GenLockCheckBox);
			this.GenLockGroupBox.Location = new System.Drawing.Point(8, 16);
			this.GenLockGroupBox.Name = "GenLockGroupBox";
			this.GenLockGroupBox.Size = new System.Drawing.Size(208, 64);
			this.GenLockGroupBox.TabIndex = 29;
			this.GenLockGroupBox.TabStop = false;
			this.GenLockGroupBox.Text = "GenLock";
			// 
			// GenLockPalNTSCCombo
			// 
			this.GenLockPalNTSCCombo.Items.AddRange(new object[] {
																	 "PAL",
																	 "Inner PAL",
																	 "NTSC",
																	 "Inner NTSC"});
			this.GenLockPalNTSCCombo.Location = new System.Drawing.Point(112, 24);
			this.GenLockPalNTSCCombo.Name = "GenLockPalNTSCCombo";
			this.GenLockPalNTSCCombo.Size = new System.Drawing.Size(88, 21);
			this.GenLockPalNTSCCombo.TabIndex = 40;
			// 
			// GenLockCheckBox
			// 
			this.GenLockCheckBox.Image = null;
			this.GenLockCheckBox.Location = new System.Drawing.Point(24, 27);
			this.GenLockCheckBox.Name = "GenLockCheckBox";
			this.GenLockCheckBox.Size = new System.Drawing.Size(72, 16);
			this.GenLockCheckBox.TabIndex = 41;
			this.GenLockCheckBox.Text = "Genlock";
			this.GenLockCheckBox.CheckedChanged += new System.EventHandler(this.GenLockCheckBox_CheckedChanged);
			// 
			// Cam2GroupBox
			// 
			this.Cam2GroupBox.Controls.Add(this.Cam2ListView);
			this.Cam2GroupBox.Controls.Add(this.label21);
			this.Cam2GroupBox.Controls.Add(this.CAM2InputComboBox);
			this.Cam2GroupBox.Location = new System.Drawing.Point(248, 96);
			this.Cam2GroupBox.Name = "Cam2GroupBox";
			this.Cam2GroupBox.Size = new System.Drawing.Size(216, 104);
			this.Cam2GroupBox.TabIndex = 35;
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
			// CAM2InputComboBox
			// 
			this.CAM2InputComboBox.Items.AddRange(new object[] {
																   "IN1",
																   "IN2",
																   "LNB",
																   "CAM1"});
			this.CAM2InputComboBox.Location = new System.Drawing.Point(88, 77);
			this.CAM2InputComboBox.Name = "CAM2InputComboBox";
			this.CAM2InputComboBox.Size = new System.Drawing.Size(88, 21);
			this.CAM2InputComboBox.TabIndex = 38;
			// 
			// GeneralDecodingApplyConfigurationBtn
			// 
			this.GeneralDecodingApplyConfigurationBtn.BackColor = System.Drawing.Color.Transparent;
			this.GeneralDecodingApplyConfigurationBtn.Image = null;
			this.GeneralDecodingApplyConfigurationBtn.Location = new System.Drawing.Point(40, 264);
			this.GeneralDecodingApplyConfigurationBtn.Name = "GeneralDecodingApplyConfigurationBtn";
			this.GeneralDecodingApplyConfigurationBtn.Size = new System.Drawing.Size(128, 24);
			this.GeneralDecodingApplyConfigurationBtn.TabIndex = 36;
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
			this.TSOutputComboBox.Location = new System.Drawing.Point(96, 221);
			this.TSOutputComboBox.Name = "TSOutputComboBox";
			this.TSOutputComboBox.Size = new System.Drawing.Size(96, 21);
			this.TSOutputComboBox.TabIndex = 37;
			// 
			// MX16GeneralDecoding
			// 
			this.Controls.Add(this.TSOutputComboBox);
			this.Controls.Add(this.GeneralDecodingApplyConfigurationBtn);
			this.Controls.Add(this.Cam2GroupBox);
			this.Controls.Add(this.ASIPacketLengthGroupBox);
			this.Controls.Add(this.label22);
			this.Controls.Add(this.Cam1GroupBox);
			this.Controls.Add(this.GenLockGroupBox);
			this.Name = "MX16GeneralDecoding";
			this.Size = new System.Drawing.Size(560, 368);
			this.Load += new System.EventHandler(this.MX16GeneralDecoding_Load);
			this.ASIPacketLengthGroupBox.ResumeLayout(false);
			this.Cam1GroupBox.ResumeLayout(false);
			this.GenLockGroupBox.ResumeLayout(false);
			this.Cam2GroupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}                     

        /// <summary>
        /// Setting the unit immediately projects its cached packs into the controls; no request is
        /// sent to the device.
        /// </summary>
        public virtual MXUnit Unit
        {
            get { return m_Unit; }
            set
            {
                m_Unit = value;

                // The decoder pack fills CAM inputs, TS output and packet lengths, and the output
                // pack fills genlock.
                ProjectDecoderDataPackToUI(m_Unit.SaveToDecoderDataPack());
                ProjectOutputDataPackToUI(m_Unit.SaveToOutputDataPack());
                // The status and MCD packs are cast with as, so a pack of another type arrives as
                // null.
                ProjectStatusDataPackToUI(m_Unit.SaveToStatusDataPack() as MX4_16_StatusDataPack);
                ProjectConfigDataPackToUI(m_Unit.SaveToConfigDataPack(),
                                          m_Unit.SaveToMCDDataPack() as MX4_16_MCDDataPack);
              
            }
        }
        /// <summary>
        /// Dispatches to one of the three mode methods; any other value changes neither the
        /// recorded mode nor the controls.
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
        /// Normal mode enables all four setting groups; the TS output combo and Apply button sit
        /// outside these groups and no mode switch touches them.
        /// </summary>
        public void SwitchToNormalMode()
        {
            m_MX16Mode = MX16Mode.InNormalMode;

            this.GenLockGroupBox.Enabled = true;
            this.Cam1GroupBox.Enabled = true;
            this.Cam2GroupBox.Enabled = true;
            this.ASIPacketLengthGroupBox.Enabled = true;

        }

        /// <summary>
        /// Ten-channel mode disables the genlock, CAM and packet length groups, leaving only TS
        /// output and Apply usable.
        /// </summary>
        public void SwitchTo10ChannelsMode()
        {
            m_MX16Mode = MX16Mode.In10ChannelsMode;

            if (MX16Mode.In10ChannelsMode == m_MX16Mode)
            {
                m_MX16Mode = MX16Mode.In10ChannelsMode;
            }

            this.GenLockGroupBox.Enabled = false;
            this.Cam1GroupBox.Enabled = false;
            this.Cam2GroupBox.Enabled = false;
            this.ASIPacketLengthGroupBox.Enabled = false;
            
        }

        /// <summary>
        /// Leaves the same control state as ten-channel mode; only the recorded mode differs.
        /// </summary>
        public void SwitchTo16ChannelsMode()
        {
            m_MX16Mode = MX16Mode.In16ChannelsMode; 
            this.GenLockGroupBox.Enabled = false;
            this.Cam1GroupBox.Enabled = false;
            this.Cam2GroupBox.Enabled = false;
            this.ASIPacketLengthGroupBox.Enabled = false;
        }

        /// <summary>
        /// A null pack leaves the genlock controls as they are.
        /// </summary>
        public void ProjectOutputDataPackToUI(MXOutputDataPack OutputToProject)
        {
            if (OutputToProject == null) return;

            if (OutputToProject.GenLock == MXGenLockType.OFF)
            {
                this.GenLockCheckBox.Checked = false;
                this.GenLockPalNTSCCombo.Visible = false;
            }
            else
            {
                // Checking the box raises CheckedChanged, which shows the combo and picks row 0 if
                // nothing is selected; the switch below then overwrites that with the real mode. A
                // GenLock value outside the four cases keeps whatever row the combo already had.
                this.GenLockCheckBox.Checked = true;
                this.GenLockPalNTSCCombo.Visible = true;
                switch (OutputToProject.GenLock)
                {
                    case MXGenLockType.PAL:
                        this.GenLockPalNTSCCombo.SelectedIndex = (int) EPalNTSCMode.PAL;
                        break;
                    case MXGenLockType.INT_PAL:
                        this.GenLockPalNTSCCombo.SelectedIndex = (int) EPalNTSCMode.INNER_PAL;
                        break;
                    case MXGenLockType.NTSC:
                        this.GenLockPalNTSCCombo.SelectedIndex = (int) EPalNTSCMode.NTSC;
                        break;
                    case MXGenLockType.INT_NTSC:
                        this.GenLockPalNTSCCombo.SelectedIndex = (int) EPalNTSCMode.INNER_NTSC;
                        break;
                }

            }
        }

       

        /// <summary>
        /// Maps each device value to its combo row; a value with no case leaves that combo's
        /// selection unchanged, so it can keep showing an earlier setting. A null pack changes
        /// nothing.
        /// </summary>
        public void ProjectDecoderDataPackToUI(MXDecoderDataPack DecoderToProject)
        {
            if (DecoderToProject == null) return;

            switch (DecoderToProject.CAMInput[(int)EChannels.Cam1])
            {
                case MXInputType.ASI1BoardSrc:
                    this.CAM1InputComboBox.SelectedIndex = (int)ECAM1Input.IN1;
                    break;
                case MXInputType.ASI2BoardSrc:
                    this.CAM1InputComboBox.SelectedIndex = (int)ECAM1Input.IN2;
                    break;
                case MXInputType.NIMSrc:
                    this.CAM1InputComboBox.SelectedIndex = (int)ECAM1Input.LNB;
                    break;
            }

            switch (DecoderToProject.CAMInput[(int)EChannels.Cam2])
            {
                case MXInputType.ASI1BoardSrc:
                    this.CAM2InputComboBox.SelectedIndex = (int)ECAM2Input.IN1;
                    break;
                case MXInputType.ASI2BoardSrc:
                    this.CAM2InputComboBox.SelectedIndex = (int)ECAM2Input.IN2;
                    break;
                case MXInputType.NIMSrc:
                    this.CAM2InputComboBox.SelectedIndex = (int)ECAM2Input.LNB;
                    break;
                // Only CAM2 can take CAM1 as its source, which is why the CAM2 combo has a fourth
                // row.
                case MXInputType.Cam1Src:
                    this.CAM2InputComboBox.SelectedIndex = (int)ECAM2Input.CAM1;
                    break;
            }
            switch (DecoderToProject.TSOutSrc)
            {
                case MXTSOutSrcType.TSOutDecoder1:
                    this.TSOutputComboBox.SelectedIndex = (int)EMX4_16TSOutputOption.Decoder1;
                    break;
                case MXTSOutSrcType.TSOutDecoder2:
                    this.TSOutputComboBox.SelectedIndex = (int)EMX4_16TSOutputOption.Decoder2;
                    break;
                case MXTSOutSrcType.TSOutDecoder3:
                    this.TSOutputComboBox.SelectedIndex = (int)EMX4_16TSOutputOption.Decoder3;
                    break;
                case MXTSOutSrcType.TSOutDecoder4:
                    this.TSOutputComboBox.SelectedIndex = (int)EMX4_16TSOutputOption.Decoder4;
                    break;
                // The ASI source is shown as the "IN1" row.
                case MXTSOutSrcType.TSOutASISrc:
                    this.TSOutputComboBox.SelectedIndex = (int)EMX4_16TSOutputOption.IN1;
                    break;
                case MXTSOutSrcType.TSOutNIMSrc:
                    this.TSOutputComboBox.SelectedIndex = (int)EMX4_16TSOutputOption.LNB;
                    break;
            }

            // EInput indexes the per-input packet length array, In1 at 0 and In2 at 1.
            switch (DecoderToProject.PacketLength[(int)EInput.In1])
            {
                case MXASIPacketLengthType.ASIPacketLength188:
                    this.IN1PacketLengthComboBox.SelectedIndex = (int)EASIPacketLength.Packet188;
                    break;
                case MXASIPacketLengthType.ASIPacketLength204:
                    this.IN1PacketLengthComboBox.SelectedIndex = (int)EASIPacketLength.Packet204;
                    break;

            }

            switch (DecoderToProject.PacketLength[(int)EInput.In2])
            {
                case MXASIPacketLengthType.ASIPacketLength188:
                    this.IN2PacketLengthComboBox.SelectedIndex = (int)EASIPacketLength.Packet188;
                    break;
                case MXASIPacketLengthType.ASIPacketLength204:
                    this.IN2PacketLengthComboBox.SelectedIndex = (int)EASIPacketLength.Packet204;
                    break;

            }

        }

        /// <summary>
        /// Rebuilds each CAM list from scratch with a single row: "True" or "False" for readiness,
        /// and the CAM's message in the Name column. Requires a non-null pack with at least two
        /// CamStatus entries.
        /// </summary>
        public void ProjectStatusDataPackToUI(MX4_16_StatusDataPack StatusToProject)
        {
            this.Cam1ListView.Items.Clear();
            this.Cam2ListView.Items.Clear();
            ListViewItem NewCam1ListViewItem;
            ListViewItem NewCam2ListViewItem;

            if (StatusToProject.CamStatus[(int)EChannels.Cam1].IsReady)
                NewCam1ListViewItem = new ListViewItem("True");
            else
                NewCam1ListViewItem = new ListViewItem("False");

            NewCam1ListViewItem.SubItems.Add(StatusToProject.CamStatus[(int)EChannels.Cam1].Msg);


            this.Cam1ListView.Items.Add(NewCam1ListViewItem);



            if (StatusToProject.CamStatus[(int)EChannels.Cam2].IsReady)
                NewCam2ListViewItem = new ListViewItem("True");
            else
                NewCam2ListViewItem = new ListViewItem("False");

            NewCam2ListViewItem.SubItems.Add(StatusToProject.CamStatus[(int)EChannels.Cam2].Msg);
            this.Cam2ListView.Items.Add(NewCam2ListViewItem);

        }

        /// <summary>
        /// Requires ConfigToProject to be an MX4_16_ConfigDataPack, since the InDbType check reads
        /// the cast result directly.
        /// </summary>
        public void ProjectConfigDataPackToUI(MXConfigDataPack ConfigToProject,
                                              MX4_16_MCDDataPack MCDToProject)
        {
            MX4_16_ConfigDataPack Config = ConfigToProject as MX4_16_ConfigDataPack;
            // A single ASI input board disables TS output selection; this method never enables
            // that combo again, so once disabled it stays disabled here.
            if (Config.InDbType == MXInDbType.SingleASIInDb)
                this.TSOutputComboBox.Enabled = false;

            // Card types whose integer value is above 200, e.g. 201 with MCD mode on, lock both
            // CAM input combos and return; every other case, including 200 itself, re-enables
            // them. MCDToProject is read only inside this branch.
            if (MXCardTypeConvertor.MXCardTypeToInt(ConfigToProject.CardType) > 200)
            {
                if (MCDToProject.MCDMode)
                {
                    this.CAM1InputComboBox.Enabled = false;
                    this.CAM2InputComboBox.Enabled = false;
                    return;
                }
            }

            this.CAM1InputComboBox.Enabled = true;
            this.CAM2InputComboBox.Enabled = true;

        }

        /// <summary>
        /// Writes genlock into the given pack in place; the ref parameter is never reassigned. An
        /// unchecked box always gives OFF, while a checked box with no matching row leaves the
        /// pack's previous GenLock.
        /// </summary>
        private void SaveUIToOutputDataPack(ref MXOutputDataPack OutputDataPack)
        {
            if (OutputDataPack == null) return;

            if (this.GenLockCheckBox.Checked == false)
                OutputDataPack.GenLock = MXGenLockType.OFF;
            else
                switch (this.GenLockPalNTSCCombo.SelectedIndex)
                {
                    case (int)EPalNTSCMode.PAL:
                        OutputDataPack.GenLock = MXGenLockType.PAL;
                        break;
                    case (int)EPalNTSCMode.INNER_PAL:
                        OutputDataPack.GenLock = MXGenLockType.INT_PAL;
                        break;
                    case (int)EPalNTSCMode.NTSC:
                        OutputDataPack.GenLock = MXGenLockType.NTSC;
                        break;
                    case (int)EPalNTSCMode.INNER_NTSC:
                        OutputDataPack.GenLock = MXGenLockType.INT_NTSC;
                        break;
                }
        }
        
        /// <summary>
        /// Overlays each combo's selection onto the pack in place; a combo with no selection (-1)
        /// leaves that field as it was, which during Apply is the unit's cached value.
        /// </summary>
        private void SaveUIToDecoderDataPack(ref MXDecoderDataPack DecoderDataPack)
        {
            if (DecoderDataPack == null) return;

            switch (this.CAM1InputComboBox.SelectedIndex)
            {
                case (int)ECAM1Input.IN1:
                    DecoderDataPack.CAMInput[(int)EChannels.Cam1] = MXInputType.ASI1BoardSrc;
                    break;
                case (int)ECAM1Input.IN2:
                    DecoderDataPack.CAMInput[(int)EChannels.Cam1] = MXInputType.ASI2BoardSrc;
                    break;
                case (int)ECAM1Input.LNB:
                    DecoderDataPack.CAMInput[(int)EChannels.Cam1] = MXInputType.NIMSrc;
                    break;
            } 

            switch (this.CAM2InputComboBox.SelectedIndex)
            {
                case (int)ECAM2Input.IN1:
                    DecoderDataPack.CAMInput[(int)EChannels.Cam2] = MXInputType.ASI1BoardSrc;
                    break;
                case (int)ECAM2Input.IN2:
                    DecoderDataPack.CAMInput[(int)EChannels.Cam2] = MXInputType.ASI2BoardSrc;
                    break;
                case (int)ECAM2Input.LNB:
                    DecoderDataPack.CAMInput[(int)EChannels.Cam2] = MXInputType.NIMSrc;
                    break;
                case (int)ECAM2Input.CAM1:
                    DecoderDataPack.CAMInput[(int)EChannels.Cam2] = MXInputType.Cam1Src;
                    break; 
            } 
            switch (this.TSOutputComboBox.SelectedIndex)
            {
                case (int)EMX4_16TSOutputOption.Decoder1:
                    DecoderDataPack.TSOutSrc = MXTSOutSrcType.TSOutDecoder1;
                    break;
                case (int)EMX4_16TSOutputOption.Decoder2:
                    DecoderDataPack.TSOutSrc = MXTSOutSrcType.TSOutDecoder2;
                    break;
                case (int)EMX4_16TSOutputOption.Decoder3:
                    DecoderDataPack.TSOutSrc = MXTSOutSrcType.TSOutDecoder3;
                    break;
                case (int)EMX4_16TSOutputOption.Decoder4:
                    DecoderDataPack.TSOutSrc = MXTSOutSrcType.TSOutDecoder4;
                    break;
                case (int)EMX4_16TSOutputOption.IN1:
                    DecoderDataPack.TSOutSrc = MXTSOutSrcType.TSOutASISrc;
                    break;
                case (int)EMX4_16TSOutputOption.LNB:
                    DecoderDataPack.TSOutSrc = MXTSOutSrcType.TSOutNIMSrc;
                    break;
            }

            switch (this.IN1PacketLengthComboBox.SelectedIndex)
            {
                case (int)EASIPacketLength.Packet188:
                    DecoderDataPack.PacketLength[(int)EInput.In1] = MXASIPacketLengthType.ASIPacketLength188;
                    break;
                case (int)EASIPacketLength.Packet204:
                    DecoderDataPack.PacketLength[(int)EInput.In1] = MXASIPacketLengthType.ASIPacketLength204;
                    break;
            }

            switch (this.IN2PacketLengthComboBox.SelectedIndex)
            {
                case (int)EASIPacketLength.Packet188:
                    DecoderDataPack.PacketLength[(int)EInput.In2] = MXASIPacketLengthType.ASIPacketLength188;
                    break;
                case (int)EASIPacketLength.Packet204:
                    DecoderDataPack.PacketLength[(int)EInput.In2] = MXASIPacketLengthType.ASIPacketLength204;
                    break;
            }

        }


        /// <summary>
        /// Shows the mode combo only while genlock is checked, and defaults it to row 0 (PAL) when
        /// it is shown with no selection, so a checked box starts with a valid mode.
        /// </summary>
        private void GenLockCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.GenLockCheckBox.Checked)
            {
                this.GenLockPalNTSCCombo.Visible = true;
                if (this.GenLockPalNTSCCombo.SelectedIndex < 0) this.GenLockPalNTSCCombo.SelectedIndex = 0;
            }
            else
                this.GenLockPalNTSCCombo.Visible = false;
        }

        /// <summary>
        /// Starts from the unit's cached packs so that fields the controls cannot express are sent
        /// unchanged, then overlays the controls onto them.
        /// </summary>
        private void GeneralDecodingApplyConfigurationBtn_Click(object sender, System.EventArgs e)
        {
            OutputMXCommandMessage OutputMessage = new OutputMXCommandMessage();
            DecoderMX4_16_CommandMessage DecoderMessage = new DecoderMX4_16_CommandMessage();
            OutputMessage.DataPack = Unit.SaveToOutputDataPack();
            DecoderMessage.DataPack = Unit.SaveToDecoderDataPack();

            SaveUIToDecoderDataPack(ref DecoderMessage.DataPack);
            SaveUIToOutputDataPack(ref OutputMessage.DataPack);
            

            // Output goes out before decoder; if the output send succeeds and the decoder send
            // fails, the device already has the new genlock but the unit's cache does not.
            if (!Unit.Communicator.SendMXMessage(OutputMessage, Unit.Alias, false))
            {
                Unit.Connected = false;
                m_ConnectionLossHandler.HandleConnectionLoss();
                return;
            }

            if (!Unit.Communicator.SendMXMessage(DecoderMessage, Unit.Alias, false))
            {
                Unit.Connected = false;
                m_ConnectionLossHandler.HandleConnectionLoss();
                return;
            }

            // The cache is updated only after both sends succeed.
            Unit.LoadFromDecoderDataPack(DecoderMessage.DataPack);
            Unit.LoadFromOutputDataPack(OutputMessage.DataPack);

        }

        /// <summary>
        /// Refreshes the tab from the device each time the tab is selected, in the order decoder,
        /// output, status. After each send returns, the request's DataPack is read as the reply. A
        /// failed send stops the sequence, so later packs are neither requested nor shown.
        /// </summary>
        public void GotSelected()
        {
            DecoderMX4_16_RequestMessage DecoderRequestMessage =
                new DecoderMX4_16_RequestMessage();

            OutputMXRequestMessage OutputRequestMessage =
                new OutputMXRequestMessage();

            StatusMXRequestMessage StatusRequestMessage = new StatusMXRequestMessage();


            if (!Unit.Communicator.SendMXMessage(DecoderRequestMessage, Unit.Alias, false))
            {
                Unit.Connected = false;
                m_ConnectionLossHandler.HandleConnectionLoss();
                return;
            }

            Unit.LoadFromDecoderDataPack(DecoderRequestMessage.DataPack);
            ProjectDecoderDataPackToUI(DecoderRequestMessage.DataPack);


            if (!Unit.Communicator.SendMXMessage(OutputRequestMessage, Unit.Alias, false))
            {
                Unit.Connected = false;
                m_ConnectionLossHandler.HandleConnectionLoss();
                return;
            }

            // The output reply is cached but not projected, so the genlock controls keep their
            // current state.
            m_Unit.LoadFromOutputDataPack(OutputRequestMessage.DataPack);

            if (!Unit.Communicator.SendMXMessage(StatusRequestMessage, Unit.Alias, false))
            {
                Unit.Connected = false;
                m_ConnectionLossHandler.HandleConnectionLoss();
                return;
            }
            
            Unit.LoadFromStatusDataPack(StatusRequestMessage.DataPack);
            ProjectStatusDataPackToUI(StatusRequestMessage.DataPack as MX4_16_StatusDataPack);
            // Config and MCD come from the unit's cache; no request is sent for them.
            ProjectConfigDataPackToUI(Unit.SaveToConfigDataPack(),
                                      Unit.SaveToMCDDataPack() as MX4_16_MCDDataPack);
      
        }


        public MX1_2_FormType GetFormType()
        {
            return this.m_FormType;
        }
        #region EnumDefinitions
        /// <summary>
        /// Each of these enums' values must equal the row index of its combo's items as filled in
        /// InitializeComponent. Reordering either side without the other maps selections to the
        /// wrong setting.
        /// </summary>
        /// <summary>
        /// Index of a CAM in the CAM input and CAM status arrays, and of an ASI input in the
        /// packet length array.
        /// </summary>
        public enum EChannels
        {
            Cam1 = 0,
            Cam2 = 1
        }

        public enum EInput
        {
            /// <summary>
            /// Also used as the index into DecoderDataPack.PacketLength when writing packet lengths
            /// back.
            /// </summary>
            In1 = 0,
            In2 = 1
        }

        public enum EASIPacketLength
        {
            Packet188 = 0,
            Packet204 = 1
        }

        public enum ECAM1Input
        {
            /// <summary>
            /// The CAM1 combo has three rows and no CAM1 option, unlike ECAM2Input.
            /// </summary>
            IN1 = 0,
            IN2 = 1,
            LNB = 2
        }

        public enum ECAM2Input
        {
            IN1 = 0,
            IN2 = 1,
            LNB = 2,
            CAM1 = 3
        }

        public enum EPalNTSCMode
        {
            PAL = 0,
            INNER_PAL = 1,
            NTSC = 2,
            INNER_NTSC = 3
        }

        /// <summary>
        /// IN1 = 4 and LNB = 5 map to TSOutASISrc and TSOutNIMSrc rather than to a decoder.
        /// </summary>
        public enum EMX4_16TSOutputOption
        {
            Decoder1 = 0,
            Decoder2 = 1,
            Decoder3 = 2,
            Decoder4 = 3,
            IN1 = 4,
            LNB = 5
        }

        #endregion

        /// <summary>
        /// Empty; the controls are filled through the Unit setter and GotSelected instead.
        /// </summary>
        private void MX16GeneralDecoding_Load(object sender, System.EventArgs e)
        {
        
        }
    }
}
