/*
 * Lets a technician reset a remote unit or push software to it, both addressed by the IP typed
 * into UnitIPTextBox. Reset sends a reset-channel command through a new MXCommunicator. Send
 * Software picks one of two loaders from the file path text, and Browse fills that path from a
 * file dialog. OK only sets the dialog result.
 */
using MXFramework;
using System;
using System.IO;
using System.Windows.Forms;

namespace MXWatcher
{
	/// <summary>
	/// Summary description for MXTechnicianModeForm.
	/// </summary>
	public class MXTechnicianModeForm : Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private Stimulsoft.Controls.StiButton ResetUnitButton;
		private Stimulsoft.Controls.StiTextBox UnitIPTextBox;
		private Stimulsoft.Controls.StiGroupBox stiGroupBox1;
		private Stimulsoft.Controls.StiButton SendSoftwareButton;
		private Stimulsoft.Controls.StiButton BrowseButton;
		private Stimulsoft.Controls.StiTextBox SWFilePathTextBox;
		private Stimulsoft.Controls.StiButton OKButton;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public MXTechnicianModeForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.ResetUnitButton = new Stimulsoft.Controls.StiButton();
			this.UnitIPTextBox = new Stimulsoft.Controls.StiTextBox();
			this.stiGroupBox1 = new Stimulsoft.Controls.StiGroupBox();
			this.SendSoftwareButton = new Stimulsoft.Controls.StiButton();
			this.BrowseButton = new Stimulsoft.Controls.StiButton();
			this.SWFilePathTextBox = new Stimulsoft.Controls.StiTextBox();
			this.OKButton = new Stimulsoft.Controls.StiButton();
			this.stiGroupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(29, 28);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(57, 18);
			this.label1.TabIndex = 0;
			this.label1.Text = "Unit IP:";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(19, 31);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(96, 19);
			this.label2.TabIndex = 0;
			this.label2.Text = "SW File Path:";
			// 
			// ResetUnitButton
			// 
			this.ResetUnitButton.Location = new System.Drawing.Point(250, 21);
			this.ResetUnitButton.Name = "ResetUnitButton";
			this.ResetUnitButton.Size = new System.Drawing.Size(86, 27);
			this.ResetUnitButton.TabIndex = 5;
			this.ResetUnitButton.Text = "Reset Unit";
			this.ResetUnitButton.UseVisualStyleBackColor = false;
			this.ResetUnitButton.Click += new System.EventHandler(this.ResetUnitButton_Click);
			// 
			// UnitIPTextBox
			// 
			this.UnitIPTextBox.Location = new System.Drawing.Point(77, 23);
			this.UnitIPTextBox.Name = "UnitIPTextBox";
			this.UnitIPTextBox.Size = new System.Drawing.Size(163, 22);
			this.UnitIPTextBox.TabIndex = 6;
			// 
			// stiGroupBox1
			// 
			this.stiGroupBox1.Controls.Add(this.SendSoftwareButton);
			this.stiGroupBox1.Controls.Add(this.BrowseButton);
			this.stiGroupBox1.Controls.Add(this.SWFilePathTextBox);
			this.stiGroupBox1.Controls.Add(this.label2);
			this.stiGroupBox1.Location = new System.Drawing.Point(10, 55);
			this.stiGroupBox1.Name = "stiGroupBox1";
			this.stiGroupBox1.Padding = new System.Windows.Forms.Padding(6, 16, 6, 6);
			this.stiGroupBox1.ResHeight = 0;
			this.stiGroupBox1.Size = new System.Drawing.Size(499, 111);
			this.stiGroupBox1.TabIndex = 7;
			this.stiGroupBox1.Text = "Software Loader";
			// 
			// SendSoftwareButton
			// 
			this.SendSoftwareButton.Location = new System.Drawing.Point(202, 65);
			this.SendSoftwareButton.Name = "SendSoftwareButton";
			this.SendSoftwareButton.Size = new System.Drawing.Size(105, 27);
			this.SendSoftwareButton.TabIndex = 3;
			this.SendSoftwareButton.Text = "Send Software";
			this.SendSoftwareButton.UseVisualStyleBackColor = false;
			this.SendSoftwareButton.Click += new System.EventHandler(this.SendSoftwareButton_Click);
			// 
			// BrowseButton
			// 
			this.BrowseButton.Location = new System.Drawing.Point(413, 24);
			this.BrowseButton.Name = "BrowseButton";
			this.BrowseButton.Size = new System.Drawing.Size(67, 28);
			this.BrowseButton.TabIndex = 2;
			this.BrowseButton.Text = "Browse";
			this.BrowseButton.UseVisualStyleBackColor = false;
			this.BrowseButton.Click += new System.EventHandler(this.BrowseButton_Click);
			// 
			// SWFilePathTextBox
			// 
			this.SWFilePathTextBox.Location = new System.Drawing.Point(106, 28);
			this.SWFilePathTextBox.Name = "SWFilePathTextBox";
			this.SWFilePathTextBox.Size = new System.Drawing.Size(297, 22);
			this.SWFilePathTextBox.TabIndex = 1;
			// 
			// OKButton
			// 
			this.OKButton.Location = new System.Drawing.Point(221, 175);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(77, 28);
			this.OKButton.TabIndex = 8;
			this.OKButton.Text = "OK";
			this.OKButton.UseVisualStyleBackColor = false;
			this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
			// 
			// MXTechnicianModeForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
			this.ClientSize = new System.Drawing.Size(534, 218);
			this.Controls.Add(this.OKButton);
			this.Controls.Add(this.stiGroupBox1);
			this.Controls.Add(this.UnitIPTextBox);
			this.Controls.Add(this.ResetUnitButton);
			this.Controls.Add(this.label1);
			this.Name = "MXTechnicianModeForm";
			this.Text = "Technician Mode";
			this.stiGroupBox1.ResumeLayout(false);
			this.stiGroupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void ResetUnitButton_Click(object sender, System.EventArgs e)
		{
			// A new communicator is built on each click for the typed IP on port 2901, with the
			// local IP taken from the watcher configuration.
			MXCommunicator MX = new MXCommunicator(UnitIPTextBox.Text, 2901);

			MX.LocalIP  = MXWatcherConfigGetter.GetConfig().LocalIPAddress;

			MXMessageClasses.ResetChannelMXCommandMessage ResetChannel_MXMsg = new MXMessageClasses.ResetChannelMXCommandMessage();
			ResetChannel_MXMsg.ChannelID = 170;
			MX.SendMXMessage(ResetChannel_MXMsg, UnitIPTextBox.Text, false);
		}

