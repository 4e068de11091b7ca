/*
 * Shows one panel per decoder of an MX4_16 unit and lets the user edit the selected decoder's
 * input, timing filters and audio/video output, then send them to the unit. Data moves from the
 * unit's data packs into the controls through the Project...ToUI methods, and back through the
 * SaveUITo... methods into fresh copies of those packs. The copies are sent with the unit's
 * Communicator and are loaded into the unit only after every send succeeds. Every failed send
 * marks the unit disconnected and calls the connection-loss handler. A left click on a panel fills
 * the side panel for that decoder, and a double click opens the services dialog.
 */
using System;
using System.Xml.Schema;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using MXFramework;
using MXMessageClasses;
using MXMessageClasses.DataPacks;


namespace MXWatcher
{
	/// <summary>
	/// The side panel edits one decoder at a time: the one whose index DecodersComponent reports as
	/// SelectedPanel.
	/// </summary>
	public class DecodersForm : System.Windows.Forms.UserControl, IMXUnitControl, IUITab
	{
		/// <summary>
		/// Holds one panel per decoder, in the order of Unit.Decoders; its SelectedPanel is the
		/// index that the save methods and Reset Chan act on.
		/// </summary>
		private PanelsComponent.PanelsComponent DecodersComponent;
		/// <summary>
		/// Hidden after every full redraw and shown again by a left click on a panel, so its
		/// controls only ever show the clicked decoder.
		/// </summary>
		private System.Windows.Forms.Panel DecoderInfoPanel;
		private System.Windows.Forms.Label label25;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.Label label18;
		/// <summary>
		/// Range 0..64, with the default minimum of 0 and Maximum 64; the position is the inverse
		/// of the unit's stored volume.
		/// </summary>
		private System.Windows.Forms.TrackBar VolumeTrackBar;

		/// <summary>
		/// Stays null until the constructor assigns Unit; the mouse handler checks for null before
		/// using it.
		/// </summary>
		private MXFramework.MXUnit m_Unit = null;
		private System.Windows.Forms.Label label1;
		private Stimulsoft.Controls.StiButton DecodersApplyConfiguration;
		private Stimulsoft.Controls.StiButton ResetChan;
		private Stimulsoft.Controls.StiCheckBox MuteCheckBox;
		private Stimulsoft.Controls.StiCheckBox PassThroughCheckBox;
		/// <summary>
		/// Item positions 0..4 are the input enum order used by both the projection and the save
		/// switch; ASI2 can be removed by ProjectConfigDataPackToUI.
		/// </summary>
		private Stimulsoft.Controls.StiComboBox InputComboBox;
		private Stimulsoft.Controls.StiComboBox ModeComboBox;
		private Stimulsoft.Controls.StiCheckBox TestSignalCheckBox;
		private Stimulsoft.Controls.StiGroupBox stiGroupBox1;
		private Stimulsoft.Controls.StiCheckBox VideoPts;
		private Stimulsoft.Controls.StiCheckBox AudioPts;
		private Stimulsoft.Controls.StiCheckBox PCR;
		/// <summary>
		/// CCGroupBox and TTXGroupBox share the same location and size, and only one of them is
		/// visible at a time, chosen by the PAL/NTSC mode.
		/// </summary>
		private Stimulsoft.Controls.StiGroupBox CCGroupBox;
		private Stimulsoft.Controls.StiRadioButton CCOffRadioBtn;
		private Stimulsoft.Controls.StiComboBox CCComboBox;
		private Stimulsoft.Controls.StiGroupBox TTXGroupBox;
		private Stimulsoft.Controls.StiCheckBox TTXOn;
		private Stimulsoft.Controls.StiTextBox TTXPid;
		private Stimulsoft.Controls.StiRadioButton CCOnRadioBtn;

		/// <summary>
		/// Called after any send in this control fails, right after Unit.Connected is set to false.
		/// </summary>
		private MXFramework.IConnectionLossHandler m_ConnectionLossHandler;

