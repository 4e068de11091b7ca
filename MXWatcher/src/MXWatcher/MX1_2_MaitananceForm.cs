/*
 * Provides one unit's maintenance tab, which sends a software image to the unit and edits its
 * control and, when present, media network settings. GotSelected fills the controls from the saved
 * configuration and from the data packs held on m_Unit. The Apply handlers write the controls into
 * a command message's DataPack, send it through m_Unit.Communicator, and copy the pack back onto
 * m_Unit only when the send succeeds. SendButton_Click starts a loader on a separate thread and
 * then polls the unit's status on the UI thread until the download finishes or a status request
 * fails. m_Unit is the state shared by every handler, and a successful control Apply changes the
 * address that all later messages, including software sends, go to.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using MXFramework;
using System.IO;
using MXMessageClasses;
using System.Net;

using MXMessageClasses.DataPacks;

using System.Threading;


namespace MXWatcher
{
	public class MX1_2_MaitananceForm : System.Windows.Forms.UserControl, IUITab
	{
		/// <summary>
		/// GetFormType returns this value, and nothing here reassigns it.
		/// </summary>
		MXFramework.MX1_2_FormType m_FormType       = MX1_2_FormType.MX1_2_MaintenanceFormType;

		/// <summary>
		/// The unit this tab works on. Every handler reads it, and all messages go out through its
		/// Communicator.
		/// </summary>
		private MXFramework.MXUnit m_Unit;
		private System.Windows.Forms.Label label1;
		private Stimulsoft.Controls.StiButton SendButton;
		private Stimulsoft.Controls.StiButton BrowseButton;
		private Stimulsoft.Controls.StiTextBox FilePath;
		private Stimulsoft.Controls.StiGroupBox SoftwareLoaderGroupBox;
		private Stimulsoft.Controls.StiGroupBox IPConfigGroupBox;
		private IPAddressControlLib.IPAddressControl IPAddressTextBox;
		private Stimulsoft.Controls.StiComboBox PhyModeComboBox;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private IPAddressControlLib.IPAddressControl GateWayTextBox;
		private IPAddressControlLib.IPAddressControl MaskTextBox;
		private System.Windows.Forms.Label label5;
		private Stimulsoft.Controls.StiButton IPConfigApplyButton;
		private Stimulsoft.Controls.StiGroupBox IpSreamingGroupBox;
		private Stimulsoft.Controls.StiButton IpSreamingIPConfigApplyButton;
		private System.Windows.Forms.Label label6;
		private Stimulsoft.Controls.StiComboBox IpStreamingPhyModeComboBox;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label9;
		private IPAddressControlLib.IPAddressControl IpStreamingGateWayTextBox;
		private IPAddressControlLib.IPAddressControl IpStreamingMaskTextBox;
		private IPAddressControlLib.IPAddressControl IpStreamingIPAddressTextBox;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// InitializeComponent must run first because it creates the controls that GotSelected
		/// fills. m_Unit must be assigned before GotSelected because GotSelected reads it.
		/// </summary>
		public MX1_2_MaitananceForm(MXFramework.MXUnit Unit)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			
			// Variable initialization
			m_Unit = Unit;			
			// The UI is filled at construction too, so the tab shows the unit's data before it is
			// first selected.
			GotSelected();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.SendButton = new Stimulsoft.Controls.StiButton();
			this.BrowseButton = new Stimulsoft.Controls.StiButton();
			this.FilePath = new Stimulsoft.Controls.StiTextBox();
			this.SoftwareLoaderGroupBox = new Stimulsoft.Controls.StiGroupBox();
			this.IPConfigGroupBox = new Stimulsoft.Controls.StiGroupBox();
			this.IPConfigApplyButton = new Stimulsoft.Controls.StiButton();
			this.label5 = new System.Windows.Forms.Label();
			this.PhyModeComboBox = new Stimulsoft.Controls.StiComboBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.GateWayTextBox = new IPAddressControlLib.IPAddressControl();
			this.MaskTextBox = new IPAddressControlLib.IPAddressControl();
			this.IPAddressTextBox = new IPAddressControlLib.IPAddressControl();
			this.IpSreamingGroupBox = new Stimulsoft.Controls.StiGroupBox();
			this.IpSreamingIPConfigApplyButton = new Stimulsoft.Controls.StiButton();
			this.label6 = new System.Windows.Forms.Label();
			this.IpStreamingPhyModeComboBox = new Stimulsoft.Controls.StiComboBox();
			this.label7 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.IpStreamingGateWayTextBox = new IPAddressControlLib.IPAddressControl();
			this.IpStreamingMaskTextBox = new IPAddressControlLib.IPAddressControl();
			this.IpStreamingIPAddressTextBox = new IPAddressControlLib.IPAddressControl();
			this.SoftwareLoaderGroupBox.SuspendLayout();
			this.IPConfigGroupBox.SuspendLayout();
			this.IpSreamingGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 16);
			this.label1.TabIndex = 2;
			this.label1.Text = "Software Path:";
			// 
			// SendButton
			// 
			this.SendButton.Location = new System.Drawing.Point(96, 80);
			this.SendButton.Name = "SendButton";
			this.SendButton.Size = new System.Drawing.Size(64, 24);
			this.SendButton.TabIndex = 1;
			this.SendButton.Text = "Send";
			this.SendButton.UseVisualStyleBackColor = false; 
			this.SendButton.Click += new System.EventHandler(this.SendButton_Click);
			// 
			// BrowseButton
			// 
			this.BrowseButton.Location = new System.Drawing.Point(224, 48);
			this.BrowseButton.Name = "BrowseButton";
			this.BrowseButton.Size = new System.Drawing.Size(56, 24);
			this.BrowseButton.TabIndex = 2;
			this.BrowseButton.Text = "Browse";
			this.BrowseButton.UseVisualStyleBackColor = false; 
			this.BrowseButton.Click += new System.EventHandler(this.BrowseButton_Click);
			// 
			// FilePath
			// 
			this.FilePath.Location = new System.Drawing.Point(24, 48);
			this.FilePath.Name = "FilePath";
			this.FilePath.Size = new System.Drawing.Size(184, 20);
			this.FilePath.TabIndex = 3;
			// 
			// SoftwareLoaderGroupBox
			// 
			this.SoftwareLoaderGroupBox.Controls.Add(this.BrowseButton);
			this.SoftwareLoaderGroupBox.Controls.Add(this.FilePath);
			this.SoftwareLoaderGroupBox.Controls.Add(this.label1);
			this.SoftwareLoaderGroupBox.Controls.Add(this.SendButton);
			this.SoftwareLoaderGroupBox.Location = new System.Drawing.Point(24, 24);
			this.SoftwareLoaderGroupBox.Name = "SoftwareLoaderGroupBox";
			this.SoftwareLoaderGroupBox.Padding = new System.Windows.Forms.Padding(6, 16, 6, 6);
			this.SoftwareLoaderGroupBox.ResHeight = 0;
			this.SoftwareLoaderGroupBox.Size = new System.Drawing.Size(296, 120);
			this.SoftwareLoaderGroupBox.TabIndex = 1;
			this.SoftwareLoaderGroupBox.Text = "Software Loader";
			// 
			// IPConfigGroupBox
			// 
			this.IPConfigGroupBox.Controls.Add(this.IPConfigApplyButton);
			this.IPConfigGroupBox.Controls.Add(this.label5);
			this.IPConfigGroupBox.Controls.Add(this.PhyModeComboBox);
			this.IPConfigGroupBox.Controls.Add(this.label4);
			this.IPConfigGroupBox.Controls.Add(this.label3);
			this.IPConfigGroupBox.Controls.Add(this.label2);
			this.IPConfigGroupBox.Controls.Add(this.GateWayTextBox);
			this.IPConfigGroupBox.Controls.Add(this.MaskTextBox);
			this.IPConfigGroupBox.Controls.Add(this.IPAddressTextBox);
			this.IPConfigGroupBox.Location = new System.Drawing.Point(32, 165);
			this.IPConfigGroupBox.Name = "IPConfigGroupBox";
			this.IPConfigGroupBox.Padding = new System.Windows.Forms.Padding(6, 16, 6, 6);
			this.IPConfigGroupBox.ResHeight = 0;
			this.IPConfigGroupBox.Size = new System.Drawing.Size(288, 204);
			this.IPConfigGroupBox.TabIndex = 2;
			this.IPConfigGroupBox.Text = "Contol IP Configuration";
			// 
			// IPConfigApplyButton
			// 
			this.IPConfigApplyButton.Location = new System.Drawing.Point(109, 172);
			this.IPConfigApplyButton.Name = "IPConfigApplyButton";
			this.IPConfigApplyButton.Size = new System.Drawing.Size(62, 23);
			this.IPConfigApplyButton.TabIndex = 9;
			this.IPConfigApplyButton.Text = "Apply";
			this.IPConfigApplyButton.UseVisualStyleBackColor = true;
			this.IPConfigApplyButton.Click += new System.EventHandler(this.IPConfigApplyButton_Click);
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(22, 145);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(58, 13);
			this.label5.TabIndex = 8;
			this.label5.Text = "Phy Mode:";
			// 
			// PhyModeComboBox
			// 
			this.PhyModeComboBox.FormattingEnabled = true;
			this.PhyModeComboBox.Items.AddRange(new object[] {
            "Auto",
            "FD10",
            "FD100",
            "HD10",
            "HD100"});
			this.PhyModeComboBox.Location = new System.Drawing.Point(118, 141);
			this.PhyModeComboBox.Name = "PhyModeComboBox";
			this.PhyModeComboBox.Size = new System.Drawing.Size(133, 21);
			this.PhyModeComboBox.TabIndex = 7;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(22, 110);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(52, 13);
			this.label4.TabIndex = 6;
			this.label4.Text = "Gateway:";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(22, 79);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(73, 13);
			this.label3.TabIndex = 5;
			this.label3.Text = "Subnet Mask:";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(22, 44);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(61, 13);
			this.label2.TabIndex = 4;
			this.label2.Text = "IP Address:";
			// 
			// GateWayTextBox
			// 
			this.GateWayTextBox.BackColor = System.Drawing.SystemColors.Window;
			this.GateWayTextBox.Location = new System.Drawing.Point(118, 106);
			this.GateWayTextBox.MinimumSize = new System.Drawing.Size(136, 20);
			this.GateWayTextBox.Name = "GateWayTextBox";
			this.GateWayTextBox.ReadOnly = false;
			this.GateWayTextBox.Size = new System.Drawing.Size(136, 20);
			this.GateWayTextBox.TabIndex = 3;
			// 
			// MaskTextBox
			// 
			this.MaskTextBox.BackColor = System.Drawing.SystemColors.Window;
			this.MaskTextBox.Location = new System.Drawing.Point(118, 75);
			this.MaskTextBox.MinimumSize = new System.Drawing.Size(136, 20);
			this.MaskTextBox.Name = "MaskTextBox";
			this.MaskTextBox.ReadOnly = false;
			this.MaskTextBox.Size = new System.Drawing.Size(136, 20);
			this.MaskTextBox.TabIndex = 1;
			// 
			// IPAddressTextBox
			// 
			this.IPAddressTextBox.BackColor = System.Drawing.SystemColors.Window;
			this.IPAddressTextBox.Location = new System.Drawing.Point(118, 40);
			this.IPAddressTextBox.MinimumSize = new System.Drawing.Size(136, 20);
			this.IPAddressTextBox.Name = "IPAddressTextBox";
			this.IPAddressTextBox.ReadOnly = false;
			this.IPAddressTextBox.Size = new System.Drawing.Size(136, 20);
			this.IPAddressTextBox.TabIndex = 0;
			// 
			// IpSreamingGroupBox
			// 
			this.IpSreamingGroupBox.Controls.Add(this.IpSreamingIPConfigApplyButton);
			this.IpSreamingGroupBox.Controls.Add(this.label6);
			this.IpSreamingGroupBox.Controls.Add(this.IpStreamingPhyModeComboBox);
			this.IpSreamingGroupBox.Controls.Add(this.label7);
			this.IpSreamingGroupBox.Controls.Add(this.label8);
			this.IpSreamingGroupBox.Controls.Add(this.label9);
			this.IpSreamingGroupBox.Controls.Add(this.IpStreamingGateWayTextBox);
			this.IpSreamingGroupBox.Controls.Add(this.IpStreamingMaskTextBox);
			this.IpSreamingGroupBox.Controls.Add(this.IpStreamingIPAddressTextBox);
			this.IpSreamingGroupBox.Location = new System.Drawing.Point(354, 165);
			this.IpSreamingGroupBox.Name = "IpSreamingGroupBox";
			this.IpSreamingGroupBox.Padding = new System.Windows.Forms.Padding(6, 16, 6, 6);
			this.IpSreamingGroupBox.ResHeight = 0;
			this.IpSreamingGroupBox.Size = new System.Drawing.Size(288, 204);
			this.IpSreamingGroupBox.TabIndex = 2;
			this.IpSreamingGroupBox.Text = "Media IP Configuration";
			this.IpSreamingGroupBox.Visible = false;
			// 
			// IpSreamingIPConfigApplyButton
			// 
			this.IpSreamingIPConfigApplyButton.Location = new System.Drawing.Point(109, 172);
			this.IpSreamingIPConfigApplyButton.Name = "IpSreamingIPConfigApplyButton";
			this.IpSreamingIPConfigApplyButton.Size = new System.Drawing.Size(62, 23);
			this.IpSreamingIPConfigApplyButton.TabIndex = 9;
			this.IpSreamingIPConfigApplyButton.Text = "Apply";
			this.IpSreamingIPConfigApplyButton.UseVisualStyleBackColor = true;
			this.IpSreamingIPConfigApplyButton.Click += new System.EventHandler(this.IpSreamingIPConfigApplyButton_Click);
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(22, 145);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(58, 13);
			this.label6.TabIndex = 8;
			this.label6.Text = "Phy Mode:";
			// 
			// IpStreamingPhyModeComboBox
			// 
			this.IpStreamingPhyModeComboBox.FormattingEnabled = true;
			this.IpStreamingPhyModeComboBox.Items.AddRange(new object[] {
            "Auto",
            "FD10",
            "FD100",
            "HD10",
            "HD100"});
			this.IpStreamingPhyModeComboBox.Location = new System.Drawing.Point(118, 141);
			this.IpStreamingPhyModeComboBox.Name = "IpStreamingPhyModeComboBox";
			this.IpStreamingPhyModeComboBox.Size = new System.Drawing.Size(133, 21);
			this.IpStreamingPhyModeComboBox.TabIndex = 7;
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(22, 110);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(52, 13);
			this.label7.TabIndex = 6;
			this.label7.Text = "Gateway:";
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(22, 79);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(73, 13);
			this.label8.TabIndex = 5;
			this.label8.Text = "Subnet Mask:";
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(22, 44);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(61, 13);
			this.label9.TabIndex = 4;
			this.label9.Text = "IP Address:";
			// 
			// IpStreamingGateWayTextBox
			// 
			this.IpStreamingGateWayTextBox.BackColor = System.Drawing.SystemColors.Window;
			this.IpStreamingGateWayTextBox.Location = new System.Drawing.Point(118, 106);
			this.IpStreamingGateWayTextBox.MinimumSize = new System.Drawing.Size(136, 20);
			this.IpStreamingGateWayTextBox.Name = "IpStreamingGateWayTextBox";
			this.IpStreamingGateWayTextBox.ReadOnly = false;
			this.IpStreamingGateWayTextBox.Size = new System.Drawing.Size(136, 20);
			this.IpStreamingGateWayTextBox.TabIndex = 3;
			// 
			// IpStreamingMaskTextBox
			// 
			this.IpStreamingMaskTextBox.BackColor = System.Drawing.SystemColors.Window;
			this.IpStreamingMaskTextBox.Location = new System.Drawing.Point(118, 75);
			this.IpStreamingMaskTextBox.MinimumSize = new System.Drawing.Size(136, 20);
			this.IpStreamingMaskTextBox.Name = "IpStreamingMaskTextBox";
			this.IpStreamingMaskTextBox.ReadOnly = false;
			this.IpStreamingMaskTextBox.Size = new System.Drawing.Size(136, 20);
			this.IpStreamingMaskTextBox.TabIndex = 1;
			// 
			// IpStreamingIPAddressTextBox
			// 
			this.IpStreamingIPAddressTextBox.BackColor = System.Drawing.SystemColors.Window;
			this.IpStreamingIPAddressTextBox.Location = new System.Drawing.Point(118, 40);
			this.IpStreamingIPAddressTextBox.MinimumSize = new System.Drawing.Size(136, 20);
			this.IpStreamingIPAddressTextBox.Name = "IpStreamingIPAddressTextBox";
			this.IpStreamingIPAddressTextBox.ReadOnly = false;
			this.IpStreamingIPAddressTextBox.Size = new System.Drawing.Size(136, 20);
			this.IpStreamingIPAddressTextBox.TabIndex = 0;
			// 
			// MX1_2_MaitananceForm
			// 
			this.Controls.Add(this.IpSreamingGroupBox);
			this.Controls.Add(this.IPConfigGroupBox);
			this.Controls.Add(this.SoftwareLoaderGroupBox);
			this.Name = "MX1_2_MaitananceForm";
			this.Size = new System.Drawing.Size(720, 456);
			this.SoftwareLoaderGroupBox.ResumeLayout(false);
			this.SoftwareLoaderGroupBox.PerformLayout();
			this.IPConfigGroupBox.ResumeLayout(false);
			this.IPConfigGroupBox.PerformLayout();
			this.IpSreamingGroupBox.ResumeLayout(false);
			this.IpSreamingGroupBox.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		private void BrowseButton_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog dlg = new OpenFileDialog();
			
			// The dialog opens in the process's current directory. RestoreDirectory makes the
			// dialog put that directory back when it closes, so the next Browse starts in the same
			// place.
			dlg.InitialDirectory = Directory.GetCurrentDirectory();
			// The unit's boot loader type decides which image type can be picked: MXN for the new
			// loader, BIN otherwise.
			if (m_Unit.NewBootLoader())
				dlg.Filter = "MXN Software Files (*.MXN)|*.MXN";
			else
				dlg.Filter = "BIN Software Files (*.BIN)|*.BIN";

			dlg.FilterIndex = 1;
			dlg.RestoreDirectory = true;
			
			if(dlg.ShowDialog() == DialogResult.OK)
			{ 
				FilePath.Text = dlg.FileName;
				// The chosen path is saved to the configuration, and GotSelected loads it back
				// into FilePath.
				IMXWatcherConfig Config = MXFramework.MXWatcherConfigGetter.GetConfig();
				Config.VerFilePath = dlg.FileName;
				Config.SaveConfiguration();
			}

		}

		/// <summary>
		/// Runs the whole download inside this click handler: the loader thread sends the file
		/// while this method loops on status requests. It returns only when the unit reports
		/// completed or failed, or when a status request gets no reply.
		/// </summary>
		private void SendButton_Click(object sender, System.EventArgs e)
		{
			MXSoftwareLoader SWLoader = null;
			NewSWLoader NSWLoader = null;
			// An empty path makes the FileInfo constructor throw before the Exists check is
			// reached.
			FileInfo CurFile = new FileInfo(FilePath.Text);
			
			if (!CurFile.Exists)
			{
				MessageBox.Show("File does not exist!", "Error!");
				return;
			}
			
			// Only one of the two loader variables is created. The same NewBootLoader check is
			// repeated below to pick the thread start, so both checks must give the same answer.
			if (m_Unit.NewBootLoader())
				NSWLoader = new NewSWLoader();
			else
				SWLoader = new MXSoftwareLoader();

			IMXWatcherConfig Config = MXFramework.MXWatcherConfigGetter.GetConfig();

			// Prepare window for sending software
			this.Enabled = false;
			// This window stays open while the loop below runs. It is hidden on both the failure
			// exit and the normal exit.
			UDownloadStatusForm DownStatusForm = new UDownloadStatusForm();
			DownStatusForm.LabelText = MX1_2_DownStatConvertor.MX1_2_DownStatToString(MX1_2_DownStat.GUI_DWNLD_IN_PROGRESS);
			DownStatusForm.Show();	
			Application.DoEvents();

			StatusMXRequestMessage StatusMessage = new StatusMXRequestMessage();
			// The polling loop below reads DownloadStatus from this same pack and ends only when
			// it reads succeeded or failed, so the pack must stay a MX1_2_StatusDataPack.
			StatusMessage.DataPack = m_Unit.SaveToStatusDataPack();

			// Completion is judged from the unit's reported status, not from the loader thread,
			// which is never waited on here.
			Thread t = null;
			ParameterizedThreadStart ThreadStart = null;
			
			if (m_Unit.NewBootLoader())
			{
				ThreadStart NewThreadStart = new ThreadStart(NSWLoader.SendSW);
				t = new Thread(NewThreadStart);

				// The path and remote IP are set before t.Start() so the loader thread sees them
				// when SendSW begins.
				NSWLoader.NFilePath = FilePath.Text;
				NSWLoader.NRemoteIP = m_Unit.Communicator.IP ;
				t.Start();
			}
			else
			{
				ThreadStart = new ParameterizedThreadStart(SWLoader.SendSoftware);	
				t = new Thread(ThreadStart);
				// The older loader takes all its inputs as one SoftwareLoaderVars object passed to
				// the thread start.
				t.Start( new SoftwareLoaderVars(Config.LocalIPAddress, m_Unit.Communicator.IP, FilePath.Text, m_Unit.Alias));
			}
			
			// Periodically get unit status
			while (true)
			{			
				// The pack is checked before each request. The first pass therefore shows the
				// status copied from m_Unit, and later passes show whatever the pack holds after
				// the previous request.
				if (StatusMessage.DataPack != null)
				{
					DownStatusForm.LabelText   = MX1_2_DownStatConvertor.MX1_2_DownStatToString((StatusMessage.DataPack as MX1_2_StatusDataPack).DownloadStatus);
					if ( (StatusMessage.DataPack as MX1_2_StatusDataPack).DownloadStatus == MX1_2_DownStat.GUI_DWNLD_COMPLETED ||
						 (StatusMessage.DataPack as MX1_2_StatusDataPack).DownloadStatus == MX1_2_DownStat.GUI_DWNLD_FAILED )
					{
						// Download complete
						break;
					}
				}
				
				// If a status request gets no answer, the loop stops and the download is
				// abandoned.
				if (!m_Unit.Communicator.SendMXMessage(StatusMessage, true))
				{
					DownStatusForm.Hide();
					MessageBox.Show("Unit Isnt Responding To Status Messages", "Error");
					this.Enabled = true;
					return;
				}

				// With a 1500 ms sleep per pass, a download that reports completion after 30 s
				// takes about 20 passes of this loop.
				Application.DoEvents();
				// The unit's status is polled every 1.5 s. Application.DoEvents keeps the status
				// window painting between polls.
				System.Threading.Thread.Sleep(1500);
			}
				
			// Clear window
			DownStatusForm.Hide();
			// Any final status other than FAILED is reported as success.
			if ((StatusMessage.DataPack as MX1_2_StatusDataPack).DownloadStatus != MX1_2_DownStat.GUI_DWNLD_FAILED)
				MessageBox.Show("The software has been successfully sent", "Success");            
			else
				MessageBox.Show("Software send error", "Error");

			// Re-enabling is done here and on the no-response exit. Every path that returns after
			// the control was disabled turns it back on.
			this.Enabled = true;
			// Storing the final status and then forcing NOT_DOWNLOADING means the next Send does
			// not start from a finished status and stop after its first check.
			m_Unit.LoadFromStatusDataPack(StatusMessage.DataPack);
			(m_Unit.SaveToStatusDataPack() as MX1_2_StatusDataPack).DownloadStatus = MX1_2_DownStat.GUI_NO_DWNLD;
		}		

		/// <summary>
		/// Fills the control NIC fields from a pack. The phy mode text set here is converted back
		/// by SaveUIToDataPack, so the two converter calls need to round-trip.
		/// </summary>
		private void ProjectDataPackToUI(MX1_2_IPConfigDataPack DataPackToProject)
		{
			IPAddressTextBox.Text					= DataPackToProject.UnitIPAddress.ToString();
			MaskTextBox.Text						= DataPackToProject.SubnetMask.ToString();
			GateWayTextBox.Text					    = DataPackToProject.Gateway.ToString();
			PhyModeComboBox.Text					= MX1_2_IPPhyModeConvertor.MX1_2_IPPhyModeToString(DataPackToProject.PhyMode);
		}

		/// <summary>
		/// This fills the media NIC fields, the counterpart of ProjectDataPackToUI for the control
		/// NIC.
		/// </summary>
		private void ProjectIpStreamingDataPackToUI(MX1_2_IPConfigDataPack DataPackToProject)
		{
			IpStreamingIPAddressTextBox.Text = DataPackToProject.UnitIPAddress.ToString();
			IpStreamingMaskTextBox.Text = DataPackToProject.SubnetMask.ToString();
			IpStreamingGateWayTextBox.Text = DataPackToProject.Gateway.ToString();
			IpStreamingPhyModeComboBox.Text = MX1_2_IPPhyModeConvertor.MX1_2_IPPhyModeToString(DataPackToProject.PhyMode);
		}

		/// <summary>
		/// Because of ref, this writes straight into the caller's field, here the message's own
		/// DataPack, rather than into a copy.
		/// </summary>
		private void SaveUIToDataPack(ref MX1_2_IPConfigDataPack DataPackToSave)
		{
			// IPAddress.Parse throws FormatException on text that is not a valid address, so no
			// message is built or sent for malformed input.
			DataPackToSave.UnitIPAddress				= IPAddress.Parse(IPAddressTextBox.Text);
			// Fields are assigned in order. If the mask or gateway fails to parse, the earlier
			// fields have already been overwritten in the pack.
			DataPackToSave.SubnetMask				    = IPAddress.Parse(MaskTextBox.Text);
			DataPackToSave.Gateway					    = IPAddress.Parse(GateWayTextBox.Text);			
			DataPackToSave.netId						= 0; // control NIC
			DataPackToSave.PhyMode						= MXFramework.MX1_2_IPPhyModeConvertor.StringToMX1_2_PhyMode(PhyModeComboBox.Text);
		}

		/// <summary>
		/// Media NIC counterpart of SaveUIToDataPack. It parses in the same way and marks the pack
		/// with netId 1 instead of 0.
		/// </summary>
		private void SaveIpStreamingUIToDataPack(ref MX1_2_IPConfigDataPack DataPackToSave)
		{
			DataPackToSave.UnitIPAddress = IPAddress.Parse(IpStreamingIPAddressTextBox.Text);
			DataPackToSave.SubnetMask = IPAddress.Parse(IpStreamingMaskTextBox.Text);
			DataPackToSave.Gateway = IPAddress.Parse(IpStreamingGateWayTextBox.Text);
            DataPackToSave.netId = 1; // media NIC
			DataPackToSave.PhyMode = MXFramework.MX1_2_IPPhyModeConvertor.StringToMX1_2_PhyMode(IpStreamingPhyModeComboBox.Text);
		}

		#region IUITab Members

		/// <summary>
		/// Called from the constructor and whenever the tab is selected. Each call reloads the file
		/// path and IP fields, replacing any unsent edits in those controls.
		/// </summary>
		public void GotSelected()
		{
			// Get Configuration
			IMXWatcherConfig Config = MXWatcherConfigGetter.GetConfig();
					
			// File path
			FilePath.Text = Config.VerFilePath;
			
			// IP data 
			ProjectDataPackToUI(m_Unit.SaveToIPConfigDataPack());
			// The media group is hidden by default and is shown and filled only when the unit
			// reports a second NIC.
			bool isDualNIC = (m_Unit.SaveToConfigDataPack() as MX1_2_ConfigDataPack).SecondNIC;
			if (isDualNIC)
			{
				IpSreamingGroupBox.Visible = true;
				ProjectIpStreamingDataPackToUI(m_Unit.SaveToIPStreamingConfigDataPack());
			}
		}

		public MX1_2_FormType GetFormType()
		{
			return m_FormType;
		}

		#endregion

		/// <summary>
		/// Sends the control NIC settings. When the send fails, the empty branch leaves m_Unit
		/// unchanged and shows no message.
		/// </summary>
		private void IPConfigApplyButton_Click(object sender, System.EventArgs e)
		{
			IPConfigMX1_2_CommandMessage ConfigMessage = new IPConfigMX1_2_CommandMessage();
			// The UI values are written directly into the message's own DataPack, so the values
			// sent and the values stored on success are the same.
			SaveUIToDataPack(ref ConfigMessage.DataPack);

			// This message still goes to the current Communicator.IP, because the address is only
			// switched after the send succeeds.
			if (!m_Unit.Communicator.SendMXMessage(ConfigMessage, m_Unit.Alias, false))
			{
			}
			else
			{
				// The unit's stored settings and target IP change only after the unit accepts the
				// message. Later messages go to the new address.
				m_Unit.LoadFromIPConfigDataPack(ConfigMessage.DataPack);
				// The text box string that was parsed into the pack is also stored as the unit's
				// IP and as the communicator's target.
				m_Unit.IP							= IPAddressTextBox.Text;
				m_Unit.Communicator.IP				= IPAddressTextBox.Text;
			}
		}

		/// <summary>
		/// Sends the media NIC settings with the same send-then-store order as the control Apply
		/// handler.
		/// </summary>
		private void IpSreamingIPConfigApplyButton_Click(object sender, System.EventArgs e)
		{
			IPConfigMX1_2_CommandMessage ConfigMessage = new IPConfigMX1_2_CommandMessage();
			SaveIpStreamingUIToDataPack(ref ConfigMessage.DataPack);

			// Only the unit's stored media settings are updated. The control address used for
			// messages does not change here.
			if (!m_Unit.Communicator.SendMXMessage(ConfigMessage, m_Unit.Alias, false))
			{
			}
			else
			{
				m_Unit.LoadFromIPStreamingConfigDataPack(ConfigMessage.DataPack);
			}
		}
	}
}
