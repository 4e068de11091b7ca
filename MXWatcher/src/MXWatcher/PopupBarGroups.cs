/*
 * Shows a small pop-up form of group actions next to the main window and slides it horizontally.
 * Each task item's click is passed on to a handler on the MXWatcherForm kept in Tag, so Tag must
 * hold that form before any click, close or timer tick. To animate, the caller sets EndXPoint and
 * Hiding and then calls StartMovement; each timer tick moves the form 7 pixels or snaps it to
 * EndXPoint, and then stops the timer. If Ending is set when the movement finishes, the form hides
 * itself.
 */
namespace MXWatcher {
    using System;
    using System.Drawing;
    using BalloonWindow;
    using System.Timers;
    using System.Threading;
    using System.Xml.Serialization;
    using System.ComponentModel;
    using System.Windows.Forms;
    using DosPath;
    
    using MXFramework;
    
    /// <summary>
    /// Pop-up bar with the group options.
    /// </summary>
    public class PopupBarGroups : System.Windows.Forms.Form {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private MXFramework.MXGroup m_Group;
        private System.Windows.Forms.Button CloseButton;
        private XPExplorerBar.TaskItem ConnectGroupTaskItem;
        private XPExplorerBar.TaskItem DeleteGroupTaskItem;
        private XPExplorerBar.TaskItem EditGroupTaskItem;
        private XPExplorerBar.TaskItem LoadSoftwareTaskItem;
        private XPExplorerBar.TaskItem AddGroupTaskItem;
        private XPExplorerBar.TaskItem AddUnitTaskItem;
        private XPExplorerBar.Expando GroupPopupBar;
        private XPExplorerBar.TaskPane GroupTaskPanel;
        private System.Windows.Forms.TreeView m_TreeView;
        /// <summary>
        /// Chooses the direction the tick handler steps in: true steps right toward a larger
        /// EndXPoint, false steps left toward a smaller one. A target on the other side is reached
        /// by snapping.
        /// </summary>
        public	bool		Hiding;
        private System.Windows.Forms.Timer MovementTimer;
        /// <summary>
        /// Target X for the slide. The tick handler compares it with Location.X on every tick.
        /// </summary>
        public	int			EndXPoint;
        private System.Windows.Forms.ImageList ContextMenuImageList;
        
        /// <summary>
        /// Write-only; replaces the group that was passed to the constructor.
        /// </summary>
        public MXFramework.MXGroup Group {
            set {
                m_Group = value;
            }
        }
        
        public System.Windows.Forms.TreeView NTreeView {
            set {
                m_TreeView = value;
            }
        }

        // Set if the group is to be ending by the pop-up animation
        public bool Ending = false;

        public PopupBarGroups(MXFramework.MXGroup NewGroup, System.Windows.Forms.TreeView NewTreeView) {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Applies the task pane's default theme after the designer has built the controls,
            // then keeps this form behind other windows.
            GroupTaskPanel.UseDefaultTheme();
            this.SendToBack();

            // Save the pointer to the group
            m_Group = NewGroup;
            m_TreeView = NewTreeView;
        }

         public PopupBarGroups() {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            GroupTaskPanel.UseDefaultTheme();
            this.SendToBack();

            this.Refresh();
        }

        /// <summary>
        /// Called after EndXPoint and Hiding are set. The timer interval is 1 ms, so the actual
        /// step rate depends on how fast timer messages are processed.
        /// </summary>
        public void StartMovement() {
            // Enable the movement timer
            MovementTimer.Enabled = true;

            // Raises the priority of the calling thread, not of the timer. Only StopMovement
            // lowers it again; a tick that stops the timer itself leaves it at Highest.
            System.Threading.Thread.CurrentThread.Priority = ThreadPriority.Highest;
        }

