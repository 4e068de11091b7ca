/*
 * Shows one centered status line in a fixed window without a control box, so the user cannot close
 * it. The caller opens it, updates it through LabelText while the download runs, and closes it.
 */
using System.Windows.Forms;

namespace MXFramework
{
	/// <summary>
	/// Shows the download state of a unit while software is sent to it.
	/// </summary>
	public class UDownloadStatusForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label StatusLabel;

		public UDownloadStatusForm()
		{
			this.StatusLabel = new System.Windows.Forms.Label();
			this.StatusLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.StatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.ClientSize = new System.Drawing.Size(280, 60);
			this.Controls.Add(this.StatusLabel);
			this.ControlBox = false;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "UDownloadStatusForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Download Status";
		}

		public string LabelText
		{
			// Refresh repaints the label at once, so each new text shows even while the caller's
			// thread is busy sending and not pumping messages.
			set { StatusLabel.Text = value; StatusLabel.Refresh(); }
		}
	}
}
