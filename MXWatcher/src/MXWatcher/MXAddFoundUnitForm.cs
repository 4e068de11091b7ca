/*
 * Files a discovered address under a group. The constructor walks the caller's tree view to fill a
 * drop-down of group names, keeping the matching nodes in m_GroupNodes. Pressing Add creates the
 * unit, adds it to the chosen group, saves the tree to the groups file and appends a unit node
 * under the chosen group node, so the model, the file and the tree view stay in step.
 */
using System.Collections;
using System.Windows.Forms;
using MXFramework;
using Stimulsoft.Controls;

namespace MXWatcher
{
	/// <summary>
	/// Adds a unit that Find Units found to a chosen group, under a name the user gives it.
	/// </summary>
	public class MXAddFoundUnitForm : System.Windows.Forms.Form
	{
		private TreeView m_GroupsTreeView;
		private string m_IP;
		/// <summary>
		/// Parallel to GroupComboBox.Items: entry i is the tree node of the group shown at combo
		/// index i, because AddGroupNodes adds to both lists in the same order.
		/// </summary>
		private ArrayList m_GroupNodes = new ArrayList();
		private Stimulsoft.Controls.StiComboBox GroupComboBox;
		private Stimulsoft.Controls.StiTextBox AliasTextBox;
		private Stimulsoft.Controls.StiButton OKButton;
		private Stimulsoft.Controls.StiButton CancelBtn;

		public MXAddFoundUnitForm(MXGroup Groups, TreeView GroupsTreeView, string IP)
		{
			m_GroupsTreeView = GroupsTreeView;
			m_IP = IP;
			System.Windows.Forms.Label GroupLabel = new System.Windows.Forms.Label();
			System.Windows.Forms.Label AliasLabel = new System.Windows.Forms.Label();
			this.GroupComboBox = new Stimulsoft.Controls.StiComboBox();
			this.AliasTextBox = new Stimulsoft.Controls.StiTextBox();
			this.OKButton = new Stimulsoft.Controls.StiButton();
			this.CancelBtn = new Stimulsoft.Controls.StiButton();
			GroupLabel.Location = new System.Drawing.Point(8, 19);
			GroupLabel.Size = new System.Drawing.Size(72, 16);
			GroupLabel.Text = "Group:";
			AliasLabel.Location = new System.Drawing.Point(8, 51);
			AliasLabel.Size = new System.Drawing.Size(72, 16);
			AliasLabel.Text = "Unit Alias:";
			this.GroupComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.GroupComboBox.Location = new System.Drawing.Point(88, 16);
			this.GroupComboBox.Size = new System.Drawing.Size(200, 21);
			foreach (TreeNode Node in GroupsTreeView.Nodes)
				AddGroupNodes(Node, "");
			if (this.GroupComboBox.Items.Count > 0)
				this.GroupComboBox.SelectedIndex = 0;
			this.AliasTextBox.Location = new System.Drawing.Point(88, 48);
			this.AliasTextBox.Size = new System.Drawing.Size(200, 20);
			// The alias starts as the address itself, so pressing Add without editing names the
			// unit after its address.
			this.AliasTextBox.Text = IP;
			this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OKButton.Location = new System.Drawing.Point(88, 84);
			this.OKButton.Size = new System.Drawing.Size(64, 24);
			this.OKButton.Text = "Add";
			this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
			this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelBtn.Location = new System.Drawing.Point(160, 84);
			this.CancelBtn.Size = new System.Drawing.Size(64, 24);
			this.CancelBtn.Text = "Cancel";
			this.AcceptButton = this.OKButton;
			this.CancelButton = this.CancelBtn;
			this.ClientSize = new System.Drawing.Size(296, 118);
			this.Controls.AddRange(new Control[] { GroupLabel, AliasLabel, this.GroupComboBox, this.AliasTextBox, this.OKButton, this.CancelBtn });
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "MXAddFoundUnitForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Add Unit " + IP;
		}

		/// <summary>
		/// Lists the group nodes of the tree, each indented under its parent.
		/// </summary>
		private void AddGroupNodes(TreeNode Node, string Indent)
		{
			// Nodes whose Tag is not an MXGroup, such as unit nodes, are skipped together with all
			// their children.
			if (!(Node.Tag is MXGroup))
				return;
			m_GroupNodes.Add(Node);
			GroupComboBox.Items.Add(Indent + ((MXGroup)Node.Tag).GroupAlias);
			foreach (TreeNode Child in Node.Nodes)
				AddGroupNodes(Child, Indent + "   ");
		}

		private void OKButton_Click(object sender, System.EventArgs e)
		{
			// Relies on the tree holding at least one group, so that an entry is selected; the
			// index then picks the matching node through m_GroupNodes.
			TreeNode GroupNode = (TreeNode)m_GroupNodes[GroupComboBox.SelectedIndex];
			MXUnit Unit = new MXUnit(AliasTextBox.Text, m_IP);
			MXWatcherGroups.AddUnit((MXGroup)GroupNode.Tag, Unit);
			// Saving right after the add writes the new unit to the groups file at once.
			MXWatcherGroups.SaveUnitsToXML();
			// The new node is tagged with the unit, the same way AddGroupNodes tells group nodes
			// apart by their Tag.
			TreeNode UnitNode = new TreeNode(Unit.Alias, 1, 1);
			UnitNode.Tag = Unit;
			GroupNode.Nodes.Add(UnitNode);
		}
	}
}
