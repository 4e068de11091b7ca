/*
 * Builds a fixed modal prompt whose two buttons report the user's choice only through the dialog
 * result. Retry returns DialogResult.Retry and Cancel returns DialogResult.Cancel, so the caller
 * shows it with ShowDialog and branches on the value. No click handlers are attached: the buttons'
 * DialogResult values alone close the form.
 */
using System;
using System.Windows.Forms;
using Stimulsoft.Controls;

namespace MXFramework
{
	/// <summary>
	/// Tells that the unit did not answer; Retry sends the message again, Cancel gives up.
	/// </summary>
	public class UConnectionErrorForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label MessageLabel;
		private Stimulsoft.Controls.StiButton RetryButton;
		private Stimulsoft.Controls.StiButton CancelBtn;

		public UConnectionErrorForm()
		{
			this.MessageLabel = new System.Windows.Forms.Label();
			this.RetryButton = new Stimulsoft.Controls.StiButton();
			this.CancelBtn = new Stimulsoft.Controls.StiButton();
			this.MessageLabel.Location = new System.Drawing.Point(8, 16);
			this.MessageLabel.Size = new System.Drawing.Size(288, 32);
			this.MessageLabel.Text = "The unit does not answer. Check the connection and try again.";
			this.RetryButton.DialogResult = System.Windows.Forms.DialogResult.Retry;
			this.RetryButton.Location = new System.Drawing.Point(80, 56);
			this.RetryButton.Size = new System.Drawing.Size(64, 24);
			this.RetryButton.Text = "Retry";
			this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelBtn.Location = new System.Drawing.Point(152, 56);
			this.CancelBtn.Size = new System.Drawing.Size(64, 24);
			this.CancelBtn.Text = "Cancel";
			// Enter presses Retry and Esc presses Cancel, so the keyboard yields the same two
			// results as the buttons.
			this.AcceptButton = this.RetryButton;
			this.CancelButton = this.CancelBtn;
			// The 304 by 90 client area fits the 288-pixel label starting at x 8 and the buttons,
			// which end at x 216.
			this.ClientSize = new System.Drawing.Size(304, 90);
			this.Controls.AddRange(new Control[] { this.MessageLabel, this.RetryButton, this.CancelBtn });
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "UConnectionErrorForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Connection Error";
		}
	}
}
