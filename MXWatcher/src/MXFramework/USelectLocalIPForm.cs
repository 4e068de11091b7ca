/*
 * Offers a fixed list of local addresses in a drop-down and preselects the default one, falling
 * back to the first entry. The caller shows it modally and, on OK, reads the choice from
 * SelectedIPAddress.
 */
using System.Windows.Forms;
using Stimulsoft.Controls;

namespace MXFramework
{
	/// <summary>
	/// Picks the local address that the units are talked to from.
	/// </summary>
	public class USelectLocalIPForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private Stimulsoft.Controls.StiComboBox IPComboBox;
		private Stimulsoft.Controls.StiButton OKButton;
		private Stimulsoft.Controls.StiButton CancelBtn;

		public USelectLocalIPForm(string[] IPAddresses, string DefaultIPAddress)
		{
			this.label1 = new System.Windows.Forms.Label();
			this.IPComboBox = new Stimulsoft.Controls.StiComboBox();
			this.OKButton = new Stimulsoft.Controls.StiButton();
			this.CancelBtn = new Stimulsoft.Controls.StiButton();
			this.label1.Location = new System.Drawing.Point(8, 19);
			this.label1.Size = new System.Drawing.Size(80, 16);
			this.label1.Text = "Local IP:";
			// DropDownList lets the user pick only from the given addresses, not type a new one.
			this.IPComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.IPComboBox.Location = new System.Drawing.Point(88, 16);
			this.IPComboBox.Name = "IPComboBox";
			this.IPComboBox.Size = new System.Drawing.Size(160, 21);
			this.IPComboBox.Items.AddRange(IPAddresses);
			// IndexOf gives -1 when DefaultIPAddress is not among IPAddresses, for instance when
			// it is null. The next check then selects index 0, so with three addresses and a
			// missing default the first one is shown.
			this.IPComboBox.SelectedIndex = System.Array.IndexOf(IPAddresses, DefaultIPAddress);
			// With an empty array nothing can be selected and the index stays -1.
			if (this.IPComboBox.SelectedIndex < 0 && IPAddresses.Length > 0)
				this.IPComboBox.SelectedIndex = 0;
			this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OKButton.Location = new System.Drawing.Point(88, 52);
			this.OKButton.Size = new System.Drawing.Size(64, 24);
			this.OKButton.Text = "OK";
			this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelBtn.Location = new System.Drawing.Point(160, 52);
			this.CancelBtn.Size = new System.Drawing.Size(64, 24);
			this.CancelBtn.Text = "Cancel";
			this.AcceptButton = this.OKButton;
			this.CancelButton = this.CancelBtn;
			this.ClientSize = new System.Drawing.Size(264, 86);
			this.Controls.AddRange(new Control[] { this.label1, this.IPComboBox, this.OKButton, this.CancelBtn });
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "USelectLocalIPForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Select Local IP";
		}

		public string SelectedIPAddress
		{
			// Returns the text of the selected entry, which in a drop-down list is the chosen
			// address.
			get { return IPComboBox.Text; }
		}
	}
}
