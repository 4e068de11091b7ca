/*
 * A Windows Forms control that shows and edits the IP streaming settings for up to four receiver
 * inputs of one unit, and starts VLC to stream a local file to that unit or to play an incoming
 * UDP stream. The constructor reads each listed input's data pack from the unit's receiver
 * collection and fills the four IP boxes in list order through ProjectReceiverDataPackToUI. Each
 * Send button passes its box slot to SendUnitStreamCommand, which checks the IP and port, writes
 * them with the cast mode into that input's data pack and sends it through the unit's
 * communicator. The multicast radio handlers enable the matching IP box only while multicast is
 * checked, and the Stream, Decode and Browse buttons work alone, with no shared state beyond the
 * text boxes and the unit's IP.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Net;

namespace MXWatcher
{
	/// <summary>
	/// The form type it reports is fixed to the streaming type, and GotSelected does nothing, so
	/// the boxes keep the values filled in by the constructor until a Send changes them.
	/// </summary>
	public class MX1_2_LanVideo : System.Windows.Forms.UserControl,MXFramework.IMXUnitControl,IUITab
	{
		private Stimulsoft.Controls.StiTextBox DecodePortTextBox;
		private System.Windows.Forms.Label label3;
		private Stimulsoft.Controls.StiButton DecodeButton;
		private System.Windows.Forms.Label VLCCopyrathLabel;
		private Stimulsoft.Controls.StiGroupBox UnitIPStreamingGroupBox1;
		private Stimulsoft.Controls.StiTextBox UnitStreamIP1;
		private System.Windows.Forms.Label label5;
		private Stimulsoft.Controls.StiTextBox UnitStreamPort1;
		private System.Windows.Forms.Label label6;
		private Stimulsoft.Controls.StiButton SendUnitStreamCommand1;
		private Stimulsoft.Controls.StiRadioButton MultiCastRadioButton1;
		private Stimulsoft.Controls.StiRadioButton UniCastRadioButton1;
		private MXFramework.MXUnit m_Unit;
		private Stimulsoft.Controls.StiGroupBox VideoBitrateTextBox;
		private Stimulsoft.Controls.StiGroupBox UnitIPStreamingGroupBox2;
		private Stimulsoft.Controls.StiRadioButton MultiCastRadioButton2;
		private Stimulsoft.Controls.StiRadioButton UniCastRadioButton2;
		private Stimulsoft.Controls.StiButton SendUnitStreamCommand2;
		private System.Windows.Forms.Label label8;
		private Stimulsoft.Controls.StiTextBox UnitStreamPort2;
		private System.Windows.Forms.Label label9;
		private Stimulsoft.Controls.StiTextBox UnitStreamIP2;
		private System.Windows.Forms.Label label1;
		private Stimulsoft.Controls.StiTextBox StreamPortTextBox;
		private System.Windows.Forms.Label label2;
		private Stimulsoft.Controls.StiTextBox StreamFilePathTextBox;
		private Stimulsoft.Controls.StiButton BrowseButton;
		private Stimulsoft.Controls.StiButton StreamButton;
		private System.Windows.Forms.Label label7;
		private Stimulsoft.Controls.StiTextBox stiTextBox1;
		private Stimulsoft.Controls.StiGroupBox VideoStreamingGroupBox;
		private Stimulsoft.Controls.StiGroupBox UnitIPStreamingGroupBox3;
		private Stimulsoft.Controls.StiRadioButton MultiCastRadioButton3;
		private Stimulsoft.Controls.StiRadioButton UniCastRadioButton3;
		private Stimulsoft.Controls.StiButton SendUnitStreamCommand3;
		private System.Windows.Forms.Label label4;
		private Stimulsoft.Controls.StiTextBox UnitStreamPort3;
		private System.Windows.Forms.Label label10;
		private Stimulsoft.Controls.StiTextBox UnitStreamIP3;
		private Stimulsoft.Controls.StiGroupBox UnitIPStreamingGroupBox4;
		private Stimulsoft.Controls.StiRadioButton MultiCastRadioButton4;
		private Stimulsoft.Controls.StiRadioButton UniCastRadioButton4;
		private Stimulsoft.Controls.StiButton SendUnitStreamCommand4;
		private System.Windows.Forms.Label label11;
		private Stimulsoft.Controls.StiTextBox UnitStreamPort4;
		private System.Windows.Forms.Label label12;
		private Stimulsoft.Controls.StiTextBox UnitStreamIP4;
		/// <summary>
		/// Only the reference is kept, so later changes to the caller's list show here;
		/// SendUnitStreamCommand unboxes its entries with a byte cast, so any other boxed type
		/// throws there.
		/// </summary>
		private System.Collections.ArrayList m_InputNums;

		/// <summary>
		/// These five arrays run in parallel: index i in each one refers to the controls inside
		/// group box "IP i+1", and every loop and Send handler uses that slot index.
		/// </summary>
		private Stimulsoft.Controls.StiTextBox[] InputIps;
		private Stimulsoft.Controls.StiTextBox[] InputPorts;
		private Stimulsoft.Controls.StiRadioButton[] InputIpMulticastRadioButtons;
		private Stimulsoft.Controls.StiRadioButton[] InputIpUnicastRadioButtons;
		private Stimulsoft.Controls.StiGroupBox[] InputGroupboxes;

		public MXFramework.MXUnit Unit
		{
			get
			{
				return m_Unit;
			}
			set
			{
				m_Unit = value;
			}
		}

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Never reassigned in this class; GetFormType returns it as is.
		/// </summary>
		private MXFramework.MX1_2_FormType m_FormType = MXFramework.MX1_2_FormType.MX1_2_StreamingFormType;

		public MX1_2_LanVideo(MXFramework.MXUnit Unit,ArrayList InputNums)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			m_Unit = Unit;

			//store which input_numbers this user control is meant for
			m_InputNums = InputNums;

			//set up arrays to more easily go through repetitive actions like populating the UI fields for the inputs
			InputGroupboxes = new Stimulsoft.Controls.StiGroupBox[4]{UnitIPStreamingGroupBox1,UnitIPStreamingGroupBox2,UnitIPStreamingGroupBox3,UnitIPStreamingGroupBox4};
			// InitializeComponent must run before these arrays are built, because building them
			// earlier would store null references instead of the designer's controls.
			InputIps = new Stimulsoft.Controls.StiTextBox[4]{UnitStreamIP1,UnitStreamIP2,UnitStreamIP3,UnitStreamIP4};
			InputPorts = new Stimulsoft.Controls.StiTextBox[4]{UnitStreamPort1,UnitStreamPort2,UnitStreamPort3,UnitStreamPort4};
			InputIpUnicastRadioButtons = new Stimulsoft.Controls.StiRadioButton[4]{UniCastRadioButton1,UniCastRadioButton2,UniCastRadioButton3,UniCastRadioButton4};
			InputIpMulticastRadioButtons = new Stimulsoft.Controls.StiRadioButton[4]{MultiCastRadioButton1,MultiCastRadioButton2,MultiCastRadioButton3,MultiCastRadioButton4};

			//get appropriate data to project
			ArrayList DataPacksToProject = new ArrayList();
			// An empty list projects nothing, which leaves box 1 enabled with blank fields,
			// because only boxes 2 to 4 start disabled in the designer.
			foreach(byte InputNum in InputNums)
			{
				// Each input number indexes the receiver collection directly, and the cast to byte
				// in the loop requires every item of InputNums to be a boxed byte.
				DataPacksToProject.Add(m_Unit.SaveToReceiverCollection()[InputNum]);
			}
			//project it
			ProjectReceiverDataPackToUI(DataPacksToProject);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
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
			this.VideoBitrateTextBox = new Stimulsoft.Controls.StiGroupBox();
			this.DecodeButton = new Stimulsoft.Controls.StiButton();
			this.DecodePortTextBox = new Stimulsoft.Controls.StiTextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.VLCCopyrathLabel = new System.Windows.Forms.Label();
			this.UnitIPStreamingGroupBox1 = new Stimulsoft.Controls.StiGroupBox();
			this.MultiCastRadioButton1 = new Stimulsoft.Controls.StiRadioButton();
			this.UniCastRadioButton1 = new Stimulsoft.Controls.StiRadioButton();
			this.SendUnitStreamCommand1 = new Stimulsoft.Controls.StiButton();
			this.label6 = new System.Windows.Forms.Label();
			this.UnitStreamPort1 = new Stimulsoft.Controls.StiTextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.UnitStreamIP1 = new Stimulsoft.Controls.StiTextBox();
			this.UnitIPStreamingGroupBox2 = new Stimulsoft.Controls.StiGroupBox();
			this.MultiCastRadioButton2 = new Stimulsoft.Controls.StiRadioButton();
			this.UniCastRadioButton2 = new Stimulsoft.Controls.StiRadioButton();
			this.SendUnitStreamCommand2 = new Stimulsoft.Controls.StiButton();
			this.label8 = new System.Windows.Forms.Label();
			this.UnitStreamPort2 = new Stimulsoft.Controls.StiTextBox();
			this.label9 = new System.Windows.Forms.Label();
			this.UnitStreamIP2 = new Stimulsoft.Controls.StiTextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.StreamPortTextBox = new Stimulsoft.Controls.StiTextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.StreamFilePathTextBox = new Stimulsoft.Controls.StiTextBox();
			this.BrowseButton = new Stimulsoft.Controls.StiButton();
			this.StreamButton = new Stimulsoft.Controls.StiButton();
			this.label7 = new System.Windows.Forms.Label();
			this.stiTextBox1 = new Stimulsoft.Controls.StiTextBox();
			this.VideoStreamingGroupBox = new Stimulsoft.Controls.StiGroupBox();
			this.UnitIPStreamingGroupBox3 = new Stimulsoft.Controls.StiGroupBox();
			this.MultiCastRadioButton3 = new Stimulsoft.Controls.StiRadioButton();
			this.UniCastRadioButton3 = new Stimulsoft.Controls.StiRadioButton();
			this.SendUnitStreamCommand3 = new Stimulsoft.Controls.StiButton();
			this.label4 = new System.Windows.Forms.Label();
			this.UnitStreamPort3 = new Stimulsoft.Controls.StiTextBox();
			this.label10 = new System.Windows.Forms.Label();
			this.UnitStreamIP3 = new Stimulsoft.Controls.StiTextBox();
			this.UnitIPStreamingGroupBox4 = new Stimulsoft.Controls.StiGroupBox();
			this.MultiCastRadioButton4 = new Stimulsoft.Controls.StiRadioButton();
			this.UniCastRadioButton4 = new Stimulsoft.Controls.StiRadioButton();
			this.SendUnitStreamCommand4 = new Stimulsoft.Controls.StiButton();
			this.label11 = new System.Windows.Forms.Label();
			this.UnitStreamPort4 = new Stimulsoft.Controls.StiTextBox();
			this.label12 = new System.Windows.Forms.Label();
			this.UnitStreamIP4 = new Stimulsoft.Controls.StiTextBox();
			this.VideoBitrateTextBox.SuspendLayout();
			this.UnitIPStreamingGroupBox1.SuspendLayout();
			this.UnitIPStreamingGroupBox2.SuspendLayout();
			this.VideoStreamingGroupBox.SuspendLayout();
			this.UnitIPStreamingGroupBox3.SuspendLayout();
			this.UnitIPStreamingGroupBox4.SuspendLayout();
			this.SuspendLayout();
			// 
			// VideoBitrateTextBox
			// 
			this.VideoBitrateTextBox.Controls.Add(this.DecodeButton);
			this.VideoBitrateTextBox.Controls.Add(this.DecodePortTextBox);
			this.VideoBitrateTextBox.Controls.Add(this.label3);
			this.VideoBitrateTextBox.Location = new System.Drawing.Point(376, 272);
			this.VideoBitrateTextBox.Name = "VideoBitrateTextBox";
			this.VideoBitrateTextBox.Padding = new System.Windows.Forms.Padding(6, 16, 6, 6);
			this.VideoBitrateTextBox.ResHeight = 0;
			this.VideoBitrateTextBox.Size = new System.Drawing.Size(232, 104);
			this.VideoBitrateTextBox.TabIndex = 2;
			this.VideoBitrateTextBox.Text = "IP Decoding";
			// 
			// DecodeButton
			// 
			this.DecodeButton.Location = new System.Drawing.Point(80, 64);
			this.DecodeButton.Name = "DecodeButton";
			this.DecodeButton.Size = new System.Drawing.Size(72, 24);
			this.DecodeButton.TabIndex = 8;
			this.DecodeButton.Text = "Decode";
			this.DecodeButton.UseVisualStyleBackColor = false;
			this.DecodeButton.Click += new System.EventHandler(this.DecodeButton_Click);
			// 
			// DecodePortTextBox
			// 
			this.DecodePortTextBox.Location = new System.Drawing.Point(112, 30);
			this.DecodePortTextBox.Name = "DecodePortTextBox";
			this.DecodePortTextBox.Size = new System.Drawing.Size(48, 20);
			this.DecodePortTextBox.TabIndex = 7;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(9, 32);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(90, 16);
			this.label3.TabIndex = 6;
			this.label3.Text = "Stream Port";
			// 
			// VLCCopyrathLabel
			// 
			this.VLCCopyrathLabel.Location = new System.Drawing.Point(384, 379);
			this.VLCCopyrathLabel.Name = "VLCCopyrathLabel";
			this.VLCCopyrathLabel.Size = new System.Drawing.Size(296, 32);
			this.VLCCopyrathLabel.TabIndex = 3;
			this.VLCCopyrathLabel.Text = "This makes use of the VLC media player 0.8.1, written by the VideoLAN team (c) 19" +
				"98-2005. All rights reserved.";
			// 
			// UnitIPStreamingGroupBox1
			// 
			this.UnitIPStreamingGroupBox1.Controls.Add(this.MultiCastRadioButton1);
			this.UnitIPStreamingGroupBox1.Controls.Add(this.UniCastRadioButton1);
			this.UnitIPStreamingGroupBox1.Controls.Add(this.SendUnitStreamCommand1);
			this.UnitIPStreamingGroupBox1.Controls.Add(this.label6);
			this.UnitIPStreamingGroupBox1.Controls.Add(this.UnitStreamPort1);
			this.UnitIPStreamingGroupBox1.Controls.Add(this.label5);
			this.UnitIPStreamingGroupBox1.Controls.Add(this.UnitStreamIP1);
			this.UnitIPStreamingGroupBox1.Location = new System.Drawing.Point(16, 12);
			this.UnitIPStreamingGroupBox1.Name = "UnitIPStreamingGroupBox1";
			this.UnitIPStreamingGroupBox1.Padding = new System.Windows.Forms.Padding(6, 16, 6, 6);
			this.UnitIPStreamingGroupBox1.ResHeight = 0;
			this.UnitIPStreamingGroupBox1.Size = new System.Drawing.Size(311, 120);
			this.UnitIPStreamingGroupBox1.TabIndex = 4;
			this.UnitIPStreamingGroupBox1.Text = "IP 1";
			// 
			// MultiCastRadioButton1
			// 
			this.MultiCastRadioButton1.Flat = true;
			this.MultiCastRadioButton1.Image = null;
			this.MultiCastRadioButton1.Location = new System.Drawing.Point(24, 32);
			this.MultiCastRadioButton1.Name = "MultiCastRadioButton1";
			this.MultiCastRadioButton1.Size = new System.Drawing.Size(80, 16);
			this.MultiCastRadioButton1.TabIndex = 6;
			this.MultiCastRadioButton1.Text = "MultiCast";
			this.MultiCastRadioButton1.CheckedChanged += new System.EventHandler(this.MultiCastRadioButton1_CheckedChanged);
			// 
			// UniCastRadioButton1
			// 
			this.UniCastRadioButton1.Flat = true;
			this.UniCastRadioButton1.Image = null;
			this.UniCastRadioButton1.Location = new System.Drawing.Point(24, 56);
			this.UniCastRadioButton1.Name = "UniCastRadioButton1";
			this.UniCastRadioButton1.Size = new System.Drawing.Size(80, 16);
			this.UniCastRadioButton1.TabIndex = 5;
			this.UniCastRadioButton1.Text = "UniCast";
			// 
			// SendUnitStreamCommand1
			// 
			this.SendUnitStreamCommand1.Location = new System.Drawing.Point(216, 80);
			this.SendUnitStreamCommand1.Name = "SendUnitStreamCommand1";
			this.SendUnitStreamCommand1.Size = new System.Drawing.Size(56, 24);
			this.SendUnitStreamCommand1.TabIndex = 4;
			this.SendUnitStreamCommand1.Text = "Send";
			this.SendUnitStreamCommand1.UseVisualStyleBackColor = false;
			this.SendUnitStreamCommand1.Click += new System.EventHandler(this.SendUnitStreamCommand1_Click);
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(55, 90);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(43, 16);
			this.label6.TabIndex = 3;
			this.label6.Text = "Port:";
			// 
			// UnitStreamPort1
			// 
			this.UnitStreamPort1.Location = new System.Drawing.Point(104, 88);
			this.UnitStreamPort1.Name = "UnitStreamPort1";
			this.UnitStreamPort1.Size = new System.Drawing.Size(64, 20);
			this.UnitStreamPort1.TabIndex = 2;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(126, 34);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(24, 16);
			this.label5.TabIndex = 1;
			this.label5.Text = "IP:";
			this.label5.Click += new System.EventHandler(this.label5_Click);
			// 
			// UnitStreamIP1
			// 
			this.UnitStreamIP1.Location = new System.Drawing.Point(150, 32);
			this.UnitStreamIP1.Name = "UnitStreamIP1";
			this.UnitStreamIP1.Size = new System.Drawing.Size(112, 20);
			this.UnitStreamIP1.TabIndex = 0;
			// 
			// UnitIPStreamingGroupBox2
			// 
			this.UnitIPStreamingGroupBox2.Controls.Add(this.MultiCastRadioButton2);
			this.UnitIPStreamingGroupBox2.Controls.Add(this.UniCastRadioButton2);
			this.UnitIPStreamingGroupBox2.Controls.Add(this.SendUnitStreamCommand2);
			this.UnitIPStreamingGroupBox2.Controls.Add(this.label8);
			this.UnitIPStreamingGroupBox2.Controls.Add(this.UnitStreamPort2);
			this.UnitIPStreamingGroupBox2.Controls.Add(this.label9);
			this.UnitIPStreamingGroupBox2.Controls.Add(this.UnitStreamIP2);
			this.UnitIPStreamingGroupBox2.Enabled = false;
			this.UnitIPStreamingGroupBox2.Location = new System.Drawing.Point(336, 12);
			this.UnitIPStreamingGroupBox2.Name = "UnitIPStreamingGroupBox2";
			this.UnitIPStreamingGroupBox2.Padding = new System.Windows.Forms.Padding(6, 16, 6, 6);
			this.UnitIPStreamingGroupBox2.ResHeight = 0;
			this.UnitIPStreamingGroupBox2.Size = new System.Drawing.Size(311, 120);
			this.UnitIPStreamingGroupBox2.TabIndex = 7;
			this.UnitIPStreamingGroupBox2.Text = "IP  2";
			// 
			// MultiCastRadioButton2
			// 
			this.MultiCastRadioButton2.Flat = true;
			this.MultiCastRadioButton2.Image = null;
			this.MultiCastRadioButton2.Location = new System.Drawing.Point(24, 32);
			this.MultiCastRadioButton2.Name = "MultiCastRadioButton2";
			this.MultiCastRadioButton2.Size = new System.Drawing.Size(87, 16);
			this.MultiCastRadioButton2.TabIndex = 6;
			this.MultiCastRadioButton2.Text = "MultiCast";
			this.MultiCastRadioButton2.CheckedChanged += new System.EventHandler(this.MultiCastRadioButton2_CheckedChanged);
			// 
			// UniCastRadioButton2
			// 
			this.UniCastRadioButton2.Flat = true;
			this.UniCastRadioButton2.Image = null;
			this.UniCastRadioButton2.Location = new System.Drawing.Point(24, 56);
			this.UniCastRadioButton2.Name = "UniCastRadioButton2";
			this.UniCastRadioButton2.Size = new System.Drawing.Size(80, 16);
			this.UniCastRadioButton2.TabIndex = 5;
			this.UniCastRadioButton2.Text = "UniCast";
			// 
			// SendUnitStreamCommand2
			// 
			this.SendUnitStreamCommand2.Location = new System.Drawing.Point(216, 80);
			this.SendUnitStreamCommand2.Name = "SendUnitStreamCommand2";
			this.SendUnitStreamCommand2.Size = new System.Drawing.Size(56, 24);
			this.SendUnitStreamCommand2.TabIndex = 4;
			this.SendUnitStreamCommand2.Text = "Send";
			this.SendUnitStreamCommand2.UseVisualStyleBackColor = false;
			this.SendUnitStreamCommand2.Click += new System.EventHandler(this.SendUnitStreamCommand2_Click);
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(50, 90);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(48, 16);
			this.label8.TabIndex = 3;
			this.label8.Text = "Port:";
			// 
			// UnitStreamPort2
			// 
			this.UnitStreamPort2.Location = new System.Drawing.Point(104, 88);
			this.UnitStreamPort2.Name = "UnitStreamPort2";
			this.UnitStreamPort2.Size = new System.Drawing.Size(64, 20);
			this.UnitStreamPort2.TabIndex = 2;
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(117, 34);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(24, 16);
			this.label9.TabIndex = 1;
			this.label9.Text = "IP:";
			// 
			// UnitStreamIP2
			// 
			this.UnitStreamIP2.Location = new System.Drawing.Point(141, 32);
			this.UnitStreamIP2.Name = "UnitStreamIP2";
			this.UnitStreamIP2.Size = new System.Drawing.Size(112, 20);
			this.UnitStreamIP2.TabIndex = 0;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 34);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(88, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Stream Port";
			// 
			// StreamPortTextBox
			// 
			this.StreamPortTextBox.Location = new System.Drawing.Point(129, 30);
			this.StreamPortTextBox.Name = "StreamPortTextBox";
			this.StreamPortTextBox.Size = new System.Drawing.Size(48, 20);
			this.StreamPortTextBox.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 64);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(105, 16);
			this.label2.TabIndex = 2;
			this.label2.Text = "File To Stream";
			// 
			// StreamFilePathTextBox
			// 
			this.StreamFilePathTextBox.Location = new System.Drawing.Point(127, 62);
			this.StreamFilePathTextBox.Name = "StreamFilePathTextBox";
			this.StreamFilePathTextBox.Size = new System.Drawing.Size(136, 20);
			this.StreamFilePathTextBox.TabIndex = 3;
			// 
			// BrowseButton
			// 
			this.BrowseButton.Location = new System.Drawing.Point(271, 59);
			this.BrowseButton.Name = "BrowseButton";
			this.BrowseButton.Size = new System.Drawing.Size(62, 24);
			this.BrowseButton.TabIndex = 4;
			this.BrowseButton.Text = "Browse";
			this.BrowseButton.UseVisualStyleBackColor = false;
			this.BrowseButton.Click += new System.EventHandler(this.BrowseButton_Click);
			// 
			// StreamButton
			// 
			this.StreamButton.Location = new System.Drawing.Point(148, 114);
			this.StreamButton.Name = "StreamButton";
			this.StreamButton.Size = new System.Drawing.Size(64, 24);
			this.StreamButton.TabIndex = 5;
			this.StreamButton.Text = " Stream";
			this.StreamButton.UseVisualStyleBackColor = false;
			this.StreamButton.Click += new System.EventHandler(this.StreamButton_Click);
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(16, 90);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(80, 16);
			this.label7.TabIndex = 6;
			this.label7.Text = "Video Bitrate";
			// 
			// stiTextBox1
			// 
			this.stiTextBox1.Location = new System.Drawing.Point(127, 88);
			this.stiTextBox1.Name = "stiTextBox1";
			this.stiTextBox1.Size = new System.Drawing.Size(136, 20);
			this.stiTextBox1.TabIndex = 7;
			// 
			// VideoStreamingGroupBox
			// 
			this.VideoStreamingGroupBox.Controls.Add(this.stiTextBox1);
			this.VideoStreamingGroupBox.Controls.Add(this.label7);
			this.VideoStreamingGroupBox.Controls.Add(this.StreamButton);
			this.VideoStreamingGroupBox.Controls.Add(this.BrowseButton);
			this.VideoStreamingGroupBox.Controls.Add(this.StreamFilePathTextBox);
			this.VideoStreamingGroupBox.Controls.Add(this.label2);
			this.VideoStreamingGroupBox.Controls.Add(this.StreamPortTextBox);
			this.VideoStreamingGroupBox.Controls.Add(this.label1);
			this.VideoStreamingGroupBox.Location = new System.Drawing.Point(16, 267);
			this.VideoStreamingGroupBox.Name = "VideoStreamingGroupBox";
			this.VideoStreamingGroupBox.Padding = new System.Windows.Forms.Padding(6, 16, 6, 6);
			this.VideoStreamingGroupBox.ResHeight = 0;
			this.VideoStreamingGroupBox.Size = new System.Drawing.Size(353, 144);
			this.VideoStreamingGroupBox.TabIndex = 1;
			this.VideoStreamingGroupBox.Text = "Video Streaming";
			// 
			// UnitIPStreamingGroupBox3
			// 
			this.UnitIPStreamingGroupBox3.Controls.Add(this.MultiCastRadioButton3);
			this.UnitIPStreamingGroupBox3.Controls.Add(this.UniCastRadioButton3);
			this.UnitIPStreamingGroupBox3.Controls.Add(this.SendUnitStreamCommand3);
			this.UnitIPStreamingGroupBox3.Controls.Add(this.label4);
			this.UnitIPStreamingGroupBox3.Controls.Add(this.UnitStreamPort3);
			this.UnitIPStreamingGroupBox3.Controls.Add(this.label10);
			this.UnitIPStreamingGroupBox3.Controls.Add(this.UnitStreamIP3);
			this.UnitIPStreamingGroupBox3.Enabled = false;
			this.UnitIPStreamingGroupBox3.Location = new System.Drawing.Point(16, 141);
			this.UnitIPStreamingGroupBox3.Name = "UnitIPStreamingGroupBox3";
			this.UnitIPStreamingGroupBox3.Padding = new System.Windows.Forms.Padding(6, 16, 6, 6);
			this.UnitIPStreamingGroupBox3.ResHeight = 0;
			this.UnitIPStreamingGroupBox3.Size = new System.Drawing.Size(311, 120);
			this.UnitIPStreamingGroupBox3.TabIndex = 4;
			this.UnitIPStreamingGroupBox3.Text = "IP 3";
			// 
			// MultiCastRadioButton3
			// 
			this.MultiCastRadioButton3.Flat = true;
			this.MultiCastRadioButton3.Image = null;
			this.MultiCastRadioButton3.Location = new System.Drawing.Point(24, 32);
			this.MultiCastRadioButton3.Name = "MultiCastRadioButton3";
			this.MultiCastRadioButton3.Size = new System.Drawing.Size(80, 16);
			this.MultiCastRadioButton3.TabIndex = 6;
			this.MultiCastRadioButton3.Text = "MultiCast";
			this.MultiCastRadioButton3.CheckedChanged += new System.EventHandler(this.MultiCastRadioButton3_CheckedChanged);
			// 
			// UniCastRadioButton3
			// 
			this.UniCastRadioButton3.Flat = true;
			this.UniCastRadioButton3.Image = null;
			this.UniCastRadioButton3.Location = new System.Drawing.Point(24, 56);
			this.UniCastRadioButton3.Name = "UniCastRadioButton3";
			this.UniCastRadioButton3.Size = new System.Drawing.Size(80, 16);
			this.UniCastRadioButton3.TabIndex = 5;
			this.UniCastRadioButton3.Text = "UniCast";
			// 
			// SendUnitStreamCommand3
			// 
			this.SendUnitStreamCommand3.Location = new System.Drawing.Point(216, 80);
			this.SendUnitStreamCommand3.Name = "SendUnitStreamCommand3";
			this.SendUnitStreamCommand3.Size = new System.Drawing.Size(56, 24);
			this.SendUnitStreamCommand3.TabIndex = 4;
			this.SendUnitStreamCommand3.Text = "Send";
			this.SendUnitStreamCommand3.UseVisualStyleBackColor = false;
			this.SendUnitStreamCommand3.Click += new System.EventHandler(this.SendUnitStreamCommand3_Click);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(55, 90);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(43, 16);
			this.label4.TabIndex = 3;
			this.label4.Text = "Port:";
			// 
			// UnitStreamPort3
			// 
			this.UnitStreamPort3.Location = new System.Drawing.Point(104, 88);
			this.UnitStreamPort3.Name = "UnitStreamPort3";
			this.UnitStreamPort3.Size = new System.Drawing.Size(64, 20);
			this.UnitStreamPort3.TabIndex = 2;
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(126, 34);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(24, 16);
			this.label10.TabIndex = 1;
			this.label10.Text = "IP:";
			this.label10.Click += new System.EventHandler(this.label5_Click);
			// 
			// UnitStreamIP3
			// 
			this.UnitStreamIP3.Location = new System.Drawing.Point(150, 32);
			this.UnitStreamIP3.Name = "UnitStreamIP3";
			this.UnitStreamIP3.Size = new System.Drawing.Size(112, 20);
			this.UnitStreamIP3.TabIndex = 0;
			// 
			// UnitIPStreamingGroupBox4
			// 
			this.UnitIPStreamingGroupBox4.Controls.Add(this.MultiCastRadioButton4);
			this.UnitIPStreamingGroupBox4.Controls.Add(this.UniCastRadioButton4);
			this.UnitIPStreamingGroupBox4.Controls.Add(this.SendUnitStreamCommand4);
			this.UnitIPStreamingGroupBox4.Controls.Add(this.label11);
			this.UnitIPStreamingGroupBox4.Controls.Add(this.UnitStreamPort4);
			this.UnitIPStreamingGroupBox4.Controls.Add(this.label12);
			this.UnitIPStreamingGroupBox4.Controls.Add(this.UnitStreamIP4);
			this.UnitIPStreamingGroupBox4.Enabled = false;
			this.UnitIPStreamingGroupBox4.Location = new System.Drawing.Point(336, 142);
			this.UnitIPStreamingGroupBox4.Name = "UnitIPStreamingGroupBox4";
			this.UnitIPStreamingGroupBox4.Padding = new System.Windows.Forms.Padding(6, 16, 6, 6);
			this.UnitIPStreamingGroupBox4.ResHeight = 0;
			this.UnitIPStreamingGroupBox4.Size = new System.Drawing.Size(311, 120);
			this.UnitIPStreamingGroupBox4.TabIndex = 4;
			this.UnitIPStreamingGroupBox4.Text = "IP 4";
			// 
			// MultiCastRadioButton4
			// 
			this.MultiCastRadioButton4.Flat = true;
			this.MultiCastRadioButton4.Image = null;
			this.MultiCastRadioButton4.Location = new System.Drawing.Point(24, 32);
			this.MultiCastRadioButton4.Name = "MultiCastRadioButton4";
			this.MultiCastRadioButton4.Size = new System.Drawing.Size(80, 16);
			this.MultiCastRadioButton4.TabIndex = 6;
			this.MultiCastRadioButton4.Text = "MultiCast";
			this.MultiCastRadioButton4.CheckedChanged += new System.EventHandler(this.MultiCastRadioButton4_CheckedChanged);
			// 
			// UniCastRadioButton4
			// 
			this.UniCastRadioButton4.Flat = true;
			this.UniCastRadioButton4.Image = null;
			this.UniCastRadioButton4.Location = new System.Drawing.Point(24, 56);
			this.UniCastRadioButton4.Name = "UniCastRadioButton4";
			this.UniCastRadioButton4.Size = new System.Drawing.Size(80, 16);
			this.UniCastRadioButton4.TabIndex = 5;
			this.UniCastRadioButton4.Text = "UniCast";
			// 
			// SendUnitStreamCommand4
			// 
			this.SendUnitStreamCommand4.Location = new System.Drawing.Point(216, 80);
			this.SendUnitStreamCommand4.Name = "SendUnitStreamCommand4";
			this.SendUnitStreamCommand4.Size = new System.Drawing.Size(56, 24);
			this.SendUnitStreamCommand4.TabIndex = 4;
			this.SendUnitStreamCommand4.Text = "Send";
			this.SendUnitStreamCommand4.UseVisualStyleBackColor = false;
			this.SendUnitStreamCommand4.Click += new System.EventHandler(this.SendUnitStreamCommand4_Click);
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(55, 90);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(43, 16);
			this.label11.TabIndex = 3;
			this.label11.Text = "Port:";
			// 
			// UnitStreamPort4
			// 
			this.UnitStreamPort4.Location = new System.Drawing.Point(104, 88);
			this.UnitStreamPort4.Name = "UnitStreamPort4";
			this.UnitStreamPort4.Size = new System.Drawing.Size(64, 20);
			this.UnitStreamPort4.TabIndex = 2;
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(126, 34);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(24, 16);
			this.label12.TabIndex = 1;
			this.label12.Text = "IP:";
			this.label12.Click += new System.EventHandler(this.label5_Click);
			// 
			// UnitStreamIP4
			// 
			this.UnitStreamIP4.AcceptsReturn = true;
			this.UnitStreamIP4.Location = new System.Drawing.Point(150, 32);
			this.UnitStreamIP4.Name = "UnitStreamIP4";
			this.UnitStreamIP4.Size = new System.Drawing.Size(112, 20);
			this.UnitStreamIP4.TabIndex = 0;
			// 
			// MX1_2_LanVideo
			// 
			this.Controls.Add(this.UnitIPStreamingGroupBox2);
			this.Controls.Add(this.UnitIPStreamingGroupBox4);
			this.Controls.Add(this.UnitIPStreamingGroupBox3);
			this.Controls.Add(this.UnitIPStreamingGroupBox1);
			this.Controls.Add(this.VLCCopyrathLabel);
			this.Controls.Add(this.VideoBitrateTextBox);
			this.Controls.Add(this.VideoStreamingGroupBox);
			this.Name = "MX1_2_LanVideo";
			this.Size = new System.Drawing.Size(699, 414);
			this.Load += new System.EventHandler(this.MX1_2_LanVideo_Load);
			this.VideoBitrateTextBox.ResumeLayout(false);
			this.VideoBitrateTextBox.PerformLayout();
			this.UnitIPStreamingGroupBox1.ResumeLayout(false);
			this.UnitIPStreamingGroupBox1.PerformLayout();
			this.UnitIPStreamingGroupBox2.ResumeLayout(false);
			this.UnitIPStreamingGroupBox2.PerformLayout();
			this.VideoStreamingGroupBox.ResumeLayout(false);
			this.VideoStreamingGroupBox.PerformLayout();
			this.UnitIPStreamingGroupBox3.ResumeLayout(false);
			this.UnitIPStreamingGroupBox3.PerformLayout();
			this.UnitIPStreamingGroupBox4.ResumeLayout(false);
			this.UnitIPStreamingGroupBox4.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Each list item is cast to MX1_2_ReceiverDataPack by the foreach, so an item of any other
		/// type throws InvalidCastException partway through, after the earlier boxes are already
		/// filled.
		/// </summary>
		private void ProjectReceiverDataPackToUI(ArrayList DataPacksToProject)
		{
			int i = 0;
			// The boxes are filled in the order of the list, so the i-th pack lands in the i-th
			// box. More than four packs would run past the four-slot arrays.
			foreach(MXMessageClasses.DataPacks.MX1_2_ReceiverDataPack DataPack in DataPacksToProject)
			{
				// HostAdd is stored in host order, so it is reversed to network order before
				// IPAddress is built; without this the four octets would show backwards in the
				// box.
				IPAddress HostIpAddress = new IPAddress( MXMessageClassesBase.MXMessageBase.ReverseToNetworkOrder((long)DataPack.Parameters.IPGetParams.HostAdd) );
				this.InputIps[i].Text      = HostIpAddress.ToString();
				// The port is shown as plain decimal text, which SendUnitStreamCommand later
				// parses back as an unsigned 16-bit value.
				this.InputPorts[i].Text    = DataPack.Parameters.IPGetParams.Port.ToString();
				// StreamMode 1 means unicast; any other value is shown as multicast.
				// SendUnitStreamCommand writes 1 for unicast and 2 for multicast.
				if(DataPack.Parameters.IPGetParams.StreamMode == 1)
				{
					this.InputIpUnicastRadioButtons[i].Checked = true;
					// The IP box stays filled but is disabled; the address is still parsed and
					// sent from it, so it must hold a valid address even in unicast mode.
					this.InputIps[i].Enabled = false;	//unicast mode doesn't require host IP (hence it is disabled in the GUI)
				}
				else
				{
					this.InputIpMulticastRadioButtons[i].Checked = true;
					this.InputIps[i].Enabled = true;
				}
				// Boxes 2 to 4 start disabled in the designer and only the boxes that get a data
				// pack are enabled, so a unit with fewer inputs leaves the rest greyed out.
				this.InputGroupboxes[i].Enabled            = true;
				i++;
			}

		}
		/// <summary>
		/// Puts the chosen full path into the file box; cancelling the dialog leaves the box
		/// unchanged.
		/// </summary>
		private void BrowseButton_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog open = new OpenFileDialog();
			// The dialog opens in the working directory, which is also where the vlc lookup in the
			// other handlers starts.
			open.InitialDirectory = Directory.GetCurrentDirectory();
			open.Filter = "Video Files (*.*)|*.*";
			open.FilterIndex = 1;
			// RestoreDirectory puts the working directory back after the dialog closes, which
			// keeps the vlc lookup pointing at the same folder.
			open.RestoreDirectory = true;

			if ( open.ShowDialog() == DialogResult.OK )
			{
				this.StreamFilePathTextBox.Text = open.FileName;
			}
		}

		private void StreamButton_Click(object sender, System.EventArgs e)
		{
			byte[] Quote = new Byte[1];
			// 0x22 is the ASCII double quote; it is wrapped around the --sout chain so that VLC
			// reads the whole chain as one argument.
			Quote[0] = 0x0022;

			//lets caputre shortpath to file, the DosPath library has to be used cos if we pass a path with
			//spaces to VLC it will break, we need the path to be short
			DosPath.DosPath DP = new DosPath.DosPath();
			string strCommand = "";

			strCommand = DP.GetDosPath(StreamFilePathTextBox.Text)
			+ " --sout " + Encoding.ASCII.GetChars(Quote)[0].ToString() + "#transcode{vcodec=mp2v,vb="
			+ stiTextBox1.Text + ",scale=1,acodec=mp2a,ab=192,channels=2}"
			+ ":duplicate{dst=std{access=udp,mux=ts,dst=" + Unit.IP + ":"+ StreamPortTextBox.Text +"}}"
			+ Encoding.ASCII.GetChars(Quote)[0].ToString();

			// vlc is looked up in the current working directory, then on the system's path.
			Process.Start("vlc",strCommand);

		}

		private void DecodeButton_Click(object sender, System.EventArgs e)
		{
			string sOutputArgument = "";

			//VLC -> vlc [options] [stream] [options] [:option=value]

			sOutputArgument = "udp://@:" + DecodePortTextBox.Text;
			// udp://@:port tells VLC to listen on that local port on all interfaces and play the
			// stream that arrives there.
			Process.Start("vlc", sOutputArgument );
		}

		/// <summary>
		/// InputNum is the box slot from 0 to 3. The method returns without a message when the IP
		/// box does not hold an IPv4 address or the port box does not parse as 0 to 65535, so
		/// nothing is sent in either case.
		/// </summary>
		private void SendUnitStreamCommand(int InputNum)
		{
			//send IP
			IPAddress IP;
			if(!IPAddress.TryParse(this.InputIps[InputNum].Text, out IP) || IP.AddressFamily != System.Net.Sockets.AddressFamily.InterNetwork)
				return;
			// IPAddress.Address throws for IPv6 addresses, so the address-family check above must
			// stay before this line.
			ulong IPAddVal = (ulong)IP.Address;

			//send Port
			ushort ParsedPort;
			if(!UInt16.TryParse(this.InputPorts[InputNum].Text, out ParsedPort))
				return;
			// Widened to uint only to fit the data pack's Port field; the ushort parse already
			// limits it to 0 to 65535.
			uint TestPort = ParsedPort;

			//send Mode
			byte UCastMode;
			// Multicast is sent as mode 2 and unicast as mode 1, which matches what
			// ProjectReceiverDataPackToUI reads back.
			if(this.InputIpMulticastRadioButtons[InputNum].Checked)
				UCastMode = 2;
			else
				UCastMode = 1;

			//send message
			MXMessageClasses.ReceiverMX1_2_CommandMessage SendMsg = new MXMessageClasses.ReceiverMX1_2_CommandMessage();
			// The data pack comes from the unit's receiver collection and is changed in place, so
			// its other parameters go out unchanged. InputNum is the box slot (0 to 3);
			// m_InputNums maps it to the unit's real input number, which need not be the same.
			SendMsg.DataPack = this.m_Unit.SaveToReceiverCollection()[(byte)m_InputNums[InputNum]] as MXMessageClasses.DataPacks.MX1_2_ReceiverDataPack;
			// The reverse used in ProjectReceiverDataPackToUI is applied here as well, so after a
			// send the box shows the same address the user typed.
			SendMsg.DataPack.Parameters.IPGetParams.HostAdd = (ulong)MXMessageClassesBase.MXMessageBase.ReverseToNetworkOrder((long)IPAddVal);
			SendMsg.DataPack.Parameters.IPGetParams.Port = TestPort;
			SendMsg.DataPack.Parameters.IPGetParams.StreamMode = UCastMode;

			// A failed send marks the unit as disconnected; nothing is retried here.
			if(!m_Unit.Communicator.SendMXMessage(SendMsg,m_Unit.Alias,false))
			{
				m_Unit.Connected = false;
			}
		}

		/// <summary>
		/// Empty, but still wired to the control's Load event in InitializeComponent.
		/// </summary>
		private void MX1_2_LanVideo_Load(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Empty, but wired to the Click event of label5, label10 and label12, so deleting it also
		/// means removing those three wirings.
		/// </summary>
		private void label5_Click(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Only the multicast button has a handler, since the two buttons share a group box and
		/// unchecking one fires this one's CheckedChanged as well.
		/// </summary>
		private void MultiCastRadioButton1_CheckedChanged(object sender, System.EventArgs e)
		{
			if(MultiCastRadioButton1.Checked)											
				UnitStreamIP1.Enabled = true;
			else
				UnitStreamIP1.Enabled = false;
		}

		/// <summary>
		/// Does the same as the slot 1 handler, for box 2.
		/// </summary>
		private void MultiCastRadioButton2_CheckedChanged(object sender, System.EventArgs e)
		{
			if(MultiCastRadioButton2.Checked)											
				UnitStreamIP2.Enabled = true;
			else
				UnitStreamIP2.Enabled = false;

		}

		/// <summary>
		/// Does the same as the slot 1 handler, for box 3.
		/// </summary>
		private void MultiCastRadioButton3_CheckedChanged(object sender, System.EventArgs e)
		{
			if(MultiCastRadioButton3.Checked)											
				UnitStreamIP3.Enabled = true;
			else
				UnitStreamIP3.Enabled = false;
		}

		/// <summary>
		/// Does the same as the slot 1 handler, for box 4.
		/// </summary>
		private void MultiCastRadioButton4_CheckedChanged(object sender, System.EventArgs e)
		{
			if(MultiCastRadioButton4.Checked)											
				UnitStreamIP4.Enabled = true;
			else
				UnitStreamIP4.Enabled = false;
		}
		#region IUnitControl Members

		/// <summary>
		/// Part of the unit-control interface; selecting the tab neither reloads nor refreshes the
		/// boxes.
		/// </summary>
		public void GotSelected()
		{
		}

		public MXFramework.MX1_2_FormType GetFormType()
		{
			return m_FormType;
		}

		#endregion

		/// <summary>
		/// Slots 0 to 3 in these four handlers match group boxes IP 1 to IP 4 and index every
		/// parallel array.
		/// </summary>
		private void SendUnitStreamCommand1_Click(object sender, System.EventArgs e)
		{
			SendUnitStreamCommand(0);
		}

		private void SendUnitStreamCommand2_Click(object sender, System.EventArgs e)
		{
			SendUnitStreamCommand(1);
		}

		private void SendUnitStreamCommand3_Click(object sender, System.EventArgs e)
		{
			SendUnitStreamCommand(2);
		}

		private void SendUnitStreamCommand4_Click(object sender, System.EventArgs e)
		{
			SendUnitStreamCommand(3);
		}

	}
}
