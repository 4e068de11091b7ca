/*
 * Scans a range of IPv4 addresses on a worker thread, sends each one a status request, and lists
 * the addresses that answer. From that list the user can add one unit through a separate dialog,
 * or add them all to a new group. The groups object and the tree view passed in by the caller are
 * both changed here and have to stay in step. ScanThread is shared by Start, Stop and form
 * closing, and the closing path runs the same stop handler.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Net;
using System.Net.Sockets;
using MXFramework;
using System.Threading;

namespace MXWatcher
{
	public class MXUnitFindForm : System.Windows.Forms.Form
	{
        private Stimulsoft.Controls.StiGroupBox stiGroupBox2;
        private Stimulsoft.Controls.StiTextBox StartIPTextBox;
        private Stimulsoft.Controls.StiTextBox EndIPTextBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private Stimulsoft.Controls.StiButton AddButton;
        private Stimulsoft.Controls.StiButton OKButton;
        private Stimulsoft.Controls.StiButton StartButton;
        private Stimulsoft.Controls.StiButton StopButton;
        private Stimulsoft.Controls.StiListBox FoundUnitsListBox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label ScanStatusTextBox;
        private System.Windows.Forms.Label label4;
        private Stimulsoft.Controls.StiButton AddAllButton;
        private TreeView m_GroupsTreeView;
        private MXGroup m_Groups;
        /// <summary>
        /// Stays null until the first Start, and keeps the last thread after it ends.
        /// </summary>
        private Thread ScanThread;

        private System.ComponentModel.Container components = null;

		public MXUnitFindForm(TreeView GroupsTreeView, MXGroup Groups)
		{
			InitializeComponent();			
            m_GroupsTreeView = GroupsTreeView;
            m_Groups = Groups;
            // StartScan runs on a worker thread and writes to the status label
            // directly. This setting is process-wide and stops WinForms throwing on those calls.
            Control.CheckForIllegalCrossThreadCalls = false;
            // Closing the form by any means runs the stop handler, so a running scan does not
            // outlive the form.
            this.FormClosed += new FormClosedEventHandler(StopButton_Click);
		}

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

		private void InitializeComponent()
		{
            this.stiGroupBox2 = new Stimulsoft.Controls.StiGroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.EndIPTextBox = new Stimulsoft.Controls.StiTextBox();
            this.StartIPTextBox = new Stimulsoft.Controls.StiTextBox();
            this.FoundUnitsListBox = new Stimulsoft.Controls.StiListBox();
            this.AddButton = new Stimulsoft.Controls.StiButton();
            this.OKButton = new Stimulsoft.Controls.StiButton();
            this.StartButton = new Stimulsoft.Controls.StiButton();
            this.StopButton = new Stimulsoft.Controls.StiButton();
            this.label3 = new System.Windows.Forms.Label();
            this.ScanStatusTextBox = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.AddAllButton = new Stimulsoft.Controls.StiButton();
            this.stiGroupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // stiGroupBox2
            // 
            this.stiGroupBox2.Controls.Add(this.label2);
            this.stiGroupBox2.Controls.Add(this.label1);
            this.stiGroupBox2.Controls.Add(this.EndIPTextBox);
            this.stiGroupBox2.Controls.Add(this.StartIPTextBox);
            this.stiGroupBox2.Location = new System.Drawing.Point(19, 37);
            this.stiGroupBox2.Name = "stiGroupBox2";
            this.stiGroupBox2.Padding = new System.Windows.Forms.Padding(6, 16, 6, 6);
            this.stiGroupBox2.ResHeight = 0;
            this.stiGroupBox2.Size = new System.Drawing.Size(240, 111);
            this.stiGroupBox2.TabIndex = 3;
            this.stiGroupBox2.Text = "Range";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(19, 74);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(39, 18);
            this.label2.TabIndex = 3;
            this.label2.Text = "End";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(19, 37);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(48, 18);
            this.label1.TabIndex = 2;
            this.label1.Text = "Start";
            // 
            // EndIPTextBox
            // 
            this.EndIPTextBox.Location = new System.Drawing.Point(77, 74);
            this.EndIPTextBox.Name = "EndIPTextBox";
            this.EndIPTextBox.Size = new System.Drawing.Size(134, 22);
            this.EndIPTextBox.TabIndex = 1;
            // 
            // StartIPTextBox
            // 
            this.StartIPTextBox.Location = new System.Drawing.Point(77, 37);
            this.StartIPTextBox.Name = "StartIPTextBox";
            this.StartIPTextBox.Size = new System.Drawing.Size(134, 22);
            this.StartIPTextBox.TabIndex = 0;
            // 
            // FoundUnitsListBox
            // 
            this.FoundUnitsListBox.Location = new System.Drawing.Point(288, 37);
            this.FoundUnitsListBox.Name = "FoundUnitsListBox";
            this.FoundUnitsListBox.Size = new System.Drawing.Size(173, 203);
            this.FoundUnitsListBox.TabIndex = 4;
            // 
            // AddButton
            // 
            this.AddButton.Location = new System.Drawing.Point(307, 258);
            this.AddButton.Name = "AddButton";
            this.AddButton.Size = new System.Drawing.Size(67, 28);
            this.AddButton.TabIndex = 5;
            this.AddButton.Text = "Add";
            this.AddButton.UseVisualStyleBackColor = false;
            this.AddButton.Click += new System.EventHandler(this.AddButton_Click);
            // 
            // OKButton
            // 
            this.OKButton.Location = new System.Drawing.Point(96, 258);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(77, 28);
            this.OKButton.TabIndex = 6;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = false;
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // StartButton
            // 
            this.StartButton.Location = new System.Drawing.Point(67, 166);
            this.StartButton.Name = "StartButton";
            this.StartButton.Size = new System.Drawing.Size(67, 28);
            this.StartButton.TabIndex = 7;
            this.StartButton.Text = "Start";
            this.StartButton.UseVisualStyleBackColor = false;
            this.StartButton.Click += new System.EventHandler(this.StartButton_Click);
            // 
            // StopButton
            // 
            this.StopButton.Location = new System.Drawing.Point(144, 166);
            this.StopButton.Name = "StopButton";
            this.StopButton.Size = new System.Drawing.Size(67, 28);
            this.StopButton.TabIndex = 8;
            this.StopButton.Text = "Stop";
            this.StopButton.UseVisualStyleBackColor = false;
            this.StopButton.Click += new System.EventHandler(this.StopButton_Click);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(19, 222);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(58, 18);
            this.label3.TabIndex = 9;
            this.label3.Text = "Status:";
            // 
            // ScanStatusTextBox
            // 
            this.ScanStatusTextBox.Location = new System.Drawing.Point(77, 222);
            this.ScanStatusTextBox.Name = "ScanStatusTextBox";
            this.ScanStatusTextBox.Size = new System.Drawing.Size(201, 18);
            this.ScanStatusTextBox.TabIndex = 10;
            this.ScanStatusTextBox.Text = "Inactive";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(326, 9);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(87, 19);
            this.label4.TabIndex = 11;
            this.label4.Text = "Found Units:";
            // 
            // AddAllButton
            // 
            this.AddAllButton.Location = new System.Drawing.Point(384, 258);
            this.AddAllButton.Name = "AddAllButton";
            this.AddAllButton.Size = new System.Drawing.Size(67, 28);
            this.AddAllButton.TabIndex = 12;
            this.AddAllButton.Text = "Add All";
            this.AddAllButton.UseVisualStyleBackColor = false;
            this.AddAllButton.Click += new System.EventHandler(this.AddAllButton_Click);
            // 
            // MXUnitFindForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
            this.ClientSize = new System.Drawing.Size(478, 297);
            this.Controls.Add(this.AddAllButton);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.ScanStatusTextBox);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.StopButton);
            this.Controls.Add(this.StartButton);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.AddButton);
            this.Controls.Add(this.FoundUnitsListBox);
            this.Controls.Add(this.stiGroupBox2);
            this.Name = "MXUnitFindForm";
            this.Text = "Unit Find";
            this.stiGroupBox2.ResumeLayout(false);
            this.stiGroupBox2.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Searches this group and then every subgroup recursively, matching IP strings exactly. It
        /// returns on the first match at each level.
        /// </summary>
        public bool UnitExists(string IP, MXGroup GroupToSearch)
        {
            // Holds the subgroup results. Because || short-circuits, no further subgroups are
            // searched once a match is found.
            bool ifFound = false;
            foreach (MXUnit Unit in GroupToSearch.UnitCollection)
                if (Unit.IP == IP)
                    return true;
            foreach (MXGroup Group in GroupToSearch.GroupCollection)
                ifFound = ifFound || UnitExists(IP, Group);
            return ifFound;
        }


        private void StartScan()
        {
            MXUnit Unit;
            IPAddress IP;
            IPAddress StartIP, EndIP;
            try
            {
                StartIP = IPAddress.Parse(StartIPTextBox.Text);
                EndIP = IPAddress.Parse(EndIPTextBox.Text);
                if (StartIP.AddressFamily != AddressFamily.InterNetwork || EndIP.AddressFamily != AddressFamily.InterNetwork)
                    throw new FormatException();
            }
            catch
            {
                // Any address that does not parse as IPv4 ends the scan before anything is sent.
                MessageBox.Show("Please Insert legal IP Addresses");
                return;
            }
            long FirstIP = unchecked((uint)IPAddress.NetworkToHostOrder((int)StartIP.Address));
            long LastIP = unchecked((uint)IPAddress.NetworkToHostOrder((int)EndIP.Address));
            // If the start address is above the end address, the loop never runs and the status
            // goes straight back to Inactive.
            for (long i = FirstIP; (i <= LastIP); i++)
            {                
                // Reverses the conversion above to turn the counter back into an address.
                IP = new IPAddress(unchecked((uint)IPAddress.HostToNetworkOrder((int)i)));
                Unit = new MXUnit("Check", IP.ToString());
                ScanStatusTextBox.Text = "Enquiring IP " + Unit.IP + "...";
                Application.DoEvents();
                // Each address is probed in turn, so the next one is not tried until this send
                // returns.
                if (Unit.Communicator.SendMXMessage(new MXMessageClasses.StatusMXRequestMessage(), true))
                {
                    // Only addresses that answered the status request are listed.
                    FoundUnitsListBox.Invoke((MethodInvoker)delegate { FoundUnitsListBox.Items.Add(Unit.IP); });
                }
            }
            // This line is reached only when the loop finishes. An aborted scan skips it, which is
            // why the stop handler resets the text itself.
            ScanStatusTextBox.Text = "Inactive";
            
        }

        private void StartButton_Click(object sender, EventArgs e)
        {           
            // Ignores Start while a scan is running, so only one worker thread exists at a time.
            if (ScanThread != null && ScanThread.IsAlive)
                return;
            ThreadStart ScanThreadStart = new ThreadStart(StartScan);
            ScanThread = new Thread(ScanThreadStart);
            // A background thread does not keep the process alive after the main window exits.
            ScanThread.IsBackground = true;
            ScanThread.Start();
        }

        private void AddAllButton_Click(object sender, EventArgs e)
        {
            MXUnit Unit;
            MXGroup NewGroup = new MXGroup();                    
            UAddGroupForm AddGroup = new UAddGroupForm();
            if (AddGroup.ShowDialog() == DialogResult.OK)
            {
                NewGroup.GroupAlias = AddGroup.NewGroupText;
                NewGroup.GroupDescription = AddGroup.NewGroupDesc;
            }
            // The group is added even when the name dialog is cancelled, and it then keeps its
            // default alias and description.
            m_Groups.GroupCollection.AddGroup(NewGroup);

            TreeNode TmpNode = new TreeNode(NewGroup.GroupAlias);
            TmpNode.Tag = NewGroup;
            // The group node always goes under the first root node of the tree.
            m_GroupsTreeView.Nodes[0].Nodes.Add(TmpNode);
            foreach (object ListBoxItem in FoundUnitsListBox.Items)
            {
                // The listed address string is used as both the alias and the IP of the new unit.
                Unit = new MXUnit(ListBoxItem.ToString(), ListBoxItem.ToString());
                // Addresses already present in any group are skipped, so repeating Add All never
                // duplicates a unit.
                if (UnitExists(Unit.IP, m_Groups) == false)
                {
                    // This adds the unit to the group model only; the matching tree node is built
                    // separately just below.
                    MXWatcherGroups.AddUnit(NewGroup, Unit);

                    TreeNode ListItemNode = new TreeNode(Unit.Alias, 1, 1);
                    ListItemNode.Tag = Unit;
                    // The new group's node was appended last under the root, so the last child is
                    // taken as its node.
                    m_GroupsTreeView.Nodes[0].Nodes[m_GroupsTreeView.Nodes[0].Nodes.Count - 1].Nodes.Add(ListItemNode);
                }
            }
            // The groups are saved once, after all units are added.
            MXWatcherGroups.SaveUnitsToXML();            
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            // Setting DialogResult closes a modal form, and the FormClosed handler then stops any
            // running scan.
            this.DialogResult = DialogResult.OK;
        }

        private void AddButton_Click(object sender, EventArgs e)
        {
            if (FoundUnitsListBox.SelectedItem != null)
            {                
                if (UnitExists(FoundUnitsListBox.SelectedItem.ToString(), m_Groups) == false)
                {
                    // The selected address is checked against every group before this dialog
                    // opens. The dialog receives the same groups object and tree view, so it can
                    // place the unit in both.
                    MXAddFoundUnitForm AddForm = new MXAddFoundUnitForm(m_Groups, m_GroupsTreeView, FoundUnitsListBox.SelectedItem.ToString());
                    AddForm.ShowDialog();
                }
                else
                {
                    MessageBox.Show("Unit Already Exists!","Error!");
                }
            }
        }

        private void StopButton_Click(object sender, EventArgs e)
        {
            if (ScanThread != null)
            {
                // The thread is aborted while it is still alive.
                if (ScanThread.IsAlive)
                    ScanThread.Abort();
                // The status is reset whenever a thread was ever started, even if it had already
                // finished.
                ScanStatusTextBox.Text = "Inactive";
            }
        }
    }
}