        public void StopMovement() {
            // Disable the movement timer
            MovementTimer.Enabled = false;

            System.Threading.Thread.CurrentThread.Priority = ThreadPriority.Normal;
        }
   
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PopupBarGroups));
            this.MovementTimer = new System.Windows.Forms.Timer(this.components);
            this.GroupPopupBar = new XPExplorerBar.Expando();
            this.ConnectGroupTaskItem = new XPExplorerBar.TaskItem();
            this.ContextMenuImageList = new System.Windows.Forms.ImageList(this.components);
            this.DeleteGroupTaskItem = new XPExplorerBar.TaskItem();
            this.EditGroupTaskItem = new XPExplorerBar.TaskItem();
            this.LoadSoftwareTaskItem = new XPExplorerBar.TaskItem();
            this.AddGroupTaskItem = new XPExplorerBar.TaskItem();
            this.AddUnitTaskItem = new XPExplorerBar.TaskItem();
            this.GroupTaskPanel = new XPExplorerBar.TaskPane();
            this.CloseButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.GroupPopupBar)).BeginInit();
            this.GroupPopupBar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GroupTaskPanel)).BeginInit();
            this.GroupTaskPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // MovementTimer
            // 
            this.MovementTimer.Interval = 1;
            this.MovementTimer.Tick += new System.EventHandler(this.MovementTimer_Tick);
            // 
            // GroupPopupBar
            // 
            this.GroupPopupBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.GroupPopupBar.Animate = true;
            this.GroupPopupBar.ExpandedHeight = 190;
            this.GroupPopupBar.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.GroupPopupBar.Items.AddRange(new System.Windows.Forms.Control[] {
                                                                                     this.ConnectGroupTaskItem,
                                                                                     this.DeleteGroupTaskItem,
                                                                                     this.EditGroupTaskItem,
                                                                                     this.LoadSoftwareTaskItem,
                                                                                     this.AddGroupTaskItem,
                                                                                     this.AddUnitTaskItem});
            this.GroupPopupBar.Location = new System.Drawing.Point(12, 12);
            this.GroupPopupBar.Name = "GroupPopupBar";
            this.GroupPopupBar.Size = new System.Drawing.Size(144, 190);
            this.GroupPopupBar.TabIndex = 0;
            this.GroupPopupBar.Text = "Group Options";
            // 
            // ConnectGroupTaskItem
            // 
            this.ConnectGroupTaskItem.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ConnectGroupTaskItem.BackColor = System.Drawing.Color.Transparent;
            this.ConnectGroupTaskItem.Image = ((System.Drawing.Image)(resources.GetObject("ConnectGroupTaskItem.Image")));
            this.ConnectGroupTaskItem.ImageIndex = 2;
            this.ConnectGroupTaskItem.ImageList = this.ContextMenuImageList;
            this.ConnectGroupTaskItem.Location = new System.Drawing.Point(16, 40);
            this.ConnectGroupTaskItem.Name = "ConnectGroupTaskItem";
            this.ConnectGroupTaskItem.Size = new System.Drawing.Size(168, 16);
            this.ConnectGroupTaskItem.TabIndex = 0;
            this.ConnectGroupTaskItem.Text = "Connect Group";
            this.ConnectGroupTaskItem.UseVisualStyleBackColor = false;
            this.ConnectGroupTaskItem.Click += new System.EventHandler(this.ConnectGroupTaskItem_Click);
            // 
            // ContextMenuImageList
            // 
            this.ContextMenuImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ContextMenuImageList.ImageStream")));
            this.ContextMenuImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.ContextMenuImageList.Images.SetKeyName(0, "");
            this.ContextMenuImageList.Images.SetKeyName(1, "");
            this.ContextMenuImageList.Images.SetKeyName(2, "");
            this.ContextMenuImageList.Images.SetKeyName(3, "");
            this.ContextMenuImageList.Images.SetKeyName(4, "");
            this.ContextMenuImageList.Images.SetKeyName(5, "");
            this.ContextMenuImageList.Images.SetKeyName(6, "");
            this.ContextMenuImageList.Images.SetKeyName(7, "");
            this.ContextMenuImageList.Images.SetKeyName(8, "");
            this.ContextMenuImageList.Images.SetKeyName(9, "");
            this.ContextMenuImageList.Images.SetKeyName(10, "");
            this.ContextMenuImageList.Images.SetKeyName(11, "");
            this.ContextMenuImageList.Images.SetKeyName(12, "");
            this.ContextMenuImageList.Images.SetKeyName(13, "");
            this.ContextMenuImageList.Images.SetKeyName(14, "");
            this.ContextMenuImageList.Images.SetKeyName(15, "");
            this.ContextMenuImageList.Images.SetKeyName(16, "");
            this.ContextMenuImageList.Images.SetKeyName(17, "");
            // 
            // DeleteGroupTaskItem
            // 
            this.DeleteGroupTaskItem.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.DeleteGroupTaskItem.BackColor = System.Drawing.Color.Transparent;
            this.DeleteGroupTaskItem.Image = ((System.Drawing.Image)(resources.GetObject("DeleteGroupTaskItem.Image")));
            this.DeleteGroupTaskItem.ImageIndex = 6;
            this.DeleteGroupTaskItem.ImageList = this.ContextMenuImageList;
            this.DeleteGroupTaskItem.Location = new System.Drawing.Point(16, 64);
            this.DeleteGroupTaskItem.Name = "DeleteGroupTaskItem";
            this.DeleteGroupTaskItem.Size = new System.Drawing.Size(184, 16);
            this.DeleteGroupTaskItem.TabIndex = 1;
            this.DeleteGroupTaskItem.Text = "Delete Group";
            this.DeleteGroupTaskItem.UseVisualStyleBackColor = false;
            this.DeleteGroupTaskItem.Click += new System.EventHandler(this.DeleteGroupTaskItem_Click);
            // 
            // EditGroupTaskItem
            // 
            this.EditGroupTaskItem.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.EditGroupTaskItem.BackColor = System.Drawing.Color.Transparent;
            this.EditGroupTaskItem.Image = ((System.Drawing.Image)(resources.GetObject("EditGroupTaskItem.Image")));
            this.EditGroupTaskItem.ImageIndex = 4;
            this.EditGroupTaskItem.ImageList = this.ContextMenuImageList;
            this.EditGroupTaskItem.Location = new System.Drawing.Point(16, 88);
            this.EditGroupTaskItem.Name = "EditGroupTaskItem";
            this.EditGroupTaskItem.Size = new System.Drawing.Size(216, 16);
            this.EditGroupTaskItem.TabIndex = 2;
            this.EditGroupTaskItem.Text = "Edit Group";
            this.EditGroupTaskItem.UseVisualStyleBackColor = false;
            this.EditGroupTaskItem.Click += new System.EventHandler(this.EditGroupTaskItem_Click);
            // 
            // LoadSoftwareTaskItem
            // 
            this.LoadSoftwareTaskItem.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.LoadSoftwareTaskItem.BackColor = System.Drawing.Color.Transparent;
            this.LoadSoftwareTaskItem.Image = ((System.Drawing.Image)(resources.GetObject("LoadSoftwareTaskItem.Image")));
            this.LoadSoftwareTaskItem.ImageIndex = 7;
            this.LoadSoftwareTaskItem.ImageList = this.ContextMenuImageList;
            this.LoadSoftwareTaskItem.Location = new System.Drawing.Point(16, 136);
            this.LoadSoftwareTaskItem.Name = "LoadSoftwareTaskItem";
            this.LoadSoftwareTaskItem.Size = new System.Drawing.Size(232, 16);
            this.LoadSoftwareTaskItem.TabIndex = 3;
            this.LoadSoftwareTaskItem.TabStop = false;
            this.LoadSoftwareTaskItem.Text = "Load Software";
            this.LoadSoftwareTaskItem.UseVisualStyleBackColor = false;
            this.LoadSoftwareTaskItem.Click += new System.EventHandler(this.LoadSoftwareTaskItem_Click);
            // 
            // AddGroupTaskItem
            // 
            this.AddGroupTaskItem.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.AddGroupTaskItem.BackColor = System.Drawing.Color.Transparent;
            this.AddGroupTaskItem.Image = ((System.Drawing.Image)(resources.GetObject("AddGroupTaskItem.Image")));
            this.AddGroupTaskItem.ImageIndex = 1;
            this.AddGroupTaskItem.ImageList = this.ContextMenuImageList;
            this.AddGroupTaskItem.Location = new System.Drawing.Point(16, 112);
            this.AddGroupTaskItem.Name = "AddGroupTaskItem";
            this.AddGroupTaskItem.Size = new System.Drawing.Size(312, 16);
            this.AddGroupTaskItem.TabIndex = 4;
            this.AddGroupTaskItem.Text = "Add Group";
            this.AddGroupTaskItem.UseVisualStyleBackColor = false;
            this.AddGroupTaskItem.Click += new System.EventHandler(this.AddGroupTaskItem_Click);
            // 
            // AddUnitTaskItem
            // 
            this.AddUnitTaskItem.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.AddUnitTaskItem.BackColor = System.Drawing.Color.Transparent;
            this.AddUnitTaskItem.Image = ((System.Drawing.Image)(resources.GetObject("AddUnitTaskItem.Image")));
            this.AddUnitTaskItem.ImageIndex = 1;
            this.AddUnitTaskItem.ImageList = this.ContextMenuImageList;
            this.AddUnitTaskItem.Location = new System.Drawing.Point(16, 160);
            this.AddUnitTaskItem.Name = "AddUnitTaskItem";
            this.AddUnitTaskItem.Size = new System.Drawing.Size(296, 16);
            this.AddUnitTaskItem.TabIndex = 5;
            this.AddUnitTaskItem.Text = "Add Unit";
            this.AddUnitTaskItem.UseVisualStyleBackColor = false;
            this.AddUnitTaskItem.Click += new System.EventHandler(this.AddUnitTaskItem_Click);
            // 
            // GroupTaskPanel
            // 
            this.GroupTaskPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.GroupTaskPanel.AutoScrollMargin = new System.Drawing.Size(12, 12);
            this.GroupTaskPanel.Expandos.AddRange(new XPExplorerBar.Expando[] {
                                                                                  this.GroupPopupBar});
            this.GroupTaskPanel.Location = new System.Drawing.Point(0, 0);
            this.GroupTaskPanel.Name = "GroupTaskPanel";
            this.GroupTaskPanel.Size = new System.Drawing.Size(168, 296);
            this.GroupTaskPanel.TabIndex = 3;
            // 
            // CloseButton
            // 
            this.CloseButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.CloseButton.Image = ((System.Drawing.Image)(resources.GetObject("CloseButton.Image")));
            this.CloseButton.Location = new System.Drawing.Point(182, 0);
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Size = new System.Drawing.Size(20, 18);
            this.CloseButton.TabIndex = 5;
            this.CloseButton.Click += new System.EventHandler(this.CloseButton_Click);
            // 
            // PopupBarGroups
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
            this.ClientSize = new System.Drawing.Size(168, 288);
            this.ControlBox = false;
            this.Controls.Add(this.CloseButton);
            this.Controls.Add(this.GroupTaskPanel);
            this.Name = "PopupBarGroups";
            this.ShowInTaskbar = false;
            this.VisibleChanged += new System.EventHandler(this.PopupBarGroups_VisibleChanged);
            ((System.ComponentModel.ISupportInitialize)(this.GroupPopupBar)).EndInit();
            this.GroupPopupBar.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GroupTaskPanel)).EndInit();
            this.GroupTaskPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private void MovementTimer_Tick(object sender, System.EventArgs e) {
            ((MXWatcherForm)this.Tag).TopMost = false;

            // Moving right is stepped only while hiding; otherwise it jumps straight to the
            // target. Example: X=100, EndXPoint=120, Hiding=true gives 107, 114, then 121; on the
            // next tick 120 < 121 with Hiding true, so it snaps back to 120 and stops.
            if (EndXPoint > Location.X) {
                if (Hiding == true) {
                    this.Location = new System.Drawing.Point(Location.X+7, Location.Y);
                    this.Refresh();
                }
                else {
                    this.Location = new System.Drawing.Point(EndXPoint, Location.Y);
                    this.Refresh();
                    MovementTimer.Enabled = false;
                    
                    // Stop the group pop-up if it is to end
                    if (Ending) this.Hide();
                }
            }
            else if (EndXPoint < Location.X) {
                // Mirror case: moving left is stepped only when not hiding, and an overshoot past
                // the target is corrected by the snap branch.
                if (Hiding == false) {
                    this.Location = new System.Drawing.Point(Location.X-7, Location.Y);
                    this.Refresh();
                }
                else {
                    this.Location = new System.Drawing.Point(EndXPoint, Location.Y);
                    this.Refresh();
                    MovementTimer.Enabled = false;
                    
                    // Stop the group pop-up if it is to end
                    if (Ending) this.Hide();
                }
            }
            else {
                // Already at EndXPoint, so the timer stops without moving the form.
                MovementTimer.Enabled = false;

                // Stop the group pop-up if it is to end
                if (Ending) this.Hide();
            }
        }

        private void ClosePictureBox_Click(object sender, System.EventArgs e) {
        }

        /// <summary>
        /// Hides the form and resets its X to the main form's X while keeping Y, so the next slide
        /// starts from the main window's edge.
        /// </summary>
        private void CloseButton_Click(object sender, System.EventArgs e) {
            // Close the popup
            Hide();
            Location = new System.Drawing.Point(((MXWatcherForm)this.Tag).Location.X, Location.Y);

            ((MXWatcherForm)this.Tag).TopMost = false;
        }

        /// <summary>
        /// Forwards to the main form with a new object and empty EventArgs, so the called handler
        /// cannot use sender or e to tell where the call came from.
        /// </summary>
        private void ConnectGroupTaskItem_Click(object sender, System.EventArgs e) {
            MXWatcherForm Main;
            Main = (MXWatcherForm)this.Tag;
            Main.ConnectToGroupMenuItem_Click(new object(), new System.EventArgs());
        }

        private void DeleteGroupTaskItem_Click(object sender, System.EventArgs e) {
            MXWatcherForm Main;
            Main = (MXWatcherForm)this.Tag;
            Main.DeleteGroup_Click(new object(), new System.EventArgs());
        }

        private void EditGroupTaskItem_Click(object sender, System.EventArgs e) {
            MXWatcherForm Main;
            Main = (MXWatcherForm)this.Tag;
            Main.EditGroup_Click(new object(), new System.EventArgs());
        }

        private void AddGroupTaskItem_Click(object sender, System.EventArgs e) {
            MXWatcherForm Main;
            Main = (MXWatcherForm)this.Tag;
            Main.AddGroup_Click(new object(), new System.EventArgs());
        }

        private void LoadSoftwareTaskItem_Click(object sender, System.EventArgs e) {
            MXWatcherForm Main;
            Main = (MXWatcherForm)this.Tag;
            Main.LoadVersionMenuItem_Click(new object(), new System.EventArgs());
        }

        private void AddUnitTaskItem_Click(object sender, System.EventArgs e) {
            MXWatcherForm Main;
            Main = (MXWatcherForm)this.Tag;
            Main.AddUnit_Click(new object(), new System.EventArgs());
        }

        /// <summary>
        /// Runs on both show and hide and pushes the form behind other windows again.
        /// </summary>
        private void PopupBarGroups_VisibleChanged(object sender, System.EventArgs e) {
            this.SendToBack();
            this.Refresh();
        }
	}
}
