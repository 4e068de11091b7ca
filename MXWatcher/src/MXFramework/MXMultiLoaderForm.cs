/*
 * Loads one chosen file into each unit of a collection in list order, all on the UI thread. The
 * constructor adds one list row per unit in the collection's order, so row i always describes
 * m_Units[i]. Browse only fills the path box. Send walks the units, calls the loader matching the
 * path, and writes each unit's progress into the State column of its row. The local IP is passed
 * only to MXSoftwareLoader.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Stimulsoft.Controls;

namespace MXFramework
{
	/// <summary>
	/// Loads one software version to every unit of a group, one after the other: an .mxn file
	/// through NewSWLoader, any other file through MXSoftwareLoader, as Technician Mode does.
	/// </summary>
	public class MXMultiLoaderForm : System.Windows.Forms.Form
	{
		private string m_LocalIP;
		private MXUnitCollection m_Units;
		private System.Windows.Forms.ListView UnitsListView;
		private Stimulsoft.Controls.StiTextBox FilePathTextBox;
		private Stimulsoft.Controls.StiButton BrowseButton;
		private Stimulsoft.Controls.StiButton SendButton;
		private Stimulsoft.Controls.StiButton CloseButton;

		public MXMultiLoaderForm(string LocalIP, MXUnitCollection Units)
		{
			m_LocalIP = LocalIP;
			m_Units = Units;
			this.UnitsListView = new System.Windows.Forms.ListView();
			this.FilePathTextBox = new Stimulsoft.Controls.StiTextBox();
			this.BrowseButton = new Stimulsoft.Controls.StiButton();
			this.SendButton = new Stimulsoft.Controls.StiButton();
			this.CloseButton = new Stimulsoft.Controls.StiButton();
			this.UnitsListView.Columns.Add("Unit", 140);
			this.UnitsListView.Columns.Add("IP Address", 110);
			this.UnitsListView.Columns.Add("State", 110);
			this.UnitsListView.FullRowSelect = true;
			this.UnitsListView.Location = new System.Drawing.Point(8, 8);
			this.UnitsListView.Size = new System.Drawing.Size(376, 176);
			this.UnitsListView.View = System.Windows.Forms.View.Details;
			foreach (MXUnit Unit in Units)
			{
				ListViewItem Item = new ListViewItem(Unit.Alias);
				Item.SubItems.Add(Unit.IP);
				Item.SubItems.Add("");
				this.UnitsListView.Items.Add(Item);
			}
			this.FilePathTextBox.Location = new System.Drawing.Point(8, 194);
			this.FilePathTextBox.Name = "FilePathTextBox";
			this.FilePathTextBox.Size = new System.Drawing.Size(296, 20);
			this.BrowseButton.Location = new System.Drawing.Point(312, 192);
			this.BrowseButton.Size = new System.Drawing.Size(72, 24);
			this.BrowseButton.Text = "Browse";
			this.BrowseButton.Click += new System.EventHandler(this.BrowseButton_Click);
			this.SendButton.Location = new System.Drawing.Point(8, 224);
			this.SendButton.Size = new System.Drawing.Size(72, 24);
			this.SendButton.Text = "Send";
			this.SendButton.Click += new System.EventHandler(this.SendButton_Click);
			this.CloseButton.Location = new System.Drawing.Point(312, 224);
			this.CloseButton.Size = new System.Drawing.Size(72, 24);
			this.CloseButton.Text = "Close";
			this.CloseButton.Click += new System.EventHandler(this.CloseButton_Click);
			this.ClientSize = new System.Drawing.Size(392, 256);
			this.Controls.AddRange(new Control[] { this.UnitsListView, this.FilePathTextBox, this.BrowseButton, this.SendButton, this.CloseButton });
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "MXMultiLoaderForm";
			this.Text = "Load Version";
		}

		private void BrowseButton_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog FileDialog = new OpenFileDialog();
			// The dialog starts in the working folder and offers .mxn and .bin files before all
			// files.
			FileDialog.InitialDirectory = Directory.GetCurrentDirectory();
			FileDialog.Filter = "Software files (*.mxn;*.bin)|*.mxn;*.bin|All files (*.*)|*.*";
			if (FileDialog.ShowDialog() == DialogResult.OK)
				FilePathTextBox.Text = FileDialog.FileName;
		}

		private void SendButton_Click(object sender, System.EventArgs e)
		{
			// The button stays disabled until every unit in the collection has been tried.
			SendButton.Enabled = false;
			for (int i = 0; i < m_Units.Count; i++)
			{
				UnitsListView.Items[i].SubItems[2].Text = "Sending...";
				// The loop runs on the UI thread and blocks painting, so this Refresh is what
				// makes "Sending..." appear before the load starts.
				UnitsListView.Refresh();
				// The test is case-sensitive and matches ".mxn" anywhere after the first
				// character. So C:\sw\a.mxn goes to NewSWLoader, while a.MXN or a .bin path goes
				// to MXSoftwareLoader.
				if (FilePathTextBox.Text.IndexOf(".mxn") > 0)
				{
					NewSWLoader Loader = new NewSWLoader();
					Loader.NFilePath = FilePathTextBox.Text;
					Loader.NRemoteIP = m_Units[i].IP;
					// SendSW reports its own failures in a message box and returns nothing, so the
					// row reads "Sent" once it returns either way.
					Loader.SendSW();
				}
				else
					new MXSoftwareLoader().SendSoftware(new SoftwareLoaderVars(m_LocalIP, m_Units[i].IP, FilePathTextBox.Text, m_Units[i].Alias));
				UnitsListView.Items[i].SubItems[2].Text = "Sent";
			}
			SendButton.Enabled = true;
		}

		private void CloseButton_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
