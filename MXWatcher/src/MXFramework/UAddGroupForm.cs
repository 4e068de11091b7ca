/*
 * Collects a group name and description in a modal dialog that the caller reads back after it
 * closes.
 */
using System;
using System.Windows.Forms;
using Stimulsoft.Controls;

namespace MXFramework
{
	/// <summary>
	/// Asks for the name and description of a new group, or edits those of a group.
	/// </summary>
	public class UAddGroupForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private Stimulsoft.Controls.StiTextBox GroupTextBox;
		private Stimulsoft.Controls.StiTextBox DescTextBox;
		private Stimulsoft.Controls.StiButton OKButton;
		private Stimulsoft.Controls.StiButton CancelBtn;

		/// <summary>
		/// The empty strings start a new group with blank fields.
		/// </summary>
		public UAddGroupForm() : this("", "")
		{
		}

		public UAddGroupForm(string GroupAlias, string GroupDescription)
		{
			InitializeComponent();
			GroupTextBox.Text = GroupAlias;
			DescTextBox.Text = GroupDescription;
		}

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.GroupTextBox = new Stimulsoft.Controls.StiTextBox();
			this.DescTextBox = new Stimulsoft.Controls.StiTextBox();
			this.OKButton = new Stimulsoft.Controls.StiButton();
			this.CancelBtn = new Stimulsoft.Controls.StiButton();
			this.SuspendLayout();
			this.label1.Location = new System.Drawing.Point(8, 32);
			this.label1.Size = new System.Drawing.Size(80, 16);
			this.label1.Text = "Group Name:";
			this.label2.Location = new System.Drawing.Point(8, 69);
			this.label2.Size = new System.Drawing.Size(80, 16);
			this.label2.Text = "Description:";
			this.GroupTextBox.Location = new System.Drawing.Point(88, 32);
			this.GroupTextBox.Name = "GroupTextBox";
			this.GroupTextBox.Size = new System.Drawing.Size(208, 20);
			this.GroupTextBox.TabIndex = 0;
			this.DescTextBox.Location = new System.Drawing.Point(88, 64);
			this.DescTextBox.Name = "DescTextBox";
			this.DescTextBox.Size = new System.Drawing.Size(208, 20);
			this.DescTextBox.TabIndex = 1;
			this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OKButton.Location = new System.Drawing.Point(88, 104);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(64, 24);
			this.OKButton.TabIndex = 2;
			this.OKButton.Text = "OK";
			this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelBtn.Location = new System.Drawing.Point(160, 104);
			this.CancelBtn.Name = "CancelBtn";
			this.CancelBtn.Size = new System.Drawing.Size(64, 24);
			this.CancelBtn.TabIndex = 3;
			this.CancelBtn.Text = "Cancel";
			this.AcceptButton = this.OKButton;
			this.CancelButton = this.CancelBtn;
			this.ClientSize = new System.Drawing.Size(304, 133);
			this.Controls.AddRange(new Control[] { this.label1, this.label2, this.GroupTextBox, this.DescTextBox, this.OKButton, this.CancelBtn });
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "UAddGroupForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Group";
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Read this after ShowDialog returns; the form is then hidden, not disposed, so the text
		/// is still there.
		/// </summary>
		public string NewGroupText
		{
			get { return GroupTextBox.Text; }
		}

		public string NewGroupDesc
		{
			get { return DescTextBox.Text; }
		}
	}
}
