/*
 * Lets the user start, stop and inspect an automatic service-switching timer for one decoder of an
 * MX unit. The caller builds the form with a unit and then calls LoadDecoderId to pick the
 * decoder. Start opens a service selection dialog and, on OK, replaces any timer for that unit and
 * decoder in the static MXChannelTimer.TimerCollection with a new interval or hour-list MXTimer.
 * Stop removes a matching timer, and View Hour Table shows its hour table read-only. A one-second
 * WinForms timer refreshes the labels for the decoder's current service name and PID.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using MXFramework;

namespace MXWatcher
{
  /// <summary>
  /// The form keeps no timer of its own; every running timer lives in the shared collection, so a
  /// later instance of this form for the same unit and decoder finds it there and sets its buttons
  /// to match.
  /// </summary>
  public
    class DecoderTimer : System.Windows.Forms.Form
	{
    private Stimulsoft.Controls.StiButton StartButton;
    private Stimulsoft.Controls.StiButton StopButton;
    private Stimulsoft.Controls.StiTextBox TimerTimeTextBox;
    private System.Windows.Forms.Label label1;
    private Stimulsoft.Controls.StiButton OKButton;
    private System.Windows.Forms.Label label2;
    private System.ComponentModel.Container components = null;
    /// <summary>
    /// Timers belong to this form when their Unit equals this field and their DecoderID equals
    /// m_DecoderID.
    /// </summary>
    MXUnit m_Unit;
    /// <summary>
    /// Created in InitializeComponent as enabled, with a 1000 ms interval and owned by components,
    /// so disposing the form also disposes it.
    /// </summary>
    System.Windows.Forms.Timer ServiceTimer;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.Label CurrServicePIDLabel;
    private System.Windows.Forms.Label CurrServiceNameLabel;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.Label label6;
    private Stimulsoft.Controls.StiGroupBox stiGroupBox1;
    private Stimulsoft.Controls.StiRadioButton IntervalRadioButton;
    private Stimulsoft.Controls.StiRadioButton HourListadioButton;
    private Stimulsoft.Controls.StiGroupBox IntervalGroupBox;
    /// <summary>
    /// Index into m_Unit.Decoders, used by every handler; it stays 0 until LoadDecoderId is called.
    /// </summary>
    int m_DecoderID;
    private Stimulsoft.Controls.StiButton ViewHourTableButton;
    /// <summary>
    /// Created on the first Start and reused on later starts.
    /// </summary>
    MX1_2_ChannelTimerSelectForm TimerSelectForm;

    // DecoderTimer
    public DecoderTimer(MXUnit Unit)
    {
      InitializeComponent();
      m_Unit = Unit;
      // This runs before LoadDecoderId, so it reads decoder 0, the default value of m_DecoderID,
      // to fill the labels at once instead of waiting a second for the first tick.
      ServiceTimer_Tick(this, new System.EventArgs());
      // This also runs with decoder 0, so the text box shows the delay of decoder 0's timer, and
      // LoadDecoderId does not refill it.
      ProjectDecoderTimer();
    }

    // LoadDecoderId
    public void LoadDecoderId(int DecoderID)
    {
      // The tick handler reads this field each second, so the labels follow the new decoder from
      // the next tick.
      m_DecoderID = DecoderID;
      StartButton.Enabled = true;
      ViewHourTableButton.Enabled = false;
      // Start stays disabled while this decoder already has a timer. The hour table can be viewed
      // only for a timer that is not in interval mode.
      foreach (MXTimer Timer in MXChannelTimer.TimerCollection)
      {
        if (Timer.Unit == m_Unit && Timer.DecoderID == m_DecoderID)
        {
          StartButton.Enabled = false;
          if (!Timer.IsInterval)
          {
            ViewHourTableButton.Enabled = true;
          }
        }
      }

    }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Disposing components also disposes ServiceTimer, so no tick runs against a disposed
			// form.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

    // InitializeComponent
    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      this.StartButton = new Stimulsoft.Controls.StiButton();
      this.StopButton = new Stimulsoft.Controls.StiButton();
      this.TimerTimeTextBox = new Stimulsoft.Controls.StiTextBox();
      this.label1 = new System.Windows.Forms.Label();
      this.OKButton = new Stimulsoft.Controls.StiButton();
      this.label2 = new System.Windows.Forms.Label();
      this.ServiceTimer = new System.Windows.Forms.Timer(this.components);
      this.label4 = new System.Windows.Forms.Label();
      this.CurrServicePIDLabel = new System.Windows.Forms.Label();
      this.CurrServiceNameLabel = new System.Windows.Forms.Label();
      this.label3 = new System.Windows.Forms.Label();
      this.label6 = new System.Windows.Forms.Label();
      this.stiGroupBox1 = new Stimulsoft.Controls.StiGroupBox();
      this.HourListadioButton = new Stimulsoft.Controls.StiRadioButton();
      this.IntervalRadioButton = new Stimulsoft.Controls.StiRadioButton();
      this.IntervalGroupBox = new Stimulsoft.Controls.StiGroupBox();
      this.ViewHourTableButton = new Stimulsoft.Controls.StiButton();
      this.stiGroupBox1.SuspendLayout();
      this.IntervalGroupBox.SuspendLayout();
      this.SuspendLayout();
      // 
      // StartButton
      // 
      this.StartButton.Location = new System.Drawing.Point(59, 139);
      this.StartButton.Name = "StartButton";
      this.StartButton.Size = new System.Drawing.Size(64, 24);
      this.StartButton.TabIndex = 0;
      this.StartButton.Text = "Start";
      this.StartButton.UseVisualStyleBackColor = false;
      this.StartButton.Click += new System.EventHandler(this.StartButton_Click);
      // 
      // StopButton
      // 
      this.StopButton.Location = new System.Drawing.Point(131, 139);
      this.StopButton.Name = "StopButton";
      this.StopButton.Size = new System.Drawing.Size(64, 24);
      this.StopButton.TabIndex = 1;
      this.StopButton.Text = "Stop";
      this.StopButton.UseVisualStyleBackColor = false;
      this.StopButton.Click += new System.EventHandler(this.StopButton_Click);
      // 
      // TimerTimeTextBox
      // 
      this.TimerTimeTextBox.Location = new System.Drawing.Point(129, 13);
      this.TimerTimeTextBox.Name = "TimerTimeTextBox";
      this.TimerTimeTextBox.Size = new System.Drawing.Size(56, 20);
      this.TimerTimeTextBox.TabIndex = 2;
      // 
      // label1
      // 
      this.label1.Location = new System.Drawing.Point(9, 16);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(120, 16);
      this.label1.TabIndex = 3;
      this.label1.Text = "Move To Next Service";
      // 
      // OKButton
      // 
      this.OKButton.Location = new System.Drawing.Point(264, 254);
      this.OKButton.Name = "OKButton";
      this.OKButton.Size = new System.Drawing.Size(48, 24);
      this.OKButton.TabIndex = 4;
      this.OKButton.Text = "OK";
      this.OKButton.UseVisualStyleBackColor = false;
      this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
      // 
      // label2
      // 
      this.label2.Location = new System.Drawing.Point(186, 15);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(32, 16);
      this.label2.TabIndex = 5;
      this.label2.Text = "s";
      // 
      // ServiceTimer
      // 
      this.ServiceTimer.Enabled = true;
      this.ServiceTimer.Interval = 1000;
      this.ServiceTimer.Tick += new System.EventHandler(this.ServiceTimer_Tick);
      // 
      // label4
      // 
      this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
      this.label4.Location = new System.Drawing.Point(22, 202);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(50, 16);
      this.label4.TabIndex = 7;
      this.label4.Text = "Name:";
      // 
      // CurrServicePIDLabel
      // 
      this.CurrServicePIDLabel.Location = new System.Drawing.Point(70, 226);
      this.CurrServicePIDLabel.Name = "CurrServicePIDLabel";
      this.CurrServicePIDLabel.Size = new System.Drawing.Size(152, 16);
      this.CurrServicePIDLabel.TabIndex = 10;
      // 
      // CurrServiceNameLabel
      // 
      this.CurrServiceNameLabel.Location = new System.Drawing.Point(70, 202);
      this.CurrServiceNameLabel.Name = "CurrServiceNameLabel";
      this.CurrServiceNameLabel.Size = new System.Drawing.Size(152, 16);
      this.CurrServiceNameLabel.TabIndex = 8;
      // 
      // label3
      // 
      this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
      this.label3.Location = new System.Drawing.Point(6, 178);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(104, 16);
      this.label3.TabIndex = 6;
      this.label3.Text = "Currently Showing:";
      // 
      // label6
      // 
      this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
      this.label6.Location = new System.Drawing.Point(22, 226);
      this.label6.Name = "label6";
      this.label6.Size = new System.Drawing.Size(40, 16);
      this.label6.TabIndex = 9;
      this.label6.Text = "PID:";
      // 
      // stiGroupBox1
      // 
      this.stiGroupBox1.Controls.Add(this.HourListadioButton);
      this.stiGroupBox1.Controls.Add(this.IntervalRadioButton);
      this.stiGroupBox1.Location = new System.Drawing.Point(53, 12);
      this.stiGroupBox1.Name = "stiGroupBox1";
      this.stiGroupBox1.Padding = new System.Windows.Forms.Padding(6, 16, 6, 6);
      this.stiGroupBox1.ResHeight = 0;
      this.stiGroupBox1.Size = new System.Drawing.Size(154, 45);
      this.stiGroupBox1.TabIndex = 11;
      this.stiGroupBox1.Text = "Timer Method";
      // 
      // HourListadioButton
      // 
      this.HourListadioButton.Flat = true;
      this.HourListadioButton.Image = null;
      this.HourListadioButton.Location = new System.Drawing.Point(76, 19);
      this.HourListadioButton.Name = "HourListadioButton";
      this.HourListadioButton.Size = new System.Drawing.Size(76, 17);
      this.HourListadioButton.TabIndex = 13;
      this.HourListadioButton.TabStop = true;
      this.HourListadioButton.Text = "Hour List";
      this.HourListadioButton.UseVisualStyleBackColor = true;
      this.HourListadioButton.CheckedChanged += new System.EventHandler(this.IntervalRadioButton_CheckedChanged);
      // 
      // IntervalRadioButton
      // 
      this.IntervalRadioButton.Checked = true;
      this.IntervalRadioButton.Flat = true;
      this.IntervalRadioButton.Image = null;
      this.IntervalRadioButton.Location = new System.Drawing.Point(11, 19);
      this.IntervalRadioButton.Name = "IntervalRadioButton";
      this.IntervalRadioButton.Size = new System.Drawing.Size(59, 17);
      this.IntervalRadioButton.TabIndex = 12;
      this.IntervalRadioButton.TabStop = true;
      this.IntervalRadioButton.Text = "Interval";
      this.IntervalRadioButton.UseVisualStyleBackColor = true;
      this.IntervalRadioButton.CheckedChanged += new System.EventHandler(this.IntervalRadioButton_CheckedChanged);
      // 
      // IntervalGroupBox
      // 
      this.IntervalGroupBox.Controls.Add(this.label1);
      this.IntervalGroupBox.Controls.Add(this.TimerTimeTextBox);
      this.IntervalGroupBox.Controls.Add(this.label2);
      this.IntervalGroupBox.Location = new System.Drawing.Point(9, 63);
      this.IntervalGroupBox.Name = "IntervalGroupBox";
      this.IntervalGroupBox.Padding = new System.Windows.Forms.Padding(6, 16, 6, 6);
      this.IntervalGroupBox.ResHeight = 0;
      this.IntervalGroupBox.Size = new System.Drawing.Size(237, 39);
      this.IntervalGroupBox.TabIndex = 13;
      this.IntervalGroupBox.Text = "Interval";
      // 
      // ViewHourTableButton
      // 
      this.ViewHourTableButton.Enabled = false;
      this.ViewHourTableButton.Location = new System.Drawing.Point(73, 108);
      this.ViewHourTableButton.Name = "ViewHourTableButton";
      this.ViewHourTableButton.Size = new System.Drawing.Size(111, 25);
      this.ViewHourTableButton.TabIndex = 14;
      this.ViewHourTableButton.Text = "View Hour Table";
      this.ViewHourTableButton.UseVisualStyleBackColor = true;
      this.ViewHourTableButton.Click += new System.EventHandler(this.ViewHourTableButton_Click);
      // 
      // DecoderTimer
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(417, 352);
      this.Controls.Add(this.ViewHourTableButton);
      this.Controls.Add(this.IntervalGroupBox);
      this.Controls.Add(this.stiGroupBox1);
      this.Controls.Add(this.CurrServicePIDLabel);
      this.Controls.Add(this.label6);
      this.Controls.Add(this.CurrServiceNameLabel);
      this.Controls.Add(this.label4);
      this.Controls.Add(this.label3);
      this.Controls.Add(this.OKButton);
      this.Controls.Add(this.StopButton);
      this.Controls.Add(this.StartButton);
      this.Name = "DecoderTimer";
      this.Text = "DecoderTimer";
      this.Load += new System.EventHandler(this.DecoderTimer_Load);
      this.stiGroupBox1.ResumeLayout(false);
      this.IntervalGroupBox.ResumeLayout(false);
      this.IntervalGroupBox.PerformLayout();
      this.ResumeLayout(false);

    }

    // StartButton_Click
    private void StartButton_Click(object sender, System.EventArgs e) {
      // Read once, so the dialog mode and the kind of timer built below always agree.
      bool Interval = IntervalRadioButton.Checked;
      // Runs before DecoderServices is read below, so the dialog gets the list as it stands after
      // this load.
      m_Unit.LoadServicesForMX1_2_Decoder(m_DecoderID);
      // The select form is kept and reused between starts.
      if (TimerSelectForm == null)
        TimerSelectForm = new MX1_2_ChannelTimerSelectForm(m_Unit.Decoders[m_DecoderID].DecoderServices, Interval);
      else {
        // Both the mode and the service list are reset, so the reused form reflects the current
        // radio choice and services.
        TimerSelectForm.Interval = Interval;
        TimerSelectForm.RefreshServices(m_Unit.Decoders[m_DecoderID].DecoderServices);
      }
      // On Cancel any existing timer keeps running and the buttons are left as they were.
      if (TimerSelectForm.ShowDialog() == DialogResult.OK) {
        // Interval mode overwrites this value. Hour-list mode never passes it to the timer.
        int TimeInMS = 5000;
        if (Interval) {
          try {
            // The text box holds seconds, so "10" becomes 10000 ms. A non-numeric or out-of-range
            // entry throws, and we return before any running timer is touched.
            TimeInMS = Convert.ToInt32(TimerTimeTextBox.Text) * 1000;
          } catch {
            MessageBox.Show("Please Insert Legal values to the Time Text Box");
            return;
          }
        }
        // Any timer already running for this decoder is stopped and removed before the new one is
        // added, so the decoder's switching is replaced, not doubled.
        for (int i = 0; i < MXChannelTimer.TimerCollection.Count; i++) {
          if (((MXTimer)MXChannelTimer.TimerCollection[i]).Unit == m_Unit &&
              ((MXTimer)MXChannelTimer.TimerCollection[i]).DecoderID == m_DecoderID) {
            ((MXTimer)MXChannelTimer.TimerCollection[i]).StopTimer();
            MXChannelTimer.TimerCollection.RemoveTimerAt(i);
          }
        }
        // The interval constructor takes the delay in ms and the chosen services; the hour-list
        // constructor takes only the dialog's hour table.
        MXTimer Timer;
        if (Interval) {
          Timer = new MXTimer(m_Unit, TimeInMS, m_DecoderID,
                              TimerSelectForm.ServiceCollection);
        } else {
          Timer = new MXTimer(m_Unit, m_DecoderID,
                              TimerSelectForm.HourTimerSet.HourTimerServicesList);
          // Same rule as LoadDecoderId: only an hour-list timer has a table to view.
          ViewHourTableButton.Enabled = true;

        }
        // The collection is static and shared, so the timer keeps switching after this dialog
        // closes.
        MXChannelTimer.TimerCollection.AddTimer(Timer);
        // Start stays disabled until Stop removes this timer.
        StartButton.Enabled = false;
      }
    }

    // OKButton_Click
    private void OKButton_Click(object sender, System.EventArgs e) {
      // Closing does not stop any timer.
      DialogResult = DialogResult.OK;
    }

    // StopButton_Click
    private void StopButton_Click(object sender, System.EventArgs e) {
      // Each call stops and removes only the first matching timer. It must return right after
      // RemoveTimer, because changing the collection while foreach enumerates it is not allowed.
      foreach (MXTimer Timer in MXChannelTimer.TimerCollection)
        if (Timer.Unit == m_Unit && Timer.DecoderID == m_DecoderID) {
          // If no timer matches, the loop ends without changing the buttons.
          Timer.StopTimer();
          MXChannelTimer.TimerCollection.RemoveTimer(Timer);
          StartButton.Enabled = true;
          ViewHourTableButton.Enabled = false;
          return;
        }

    }

    // ServiceTimer_Tick
    private void ServiceTimer_Tick(object sender, System.EventArgs e) {
      // Check that data is available before attempting to update the GUI
      MXMessageClasses.DataPacks.MX1_2_DecoderInfoDataPack DecoderInfo;
      // DecoderInfo may not have arrived from the unit yet, so the labels are left unchanged until
      // it has.
      if (m_Unit.Decoders[m_DecoderID].DecoderInfo != null) {
        // The "as" cast gives null if the stored pack is of another type.
        DecoderInfo = m_Unit.Decoders [m_DecoderID].DecoderInfo
                      as MXMessageClasses.DataPacks.MX1_2_DecoderInfoDataPack;
      // These nested ifs guard only the name assignment. The PID assignment below runs on every
      // tick where DecoderInfo is set, and the service ID is turned into a string for the lookup
      // by ID.
      if (m_Unit.Decoders[m_DecoderID] != null)
        if (m_Unit.Decoders[m_DecoderID].DecoderServices != null)
          if (m_Unit.Decoders[m_DecoderID].DecoderServices.GetServiceByID
              (DecoderInfo.ServiceId.ToString()) != null)
            CurrServiceNameLabel.Text =
              m_Unit.Decoders[m_DecoderID].DecoderServices.
              GetServiceByID(DecoderInfo.ServiceId.ToString()).ServiceName;
            // The PID text follows the config's hex or decimal setting.
            CurrServicePIDLabel.Text =
          MXFramework.MXWatcherConfigGetter.GetConfig().DecToStringHexOrDec(DecoderInfo.ServiceId);
			}
    }

    // ProjectDecoderTimer
    private void ProjectDecoderTimer() {
      // Only the first matching timer's DelayTime is copied; with no match the text box keeps its
      // current text, which is empty when the form is first built.
      foreach (MXTimer Timer in MXChannelTimer.TimerCollection)
        if (Timer.Unit == m_Unit && Timer.DecoderID == m_DecoderID) {
          TimerTimeTextBox.Text = Timer.DelayTime.ToString();
          return;
        }
    }

    // DecoderTimer_Load
    private void DecoderTimer_Load(object sender, System.EventArgs e) {

    }

    // IntervalRadioButton_CheckedChanged
    private void IntervalRadioButton_CheckedChanged(object sender, System.EventArgs e) {
      // Both radio buttons share this handler. The interval seconds box is editable only in
      // interval mode.
      if (IntervalRadioButton.Checked) IntervalGroupBox.Enabled = true;
      else IntervalGroupBox.Enabled = false;
    }

    // ViewHourTableButton_Click
    private void ViewHourTableButton_Click(object sender, System.EventArgs e) {
      // A new hour form is built on each click, filled with this decoder's services.
      MXHourTimerSet HourTimer = new MXHourTimerSet();
      HourTimer.InitForm(m_Unit.Decoders[m_DecoderID].DecoderServices);
      // The hour table is the one the running timer of this decoder was started with.
      foreach (MXTimer Timer in MXChannelTimer.TimerCollection)
        if (Timer.Unit == m_Unit && Timer.DecoderID == m_DecoderID)
          HourTimer.SetViewOnlyMode(Timer.HourTimerServicesList);
      // With no matching timer, the form is shown without SetViewOnlyMode. If several timers
      // match, the last one's list is the one set.
      HourTimer.ShowDialog();
    }

  }
}
