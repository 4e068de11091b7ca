/*
 * Polls one unit's receiver status through its communicator twice a second while the window is
 * open, and shows it. The timer started in the constructor sends a status request on each tick.
 * Only an MX4_16 status answer reaches ProjectStatusToUI, which rewrites the label and, when the
 * S/N text parses as a number, adds one point to the chart. OK stops the timer before closing, so
 * no further request is sent after that.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using MXMessageClasses;
using MXMessageClasses.DataPacks;
using Stimulsoft.Controls;

namespace MXFramework
{
	/// <summary>
	/// The receiver status window of an MX4_16 unit: the lock flags and measurements of its
	/// status, asked for every half second, and the receiving margin (S/N - 7 dB) drawn as they
	/// come.
	/// </summary>
	public class MX4_16_LNBStat : System.Windows.Forms.Form
	{
		private MXCommunicator m_Communicator;
		private System.Windows.Forms.Timer UpdateStatusTimer;
		private System.Windows.Forms.Label StatusLabel;
		private ChartControl.UserControl1 LNBStatusChart;
		private Stimulsoft.Controls.StiButton OKButton;

		public MX4_16_LNBStat(MXCommunicator Communicator)
		{
			m_Communicator = Communicator;
			this.UpdateStatusTimer = new System.Windows.Forms.Timer();
			this.StatusLabel = new System.Windows.Forms.Label();
			this.LNBStatusChart = new ChartControl.UserControl1();
			this.OKButton = new Stimulsoft.Controls.StiButton();
			// Interval is in milliseconds, so 500 gives two status requests per second.
			this.UpdateStatusTimer.Interval = 500;
			this.UpdateStatusTimer.Tick += new System.EventHandler(this.UpdateStatusTimer_Tick);
			this.StatusLabel.Location = new System.Drawing.Point(8, 8);
			this.StatusLabel.Size = new System.Drawing.Size(336, 112);
			this.LNBStatusChart.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.LNBStatusChart.Location = new System.Drawing.Point(8, 128);
			this.LNBStatusChart.Size = new System.Drawing.Size(336, 120);
			this.LNBStatusChart.ValueMultiplier = 5;
			this.OKButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.OKButton.Location = new System.Drawing.Point(280, 256);
			this.OKButton.Size = new System.Drawing.Size(64, 24);
			this.OKButton.Text = "OK";
			this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
			this.ClientSize = new System.Drawing.Size(352, 288);
			this.Controls.AddRange(new Control[] { this.StatusLabel, this.LNBStatusChart, this.OKButton });
			this.Name = "MX4_16_LNBStat";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Receiver Status";
			this.UpdateStatusTimer.Start();
		}

		private static string OnOff(bool Flag)
		{
			return Flag ? "Yes" : "No";
		}

		private void ProjectStatusToUI(MXReceiverStatus Status)
		{
			StatusLabel.Text = "RX Signal: " + OnOff(Status.RXSignal) + "   Carrier Lock: " + OnOff(Status.CarLock) +
				"\nFrame Sync: " + OnOff(Status.Fsync) + "   FEL: " + OnOff(Status.Fel) +
				"\nNo DVB: " + OnOff(Status.NODvb) + "   Uncorrectable: " + OnOff(Status.UnCorr) +
				"\nBER Depth: " + Status.BerDepth + "   BER: " + Status.BER +
				"\nGain: " + Status.Gain + "   AFC: " + Status.AFC +
				"\nAGC Level: " + Status.AGCLevel + "   S/N: " + Status.S2NMeanSqrErr;
			float S2N;
			// The S/N arrives as text that may end in NUL padding. Trimming it and parsing with
			// the invariant culture turns "12.5\0\0" into 12.5 whatever the local decimal sign,
			// and the chart then gets 5.5. Text that does not parse still shows in the label but
			// adds no point.
			if (float.TryParse(Status.S2NMeanSqrErr.Trim('\0', ' '), NumberStyles.Float, CultureInfo.InvariantCulture, out S2N))
				LNBStatusChart.AddValue(S2N - 7f);
		}

		private void UpdateStatusTimer_Tick(object sender, System.EventArgs e)
		{
			StatusMXRequestMessage Request = new StatusMXRequestMessage();
			// A failed send, or an answer with another data pack type, is skipped without notice,
			// and the next tick tries again.
			if (m_Communicator.SendMXMessage(Request, true) && Request.DataPack is MX4_16_StatusDataPack)
				ProjectStatusToUI(((MX4_16_StatusDataPack)Request.DataPack).ReceiverStatus);
		}

		private void OKButton_Click(object sender, System.EventArgs e)
		{
			// Setting DialogResult closes a modal form, and the timer is stopped first so no
			// request follows.
			UpdateStatusTimer.Stop();
			DialogResult = System.Windows.Forms.DialogResult.OK;
		}
	}
}
