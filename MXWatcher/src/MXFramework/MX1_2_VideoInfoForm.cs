/*
 * Shows one decoder's stored video data pack when the form opens, and lets the user refresh it
 * from the unit or send a new preferred PID. The constructor shows the data the unit object
 * already holds. Reload asks the unit and, on success, replaces that stored pack before showing it
 * again. Set sends a command built from the stored pack plus the typed PID. A failed send in
 * either case goes to the connection-loss handler and updates nothing.
 */
using System;
using System.Windows.Forms;
using MXMessageClasses;
using MXMessageClasses.DataPacks;
using Stimulsoft.Controls;

namespace MXFramework
{
	/// <summary>
	/// Shows the video of one MX1_2 decoder as the unit measures it, and sets its preferred PID.
	/// </summary>
	public class MX1_2_VideoInfoForm : System.Windows.Forms.Form
	{
		private MXUnit m_Unit;
		private IConnectionLossHandler m_ConnectionLossHandler;
		private byte m_DecoderId;
		private Stimulsoft.Controls.StiTextBox PreferedPidTextBox;
		private System.Windows.Forms.Label InfoLabel;
		private Stimulsoft.Controls.StiButton ReloadButton;
		private Stimulsoft.Controls.StiButton SetButton;
		private Stimulsoft.Controls.StiButton OKButton;

		public MX1_2_VideoInfoForm(MXUnit Unit, IConnectionLossHandler ConnectionLossHandler, byte DecoderId)
		{
			InitializeComponent();
			m_Unit = Unit;
			m_ConnectionLossHandler = ConnectionLossHandler;
			m_DecoderId = DecoderId;
			// DecoderId is zero-based and the sum is an int, so decoder 0 is titled "Decoder #1
			// Video" and 255 gives "#256" with no byte overflow.
			this.Text = "Decoder #" + (DecoderId + 1) + " Video";
			ProjectVideoToUI(m_Unit.Decoders[m_DecoderId].VideoData);
		}

		private void InitializeComponent()
		{
			System.Windows.Forms.Label PidLabel = new System.Windows.Forms.Label();
			this.PreferedPidTextBox = new Stimulsoft.Controls.StiTextBox();
			this.InfoLabel = new System.Windows.Forms.Label();
			this.ReloadButton = new Stimulsoft.Controls.StiButton();
			this.SetButton = new Stimulsoft.Controls.StiButton();
			this.OKButton = new Stimulsoft.Controls.StiButton();
			PidLabel.Location = new System.Drawing.Point(8, 16);
			PidLabel.Size = new System.Drawing.Size(96, 16);
			PidLabel.Text = "Preferred PID:";
			this.PreferedPidTextBox.Location = new System.Drawing.Point(112, 14);
			this.PreferedPidTextBox.Name = "PreferedPidTextBox";
			this.PreferedPidTextBox.Size = new System.Drawing.Size(96, 20);
			this.InfoLabel.Location = new System.Drawing.Point(8, 48);
			this.InfoLabel.Size = new System.Drawing.Size(272, 160);
			this.ReloadButton.Location = new System.Drawing.Point(8, 216);
			this.ReloadButton.Size = new System.Drawing.Size(64, 24);
			this.ReloadButton.Text = "Reload";
			this.ReloadButton.Click += new System.EventHandler(this.ReloadButton_Click);
			this.SetButton.Location = new System.Drawing.Point(80, 216);
			this.SetButton.Size = new System.Drawing.Size(64, 24);
			this.SetButton.Text = "Set";
			this.SetButton.Click += new System.EventHandler(this.SetButton_Click);
			this.OKButton.Location = new System.Drawing.Point(216, 216);
			this.OKButton.Size = new System.Drawing.Size(64, 24);
			this.OKButton.Text = "OK";
			this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
			this.ClientSize = new System.Drawing.Size(288, 248);
			this.Controls.AddRange(new Control[] { PidLabel, this.PreferedPidTextBox, this.InfoLabel, this.ReloadButton, this.SetButton, this.OKButton });
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "MX1_2_VideoInfoForm";
		}

		private void ProjectVideoToUI(MX1_2_VideoDataPack DataPack)
		{
			IMXWatcherConfig Config = MXWatcherConfigGetter.GetConfig();
			// The PID is written in hex or decimal as the configuration chooses, and
			// SetButton_Click reads it back through the matching StringHexOrDecToInt.
			PreferedPidTextBox.Text = Config.DecToStringHexOrDec(DataPack.PreferedPid);
			InfoLabel.Text = "Resolution: " + DataPack.Width + " x " + DataPack.Height +
				"\nAspect Ratio: " + MX1_2_AspectRatioConvertor.MX1_2_AspectRationToString(DataPack.AspectRatio) +
				"\nFrame Rate: " + DataPack.FrameRate +
				"\nMPEG Standard: " + MX1_2_MpegStandardConvertor.MX1_2_MpegStandardToString(DataPack.MPEGStandard) +
				"\nProfile: " + MX1_2_VideoProfileConvertor.MX1_2_VideoProfileToString(DataPack.Profile) +
				"\nLevel: " + MX1_2_VideoLevelConvertor.MX1_2_VideoLevelToString(DataPack.Level) +
				"\nVideo Format: " + MX1_2_VideoFormatConvertor.MX1_2_VideoFormatToString(DataPack.VideoFormat) +
				"\nChroma Format: " + MX1_2_ChromaFormatConvertor.MX1_2_ChromaFormatToString(DataPack.ChromaFormat);
		}

		public void ReloadButton_Click(object sender, System.EventArgs e)
		{
			VideoMX1_2_RequestMessage RequestMessage = new VideoMX1_2_RequestMessage();
			RequestMessage.DataPack.DecoderId = m_DecoderId;
			if (!m_Unit.Communicator.SendMXMessage(RequestMessage, m_Unit.Alias, false))
				m_ConnectionLossHandler.HandleConnectionLoss();
			else
			{
				// After a successful send, the request's own DataPack is kept as the decoder's
				// video data, so later Set commands start from it.
				m_Unit.Decoders[m_DecoderId].VideoData = RequestMessage.DataPack;
				ProjectVideoToUI(RequestMessage.DataPack);
			}
		}

		private void SetButton_Click(object sender, System.EventArgs e)
		{
			VideoMX1_2_CommandMessage CmdMessage = new VideoMX1_2_CommandMessage();
			CmdMessage.DataPack = m_Unit.Decoders[m_DecoderId].VideoData;
			CmdMessage.DataPack.DecoderId = m_DecoderId;
			// Only the PID comes from the form; every other video field is sent as it stands in
			// the stored pack.
			CmdMessage.DataPack.PreferedPid = MXWatcherConfigGetter.GetConfig().StringHexOrDecToInt(PreferedPidTextBox.Text);
			if (!m_Unit.Communicator.SendMXMessage(CmdMessage, m_Unit.Alias, false))
				m_ConnectionLossHandler.HandleConnectionLoss();
		}

		private void OKButton_Click(object sender, System.EventArgs e)
		{
			// Hides rather than closes, so the same instance can be shown again.
			this.Hide();
		}
	}
}
