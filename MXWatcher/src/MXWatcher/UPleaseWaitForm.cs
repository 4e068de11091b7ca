/*
 * Builds a small fixed-size dialog, centred on screen, with no taskbar entry, whose single label
 * fills the form and shows centred waiting text.
 */
using System.Windows.Forms;

namespace MXWatcher
{
	/// <summary>
	/// Asks the user to wait while the program is busy with a unit.
	/// </summary>
	public class UPleaseWaitForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label WaitLabel;

		public UPleaseWaitForm()
		{
			this.WaitLabel = new System.Windows.Forms.Label();
			this.WaitLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.WaitLabel.Text = "Please wait...";
			this.WaitLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.ClientSize = new System.Drawing.Size(220, 60);
			this.Controls.Add(this.WaitLabel);
			// With the control box off, the title bar has no close button, so the code that shows
			// this form must close it.
			this.ControlBox = false;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "UPleaseWaitForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "MX Watcher";
		}
	}
}
