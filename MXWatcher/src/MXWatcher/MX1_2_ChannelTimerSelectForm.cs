/*
 * Shows scanned services in a checkbox list view and, when OK is pressed, builds ServiceCollection
 * from the ticked rows. The two-argument constructor fills the list for timer selection. The
 * four-argument constructor switches to IP-out mode: it adds a "Used" column, greys out services
 * claimed by other selectors, pre-ticks the current ones and caps the choice at 10. Outside IP-out
 * mode with Interval false, OK then opens HourTimerSet for timeframe data. DialogResult becomes OK
 * only if that dialog also returns OK.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;


using MXFramework;
using MXMessageClasses;
using MXMessageClasses.DataPacks;






namespace MXWatcher
{
	public class MX1_2_ChannelTimerSelectForm
		: System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListView ServicesListView;
		private System.Windows.Forms.ColumnHeader ServiceNameColumn;
		private System.Windows.Forms.ColumnHeader ServiceProviderNameColumn;
		private System.Windows.Forms.ColumnHeader ServiceIDColumn;
		private System.Windows.Forms.ColumnHeader ServiceTypeColumn;
		private System.Windows.Forms.ColumnHeader ServicePMTPIDColumn;
		private System.Windows.Forms.ColumnHeader ServicePCRPIDColumn;
		private System.Windows.Forms.ColumnHeader BitRateColumn;
		private Stimulsoft.Controls.StiButton OKButton;
		private System.Windows.Forms.Label label1;

		public MXHourTimerSet HourTimerSet;
		public MXServiceCollection ServiceCollection;
		
		#region NEW CODE

		
		
		/// <summary>
		/// True only when the four-argument constructor built the form; it turns on the 10-service
		/// cap and skips the hour timer step.
		/// </summary>
		private bool m_IPOutMode;

		/// <summary>
		/// The current services prior to any possible changes, only used in IPOut
		/// </summary>
		private uint[] m_CurrSelectedServices;

		private IMXWatcherConfig Config;
		
		/// <summary>
		/// When true, OK skips the hour timer dialog; this applies only outside IP-out mode.
		/// </summary>
		private bool m_Interval;
		public bool Interval
		{
			get{return m_Interval;}
			set{m_Interval = value;}
		}
		
		/// <summary>
		/// Linear search that returns the index of the first element equal to Service, or -1. Each
		/// element must be a boxed uint, or the cast throws.
		/// </summary>
		private int IsSelectedElsewhere(uint Service, ArrayList ListOfSelectedServices)
		{
			for (int k = 0; k < ListOfSelectedServices.Count; k++)
			{
				if ((uint)ListOfSelectedServices[k] == Service) 
				{
					return k;
				}
			}
			return -1;
		}
		#endregion

		

		
		public MX1_2_ChannelTimerSelectForm(MXServiceCollection FullServiceCollection, bool NInterval)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			//Get Config
			Config = MXWatcherConfigGetter.GetConfig();
			
			//Store Interval
			m_Interval = NInterval;
			
			//
			//Copy to Listview
			//
			FullServiceCollection.FillListViewWithMXServices(ref ServicesListView, Config.IsDec);

			m_IPOutMode = false;
		}
		private System.ComponentModel.Container components = null;

		public MX1_2_ChannelTimerSelectForm(
			MXServiceCollection FullServiceCollection, 
			uint[] CurrSelectedServices, 
			ArrayList ServicesSelectedElsewhere, 
			ArrayList IdOfSelector)
		{
			InitializeComponent();

			m_IPOutMode = true;

			//Get Config
			Config = MXWatcherConfigGetter.GetConfig();

			//
			//Add Column
			//
			ServicesListView.Columns.Add("Used", 60);

			ServicesListView.Items.Clear();
			
			//
			//create listviewitems
			//
			foreach(MXService i in FullServiceCollection)
			{
				ListViewItem TempItem = i.CreateMXServiceListViewItemForIPOut(Config.IsDec);
				int IsSelectedIndex = IsSelectedElsewhere(i.ServiceID, ServicesSelectedElsewhere);

				if (IsSelectedIndex >= 0)
				{
					TempItem.ForeColor = Color.Gray;
					// ServicesSelectedElsewhere and IdOfSelector must be parallel lists: a match
					// at index 1 labels the row "Yes - IP " plus IdOfSelector[1].
					TempItem.SubItems.Add("Yes - IP " + IdOfSelector[IsSelectedIndex]);
				}
				else TempItem.SubItems.Add("No");

				ServicesListView.Items.Add(TempItem);
			}
			m_CurrSelectedServices = CurrSelectedServices;

			// Sub-item 2 is parsed with the configured hex or decimal format and compared with
			// exactly 10 slots, so CurrSelectedServices needs at least 10 elements.
			foreach (ListViewItem i in ServicesListView.Items)
			{
				//Show as ticked all the defined services
				
				for (int j = 0; j < 10; j++)
				{
					if (Config.StringHexOrDecToInt(i.SubItems[2].Text) == m_CurrSelectedServices[j])
					{
						i.Checked = true;
					}
				}
			}

			// Widens the form by the 60 pixels of the added "Used" column.
			this.Size = new Size(this.Size.Width + 60, this.Size.Height);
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
			this.ServicesListView = new System.Windows.Forms.ListView();
			this.ServiceNameColumn = new System.Windows.Forms.ColumnHeader();
			this.ServiceProviderNameColumn = new System.Windows.Forms.ColumnHeader();
			this.ServiceIDColumn = new System.Windows.Forms.ColumnHeader();
			this.ServiceTypeColumn = new System.Windows.Forms.ColumnHeader();
			this.ServicePMTPIDColumn = new System.Windows.Forms.ColumnHeader();
			this.ServicePCRPIDColumn = new System.Windows.Forms.ColumnHeader();
			this.BitRateColumn = new System.Windows.Forms.ColumnHeader();
			this.OKButton = new Stimulsoft.Controls.StiButton();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// ServicesListView
			// 
			this.ServicesListView.Alignment = System.Windows.Forms.ListViewAlignment.Default;
			this.ServicesListView.AllowColumnReorder = true;
			this.ServicesListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.ServicesListView.CheckBoxes = true;
			this.ServicesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																								this.ServiceNameColumn,
																								this.ServiceProviderNameColumn,
																								this.ServiceIDColumn,
																								this.ServiceTypeColumn,
																								this.ServicePMTPIDColumn,
																								this.ServicePCRPIDColumn,
																								this.BitRateColumn});
			this.ServicesListView.FullRowSelect = true;
			this.ServicesListView.GridLines = true;
			this.ServicesListView.Location = new System.Drawing.Point(2, 53);
			this.ServicesListView.MultiSelect = false;
			this.ServicesListView.Name = "ServicesListView";
			this.ServicesListView.Size = new System.Drawing.Size(496, 162);
			this.ServicesListView.TabIndex = 3;
			this.ServicesListView.UseCompatibleStateImageBehavior = false;
			this.ServicesListView.View = System.Windows.Forms.View.Details;
			// 
			// ServiceNameColumn
			// 
			this.ServiceNameColumn.Text = "Service Name";
			this.ServiceNameColumn.Width = 144;
			// 
			// ServiceProviderNameColumn
			// 
			this.ServiceProviderNameColumn.Text = "Provider Name";
			this.ServiceProviderNameColumn.Width = 151;
			// 
			// ServiceIDColumn
			// 
			this.ServiceIDColumn.Text = "ID";
			this.ServiceIDColumn.Width = 44;
			// 
			// ServiceTypeColumn
			// 
			this.ServiceTypeColumn.Text = "Type";
			this.ServiceTypeColumn.Width = 41;
			// 
			// ServicePMTPIDColumn
			// 
			this.ServicePMTPIDColumn.Text = "PMTPID";
			this.ServicePMTPIDColumn.Width = 0;
			// 
			// ServicePCRPIDColumn
			// 
			this.ServicePCRPIDColumn.Text = "PCRPID";
			this.ServicePCRPIDColumn.Width = 52;
			// 
			// BitRateColumn
			// 
			this.BitRateColumn.Text = "Bit Rate";
			this.BitRateColumn.Width = 56;
			// 
			// OKButton
			// 
			this.OKButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.OKButton.Location = new System.Drawing.Point(253, 236);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(75, 28);
			this.OKButton.TabIndex = 4;
			this.OKButton.Text = "OK";
			this.OKButton.UseVisualStyleBackColor = false;
			this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((System.Byte)(177)));
			this.label1.Location = new System.Drawing.Point(210, 10);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(79, 28);
			this.label1.TabIndex = 5;
			this.label1.Text = "Desired Services";
			this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// MX1_2_ChannelTimerSelectForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
			this.ClientSize = new System.Drawing.Size(500, 269);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.OKButton);
			this.Controls.Add(this.ServicesListView);
			this.Name = "MX1_2_ChannelTimerSelectForm";
			this.Text = "Service Selection";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// replaces the current list with new services from a new scan
		/// </summary>
		public void RefreshServices(MXServiceCollection NewServiceCollection)
		{
			// Re-reads the config so the list uses the hex or decimal setting in effect now.
			Config = MXWatcherConfigGetter.GetConfig();
			ServicesListView.Items.Clear();

			NewServiceCollection.FillListViewWithMXServices(ref ServicesListView, Config.IsDec);
		}

		//
		// Private Functions
		//
		private void OKButton_Click(object sender, System.EventArgs e)
		{
			int SelectedCheck = 0;
			ListViewItem i;
			MXService TempService;
			
			//IPOutCheck
			if (m_IPOutMode)
			{
				foreach (ListViewItem SelCheck in ServicesListView.Items)
				{
					if (SelCheck.Checked) SelectedCheck++;
				}

				// More than 10 ticked rows shows a message and returns without setting
				// DialogResult, so the dialog stays open.
				if (SelectedCheck > 10)
				{
					MessageBox.Show("Please Select a maximum of " + 10.ToString() + " services (Currently selected " + SelectedCheck.ToString() + ")");
					return;
				}
			}

			// A fresh collection on each press keeps a second OK, after a cancelled timer dialog,
			// from adding duplicates.
			ServiceCollection = new MXServiceCollection();
			//
			// Checking for Checked Services
			//
			foreach (ListViewItem j in ServicesListView.Items)
			{
				i = j;
				if (i.Checked)
				{
					// Sub-items 2, 4 and 5 are parsed in the configured hex or decimal format,
					// while 6 and 3 go through Convert.ToUInt32 and must be decimal.
					TempService = new MXService(
						Config.StringHexOrDecToInt(i.SubItems[2].Text), 
						Config.StringHexOrDecToInt(i.SubItems[4].Text), 
						i.Text, 
						Convert.ToUInt32(i.SubItems[6].Text), 
						i.SubItems[1].Text, 
						Convert.ToUInt32(i.SubItems[3].Text), 
						Config.StringHexOrDecToInt(i.SubItems[5].Text),//PCRPID  
						false);
					ServiceCollection.AddService(TempService);
				}
			}

			if (!m_IPOutMode) 
			{
				if (!m_Interval)
				{
					//Store Timeframe Data
					if (HourTimerSet == null) HourTimerSet = new MXHourTimerSet();
					HourTimerSet.InitForm(ServiceCollection);
					// A non-OK result returns early and leaves this form open with DialogResult
					// unset.
					if (HourTimerSet.ShowDialog() != DialogResult.OK) return; 
				}
			}
			DialogResult = DialogResult.OK;
		}
	}
}
