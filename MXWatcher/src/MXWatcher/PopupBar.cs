/*
 * Implements a borderless panel of unit actions that slides horizontally beside the main watcher
 * window. The owner sets Tag to the MXWatcherForm, sets EndXPoint, Hiding and Ending, then calls
 * StartMovement. Each timer tick moves the panel toward EndXPoint and stops the timer once it
 * arrives. Most task items forward to handlers on that form through Tag, while the connect,
 * enable-toggle and alarms items act on the MXUnit given to the constructor or the Unit setter.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using MXFramework;
using XPExplorerBar;
namespace MXWatcher
{
	/// <summary>
	/// Summary description for PopupBar.
	/// </summary>
	public class PopupBar : System.Windows.Forms.Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private MXUnit m_Unit;
		private System.Windows.Forms.Button CloseButton;
		private System.Windows.Forms.TreeView m_TreeView;
		private System.Windows.Forms.Timer MovementTimer;
		public int EndXPoint;
		/// <summary>
		/// Selects which direction animates: when true the panel steps right toward a larger
		/// EndXPoint and jumps straight to a smaller one, and when false it does the reverse.
		/// </summary>
		public bool Hiding;
		private XPExplorerBar.Expando UnitPopupBar;
		private XPExplorerBar.TaskItem ConnectUnitTaskItem;
		private XPExplorerBar.TaskItem DeleteUnitTaskItem;
		private XPExplorerBar.TaskItem EditUnitTaskItem;
		private System.Windows.Forms.ImageList ContextMenuImageList;
		private XPExplorerBar.TaskPane TaskPanel1;
		private XPExplorerBar.TaskItem ViewLogTaskItem;
		private XPExplorerBar.TaskItem DisableUnitTaskItem;
		private XPExplorerBar.TaskItem AlarmsTaskItem;
		public MXUnit Unit
		{
			set
			{
				m_Unit = value;
			}
		}
		public System.Windows.Forms.TreeView NTreeView
		{
			set
			{
				m_TreeView = value;
			}
		}
		/// <summary>
		/// When true, the form hides itself as soon as the slide stops.
		/// </summary>
		public bool Ending = false;
		public PopupBar(MXUnit NewUnit,System.Windows.Forms.TreeView NewTreeView)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			TaskPanel1.UseDefaultTheme();
			this.SendToBack();
			
			m_Unit = NewUnit;
			m_TreeView = NewTreeView;
			
		}
		public PopupBar()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			TaskPanel1.UseDefaultTheme();
			this.SendToBack();
		}
		public void StartMovement()
		{
			MovementTimer.Enabled = true;
		}
		public void StopMovement()
		{
			MovementTimer.Enabled = false;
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PopupBar));
            this.MovementTimer = new System.Windows.Forms.Timer(this.components);
            this.UnitPopupBar = new XPExplorerBar.Expando();
            this.ConnectUnitTaskItem = new XPExplorerBar.TaskItem();
            this.ContextMenuImageList = new System.Windows.Forms.ImageList(this.components);
            this.DeleteUnitTaskItem = new XPExplorerBar.TaskItem();
            this.EditUnitTaskItem = new XPExplorerBar.TaskItem();
            this.ViewLogTaskItem = new XPExplorerBar.TaskItem();
            this.DisableUnitTaskItem = new XPExplorerBar.TaskItem();
            this.AlarmsTaskItem = new XPExplorerBar.TaskItem();
            this.TaskPanel1 = new XPExplorerBar.TaskPane();
            this.CloseButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.UnitPopupBar)).BeginInit();
            this.UnitPopupBar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TaskPanel1)).BeginInit();
            this.TaskPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // MovementTimer
            // 
            this.MovementTimer.Interval = 1;
            this.MovementTimer.Tick += new System.EventHandler(this.MovementTimer_Tick);
            // 
            // UnitPopupBar
            // 
            this.UnitPopupBar.Animate = true;
            this.UnitPopupBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.UnitPopupBar.ExpandedHeight = 190;
            this.UnitPopupBar.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.UnitPopupBar.Items.AddRange(new System.Windows.Forms.Control[] {
                                                                                    this.ConnectUnitTaskItem,
                                                                                    this.DeleteUnitTaskItem,
                                                                                    this.EditUnitTaskItem,
                                                                                    this.ViewLogTaskItem,
                                                                                    this.DisableUnitTaskItem,
                                                                                    this.AlarmsTaskItem});
            this.UnitPopupBar.Location = new System.Drawing.Point(12, 12);
            this.UnitPopupBar.Name = "UnitPopupBar";
            this.UnitPopupBar.Size = new System.Drawing.Size(144, 190);
            this.UnitPopupBar.TabIndex = 0;
            this.UnitPopupBar.Text = "Unit Options";
            // 
            // ConnectUnitTaskItem
            // 
            this.ConnectUnitTaskItem.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ConnectUnitTaskItem.BackColor = System.Drawing.Color.Transparent;
            this.ConnectUnitTaskItem.Image = ((System.Drawing.Image)(resources.GetObject("ConnectUnitTaskItem.Image")));
            this.ConnectUnitTaskItem.ImageIndex = 2;
            this.ConnectUnitTaskItem.ImageList = this.ContextMenuImageList;
            this.ConnectUnitTaskItem.Location = new System.Drawing.Point(16, 40);
            this.ConnectUnitTaskItem.Name = "ConnectUnitTaskItem";
            this.ConnectUnitTaskItem.Size = new System.Drawing.Size(280, 16);
            this.ConnectUnitTaskItem.TabIndex = 0;
            this.ConnectUnitTaskItem.Text = "Connect Unit";
            this.ConnectUnitTaskItem.UseVisualStyleBackColor = false;
            this.ConnectUnitTaskItem.Click += new System.EventHandler(this.ConnectUnitTaskItem_Click);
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
            // DeleteUnitTaskItem
            // 
            this.DeleteUnitTaskItem.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.DeleteUnitTaskItem.BackColor = System.Drawing.Color.Transparent;
            this.DeleteUnitTaskItem.Image = ((System.Drawing.Image)(resources.GetObject("DeleteUnitTaskItem.Image")));
            this.DeleteUnitTaskItem.ImageIndex = 6;
            this.DeleteUnitTaskItem.ImageList = this.ContextMenuImageList;
            this.DeleteUnitTaskItem.Location = new System.Drawing.Point(16, 64);
            this.DeleteUnitTaskItem.Name = "DeleteUnitTaskItem";
            this.DeleteUnitTaskItem.Size = new System.Drawing.Size(240, 16);
            this.DeleteUnitTaskItem.TabIndex = 1;
            this.DeleteUnitTaskItem.Text = "Delete Unit";
            this.DeleteUnitTaskItem.UseVisualStyleBackColor = false;
            this.DeleteUnitTaskItem.Click += new System.EventHandler(this.DeleteUnitTaskItem_Click);
            // 
            // EditUnitTaskItem
            // 
            this.EditUnitTaskItem.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.EditUnitTaskItem.BackColor = System.Drawing.Color.Transparent;
            this.EditUnitTaskItem.Image = ((System.Drawing.Image)(resources.GetObject("EditUnitTaskItem.Image")));
            this.EditUnitTaskItem.ImageIndex = 4;
            this.EditUnitTaskItem.ImageList = this.ContextMenuImageList;
            this.EditUnitTaskItem.Location = new System.Drawing.Point(16, 88);
            this.EditUnitTaskItem.Name = "EditUnitTaskItem";
            this.EditUnitTaskItem.Size = new System.Drawing.Size(240, 16);
            this.EditUnitTaskItem.TabIndex = 2;
            this.EditUnitTaskItem.Text = "Edit Unit";
            this.EditUnitTaskItem.UseVisualStyleBackColor = false;
            this.EditUnitTaskItem.Click += new System.EventHandler(this.EditUnitTaskItem_Click);
            // 
            // ViewLogTaskItem
            // 
            this.ViewLogTaskItem.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ViewLogTaskItem.BackColor = System.Drawing.Color.Transparent;
            this.ViewLogTaskItem.Image = ((System.Drawing.Image)(resources.GetObject("ViewLogTaskItem.Image")));
            this.ViewLogTaskItem.ImageIndex = 11;
            this.ViewLogTaskItem.ImageList = this.ContextMenuImageList;
            this.ViewLogTaskItem.Location = new System.Drawing.Point(16, 112);
            this.ViewLogTaskItem.Name = "ViewLogTaskItem";
            this.ViewLogTaskItem.Size = new System.Drawing.Size(296, 16);
            this.ViewLogTaskItem.TabIndex = 3;
            this.ViewLogTaskItem.Text = "View Error Log";
            this.ViewLogTaskItem.UseVisualStyleBackColor = false;
            this.ViewLogTaskItem.Click += new System.EventHandler(this.ViewLogTaskItem_Click);
            // 
            // DisableUnitTaskItem
            // 
            this.DisableUnitTaskItem.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.DisableUnitTaskItem.BackColor = System.Drawing.Color.Transparent;
            this.DisableUnitTaskItem.Image = ((System.Drawing.Image)(resources.GetObject("DisableUnitTaskItem.Image")));
            this.DisableUnitTaskItem.ImageIndex = 3;
            this.DisableUnitTaskItem.ImageList = this.ContextMenuImageList;
            this.DisableUnitTaskItem.Location = new System.Drawing.Point(16, 136);
            this.DisableUnitTaskItem.Name = "DisableUnitTaskItem";
            this.DisableUnitTaskItem.Size = new System.Drawing.Size(272, 16);
            this.DisableUnitTaskItem.TabIndex = 4;
            this.DisableUnitTaskItem.Text = "Disable Unit";
            this.DisableUnitTaskItem.UseVisualStyleBackColor = false;
            this.DisableUnitTaskItem.Click += new System.EventHandler(this.DisableUnitTaskItem_Click);
            // 
            // AlarmsTaskItem
            // 
            this.AlarmsTaskItem.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.AlarmsTaskItem.BackColor = System.Drawing.Color.Transparent;
            this.AlarmsTaskItem.Image = ((System.Drawing.Image)(resources.GetObject("AlarmsTaskItem.Image")));
            this.AlarmsTaskItem.ImageIndex = 17;
            this.AlarmsTaskItem.ImageList = this.ContextMenuImageList;
            this.AlarmsTaskItem.Location = new System.Drawing.Point(16, 160);
            this.AlarmsTaskItem.Name = "AlarmsTaskItem";
            this.AlarmsTaskItem.Size = new System.Drawing.Size(344, 16);
            this.AlarmsTaskItem.TabIndex = 5;
            this.AlarmsTaskItem.Text = "View Alarms";
            this.AlarmsTaskItem.UseVisualStyleBackColor = false;
            this.AlarmsTaskItem.Click += new System.EventHandler(this.AlarmsTaskItem_Click);
            // 
            // TaskPanel1
            // 
            this.TaskPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.TaskPanel1.AutoScrollMargin = new System.Drawing.Size(12, 12);
            this.TaskPanel1.Expandos.AddRange(new XPExplorerBar.Expando[] {
                                                                              this.UnitPopupBar});
            this.TaskPanel1.Location = new System.Drawing.Point(0, 0);
            this.TaskPanel1.Name = "TaskPanel1";
            this.TaskPanel1.Size = new System.Drawing.Size(168, 296);
            this.TaskPanel1.TabIndex = 3;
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
            // PopupBar
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
            this.ClientSize = new System.Drawing.Size(168, 288);
            this.ControlBox = false;
            this.Controls.Add(this.CloseButton);
            this.Controls.Add(this.TaskPanel1);
            this.Name = "PopupBar";
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.UnitPopupBar)).EndInit();
            this.UnitPopupBar.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.TaskPanel1)).EndInit();
            this.TaskPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// The cast assumes Tag holds the MXWatcherForm and throws otherwise. Each step is 7 pixels
		/// and can overshoot: going from X 100 toward 120 while Hiding, the panel moves to 107, 114
		/// and 121, and the next tick sees 120 &lt; 121 with Hiding set, so it snaps back to 120
		/// and stops.
		/// </summary>
		private void MovementTimer_Tick(object sender, System.EventArgs e)
		{
			((MXWatcherForm)this.Tag).TopMost = false;
            if(EndXPoint > Location.X)
			{
				if(Hiding)
				{
					Location = new System.Drawing.Point((Location.X + 7),Location.Y);
					this.Refresh();
				}
				else
				{
					Location = new System.Drawing.Point(EndXPoint,Location.Y);
					this.Refresh();
					MovementTimer.Enabled = false;
					if(Ending)
						this.Hide();
				}
			}
			else if(EndXPoint < Location.X)
			{
				if(!Hiding)
				{
					Location = new System.Drawing.Point((Location.X - 7),Location.Y);
					this.Refresh();
				}
				else
				{
					Location = new System.Drawing.Point(EndXPoint,Location.Y);
					this.Refresh();
					MovementTimer.Enabled = false;
					if(Ending)
						this.Hide();
				}
			}
			else
			{
				// The panel is already at the target, so stop and, if this is an ending slide,
				// hide.
				MovementTimer.Enabled = false;
				if(Ending)
					this.Hide();
			}
		}

		private void ConnectUnitTaskItem_Click(object sender, System.EventArgs e)
		{
			// After connecting, calls the main form's ReloadUIUnit; the as cast yields null if Tag
			// is not that form.
			m_Unit.ConnectionInits();
            (this.Tag as MXWatcherForm).ReloadUIUnit();
		}

		private void DeleteUnitTaskItem_Click(object sender, System.EventArgs e)
		{
			MXWatcherForm TempForm = (MXWatcherForm)this.Tag;
			// Reuses the main form's own menu handler with a placeholder sender and empty
			// arguments, and the edit and log items below use the same pattern.
			TempForm.DeleteUnitMenuItem_Click(new object(),new System.EventArgs());
		}

		private void EditUnitTaskItem_Click(object sender, System.EventArgs e)
		{
			MXWatcherForm TempForm = (MXWatcherForm)this.Tag;
			TempForm.EditUnitInfoBtn_Click(new object(),new System.EventArgs());
		}

		private void ViewLogTaskItem_Click(object sender, System.EventArgs e)
		{
			MXWatcherForm TempForm = (MXWatcherForm)this.Tag;
			TempForm.ViewErrorLogMenuItem_Click(new object(),new System.EventArgs());
		}

		private void DisableUnitTaskItem_Click(object sender, System.EventArgs e)
		{
			// Flips the unit's enabled flag and relabels this item to offer the opposite action,
			// switching between image indexes 3 and 5 of ContextMenuImageList.
			m_Unit.Enabled = !m_Unit.Enabled;
			if(m_Unit.Enabled)
			{
				DisableUnitTaskItem.Text = "Disable Unit";
				DisableUnitTaskItem.ImageIndex = 3;
			}
			else
			{
				DisableUnitTaskItem.Text = "Enable Unit";
				DisableUnitTaskItem.ImageIndex = 5;
			}
		}

		private void AlarmsTaskItem_Click(object sender, System.EventArgs e)
		{
			// Each click opens a new non-modal alarms window.
			AlarmsForm TempForm = new AlarmsForm(m_Unit);
			TempForm.Show();
		}

		private void ClosePictureBox_Click(object sender, System.EventArgs e)
		{
			
		}

		private void CloseButton_Click(object sender, System.EventArgs e)
		{
			this.Hide();
			// Hiding here skips the slide: X is reset to the main form's X while Y is kept, so the
			// next slide starts from there.
			Location = new Point(((MXWatcherForm)this.Tag).Location.X,Location.Y);
		}
		
		
	}
}