		private void OKButton_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
		}

		private void SendSoftwareButton_Click(object sender, System.EventArgs e)
		{
			NewSWLoader loader = null;
			MXSoftwareLoader LoaderObject = new MXSoftwareLoader();
			System.Threading.Thread SWThread = null;
			System.Threading.ThreadStart process = null;
			// IndexOf is case-sensitive and must find ".mxn" past the first character:
			// "C:\sw\a.mxn" (index 8) goes to NewSWLoader, while "a.MXN" or any ".bin" path goes
			// to the other loader.
			if (SWFilePathTextBox.Text != null && SWFilePathTextBox.Text.IndexOf(".mxn") > 0)
			{			
				loader = new NewSWLoader();
				process = new System.Threading.ThreadStart(loader.SendSW);
				SWThread = new System.Threading.Thread(process);
			
				// Path and IP are set before Start so the thread sees them; the handler returns
				// without waiting for the load.
				loader.NFilePath = SWFilePathTextBox.Text;
				loader.NRemoteIP = UnitIPTextBox.Text;
				SWThread.Start();
			}
			else
			{
				SoftwareLoaderVars SLVars = new SoftwareLoaderVars(MXWatcherConfigGetter.GetConfig().LocalIPAddress, UnitIPTextBox.Text, SWFilePathTextBox.Text,"");
				// This loader is called on the UI thread itself.
				LoaderObject.SendSoftware(SLVars);
			}
		}

		private void BrowseButton_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog openFileDialog1 = new OpenFileDialog();

			openFileDialog1.InitialDirectory = Directory.GetCurrentDirectory();
			openFileDialog1.Filter = "MXN/BIN Software Files (*.mxn;*.bin)|*.mxn;*.bin";
			openFileDialog1.FilterIndex = 1 ;
			// RestoreDirectory resets the working directory after the dialog closes, so each
			// Browse opens in the same folder.
			openFileDialog1.RestoreDirectory = true ;

			if(openFileDialog1.ShowDialog() == DialogResult.OK)
			{
				SWFilePathTextBox.Text = openFileDialog1.FileName;
			}
		}
	}
}
