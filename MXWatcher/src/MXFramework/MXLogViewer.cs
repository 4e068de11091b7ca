/*
 * Lists a given set of alarm lines in a resizable window with a single Close button.
 */
using System.Collections.Specialized;
using System.Windows.Forms;
using Stimulsoft.Controls;

namespace MXFramework
{
	/// <summary>
	/// Shows the logged alarms of a unit.
	/// </summary>
	public class MXLogViewer : System.Windows.Forms.Form
	{
		private Stimulsoft.Controls.StiListBox LogListBox;
		private Stimulsoft.Controls.StiButton CloseButton;

		public MXLogViewer(StringCollection Alarms)
		{
			this.LogListBox = new Stimulsoft.Controls.StiListBox();
			this.CloseButton = new Stimulsoft.Controls.StiButton();
			this.LogListBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.LogListBox.Location = new System.Drawing.Point(8, 8);
			this.LogListBox.Name = "LogListBox";
			this.LogListBox.Size = new System.Drawing.Size(424, 264);
			// The lines are added once here, so later changes to Alarms do not reach the list
			// until a new viewer is built.
			foreach (string Alarm in Alarms)
				this.LogListBox.Items.Add(Alarm);
			this.CloseButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			// Because the button carries DialogResult OK and is also the AcceptButton, a click or
			// Enter closes a modal viewer with OK, and no click handler is needed.
			this.CloseButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.CloseButton.Location = new System.Drawing.Point(368, 280);
			this.CloseButton.Size = new System.Drawing.Size(64, 24);
			this.CloseButton.Text = "Close";
			this.AcceptButton = this.CloseButton;
			this.ClientSize = new System.Drawing.Size(440, 312);
			this.Controls.AddRange(new Control[] { this.LogListBox, this.CloseButton });
			this.Name = "MXLogViewer";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Error Log";
		}
	}
}
