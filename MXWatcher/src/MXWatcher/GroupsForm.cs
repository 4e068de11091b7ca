/*
 * Builds a read-only view of one group when constructed. The alias and description go into two
 * labels, and each unit in the group's own UnitCollection becomes one row of a details list. The
 * rows are a snapshot: nothing in this class refreshes them when a unit's state changes later.
 */
using System.Windows.Forms;
using MXFramework;

namespace MXWatcher
{
	/// <summary>
	/// The panel of a group: its name and description, and its units with their address and state.
	/// </summary>
	public class GroupsForm : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label GroupNameLabel;
		private System.Windows.Forms.Label DescriptionLabel;
		private System.Windows.Forms.ListView UnitsListView;

		public GroupsForm(MXGroup Group)
		{
			this.GroupNameLabel = new System.Windows.Forms.Label();
			this.DescriptionLabel = new System.Windows.Forms.Label();
			this.UnitsListView = new System.Windows.Forms.ListView();
			this.GroupNameLabel.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold);
			this.GroupNameLabel.Location = new System.Drawing.Point(8, 8);
			this.GroupNameLabel.Size = new System.Drawing.Size(400, 20);
			this.GroupNameLabel.Text = Group.GroupAlias;
			this.DescriptionLabel.Location = new System.Drawing.Point(8, 32);
			this.DescriptionLabel.Size = new System.Drawing.Size(400, 32);
			this.DescriptionLabel.Text = Group.GroupDescription;
			// Anchored on all four sides, the list grows and shrinks with the panel, which itself
			// fills its parent.
			this.UnitsListView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.UnitsListView.Columns.Add("Unit", 140);
			this.UnitsListView.Columns.Add("IP Address", 110);
			this.UnitsListView.Columns.Add("State", 110);
			this.UnitsListView.ForeColor = System.Drawing.SystemColors.WindowText;
			this.UnitsListView.FullRowSelect = true;
			this.UnitsListView.Location = new System.Drawing.Point(8, 72);
			this.UnitsListView.Size = new System.Drawing.Size(400, 200);
			this.UnitsListView.View = System.Windows.Forms.View.Details;
			// Only the group's direct units are listed; the units of its subgroups are not walked.
			foreach (MXUnit Unit in Group.UnitCollection)
			{
				ListViewItem Item = new ListViewItem(Unit.Alias);
				Item.SubItems.Add(Unit.IP);
				// Disabled takes priority over the connection flag: a unit with Enabled false
				// shows Disabled even when Connected is true, and an enabled unit shows Connected
				// or Not Connected.
				Item.SubItems.Add(!Unit.Enabled ? "Disabled" : Unit.Connected ? "Connected" : "Not Connected");
				this.UnitsListView.Items.Add(Item);
			}
			this.Controls.AddRange(new Control[] { this.GroupNameLabel, this.DescriptionLabel, this.UnitsListView });
			this.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Name = "GroupsForm";
			this.Size = new System.Drawing.Size(416, 280);
		}
	}
}
