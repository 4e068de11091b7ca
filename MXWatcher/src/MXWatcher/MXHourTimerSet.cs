/*
 * Lets the user assign an hour:minute time to each service of a service collection, and returns
 * the result as an HourTimerServicesCollection. InitForm must run first: it stores the service
 * collection and fills one row per service, showing any time already held in
 * HourTimerServicesList. SetViewOnlyMode later uses that stored collection to look up service
 * names. Double-clicking a row opens a TimeSetForm to edit its time, and a time already shown on
 * any row is refused. OK rebuilds HourTimerServicesList from the rows and requires every row to
 * have a time.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using MXMessageClasses;
using MXMessageClasses.DataPacks;
using MXFramework;

namespace MXWatcher
{
	public class MXHourTimerSet : System.Windows.Forms.Form
	{
		/// <summary>
		/// Public so the caller can preload existing timers before InitForm and read the result
		/// after the dialog returns OK.
		/// </summary>
		public HourTimerServicesCollection HourTimerServicesList;

		private MXServiceCollection m_ServiceCollection;

		public System.Windows.Forms.ListView ChannelHours;
		private System.Windows.Forms.ColumnHeader TimeColumn;
		private System.Windows.Forms.ColumnHeader ServiceIDColumn;
		private System.Windows.Forms.ColumnHeader ServiceNameColumn;
		private System.Windows.Forms.ToolTip HourTimerToolTip;
        private Stimulsoft.Controls.StiButton CancelButton1;
        private Stimulsoft.Controls.StiButton OKButton;
		private System.ComponentModel.IContainer components = null;

		public MXHourTimerSet()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();


            
			// The field has no initializer, so this always creates an empty collection here;
			// callers may replace it afterwards.
			if (HourTimerServicesList == null)
				HourTimerServicesList = new HourTimerServicesCollection();

			ChannelHours.Items.Clear();
            
		}

		public void InitForm(MXServiceCollection ServiceCollection)
		{
			m_ServiceCollection = ServiceCollection;
			ChannelHours.Items.Clear();

			ListViewItem NewItem;
			MXService ser;
			string Timer;

			foreach(MXService s in m_ServiceCollection)
			{
				ser = s;
				Timer = "";

				// If several entries share the service ID, the last one wins; a service with no
				// entry gets an empty time, which OK later rejects.
				foreach (HourTimerServices srv in HourTimerServicesList)
					if (srv.ServiceID == (int)ser.ServiceID)
						Timer = srv.Hour.ToString() + ":" + PadMinutes(srv.Minute);

				NewItem = new ListViewItem(Timer);
				// The ID column text comes from the config's hex-or-decimal formatter;
				// OKButton_Click parses it back with StringHexOrDecToInt.
				NewItem.SubItems.Add(MXWatcherConfigGetter.GetConfig().DecToStringHexOrDec(ser.ServiceID));
				NewItem.SubItems.Add(ser.ServiceName);
				ChannelHours.Items.Add(NewItem);
			}
		}

		public void SetViewOnlyMode(HourTimerServicesCollection ServicesCollection)
		{
			ChannelHours.Items.Clear();

			ListViewItem lstItem;
			MXService ser;

			foreach (HourTimerServices htSer in ServicesCollection)
			{
				lstItem = new ListViewItem(htSer.Hour.ToString() + ":" + PadMinutes(htSer.Minute));
				lstItem.SubItems.Add(htSer.ServiceID.ToString());

				// The lookup uses the collection stored by InitForm; a service not found there
				// leaves the row without a name column.
				ser = m_ServiceCollection.GetServiceByID(htSer.ServiceID.ToString());

				if (null != ser)
					lstItem.SubItems.Add(ser.ServiceName);

				ChannelHours.Items.Add(lstItem);
			}

			// Disabling the list also blocks the double-click time editor.
			ChannelHours.Enabled = false;
		}

		private void OKButton_Click(object sender, System.EventArgs e)
		{ 			
			// The list is emptied before the rows are read; returning on an empty time skips
			// setting DialogResult, so the dialog stays open.
			HourTimerServicesList.ClearHourTimerServicessList();

			HourTimerServices ser;
			foreach (ListViewItem item in ChannelHours.Items)
			{
				if (item.Text == "")
				{
					MessageBox.Show("Not All Service Timers have been set, Please Set all of them",
						"Error");
					return;
				}
				else
				{
					ser = new HourTimerServices((int)MXWatcherConfigGetter.GetConfig().StringHexOrDecToInt(item.SubItems[1].Text),
						ExtractHour(item.Text), ExtractMinute(item.Text));
					HourTimerServicesList.AddHourTimerServices(ser);
				}
			}
			this.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Takes the last two characters as the minutes, relying on the two-digit form from
		/// PadMinutes: "9:05" gives "05", which is 5.
		/// </summary>
		private int ExtractMinute(string TimeString)
		{
			string strMins = "";
			strMins += TimeString[TimeString.Length - 2];
			strMins += TimeString[TimeString.Length - 1];
		
			return Convert.ToInt32(strMins);
		}

		/// <summary>
		/// Reads characters up to the first colon as the hour, so "14:30" gives 14; the text must
		/// contain a colon.
		/// </summary>
		private int ExtractHour(string TimeString)
		{
			string strHour = "";
			int count = 0;

			while (TimeString[count] != ':')
			{
				strHour += TimeString[count];
				count++;
			}
			
			return Convert.ToInt32(strHour);
		}

		private void CancelButton1_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}

		private void ChannelHours_DoubleClick(object sender, System.EventArgs e)
		{
			TimeSetForm sForm = new TimeSetForm();

			// Only a row that already has a time preloads the editor with its hour and minute.
			if (ChannelHours.SelectedItems[0].Text != "")
			{
				sForm.Hours = ExtractHour(ChannelHours.SelectedItems[0].Text);
				sForm.Minutes = ExtractMinute(ChannelHours.SelectedItems[0].Text);
			}

			if(sForm.ShowDialog() == DialogResult.OK)
			{
				// The time is compared against every row, including the selected one, so
				// re-entering a row's current time is reported as already existing.
				if(TimeExists(sForm.Hours, sForm.Minutes) == false)
				{
					ChannelHours.SelectedItems[0].Text = sForm.Hours.ToString() + ":" + PadMinutes(sForm.Minutes);
				}
				else
				{
					MessageBox.Show("Time already exists", "Error");
				}
			}
		}

		private bool TimeExists(int Hours, int Minutes)
		{
			foreach(ListViewItem testItem in ChannelHours.Items)
				if (testItem.Text == Hours.ToString() + ":" + PadMinutes(Minutes))
					return true;
			return false;
		}

		private string PadMinutes(int Minutes)
		{
			// Pads single-digit minutes, so 5 becomes "05" and times read like 9:05; hours are
			// never padded.
			return ((Minutes < 10) ? "0" + Minutes.ToString() : Minutes.ToString());
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			ChannelHours = new System.Windows.Forms.ListView();
			TimeColumn = new System.Windows.Forms.ColumnHeader();
			ServiceIDColumn = new System.Windows.Forms.ColumnHeader();
			ServiceNameColumn = new System.Windows.Forms.ColumnHeader();
			HourTimerToolTip = new System.Windows.Forms.ToolTip(components);
			CancelButton1 = new Stimulsoft.Controls.StiButton();
			OKButton = new Stimulsoft.Controls.StiButton();
			this.SuspendLayout();
			this.ChannelHours.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.TimeColumn,
            this.ServiceIDColumn,
            this.ServiceNameColumn});
			this.ChannelHours.Location = new System.Drawing.Point(12, 12);
			this.ChannelHours.Name = "ChannelHours";
			this.ChannelHours.Size = new System.Drawing.Size(268, 217);
			this.ChannelHours.TabIndex = 0;
			this.HourTimerToolTip.SetToolTip(this.ChannelHours, "Double click to change time");
			this.ChannelHours.UseCompatibleStateImageBehavior = false;
			this.ChannelHours.View = System.Windows.Forms.View.Details;
			this.ChannelHours.DoubleClick += new System.EventHandler(this.ChannelHours_DoubleClick);
			this.TimeColumn.Text = "Time";
			this.ServiceIDColumn.Text = "Service ID";
			this.ServiceNameColumn.Text = "Service Name";
			this.ServiceNameColumn.Width = 142;
			this.CancelButton1.BackColor = System.Drawing.Color.Transparent;
			this.CancelButton1.Image = null;
			this.CancelButton1.Location = new System.Drawing.Point(141, 235);
			this.CancelButton1.Name = "CancelButton1";
			this.CancelButton1.Size = new System.Drawing.Size(61, 27);
			this.CancelButton1.TabIndex = 1;
			this.CancelButton1.Text = "Cancel";
			this.CancelButton1.UseVisualStyleBackColor = true;
			this.CancelButton1.Click += new System.EventHandler(this.CancelButton1_Click);
			this.OKButton.BackColor = System.Drawing.Color.Transparent;
			this.OKButton.Image = null;
			this.OKButton.Location = new System.Drawing.Point(74, 235);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(61, 26);
			this.OKButton.TabIndex = 2;
			this.OKButton.Text = "OK";
			this.OKButton.UseVisualStyleBackColor = true;
			this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(291, 265);
			this.Controls.Add(this.OKButton);
			this.Controls.Add(this.CancelButton1);
			this.Controls.Add(this.ChannelHours);
			this.Name = "MXHourTimerSet";
			this.Text = "Hour Timer Settings";
			this.ResumeLayout(false);

		}
		#endregion

	}
}
