/*
 * Shows and edits the display settings of one decoder of a unit. The constructor and Reload pass
 * the decoder's display data pack and the channel's compression format into ProjectDisplayToUI.
 * Set goes the other way through SaveUIToDisplayDataPack and sends a command message. One group
 * box serves teletext under PAL and closed caption under NTSC, and is disabled for other output
 * formats. A failed send is handed to the connection loss handler given at construction.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Controls;

namespace MXWatcher
{
	public class MX1_2_DisplayInfoForm : System.Windows.Forms.Form
	{
		#region Controls

		private System.ComponentModel.Container components = null;

		private Stimulsoft.Controls.StiGroupBox TTXCCGroupBox;
		
		private Stimulsoft.Controls.StiComboBox CCComboBox;

		private Stimulsoft.Controls.StiCheckBox TTXCCCheckBox;

		private Stimulsoft.Controls.StiComboBox VideoOutputFormatComboBox;

		private Stimulsoft.Controls.StiCheckBox SubtitlesCheckBox;

		private System.Windows.Forms.Label label4;
		
		private System.Windows.Forms.Label label2;

		private Stimulsoft.Controls.StiButton ReloadButton;
		
		private Stimulsoft.Controls.StiButton SetButton;
		
		private Stimulsoft.Controls.StiButton OKButton;
		
		#endregion

		/// <summary>
		/// This indexes both Unit.Decoders and the config's ChannelCfg, and is also sent as the
		/// DisplayId. The constructor's byte cast wraps larger values, so 256 becomes 0.
		/// </summary>
		byte m_DecoderId  = 0;

		private MXFramework.IConnectionLossHandler m_ConnectionLossHandler = null;

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label3;
		private Stimulsoft.Controls.StiComboBox AspectRatioComboBox;
		private Stimulsoft.Controls.StiComboBox AspectRatioConversionComboBox;
		private System.Windows.Forms.Label label5;
		private Stimulsoft.Controls.StiComboBox DefaultPictureComboBox;
		private MXFramework.MXUnit m_Unit = null;

		public MX1_2_DisplayInfoForm(MXFramework.MXUnit Unit, int DecoderId, MXFramework.IConnectionLossHandler ConnectionLossHandler)
		{
			InitializeComponent();			
						
			m_Unit = Unit;
			m_DecoderId = (byte)DecoderId;
			m_ConnectionLossHandler = ConnectionLossHandler;


			// This stays MXEncoderCodecNone when the unit's config pack is not an MX1_2 pack,
			// which leaves the subtitles box enabled.
			MXFramework.MXCompressionFormat format = MXFramework.MXCompressionFormat.MXEncoderCodecNone;
			MXMessageClasses.DataPacks.MX1_2_ConfigDataPack configDataPack = Unit.SaveToConfigDataPack() as MXMessageClasses.DataPacks.MX1_2_ConfigDataPack;
			if(null != configDataPack)
			{
				format = configDataPack.ChannelCfg[(int)DecoderId].Type;
			}

			ProjectDisplayToUI(Unit.Decoders[m_DecoderId].DisplayData,Unit.Decoders[m_DecoderId].VideoData, format);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.TTXCCGroupBox = new Stimulsoft.Controls.StiGroupBox();
			this.CCComboBox = new Stimulsoft.Controls.StiComboBox();
			this.TTXCCCheckBox = new Stimulsoft.Controls.StiCheckBox();
			this.VideoOutputFormatComboBox = new Stimulsoft.Controls.StiComboBox();
			this.SubtitlesCheckBox = new Stimulsoft.Controls.StiCheckBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.ReloadButton = new Stimulsoft.Controls.StiButton();
			this.SetButton = new Stimulsoft.Controls.StiButton();
			this.OKButton = new Stimulsoft.Controls.StiButton();
			this.label1 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.AspectRatioComboBox = new Stimulsoft.Controls.StiComboBox();
			this.AspectRatioConversionComboBox = new Stimulsoft.Controls.StiComboBox();
			this.label5 = new System.Windows.Forms.Label();
			this.DefaultPictureComboBox = new Stimulsoft.Controls.StiComboBox();
			this.TTXCCGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// TTXCCGroupBox
			// 
			this.TTXCCGroupBox.Controls.AddRange(new System.Windows.Forms.Control[] {
																						this.CCComboBox,
																						this.TTXCCCheckBox});
			this.TTXCCGroupBox.Location = new System.Drawing.Point(24, 88);
			this.TTXCCGroupBox.Name = "TTXCCGroupBox";
			this.TTXCCGroupBox.Padding = new System.Windows.Forms.Padding(6, 16, 6, 6);
			this.TTXCCGroupBox.ResHeight = 0;
			this.TTXCCGroupBox.Size = new System.Drawing.Size(216, 56);
			this.TTXCCGroupBox.TabIndex = 84;
			this.TTXCCGroupBox.Text = "Teletext";
			// 
			// CCComboBox
			// 
			this.CCComboBox.Items.AddRange(new object[] {
															"ATSC",
															"DVS157"});
			this.CCComboBox.Location = new System.Drawing.Point(48, 21);
			this.CCComboBox.Name = "CCComboBox";
			this.CCComboBox.Size = new System.Drawing.Size(104, 21);
			this.CCComboBox.TabIndex = 1;
			// 
			// TTXCCCheckBox
			// 
			this.TTXCCCheckBox.Image = null;
			this.TTXCCCheckBox.Location = new System.Drawing.Point(8, 24);
			this.TTXCCCheckBox.Name = "TTXCCCheckBox";
			this.TTXCCCheckBox.Size = new System.Drawing.Size(40, 16);
			this.TTXCCCheckBox.TabIndex = 0;
			this.TTXCCCheckBox.Text = "On";
			this.TTXCCCheckBox.CheckedChanged += new System.EventHandler(this.TTXCCCheckBox_CheckedChanged);
			// 
			// VideoOutputFormatComboBox
			// 
			this.VideoOutputFormatComboBox.Items.AddRange(new object[] {
																		   "Auto",
																		   "PAL",
																		   "SECAM",
																		   "NTSC"});
			this.VideoOutputFormatComboBox.Location = new System.Drawing.Point(136, 56);
			this.VideoOutputFormatComboBox.Name = "VideoOutputFormatComboBox";
			this.VideoOutputFormatComboBox.Size = new System.Drawing.Size(96, 21);
			this.VideoOutputFormatComboBox.TabIndex = 83;
			this.VideoOutputFormatComboBox.SelectedIndexChanged += new System.EventHandler(this.VideoOutputFormatComboBox_SelectedIndexChanged);
			// 
			// SubtitlesCheckBox
			// 
			this.SubtitlesCheckBox.Image = null;
			this.SubtitlesCheckBox.Location = new System.Drawing.Point(32, 160);
			this.SubtitlesCheckBox.Name = "SubtitlesCheckBox";
			this.SubtitlesCheckBox.Size = new System.Drawing.Size(72, 16);
			this.SubtitlesCheckBox.TabIndex = 82;
			this.SubtitlesCheckBox.Text = "Subtitles";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(24, 58);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(112, 16);
			this.label4.TabIndex = 81;
			this.label4.Text = "Output Video Format:";
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((System.Byte)(177)));
			this.label2.Location = new System.Drawing.Point(46, 20);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(168, 24);
			this.label2.TabIndex = 85;
			this.label2.Text = "Display Information:";
			// 
			// ReloadButton
			// 
			this.ReloadButton.Location = new System.Drawing.Point(28, 278);
			this.ReloadButton.Name = "ReloadButton";
			this.ReloadButton.Size = new System.Drawing.Size(56, 24);
			this.ReloadButton.TabIndex = 86;
			this.ReloadButton.Text = "Reload";
			this.ReloadButton.UseVisualStyleBackColor = false;
			this.ReloadButton.Click += new System.EventHandler(this.ReloadButton_Click);
			// 
			// SetButton
			// 
			this.SetButton.Location = new System.Drawing.Point(100, 278);
			this.SetButton.Name = "SetButton";
			this.SetButton.Size = new System.Drawing.Size(56, 24);
			this.SetButton.TabIndex = 87;
			this.SetButton.Text = "Set";
			this.SetButton.UseVisualStyleBackColor = false;
			this.SetButton.Click += new System.EventHandler(this.SetButton_Click);
			// 
			// OKButton
			// 
			this.OKButton.Location = new System.Drawing.Point(172, 278);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(56, 24);
			this.OKButton.TabIndex = 88;
			this.OKButton.Text = "Close";
			this.OKButton.UseVisualStyleBackColor = false;
			this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(29, 190);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(71, 13);
			this.label1.TabIndex = 89;
			this.label1.Text = "Aspect Ratio:";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(27, 216);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(127, 13);
			this.label3.TabIndex = 90;
			this.label3.Text = "Aspect Ratio Conversion:";
			// 
			// AspectRatioComboBox
			// 
			this.AspectRatioComboBox.FormattingEnabled = true;
			this.AspectRatioComboBox.Items.AddRange(new object[] {
																	 "Auto",
																	 "16:9",
																	 "4:3"});
			this.AspectRatioComboBox.Location = new System.Drawing.Point(162, 187);
			this.AspectRatioComboBox.Name = "AspectRatioComboBox";
			this.AspectRatioComboBox.Size = new System.Drawing.Size(83, 21);
			this.AspectRatioComboBox.TabIndex = 91;
			// 
			// AspectRatioConversionComboBox
			// 
			this.AspectRatioConversionComboBox.FormattingEnabled = true;
			this.AspectRatioConversionComboBox.Items.AddRange(new object[] {
																			   "None",
																			   "Letter Box",
																			   "PanScan",
																			   "Combine"});
			this.AspectRatioConversionComboBox.Location = new System.Drawing.Point(162, 213);
			this.AspectRatioConversionComboBox.Name = "AspectRatioConversionComboBox";
			this.AspectRatioConversionComboBox.Size = new System.Drawing.Size(83, 21);
			this.AspectRatioConversionComboBox.TabIndex = 92;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(29, 242);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(80, 13);
			this.label5.TabIndex = 93;
			this.label5.Text = "Default Picture:";
			// 
			// DefaultPictureComboBox
			// 
			this.DefaultPictureComboBox.FormattingEnabled = true;
			this.DefaultPictureComboBox.Items.AddRange(new object[] {
																		"No Sync",
																		"Black Screen",
																		"Freeze Picture",
																		"Color Bar"});
			this.DefaultPictureComboBox.Location = new System.Drawing.Point(162, 242);
			this.DefaultPictureComboBox.Name = "DefaultPictureComboBox";
			this.DefaultPictureComboBox.Size = new System.Drawing.Size(83, 21);
			this.DefaultPictureComboBox.TabIndex = 94;
			// 
			// MX1_2_DisplayInfoForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(310, 368);
			this.Controls.Add(this.DefaultPictureComboBox);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.AspectRatioConversionComboBox);
			this.Controls.Add(this.AspectRatioComboBox);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.OKButton);
			this.Controls.Add(this.SetButton);
			this.Controls.Add(this.ReloadButton);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.TTXCCGroupBox);
			this.Controls.Add(this.VideoOutputFormatComboBox);
			this.Controls.Add(this.SubtitlesCheckBox);
			this.Controls.Add(this.label4);
			this.Name = "MX1_2_DisplayInfoForm";
			this.Text = "Display Information";
			this.Load += new System.EventHandler(this.MX1_2_DisplayInfo_Load);
			this.TTXCCGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		/// <summary>
		/// Combo indices are cast straight to enums, so the item order set in InitializeComponent
		/// must match the enum values. Taking the pack by ref lets the writes reach the caller's
		/// field whether the pack type is a class or a struct.
		/// </summary>
		private void SaveUIToDisplayDataPack(ref MXMessageClasses.DataPacks.MX1_2_DisplayDataPack DataPack)
		{
			DataPack.AspectRatio = (MXFramework.MX1_2_AspectRatio)AspectRatioComboBox.SelectedIndex;
			DataPack.AspectRationConversion = (MXFramework.MX1_2_AspectRatioConvertion) AspectRatioConversionComboBox.SelectedIndex;
			DataPack.SubtitleMode = SubtitlesCheckBox.Checked;
			DataPack.VidFormat = MXFramework.MX1_2_OutputVideoFormatConvertor.StringToMX1_2_OutputVideoFormat(VideoOutputFormatComboBox.Text);
			DataPack.DefaultPicure = (MXFramework.MX1_2_DefaultPicture)DefaultPictureComboBox.SelectedIndex;

			// Only the field matching the chosen format is written. PAL leaves the CC value alone,
			// NTSC leaves the teletext flag alone, and Auto or SECAM keep both as the pack already
			// held them.
			if(VideoOutputFormatComboBox.Text == "PAL")
			{
				DataPack.TeletextCntrl = TTXCCCheckBox.Checked;
			}
			else if(VideoOutputFormatComboBox.Text == "NTSC")
			{
				// An unchecked box maps to GUI_DISP_CC_NONE, so the CC combo text is read only
				// when captions are on.
				if(TTXCCCheckBox.Checked == false)
				{
					DataPack.ClosedCaption = MXFramework.MX1_2_ClosedCaption.GUI_DISP_CC_NONE;
				}
				else
				{
					DataPack.ClosedCaption = MXFramework.MX1_2_ClosedCaptionConvertor.StringToMX1_2_ClosedCaption(CCComboBox.Text);
				}
			}
		}

		private void ProjectDisplayToUI(MXMessageClasses.DataPacks.MX1_2_DisplayDataPack DisplayDataPack, MXMessageClasses.DataPacks.MX1_2_VideoDataPack VidDataPack, MXFramework.MXCompressionFormat DecoderFormat)
		{
			AspectRatioComboBox.SelectedIndex = (int)DisplayDataPack.AspectRatio;
			AspectRatioConversionComboBox.SelectedIndex =  (int)DisplayDataPack.AspectRationConversion;
			DefaultPictureComboBox.SelectedIndex = (int)DisplayDataPack.DefaultPicure;
			VideoOutputFormatComboBox.Text = MXFramework.MX1_2_OutputVideoFormatConvertor.MX1_2_OutputVideoFormatToString(DisplayDataPack.VidFormat);

			SubtitlesCheckBox.Checked = DisplayDataPack.SubtitleMode;

			if( DisplayDataPack.VidFormat == MXFramework.MX1_2_OutputVideoFormat.GUI_DISP_FORMAT_PAL)
			{
				TTXCCGroupBox.Enabled = true;
				TTXCCGroupBox.Text ="Teletext";
				TTXCCCheckBox.Checked = DisplayDataPack.TeletextCntrl;

				CCComboBox.Visible = false;
			}
			else if(DisplayDataPack.VidFormat == MXFramework.MX1_2_OutputVideoFormat.GUI_DISP_FORMAT_NTSC)
			{
				TTXCCGroupBox.Text = "Closed Caption";
				if(DisplayDataPack.ClosedCaption != MXFramework.MX1_2_ClosedCaption.GUI_DISP_CC_NONE)
				{
					TTXCCGroupBox.Enabled = true;
					CCComboBox.Visible = true;
					CCComboBox.Text = MXFramework.MX1_2_ClosedCaptionConvertor.MX1_2_ClosedCaptionToString(DisplayDataPack.ClosedCaption);
					TTXCCCheckBox.Checked = true;
				}
				else
				{
					CCComboBox.Visible = false;
					TTXCCCheckBox.Checked = false;
					TTXCCGroupBox.Enabled = true;
				}
			}
			else
			{
				TTXCCGroupBox.Enabled = false;
				CCComboBox.Visible = false;
			}

			// The subtitles box is disabled when the channel's format is MXEncoderCodecMPEG2Video.
			if((MXFramework.MXCompressionFormat.MXEncoderCodecMPEG2Video == DecoderFormat))
			{
				SubtitlesCheckBox.Enabled =	false;
			}
		}

		/// <summary>
		/// The check box drives the CC combo only under NTSC, where ticking it reveals the caption
		/// standard. Under PAL it is a plain teletext on/off flag.
		/// </summary>
		private void TTXCCCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			
			if(VideoOutputFormatComboBox.Text == "NTSC")
			{
				if(TTXCCCheckBox.Checked)
				{
					CCComboBox.Visible = true;
				}
				else
				{
					CCComboBox.Visible = false;
				}
			}
		}

	
		private void MX1_2_DisplayInfo_Load(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// The message starts from the decoder's stored display data, so fields the form does not
		/// touch go out unchanged. Both ids are set to the decoder index before the UI values
		/// overwrite the rest.
		/// </summary>
		private void SetButton_Click(object sender, System.EventArgs e)
		{
			MXMessageClasses.DisplayMX1_2_CommandMessage CmdMessage = new MXMessageClasses.DisplayMX1_2_CommandMessage();

			CmdMessage.DataPack = m_Unit.Decoders[m_DecoderId].DisplayData;
			CmdMessage.DataPack.DecoderId =(byte)m_DecoderId;
			CmdMessage.DataPack.DisplayId = (byte)m_DecoderId;
			SaveUIToDisplayDataPack(ref CmdMessage.DataPack);

			// A false return from SendMXMessage is treated as a lost connection, and nothing else
			// is done.
			if (false == m_Unit.Communicator.SendMXMessage(CmdMessage, m_Unit.Alias, false))
			{
				m_ConnectionLossHandler.HandleConnectionLoss();
			}
		}

		/// <summary>
		/// This hides rather than closes, so the owner can show the same instance again with its
		/// state intact.
		/// </summary>
		private void OKButton_Click(object sender, System.EventArgs e)
		{
			this.Hide();		
		}

		/// <summary>
		/// After a successful send, the request's DataPack is taken as the unit's current display
		/// settings.
		/// </summary>
		public void ReloadButton_Click(object sender, System.EventArgs e)
		{
			MXMessageClasses.DisplayMX1_2_RequestMessage requestMessage = new MXMessageClasses.DisplayMX1_2_RequestMessage();

			requestMessage.DataPack.DecoderId =(byte) m_DecoderId;
			requestMessage.DataPack.DisplayId = (byte)m_DecoderId;

			if (false == m_Unit.Communicator.SendMXMessage(requestMessage, m_Unit.Alias, false))
			{
				m_ConnectionLossHandler.HandleConnectionLoss();
			}
			else
			{
				// The pack is stored before projecting so that code reading the decoder's
				// DisplayData during projection sees the reloaded values, such as the
				// format-change handler if setting the combo text raises it.
				m_Unit.Decoders[m_DecoderId].DisplayData = requestMessage.DataPack;

				MXFramework.MXCompressionFormat format = MXFramework.MXCompressionFormat.MXEncoderCodecNone;
				MXMessageClasses.DataPacks.MX1_2_ConfigDataPack configDataPack = m_Unit.SaveToConfigDataPack() as MXMessageClasses.DataPacks.MX1_2_ConfigDataPack;
				if(null != configDataPack)
				{
					format = configDataPack.ChannelCfg[(int)m_DecoderId].Type;
				}
				ProjectDisplayToUI(requestMessage.DataPack, m_Unit.Decoders[m_DecoderId].VideoData, format);
			}
		}

		/// <summary>
		/// This rebuilds the teletext/CC group from the decoder's stored display data rather than
		/// from the controls, so changing format discards unsaved teletext or caption edits.
		/// </summary>
		private void VideoOutputFormatComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(VideoOutputFormatComboBox.Text == "PAL")
			{
				TTXCCGroupBox.Enabled = true;
				TTXCCGroupBox.Text ="Teletext";
				TTXCCCheckBox.Checked = m_Unit.Decoders[m_DecoderId].DisplayData.TeletextCntrl;

				CCComboBox.Visible = false;
			}			
			else if(VideoOutputFormatComboBox.Text == "NTSC")
			{
				TTXCCGroupBox.Text = "Closed Caption";
				if(m_Unit.Decoders[m_DecoderId].DisplayData.ClosedCaption != MXFramework.MX1_2_ClosedCaption.GUI_DISP_CC_NONE)
				{
					TTXCCGroupBox.Enabled = true;
					CCComboBox.Visible = true;
					CCComboBox.Text = MXFramework.MX1_2_ClosedCaptionConvertor.MX1_2_ClosedCaptionToString(m_Unit.Decoders[m_DecoderId].DisplayData.ClosedCaption);
					TTXCCCheckBox.Checked =	true;
				}
				else
				{
					CCComboBox.Visible = false;
					TTXCCCheckBox.Checked =	false;
				}
			}			
			else
			{
				TTXCCGroupBox.Enabled = false;
				CCComboBox.Visible = false;
			}

			
		}
	}
}