		/// <summary>
		/// InitializeComponent must run before Unit is assigned, because the Unit setter at once
		/// fills DecodersComponent with panels and alarm labels.
		/// </summary>
		public DecodersForm(MXFramework.MXUnit ForUnit, MXFramework.IConnectionLossHandler ConnectionLossHandler)
		{
			InitializeComponent();

			Unit = ForUnit;
			m_ConnectionLossHandler = ConnectionLossHandler;
			// Unit must be assigned first, because the config pack is read from m_Unit.
			ProjectConfigDataPackToUI(m_Unit.SaveToConfigDataPack());
		}


		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the components container is released here; the child controls are disposed by
			// the base UserControl.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private System.ComponentModel.Container components = null;

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.DecodersComponent = new PanelsComponent.PanelsComponent();
            this.DecoderInfoPanel = new System.Windows.Forms.Panel();
            this.TTXGroupBox = new Stimulsoft.Controls.StiGroupBox();
            this.TTXPid = new Stimulsoft.Controls.StiTextBox();
            this.TTXOn = new Stimulsoft.Controls.StiCheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.CCGroupBox = new Stimulsoft.Controls.StiGroupBox();
            this.CCComboBox = new Stimulsoft.Controls.StiComboBox();
            this.CCOnRadioBtn = new Stimulsoft.Controls.StiRadioButton();
            this.CCOffRadioBtn = new Stimulsoft.Controls.StiRadioButton();
            this.stiGroupBox1 = new Stimulsoft.Controls.StiGroupBox();
            this.PCR = new Stimulsoft.Controls.StiCheckBox();
            this.AudioPts = new Stimulsoft.Controls.StiCheckBox();
            this.VideoPts = new Stimulsoft.Controls.StiCheckBox();
            this.TestSignalCheckBox = new Stimulsoft.Controls.StiCheckBox();
            this.ModeComboBox = new Stimulsoft.Controls.StiComboBox();
            this.InputComboBox = new Stimulsoft.Controls.StiComboBox();
            this.PassThroughCheckBox = new Stimulsoft.Controls.StiCheckBox();
            this.MuteCheckBox = new Stimulsoft.Controls.StiCheckBox();
            this.ResetChan = new Stimulsoft.Controls.StiButton();
            this.DecodersApplyConfiguration = new Stimulsoft.Controls.StiButton();
            this.label25 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.VolumeTrackBar = new System.Windows.Forms.TrackBar();
            this.DecoderInfoPanel.SuspendLayout();
            this.TTXGroupBox.SuspendLayout();
            this.CCGroupBox.SuspendLayout();
            this.stiGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.VolumeTrackBar)).BeginInit();
            this.SuspendLayout();
            // 
            // DecodersComponent
            // 
            this.DecodersComponent.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.DecodersComponent.InnerPanelCount = 0;
            this.DecodersComponent.Location = new System.Drawing.Point(176, 0);
            this.DecodersComponent.Name = "DecodersComponent";
            this.DecodersComponent.PanelCount = 0;
            this.DecodersComponent.Size = new System.Drawing.Size(464, 448);
            this.DecodersComponent.TabIndex = 26;
            this.DecodersComponent.PanelMouseDown += new PanelsComponent.PanelsComponent.MouseDownEventHandler(this.DecodersComponent_PanelMouseDown);
            this.DecodersComponent.PanelDoubleClicked += new PanelsComponent.PanelsComponent.PanelDoubleClickedEventHandler(this.DecodersComponent_PanelDoubleClicked);
            // 
            // DecoderInfoPanel
            // 
            this.DecoderInfoPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.DecoderInfoPanel.AutoScroll = true;
            this.DecoderInfoPanel.Controls.Add(this.TTXGroupBox);
            this.DecoderInfoPanel.Controls.Add(this.CCGroupBox);
            this.DecoderInfoPanel.Controls.Add(this.stiGroupBox1);
            this.DecoderInfoPanel.Controls.Add(this.TestSignalCheckBox);
            this.DecoderInfoPanel.Controls.Add(this.ModeComboBox);
            this.DecoderInfoPanel.Controls.Add(this.InputComboBox);
            this.DecoderInfoPanel.Controls.Add(this.PassThroughCheckBox);
            this.DecoderInfoPanel.Controls.Add(this.MuteCheckBox);
            this.DecoderInfoPanel.Controls.Add(this.ResetChan);
            this.DecoderInfoPanel.Controls.Add(this.DecodersApplyConfiguration);
            this.DecoderInfoPanel.Controls.Add(this.label25);
            this.DecoderInfoPanel.Controls.Add(this.label19);
            this.DecoderInfoPanel.Controls.Add(this.label18);
            this.DecoderInfoPanel.Controls.Add(this.VolumeTrackBar);
            this.DecoderInfoPanel.Location = new System.Drawing.Point(0, 0);
            this.DecoderInfoPanel.Name = "DecoderInfoPanel";
            this.DecoderInfoPanel.Size = new System.Drawing.Size(160, 464);
            this.DecoderInfoPanel.TabIndex = 27;
            // 
            // TTXGroupBox
            // 
            this.TTXGroupBox.Controls.Add(this.TTXPid);
            this.TTXGroupBox.Controls.Add(this.TTXOn);
            this.TTXGroupBox.Controls.Add(this.label1);
            this.TTXGroupBox.DockPadding.Bottom = 6;
            this.TTXGroupBox.DockPadding.Left = 6;
            this.TTXGroupBox.DockPadding.Right = 6;
            this.TTXGroupBox.DockPadding.Top = 16;
            this.TTXGroupBox.Location = new System.Drawing.Point(8, 216);
            this.TTXGroupBox.Name = "TTXGroupBox";
            this.TTXGroupBox.Size = new System.Drawing.Size(136, 72);
            this.TTXGroupBox.TabIndex = 77;
            this.TTXGroupBox.Text = "Teletext";
            // 
            // TTXPid
            // 
            this.TTXPid.Location = new System.Drawing.Point(64, 45);
            this.TTXPid.Name = "TTXPid";
            this.TTXPid.Size = new System.Drawing.Size(48, 20);
            this.TTXPid.TabIndex = 68;
            this.TTXPid.Text = "";
            // 
            // TTXOn
            // 
            this.TTXOn.Image = null;
            this.TTXOn.Location = new System.Drawing.Point(16, 16);
            this.TTXOn.Name = "TTXOn";
            this.TTXOn.Size = new System.Drawing.Size(40, 24);
            this.TTXOn.TabIndex = 0;
            this.TTXOn.Text = "On";
            this.TTXOn.CheckedChanged += new System.EventHandler(this.TTXOn_CheckedChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 48);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(48, 16);
            this.label1.TabIndex = 67;
            this.label1.Text = "TTX Pid:";
            // 
            // CCGroupBox
            // 
            this.CCGroupBox.Controls.Add(this.CCComboBox);
            this.CCGroupBox.Controls.Add(this.CCOnRadioBtn);
            this.CCGroupBox.Controls.Add(this.CCOffRadioBtn);
            this.CCGroupBox.DockPadding.Bottom = 6;
            this.CCGroupBox.DockPadding.Left = 6;
            this.CCGroupBox.DockPadding.Right = 6;
            this.CCGroupBox.DockPadding.Top = 16;
            this.CCGroupBox.Location = new System.Drawing.Point(8, 216);
            this.CCGroupBox.Name = "CCGroupBox";
            this.CCGroupBox.Size = new System.Drawing.Size(136, 72);
            this.CCGroupBox.TabIndex = 76;
            this.CCGroupBox.Text = "Closed Caption";
            // 
            // CCComboBox
            // 
            this.CCComboBox.Items.AddRange(new object[] {
            "ATSC",
            "DVS157"});
            this.CCComboBox.Location = new System.Drawing.Point(56, 45);
            this.CCComboBox.Name = "CCComboBox";
            this.CCComboBox.Size = new System.Drawing.Size(64, 21);
            this.CCComboBox.TabIndex = 2;
            // 
            // CCOnRadioBtn
            // 
            this.CCOnRadioBtn.Image = null;
            this.CCOnRadioBtn.Location = new System.Drawing.Point(8, 48);
            this.CCOnRadioBtn.Name = "CCOnRadioBtn";
            this.CCOnRadioBtn.Size = new System.Drawing.Size(64, 16);
            this.CCOnRadioBtn.TabIndex = 1;
            this.CCOnRadioBtn.Text = "On";
            this.CCOnRadioBtn.CheckedChanged += new System.EventHandler(this.CloseCaptionCheckChange);
            // 
            // CCOffRadioBtn
            // 
            this.CCOffRadioBtn.Checked = true;
            this.CCOffRadioBtn.Image = null;
            this.CCOffRadioBtn.Location = new System.Drawing.Point(8, 24);
            this.CCOffRadioBtn.Name = "CCOffRadioBtn";
            this.CCOffRadioBtn.Size = new System.Drawing.Size(80, 16);
            this.CCOffRadioBtn.TabIndex = 0;
            this.CCOffRadioBtn.TabStop = true;
            this.CCOffRadioBtn.Text = "Off";
            // 
            // stiGroupBox1
            // 
            this.stiGroupBox1.Controls.Add(this.PCR);
            this.stiGroupBox1.Controls.Add(this.AudioPts);
            this.stiGroupBox1.Controls.Add(this.VideoPts);
            this.stiGroupBox1.DockPadding.Bottom = 6;
            this.stiGroupBox1.DockPadding.Left = 6;
            this.stiGroupBox1.DockPadding.Right = 6;
            this.stiGroupBox1.DockPadding.Top = 16;
            this.stiGroupBox1.Location = new System.Drawing.Point(8, 320);
            this.stiGroupBox1.Name = "stiGroupBox1";
            this.stiGroupBox1.Size = new System.Drawing.Size(144, 96);
            this.stiGroupBox1.TabIndex = 75;
            this.stiGroupBox1.Text = "Timing Filters";
            // 
            // PCR
            // 
            this.PCR.Image = null;
            this.PCR.Location = new System.Drawing.Point(16, 72);
            this.PCR.Name = "PCR";
            this.PCR.Size = new System.Drawing.Size(104, 16);
            this.PCR.TabIndex = 2;
            this.PCR.Text = "PCR";
            // 
            // AudioPts
            // 
            this.AudioPts.Image = null;
            this.AudioPts.Location = new System.Drawing.Point(16, 48);
            this.AudioPts.Name = "AudioPts";
            this.AudioPts.Size = new System.Drawing.Size(104, 16);
            this.AudioPts.TabIndex = 1;
            this.AudioPts.Text = "Audio Pts";
            // 
            // VideoPts
            // 
            this.VideoPts.Image = null;
            this.VideoPts.Location = new System.Drawing.Point(16, 24);
            this.VideoPts.Name = "VideoPts";
            this.VideoPts.Size = new System.Drawing.Size(112, 16);
            this.VideoPts.TabIndex = 0;
            this.VideoPts.Text = "Video Pts";
            // 
            // TestSignalCheckBox
            // 
            this.TestSignalCheckBox.Image = null;
            this.TestSignalCheckBox.Location = new System.Drawing.Point(24, 296);
            this.TestSignalCheckBox.Name = "TestSignalCheckBox";
            this.TestSignalCheckBox.Size = new System.Drawing.Size(80, 16);
            this.TestSignalCheckBox.TabIndex = 74;
            this.TestSignalCheckBox.Text = "Test Signal";
            // 
            // ModeComboBox
            // 
            this.ModeComboBox.Items.AddRange(new object[] {
            "PAL",
            "NTSC"});
            this.ModeComboBox.Location = new System.Drawing.Point(56, 181);
            this.ModeComboBox.Name = "ModeComboBox";
            this.ModeComboBox.Size = new System.Drawing.Size(80, 21);
            this.ModeComboBox.TabIndex = 73;
            this.ModeComboBox.SelectedIndexChanged += new System.EventHandler(this.ModeComboBox_SelectedIndexChanged);
            // 
            // InputComboBox
            // 
            this.InputComboBox.Items.AddRange(new object[] {
            "QPSK/QAM",
            "CAM1",
            "CAM2",
            "ASI1",
            "ASI2"});
            this.InputComboBox.Location = new System.Drawing.Point(56, 142);
            this.InputComboBox.Name = "InputComboBox";
            this.InputComboBox.Size = new System.Drawing.Size(80, 21);
            this.InputComboBox.TabIndex = 72;
            // 
            // PassThroughCheckBox
            // 
            this.PassThroughCheckBox.Image = null;
            this.PassThroughCheckBox.Location = new System.Drawing.Point(16, 112);
            this.PassThroughCheckBox.Name = "PassThroughCheckBox";
            this.PassThroughCheckBox.Size = new System.Drawing.Size(120, 24);
            this.PassThroughCheckBox.TabIndex = 71;
            this.PassThroughCheckBox.Text = "AC3 Pass Through";
            // 
            // MuteCheckBox
            // 
            this.MuteCheckBox.Image = null;
            this.MuteCheckBox.Location = new System.Drawing.Point(48, 88);
            this.MuteCheckBox.Name = "MuteCheckBox";
            this.MuteCheckBox.Size = new System.Drawing.Size(56, 16);
            this.MuteCheckBox.TabIndex = 70;
            this.MuteCheckBox.Text = "Mute";
            // 
            // ResetChan
            // 
            this.ResetChan.BackColor = System.Drawing.Color.Transparent;
            this.ResetChan.Image = null;
            this.ResetChan.Location = new System.Drawing.Point(80, 424);
            this.ResetChan.Name = "ResetChan";
            this.ResetChan.Size = new System.Drawing.Size(72, 24);
            this.ResetChan.TabIndex = 69;
            this.ResetChan.Text = "Reset Chan";
            this.ResetChan.Click += new System.EventHandler(this.ResetChan_Click);
            // 
            // DecodersApplyConfiguration
            // 
            this.DecodersApplyConfiguration.BackColor = System.Drawing.Color.Transparent;
            this.DecodersApplyConfiguration.Image = null;
            this.DecodersApplyConfiguration.Location = new System.Drawing.Point(8, 424);
            this.DecodersApplyConfiguration.Name = "DecodersApplyConfiguration";
            this.DecodersApplyConfiguration.Size = new System.Drawing.Size(64, 24);
            this.DecodersApplyConfiguration.TabIndex = 68;
            this.DecodersApplyConfiguration.Text = "Apply";
            this.DecodersApplyConfiguration.Click += new System.EventHandler(this.DecodersApplyConfiguration_Click);
            // 
            // label25
            // 
            this.label25.Location = new System.Drawing.Point(8, 144);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(36, 16);
            this.label25.TabIndex = 34;
            this.label25.Text = "Input:";
            // 
            // label19
            // 
            this.label19.Location = new System.Drawing.Point(8, 184);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(40, 16);
            this.label19.TabIndex = 32;
            this.label19.Text = "Mode:";
            // 
            // label18
            // 
            this.label18.Location = new System.Drawing.Point(16, 16);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(48, 16);
            this.label18.TabIndex = 27;
            this.label18.Text = "Volume:";
            // 
            // VolumeTrackBar
            // 
            this.VolumeTrackBar.AutoSize = false;
            this.VolumeTrackBar.Location = new System.Drawing.Point(8, 40);
            this.VolumeTrackBar.Maximum = 64;
            this.VolumeTrackBar.Name = "VolumeTrackBar";
            this.VolumeTrackBar.Size = new System.Drawing.Size(152, 32);
            this.VolumeTrackBar.TabIndex = 26;
            // 
            // DecodersForm
            // 
            this.Controls.Add(this.DecoderInfoPanel);
            this.Controls.Add(this.DecodersComponent);
            this.Name = "DecodersForm";
            this.Size = new System.Drawing.Size(640, 464);
            this.Load += new System.EventHandler(this.DecodersForm_Load);
            this.DecoderInfoPanel.ResumeLayout(false);
            this.TTXGroupBox.ResumeLayout(false);
            this.CCGroupBox.ResumeLayout(false);
            this.stiGroupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.VolumeTrackBar)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
		
		/// <summary>
		/// Only removes an input item or hides a box, and nothing in this class adds them back, so
		/// a later call for a different board cannot restore ASI2 or the pass-through box.
		/// </summary>
		public void ProjectConfigDataPackToUI(MXConfigDataPack ConfigToProject)
		{
			// The cast yields null for any other pack type, and the next line would then throw;
			// this form assumes an MX4_16 unit.
			MX4_16_ConfigDataPack ConfigToProjectM4_16 = ConfigToProject as MX4_16_ConfigDataPack;
			
			// Only a dual ASI input board has the second ASI input.
			if (ConfigToProjectM4_16.InDbType != MXInDbType.DualASIInDb)
				InputComboBox.Items.Remove("ASI2");
			// Hiding the box does not stop ProjectOutputDataPackToUI from setting it or
			// SaveUIToOutputDataPack from reading it.
			if (!MXOutDbTypeConvertor.HasPassThrough(ConfigToProjectM4_16.OutDbType))
				PassThroughCheckBox.Visible = false;
		}
		
		/// <summary>
		/// Rebuilds every decoder panel from scratch: a name label, then either service name,
		/// provider and ID, or only the ID when no matching service is found.
		/// </summary>
		public void ProjectEntireDecoderDataPackToUI(MXDecoderDataPack DecoderToProject)
		{
			if (DecoderToProject == null)
				return;

			// PanelCount is set before the panels are cleared and refilled, and the detail panel
			// is hidden because no decoder is selected after a full redraw.
			DecodersComponent.PanelCount = DecoderToProject.Decoders.Count;
			DecodersComponent.ClearPanels();
			DecoderInfoPanel.Visible = false;
			

			// The loop runs over Unit.Decoders but indexes DecoderToProject.Decoders, so both
			// lists must have at least the same count.
			for (int i=0; i<Unit.Decoders.Count; i++)
			{
				// The label is given the name UIConsts.DecoderLabelNameText so that the mouse
				// handler can later find it with GetLabelByName and recolor the selected decoder.
				DecodersComponent.addLabelToPanel(i, new Point(0, 0), Unit.Decoders[i].Alias,
					UIConsts.DecoderNameFont, UIConsts.DecoderNameFontColor, DockStyle.None, UIConsts.DecoderLabelNameText);

				// The service is looked up by the ID in the incoming pack, while the "Service ID"
				// text below is read from the unit's current decoder info; these differ if the
				// pack has not yet been loaded into the unit.
				MXService TempService = Unit.Decoders[i].DecoderServices.GetServiceByID((DecoderToProject.Decoders[i] as MX4_16_DecoderInfoDataPack).ServiceIdOrVideoPid.ToString());
				// Null when the decoder's service list has no entry for that ID; the else branch
				// then shows just the ID, moved up to y 40 in the service-name font.
				if (TempService != null)
				{
					DecodersComponent.addLabelToPanel(i, new Point(0, 40), TempService.ServiceName,
						UIConsts.DecoderServiceNameFont, UIConsts.DecoderServiceNameFontColor, DockStyle.None, "");
					DecodersComponent.addLabelToPanel(i, new Point(0, 60), TempService.ServiceProviderName,
						UIConsts.DecoderServiceProviderFont, UIConsts.DecoderServiceProviderFontColor, DockStyle.None, "");
					// Lines are stacked at y 0, 40, 60 and 80; the watcher config decides whether
					// the ID is shown in hex or in decimal.
					DecodersComponent.addLabelToPanel(i, new Point(0, 80),
						"Service ID: " + MXWatcherConfigGetter.GetConfig().DecToStringHexOrDec((Unit.Decoders[i].DecoderInfo as MX4_16_DecoderInfoDataPack).ServiceIdOrVideoPid),
						UIConsts.DecoderServiceProviderFont, UIConsts.DecoderServiceProviderFontColor, DockStyle.None, "");
				}
				else
				{
					DecodersComponent.addLabelToPanel(i, new Point(0, 40),
						"Service ID: "+MXWatcherConfigGetter.GetConfig().DecToStringHexOrDec((Unit.Decoders[i].DecoderInfo as MX4_16_DecoderInfoDataPack).ServiceIdOrVideoPid),
						UIConsts.DecoderServiceNameFont, UIConsts.DecoderServiceNameFontColor, DockStyle.None, "");
				}
			}
		}

		/// <summary>
		/// Fills the input and timing-filter controls for one decoder; an index of -1 means no
		/// panel is selected, and nothing is changed.
		/// </summary>
		public void ProjectPartialDecoderDataPackToUI(MXDecoderDataPack DecoderToProject, int OfDecoderIndex)
		{
			if (DecoderToProject == null)
				return;
			if (OfDecoderIndex == -1)
				return;

			// Input enum values map to InputComboBox positions in the designer's item order;
			// SaveUIToDecoderDataPack uses the same positions, so reordering the items breaks
			// both.
			switch((DecoderToProject.Decoders[OfDecoderIndex] as MX4_16_DecoderInfoDataPack).Input)
			{
			case (MXDecoderInputType.LNB):
				InputComboBox.SelectedIndex = 0;
				break;
			case (MXDecoderInputType.CAM1):
				InputComboBox.SelectedIndex = 1;
				break;
			case (MXDecoderInputType.CAM2):
				InputComboBox.SelectedIndex = 2;
				break;
			case (MXDecoderInputType.IN1):
				InputComboBox.SelectedIndex = 3;
				break;
			case (MXDecoderInputType.IN2):
				// ASI2 is only selected when a fifth item exists, because
				// ProjectConfigDataPackToUI may shorten the list; otherwise the previous selection
				// stays.
				if (InputComboBox.Items.Count > 4)
					InputComboBox.SelectedIndex = 4;
				break;
			}

			// The three timing filters are copied straight from the pack to the check boxes, and
			// SaveUIToDecoderDataPack copies them straight back.
			VideoPts.Checked = (DecoderToProject.Decoders[OfDecoderIndex] as MX4_16_DecoderInfoDataPack).VideoPts;
			AudioPts.Checked = (DecoderToProject.Decoders[OfDecoderIndex] as MX4_16_DecoderInfoDataPack).AudioPts;
			PCR.Checked = (DecoderToProject.Decoders[OfDecoderIndex] as MX4_16_DecoderInfoDataPack).PCR;
		}

		/// <summary>
		/// Unlike the partial decoder projection, this does not check for -1, so OfDecoderIndex
		/// must be a valid index into DecoderOutput.
		/// </summary>
		public void ProjectOutputDataPackToUI(MXOutputDataPack OutputToProject, int OfDecoderIndex)
		{
			if (OutputToProject == null)
				return;

			// The unit stores volume inverted against the 0..64 track bar, so a stored volume of 0
			// shows as 64 and 64 shows as 0. A stored value above 64 gives a negative Value, which
			// the track bar rejects with an exception.
			VolumeTrackBar.Value = 64 - (int)OutputToProject.DecoderOutput[OfDecoderIndex].Volume;
			MuteCheckBox.Checked = OutputToProject.DecoderOutput[OfDecoderIndex].Mute;
			PassThroughCheckBox.Checked = (OutputToProject.DecoderOutput[OfDecoderIndex].AC3 == MXAC3Type.PassThrough) ? true : false;
			// Setting SelectedIndex also raises ModeComboBox_SelectedIndexChanged, which switches
			// the same group boxes; the block below sets them again directly.
			if (OutputToProject.DecoderOutput[OfDecoderIndex].PalOrNTSC == MXPalNTSCType.PAL)
				ModeComboBox.SelectedIndex = 0;
			else
				ModeComboBox.SelectedIndex = 1;

			// change tab screen depending on mode
			if (ModeComboBox.SelectedIndex == 0)
			{
				// The PID text is refreshed only in PAL mode; in NTSC mode the box keeps whatever
				// text it held before.
				TTXPid.Text = OutputToProject.DecoderOutput[OfDecoderIndex].TTXId.ToString();
				TTXGroupBox.Visible = true;
				CCGroupBox.Visible = false;

				// Any TTXCC value other than TTXON, including the closed-caption values, shows
				// teletext as off.
				if (OutputToProject.DecoderOutput[OfDecoderIndex].TTXCC == MXTTXCCType.TTXON)
					TTXOn.Checked = true;
				else
					TTXOn.Checked = false;
			}
			else
			{
				TTXGroupBox.Visible = false;
				CCGroupBox.Visible = true;

				// Only CCOFF shows as off; every other value counts as on, and anything but ATSC
				// picks DVS157, so a stored TTXON in NTSC mode shows as CC on with DVS157.
				if (OutputToProject.DecoderOutput[OfDecoderIndex].TTXCC == MXTTXCCType.CCOFF)
					CCOffRadioBtn.Checked = true;
				else
				{
					// Checking this button also raises CloseCaptionCheckChange, which shows the
					// combo box as well.
					CCOnRadioBtn.Checked = true;
					CCComboBox.Visible = true;
					if (OutputToProject.DecoderOutput[OfDecoderIndex].TTXCC == MXTTXCCType.ATSC)
						CCComboBox.SelectedIndex = 0;
					else
						CCComboBox.SelectedIndex = 1;
				}
			}

			TestSignalCheckBox.Checked = OutputToProject.DecoderOutput[OfDecoderIndex].TestSignal;
        }

		/// <summary>
		/// Adds one label per alarm text for each decoder; DecAlarms must hold at least one list
		/// per entry in Unit.Decoders.
		/// </summary>
		public void ProjectStatusDataPackToUI(MXStatusDataPack StatusToProject)
		{
			int Panel, Alarm;

			// Computed once, so all panels are assumed to have the same height.
			int PanelHeight = DecodersComponent.CalculateEachPanelHeight();

			// Alarm labels are stacked 20 pixels apart from the panel's bottom upward: with a
			// panel height of 100, alarms 0, 1 and 2 sit at y 100, 80 and 60.
			for (Panel=0; Panel<Unit.Decoders.Count; Panel++)
				for (Alarm=0; Alarm<StatusToProject.DecAlarms[Panel].Count; Alarm++)
					DecodersComponent.addLabelToPanel(Panel, new Point(0, PanelHeight-20*Alarm), StatusToProject.DecAlarms[Panel][Alarm],
						UIConsts.DecoderAlarmsFont, UIConsts.DecoderAlarmsFontColor, DockStyle.Bottom, "");
		}

		/// <summary>
		/// Overwrites only the entry at DecodersComponent.SelectedPanel, which must index an
		/// existing decoder in the pack; other decoders keep the values they had.
		/// </summary>
		private void SaveUIToDecoderDataPack(ref MXDecoderDataPack DecoderDataPack)
		{
			if (DecoderDataPack == null)
				return;
			
			int SelectedPanel = DecodersComponent.SelectedPanel;

			// An index of -1 (nothing selected) matches no case and leaves the stored input
			// unchanged.
			switch(InputComboBox.SelectedIndex)
			{
			case (0):
				(DecoderDataPack.Decoders[SelectedPanel] as MX4_16_DecoderInfoDataPack).Input = MXDecoderInputType.LNB;
				break;
			case (1):
				(DecoderDataPack.Decoders[SelectedPanel] as MX4_16_DecoderInfoDataPack).Input = MXDecoderInputType.CAM1;
				break;
			case (2):
				(DecoderDataPack.Decoders[SelectedPanel] as MX4_16_DecoderInfoDataPack).Input = MXDecoderInputType.CAM2;
				break;
			case (3):
				(DecoderDataPack.Decoders[SelectedPanel] as MX4_16_DecoderInfoDataPack).Input = MXDecoderInputType.IN1;
				break;
			case (4):
				(DecoderDataPack.Decoders[SelectedPanel] as MX4_16_DecoderInfoDataPack).Input = MXDecoderInputType.IN2;
				break;
			}

			(DecoderDataPack.Decoders[SelectedPanel] as MX4_16_DecoderInfoDataPack).VideoPts = VideoPts.Checked;
			(DecoderDataPack.Decoders[SelectedPanel] as MX4_16_DecoderInfoDataPack).AudioPts = AudioPts.Checked;
			(DecoderDataPack.Decoders[SelectedPanel] as MX4_16_DecoderInfoDataPack).PCR = PCR.Checked;
		}
		/// <summary>
		/// Mirrors ProjectOutputDataPackToUI for the selected decoder, so any change to a mapping
		/// there must be made here too.
		/// </summary>
		private void SaveUIToOutputDataPack(ref MXOutputDataPack OutputDataPack)
		{
			if (OutputDataPack == null)
				return;

			int SelectedPanel = DecodersComponent.SelectedPanel;

			// Inverse of the mapping in ProjectOutputDataPackToUI: a track bar at 48 sends volume
			// 16. Both places must change together if the track bar range changes.
			OutputDataPack.DecoderOutput[SelectedPanel].Volume = (UInt32)(64 - VolumeTrackBar.Value);
			OutputDataPack.DecoderOutput[SelectedPanel].Mute = MuteCheckBox.Checked;
			// Any stored AC3 value other than PassThrough is replaced by DownMX when the box is
			// unchecked.
			if (PassThroughCheckBox.Checked)
				OutputDataPack.DecoderOutput[SelectedPanel].AC3 = MXAC3Type.PassThrough;
			else
				OutputDataPack.DecoderOutput[SelectedPanel].AC3 = MXAC3Type.DownMX;
			// Any index other than 0, including -1, is sent as NTSC.
			if (ModeComboBox.SelectedIndex == 0)
				OutputDataPack.DecoderOutput[SelectedPanel].PalOrNTSC = MXPalNTSCType.PAL;
			else
				OutputDataPack.DecoderOutput[SelectedPanel].PalOrNTSC = MXPalNTSCType.NTSC;
			
			if (ModeComboBox.SelectedIndex == 0)
			{
				// With teletext off, TTXOFF is sent and the stored TTXId is left as it was.
				if (TTXOn.Checked)
				{
					OutputDataPack.DecoderOutput[SelectedPanel].TTXCC = MXTTXCCType.TTXON;
					// Empty, non-numeric or out-of-range text keeps the stored PID.
					uint TTXId;
					if (UInt32.TryParse(TTXPid.Text, out TTXId))
						OutputDataPack.DecoderOutput[SelectedPanel].TTXId = TTXId;
				}
				else
				{
					OutputDataPack.DecoderOutput[SelectedPanel].TTXCC = MXTTXCCType.TTXOFF;
				}
			}
			else
			{
				if( CCOffRadioBtn.Checked)
					OutputDataPack.DecoderOutput[SelectedPanel].TTXCC = MXTTXCCType.CCOFF;
				else
				{
					// Any index other than 0, including -1 when nothing is chosen, sends DVS157.
					if( CCComboBox.SelectedIndex == 0 )
						OutputDataPack.DecoderOutput[SelectedPanel].TTXCC = MXTTXCCType.ATSC;
					else
						OutputDataPack.DecoderOutput[SelectedPanel].TTXCC = MXTTXCCType.DVS157;
				}
				// In NTSC mode the teletext PID is always sent as 0.
				OutputDataPack.DecoderOutput[SelectedPanel].TTXId = 0;
			}
			OutputDataPack.DecoderOutput[SelectedPanel].TestSignal = TestSignalCheckBox.Checked;
		}

		/// <summary>
		/// Reading returns the stored unit; assigning it also redraws the panels, as the setter
		/// comment explains.
		/// </summary>
		public virtual MXUnit Unit
		{
			get{ return m_Unit; }
			set
			{
				// Setting the unit redraws the decoder panels and alarms at once, so the unit must
				// not be null.
				m_Unit = value;
				ProjectEntireDecoderDataPackToUI(m_Unit.SaveToDecoderDataPack());
				ProjectStatusDataPackToUI(m_Unit.SaveToStatusDataPack());
			}
		}
		
		/// <summary>
		/// Loads the decoder's services, lets the user pick one in a dialog, then sends the changed
		/// decoder and output packs and redraws the panels.
		/// </summary>
		private void DecodersComponent_PanelDoubleClicked(object sender, PanelsComponent.PanelEventArgs e)
		{
			// The services form takes a 1-based service number, while the decoder index stays
			// 0-based.
			int Service = e.PanelNumber+1;
			int Decoder = e.PanelNumber;

			// This allows us to open other modal forms, and they can take care of hide/close dynamic
			ConnectionAttempt.IgnoreHide = true;
			try
			{
				Unit.LoadServicesForMX4_16_Decoder(Decoder);
			}
			finally
			{
				ConnectionAttempt.IgnoreHide = false;
				// Runs even if loading the services throws, so the connection dialog is always
				// restored and hidden.
				ConnectionAttempt.HideForm();
			}

			MXDecoder UseDecoder = Unit.Decoders[Decoder];
			MXServicesForm ServicesForm = new MXServicesForm(UseDecoder.DecoderServices, Service,
				Unit.Communicator, MXServiceFormOpenType.ServicesOnly, Unit.Alias, MXType.MX4_16);

			// Any result other than OK closes the dialog without sending anything or changing the
			// unit.
			if (ServicesForm.ShowDialog() == DialogResult.OK)
			{
				DecoderMX4_16_CommandMessage DecoderToSend = new DecoderMX4_16_CommandMessage();
				OutputMXCommandMessage OutputToSend = new OutputMXCommandMessage();
			
				// Both packs start from the unit's current state, so only what the services form
				// writes differs from what the unit already holds.
				DecoderToSend.DataPack	= Unit.SaveToDecoderDataPack();
				OutputToSend.DataPack	= Unit.SaveToOutputDataPack();
				
				ServicesForm.SaveUIToMX4_16_DataPack(ref DecoderToSend.DataPack, ref OutputToSend.DataPack);
				// The decoder pack is sent before the output pack; if either send fails the unit
				// is marked disconnected and nothing is loaded into it, though the first message
				// may already have reached the unit.
				if (!Unit.Communicator.SendMXMessage(DecoderToSend, false))	
				{
					Unit.Connected = false;
					m_ConnectionLossHandler.HandleConnectionLoss();
				}
				else if (!Unit.Communicator.SendMXMessage(OutputToSend, false))	
				{
					Unit.Connected = false;
					m_ConnectionLossHandler.HandleConnectionLoss();
				}
				else
				{
					Unit.LoadFromDecoderDataPack(DecoderToSend.DataPack);
					Unit.LoadFromOutputDataPack(OutputToSend.DataPack);
					// The redraw uses the pack that was just sent, so the panel shows the newly
					// chosen service.
					ProjectEntireDecoderDataPackToUI(DecoderToSend.DataPack);
				}
			}		
		}

		/// <summary>
		/// A left click fills the side panel from the unit's stored packs; it does not ask the unit
		/// for fresh data.
		/// </summary>
		private void DecodersComponent_PanelMouseDown(object sender, PanelsComponent.PanelMouseEventArgs e)
		{
			if (Unit == null)
				return;
			
			if (e.Button == MouseButtons.Left)
			{
				DecoderInfoPanel.Visible = true;
				// The selected panel is read from the component, while DisableMCDInput gets the
				// panel number from the event; the two are expected to agree after a left click.
				ProjectPartialDecoderDataPackToUI(Unit.SaveToDecoderDataPack(), DecodersComponent.SelectedPanel);
				ProjectOutputDataPackToUI(Unit.SaveToOutputDataPack(), DecodersComponent.SelectedPanel);
				DisableMCDInput(m_Unit.SaveToConfigDataPack(), m_Unit.SaveToMCDDataPack() as MX4_16_MCDDataPack, e.PanelNumber);

				// Recolors every decoder name label so that only the selected one stands out; a
				// panel without a name label is skipped.
				for (int i=0; i<Unit.Decoders.Count; i++)
				{
					Label TempLabel = DecodersComponent.GetLabelByName(i, UIConsts.DecoderLabelNameText);
					if (TempLabel != null)
					{
						if (i == DecodersComponent.SelectedPanel)
							TempLabel.ForeColor = UIConsts.SelectedDecoderNameColor;
						else
							TempLabel.ForeColor = UIConsts.DecoderNameFontColor;
					}
				}
			}
			else if (e.Button == MouseButtons.Right)
			{
				// Do nothing special for now.
			}
		}
		
		private void CCOffRadioBtn_CheckedChanged(object sender, EventArgs e)
		{
			CCComboBox.Visible = false;
		}

		private void CCOnRadioBtn_CheckedChanged(object sender, EventArgs e)
		{
			CCComboBox.Visible = true;
			// With nothing chosen, this picks ATSC (index 0) so the box shows a defined type when
			// it appears.
			if (CCComboBox.SelectedIndex == -1)
				CCComboBox.SelectedIndex = 0;
		}

		private void MuteCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			// Muting only disables the track bar; its value is still saved as the volume on Apply.
			VolumeTrackBar.Enabled = !MuteCheckBox.Checked;
		}

		/// <summary>
		/// Builds full output and decoder packs from the unit, overwrites the selected decoder's
		/// entries from the controls, and sends both.
		/// </summary>
		private void DecodersApplyConfiguration_Click(object sender, EventArgs e)
		{
			OutputMXCommandMessage OutputToSend = new OutputMXCommandMessage();
			DecoderMX4_16_CommandMessage DecoderToSend = new DecoderMX4_16_CommandMessage();
			// Start from the unit's full packs so that only the selected decoder's entry is
			// overwritten and all other decoders are sent unchanged.
			OutputToSend.DataPack = Unit.SaveToOutputDataPack();
			DecoderToSend.DataPack = Unit.SaveToDecoderDataPack();

			// Both save methods read DecodersComponent.SelectedPanel themselves, so the decoder
			// they write is the panel selected at click time.
			SaveUIToDecoderDataPack(ref DecoderToSend.DataPack);
			SaveUIToOutputDataPack(ref OutputToSend.DataPack);

			// Here the output pack goes first and the decoder pack second; the unit is updated
			// only when both sends succeed.
			if (!Unit.Communicator.SendMXMessage(OutputToSend, Unit.Alias, false))
			{
				Unit.Connected = false;
				m_ConnectionLossHandler.HandleConnectionLoss();
			}
			else if (!Unit.Communicator.SendMXMessage(DecoderToSend, Unit.Alias, false))
			{
				Unit.Connected = false;
				m_ConnectionLossHandler.HandleConnectionLoss();
			}
			else
			{
				Unit.LoadFromDecoderDataPack(DecoderToSend.DataPack);
				Unit.LoadFromOutputDataPack(OutputToSend.DataPack);
			}
		}
		
		/// <summary>
		/// Raised by CCOnRadioBtn both when it becomes checked and when it becomes unchecked, so it
		/// reads the Off button's state to decide.
		/// </summary>
		private void CloseCaptionCheckChange(object sender, System.EventArgs e)
		{
			if (CCOffRadioBtn.Checked)
			{	
				CCComboBox.Visible=false;
			}
			else
			{
				CCComboBox.Visible=true;
			}
		}
		
		/// <summary>
		/// Sends the selected panel index as the channel ID; on success no unit data is changed or
		/// redrawn.
		/// </summary>
		private void ResetChan_Click(object sender, System.EventArgs e)
		{
			ResetChannelMXCommandMessage ResetChannel = new ResetChannelMXCommandMessage();
			ResetChannel.ChannelID = DecodersComponent.SelectedPanel;			
			if (!Unit.Communicator.SendMXMessage(ResetChannel, Unit.Alias, false))
			{
				Unit.Connected = false;
				m_ConnectionLossHandler.HandleConnectionLoss();
			}
		}
		
		
		private void ModeComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Compares the shown text, so any text other than "PAL", including an empty one, shows
			// the closed-caption group.
			if( ModeComboBox.Text == "PAL" )
			{
				TTXGroupBox.Visible = true;
				CCGroupBox.Visible = false;
			}
			else
			{
				TTXGroupBox.Visible = false;
				CCGroupBox.Visible = true;
			}
		}

		private void TTXOn_CheckedChanged(object sender, System.EventArgs e)
		{
			// The PID box can be edited only while teletext is on; the save method also reads the
			// PID only in that case.
			TTXPid.Enabled = TTXOn.Checked;
		}

		private void DecodersForm_Load(object sender, System.EventArgs e)
		{
		}

		private void DisableMCDInput(MXConfigDataPack ConfigToProject, MX4_16_MCDDataPack MCDToProject, int PanelNumber)
		{
			// Input is locked only for panel 3, on card types above 200 with MCD mode on; in every
			// other case it is re-enabled, so the state never carries over from another panel.
			if ((PanelNumber == 3) && (MXCardTypeConvertor.MXCardTypeToInt(ConfigToProject.CardType) > 200)
				&& (MCDToProject.MCDMode == true))
				InputComboBox.Enabled = false;
			else
				InputComboBox.Enabled = true;
		}

		/// <summary>
		/// Asks the unit for decoder, output and status data in that order, and loads each reply
		/// into the unit before sending the next request.
		/// </summary>
		public void GotSelected()
		{
			DecoderMX4_16_RequestMessage DecoderToRequest = new DecoderMX4_16_RequestMessage();
			OutputMXRequestMessage OutputToRequest = new OutputMXRequestMessage();
			StatusMXRequestMessage StatusToRequest = new StatusMXRequestMessage();

			// Each request is sent only after the one before it succeeds, so a failure stops the
			// rest and output and status are not refreshed.
			if (!Unit.Communicator.SendMXMessage(DecoderToRequest, Unit.Alias, false))
			{
				Unit.Connected = false;
				m_ConnectionLossHandler.HandleConnectionLoss();
			}
			else
			{
				// This relies on SendMXMessage filling the request's DataPack with the reply
				// before it returns.
				Unit.LoadFromDecoderDataPack(DecoderToRequest.DataPack);
				// The full redraw hides the side panel, so stale values for a previously selected
				// decoder are not left showing.
				ProjectEntireDecoderDataPackToUI(DecoderToRequest.DataPack);
				
				if (!Unit.Communicator.SendMXMessage(OutputToRequest, Unit.Alias, false))
				{
					Unit.Connected = false;
					m_ConnectionLossHandler.HandleConnectionLoss();
				}
				else
				{
					Unit.LoadFromOutputDataPack(OutputToRequest.DataPack);

					if (!Unit.Communicator.SendMXMessage(StatusToRequest, Unit.Alias, false))
					{
						Unit.Connected = false;
						m_ConnectionLossHandler.HandleConnectionLoss();
					}
					else
					{
						Unit.LoadFromStatusDataPack(StatusToRequest.DataPack);
						// Alarm labels are added after the decoder panels have been redrawn, so
						// the new panels receive them.
						ProjectStatusDataPackToUI(StatusToRequest.DataPack);
					}
				}
			}
		}
		
		/// <summary>
		/// Private and never assigned anywhere in this class, so GetFormType always returns
		/// MX1_2_UnknownFormType.
		/// </summary>
		private MX1_2_FormType m_FormType = MX1_2_FormType.MX1_2_UnknownFormType;
		public MX1_2_FormType GetFormType()
		{
			return m_FormType;
		}
		
	}
}
