/*
 * Displays the current alarms of one MXUnit in a red label and refreshes them on a 500 ms timer
 * tick. On each tick the form asks the unit's config data pack for its card type. An
 * MX1_2_8_BB_ASI card has its alarms read from an alarms.xml file fetched over HTTP from the
 * unit's IP. Any other card has them read from the general and per-decoder alarm collections of
 * its status data pack. Stopping the timer on OK or on closing ends the polling.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using MXFramework;
using MXMessageClasses;
using MXMessageClasses.DataPacks;

namespace MXWatcher
{
	public class AlarmsForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Unit whose alarms are shown; set once in the constructor and read again on every tick.
		/// </summary>
		private MXUnit m_Unit;

		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label RFAlarmLabel;
		private System.Windows.Forms.Timer AlarmsClock;
		private System.ComponentModel.IContainer components;
		private Stimulsoft.Controls.StiButton OKButton;

		public AlarmsForm(MXUnit UnitToProject)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			m_Unit = UnitToProject;
			this.Text = "Alarms - " + m_Unit.Alias +
				" - [ " + m_Unit.IP + " ]";
			AlarmsClock.Enabled = true;

			if (MXCardType.MX1_2_8_BB_ASI == m_Unit.SaveToConfigDataPack().CardType)
			{
			}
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
			this.components = new System.ComponentModel.Container();
			this.RFAlarmLabel = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.AlarmsClock = new System.Windows.Forms.Timer(this.components);
			this.OKButton = new Stimulsoft.Controls.StiButton();
			this.SuspendLayout();
			// 
			// RFAlarmLabel
			// 
			this.RFAlarmLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top  | System.Windows.Forms.AnchorStyles.Bottom)  
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.RFAlarmLabel.ForeColor = System.Drawing.Color.Red;
			this.RFAlarmLabel.Location = new System.Drawing.Point(21, 50);
			this.RFAlarmLabel.Name = "RFAlarmLabel";
			this.RFAlarmLabel.Size = new System.Drawing.Size(198, 208);
			this.RFAlarmLabel.TabIndex = 0;
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, (System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline), System.Drawing.GraphicsUnit.Point, ((System.Byte)(177)));
			this.label2.Location = new System.Drawing.Point(81, 21);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(75, 16);
			this.label2.TabIndex = 1;
			this.label2.Text = "Unit Alarms:";
			// 
			// AlarmsClock
			// 
			this.AlarmsClock.Enabled = true;
			this.AlarmsClock.Interval = 500;
			this.AlarmsClock.Tick += new System.EventHandler(this.AlarmsClock_Tick);
			// 
			// OKButton
			// 
			this.OKButton.Location = new System.Drawing.Point(84, 273);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(72, 24);
			this.OKButton.TabIndex = 3;
			this.OKButton.Text = "OK";
			this.OKButton.UseVisualStyleBackColor = false;
			this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
			// 
			// AlarmsForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(246, 309);
			this.Controls.Add(this.OKButton);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.RFAlarmLabel);
			this.Name = "AlarmsForm";
			this.Text = "Alarms";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.AlarmsForm_Closing);
			this.ResumeLayout(false);
		}
		#endregion

		private void TakeAlarmsFromXMLFile()
		{
			// Cleared first, so a failed fetch or a missing adiAlarms node leaves the label empty
			// instead of showing the previous tick's alarms.
			this.RFAlarmLabel.Text = "";
			XmlDocument doc = XMLUtils.GetHttpFile(m_Unit.IP, "alarms.xml");
			if (null == doc)
				return;

			XmlNode alarmsnode = XMLUtils.FindXMLNode(doc, "adiAlarms");
			if (null == alarmsnode)
				return;

			System.Collections.Specialized.StringCollection alarms = XMLUtils.GetAlarmsCollection(alarmsnode);
			this.RFAlarmLabel.Text += Common.Utils.StringCollectionToString(alarms, true, "");
		}

		private void UpdateAlarms()
		{
			MXStatusDataPack statusdata = m_Unit.SaveToStatusDataPack();

			// The label is rebuilt from scratch each tick; general alarms come first and decoder
			// alarms are appended after them.
			this.RFAlarmLabel.Text = "";
			if (null != statusdata)
			{
				if (null != statusdata.GenAlarms)
					this.RFAlarmLabel.Text = Common.Utils.StringCollectionToString(statusdata.GenAlarms, true, "");

				if (null != statusdata.DecAlarms)
				{
					// Decoders are numbered from one, so index 0 gets the prefix "Decoder 1: ";
					// null entries are skipped without shifting the numbering of later decoders.
					for (int i = 0; i < statusdata.DecAlarms.Length; i++)
						if (null != statusdata.DecAlarms[i])
							this.RFAlarmLabel.Text += Common.Utils.StringCollectionToString(statusdata.DecAlarms[i], true, "Decoder " + (i + 1) + ": ");
				}
			}
		}

		private void NewUpdateAlarms()
		{
			MXCardType CardType = m_Unit.SaveToConfigDataPack().CardType;

			// Only this card type uses the XML file; the return keeps UpdateAlarms from
			// overwriting the label.
			if (CardType == MXCardType.MX1_2_8_BB_ASI)
			{
				TakeAlarmsFromXMLFile();
				return;
			}
			UpdateAlarms();
		}

		private void OKButton_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
			AlarmsClock.Enabled = false;
			// The form is hidden rather than closed, so the timer is stopped here to end polling
			// of the unit while it is not visible.
			this.Hide();
		}

		private void AlarmsClock_Tick(object sender, System.EventArgs e)
		{
			NewUpdateAlarms();
		}

		private void AlarmsForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Stops polling when the window is closed by other means than the OK button.
			AlarmsClock.Enabled = false;
		}
	}
}
