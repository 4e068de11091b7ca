/*
 * A user control that shows one unit's configuration and its alarm state. Assigning the Unit
 * property reads the unit's config and status datapacks and writes them into labels and a status
 * light. The light is three icons stacked at one spot, with one shown: red for an alarm, green for
 * no alarm, gray when there is no status pack. A 500 ms Windows Forms timer can rerun the status
 * check, and the Alarms button opens the unit's alarms in a separate window.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using System.Threading;

using MXFramework;

using MXMessageClasses.DataPacks;


namespace MXWatcher
{
	/// <summary>
	/// A control showing the configuration and the alarm state of a unit.
	/// </summary>
	public class ConfigurationForm : System.Windows.Forms.UserControl, IMXUnitControl
	{
        /// <summary>
        /// The red, green and gray icons share location (136,48), so only the one made visible is
        /// seen; every status update sets all three flags together.
        /// </summary>
        private PictureBox RedLightIcon;
        private PictureBox GreenLightIcon;
        private Label label15;
        private Label RFTypeLabel;
        private Label label14;
        private Label DecryptionTypeLabel;
        private Label label13;
        private Label InDbTypeLabel;
        private Label label12;
        private Label OutputTypeLabel;
        private Label label11;
        private Label OutDbTypeLabel;
        private Label label10;
        private Label SwVersionLabel;
        private Label label8;
		private System.Windows.Forms.Label HwVersionLabel;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label CardTypeLabel;
		private System.Windows.Forms.Label label1;
        /// <summary>
        /// Required designer variable.
        /// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Backing field for Unit; assign through the property so the labels and icons are
		/// refreshed.
		/// </summary>
		private MXUnit m_Unit;
		private PictureBox GrayLightIcon;
        private System.Windows.Forms.Timer UpdateStatusTimer;
		Stimulsoft.Controls.StiButton AlarmsButton;
		private MXFramework.IConnectionLossHandler m_ConnectionLossHandler;
        /// <summary>
        /// A constructor for the CofigurationForm control.
        /// </summary>
        /// <param name="ForUnit">The unit which state this control manifests.</param>
        /// <param name="ConnectionLossHandler"> A handler in which we get connection-states change.</param>
        public ConfigurationForm(MXUnit ForUnit, MXFramework.IConnectionLossHandler ConnectionLossHandler)
        {
			// Must run before Unit is assigned, since the setter writes into the labels and icons
			// created here.
			InitializeComponent();
			Unit = ForUnit;
			m_ConnectionLossHandler = ConnectionLossHandler;
		}

        /// <summary>
        /// When card is mx4 just replace it.
        /// </summary>
        /// <param name="MX4Text">The card type text.</param>
        /// <returns>The text with MX4 replaced by MX16.</returns>
        private string MX4TextToMX16(string MX4Text)
        {
            string MX16Text;

            // Replace changes every occurrence, e.g. "MX4 Card" becomes "MX16 Card"; text without
            // "MX4" comes back unchanged.
            MX16Text = MX4Text.Replace("MX4", "MX16");

            return MX16Text;
        }

        /// <summary>
        /// Present the value of the status-datapack regarding alrams present.
        /// </summary>
		private void UpdateStatus()
		{
            // The status pack is fetched again here and on the next line; a null pack means no
            // status is known, so the gray light is shown.
            if (Unit.SaveToStatusDataPack() != null)
            {
                if (Unit.SaveToStatusDataPack().AlarmPresent)
                {
                    GrayLightIcon.Visible = false;
                    GreenLightIcon.Visible = false;
                    RedLightIcon.Visible = true;
                }
                else
                {
                    GrayLightIcon.Visible = false;
                    GreenLightIcon.Visible = true;
                    RedLightIcon.Visible = false;
                }
            }
            else
            {
                GrayLightIcon.Visible = true;
                GreenLightIcon.Visible = false;
                RedLightIcon.Visible = false;
            }
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The components container owns UpdateStatusTimer, so disposing it also disposes the
			// timer.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region UI projections

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ConfigurationForm));
            this.RedLightIcon = new System.Windows.Forms.PictureBox();
            this.GreenLightIcon = new System.Windows.Forms.PictureBox();
            this.label15 = new System.Windows.Forms.Label();
            this.RFTypeLabel = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.DecryptionTypeLabel = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.InDbTypeLabel = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.OutputTypeLabel = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.OutDbTypeLabel = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.SwVersionLabel = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.HwVersionLabel = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.CardTypeLabel = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.GrayLightIcon = new System.Windows.Forms.PictureBox();
            this.UpdateStatusTimer = new System.Windows.Forms.Timer(this.components);
            this.AlarmsButton = new Stimulsoft.Controls.StiButton();
            this.SuspendLayout();
            // 
            // RedLightIcon
            // 
            this.RedLightIcon.Image = ((System.Drawing.Image)(resources.GetObject("RedLightIcon.Image")));
            this.RedLightIcon.Location = new System.Drawing.Point(136, 48);
            this.RedLightIcon.Name = "RedLightIcon";
            this.RedLightIcon.Size = new System.Drawing.Size(22, 24);
            this.RedLightIcon.TabIndex = 46;
            this.RedLightIcon.TabStop = false;
            // 
            // GreenLightIcon
            // 
            this.GreenLightIcon.Image = ((System.Drawing.Image)(resources.GetObject("GreenLightIcon.Image")));
            this.GreenLightIcon.Location = new System.Drawing.Point(136, 48);
            this.GreenLightIcon.Name = "GreenLightIcon";
            this.GreenLightIcon.Size = new System.Drawing.Size(24, 24);
            this.GreenLightIcon.TabIndex = 45;
            this.GreenLightIcon.TabStop = false;
            this.GreenLightIcon.Visible = false;
            // 
            // label15
            // 
            this.label15.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label15.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label15.Location = new System.Drawing.Point(24, 48);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(88, 24);
            this.label15.TabIndex = 44;
            this.label15.Text = "Unit Info:";
            // 
            // RFTypeLabel
            // 
            this.RFTypeLabel.Location = new System.Drawing.Point(136, 248);
            this.RFTypeLabel.Name = "RFTypeLabel";
            this.RFTypeLabel.Size = new System.Drawing.Size(336, 16);
            this.RFTypeLabel.TabIndex = 43;
            this.RFTypeLabel.Text = "label15";
            // 
            // label14
            // 
            this.label14.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label14.Location = new System.Drawing.Point(24, 248);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(88, 16);
            this.label14.TabIndex = 42;
            this.label14.Text = "RF Type:";
            // 
            // DecryptionTypeLabel
            // 
            this.DecryptionTypeLabel.Location = new System.Drawing.Point(136, 224);
            this.DecryptionTypeLabel.Name = "DecryptionTypeLabel";
            this.DecryptionTypeLabel.Size = new System.Drawing.Size(344, 16);
            this.DecryptionTypeLabel.TabIndex = 41;
            this.DecryptionTypeLabel.Text = "label14";
            // 
            // label13
            // 
            this.label13.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label13.Location = new System.Drawing.Point(24, 224);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(96, 16);
            this.label13.TabIndex = 40;
            this.label13.Text = "Decryption Type:";
            // 
            // InDbTypeLabel
            // 
            this.InDbTypeLabel.Location = new System.Drawing.Point(136, 200);
            this.InDbTypeLabel.Name = "InDbTypeLabel";
            this.InDbTypeLabel.Size = new System.Drawing.Size(352, 15);
            this.InDbTypeLabel.TabIndex = 39;
            this.InDbTypeLabel.Text = "label13";
            // 
            // label12
            // 
            this.label12.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label12.Location = new System.Drawing.Point(24, 200);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(72, 16);
            this.label12.TabIndex = 38;
            this.label12.Text = "In Db Type:";
            // 
            // OutputTypeLabel
            // 
            this.OutputTypeLabel.Location = new System.Drawing.Point(136, 176);
            this.OutputTypeLabel.Name = "OutputTypeLabel";
            this.OutputTypeLabel.Size = new System.Drawing.Size(344, 16);
            this.OutputTypeLabel.TabIndex = 37;
            this.OutputTypeLabel.Text = "label12";
            // 
            // label11
            // 
            this.label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label11.Location = new System.Drawing.Point(24, 176);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(80, 16);
            this.label11.TabIndex = 36;
            this.label11.Text = "Output Type:";
            // 
            // OutDbTypeLabel
            // 
            this.OutDbTypeLabel.Location = new System.Drawing.Point(136, 152);
            this.OutDbTypeLabel.Name = "OutDbTypeLabel";
            this.OutDbTypeLabel.Size = new System.Drawing.Size(336, 16);
            this.OutDbTypeLabel.TabIndex = 35;
            this.OutDbTypeLabel.Text = "label11";
            // 
            // label10
            // 
            this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.Location = new System.Drawing.Point(24, 152);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(80, 16);
            this.label10.TabIndex = 34;
            this.label10.Text = "Out Db Type:";
            // 
            // SwVersionLabel
            // 
            this.SwVersionLabel.Location = new System.Drawing.Point(136, 128);
            this.SwVersionLabel.Name = "SwVersionLabel";
            this.SwVersionLabel.Size = new System.Drawing.Size(336, 15);
            this.SwVersionLabel.TabIndex = 31;
            this.SwVersionLabel.Text = "label9";
            // 
            // label8
            // 
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.Location = new System.Drawing.Point(24, 128);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(80, 16);
            this.label8.TabIndex = 30;
            this.label8.Text = "S/W Version:";
            // 
            // HwVersionLabel
            // 
            this.HwVersionLabel.Location = new System.Drawing.Point(136, 104);
            this.HwVersionLabel.Name = "HwVersionLabel";
            this.HwVersionLabel.Size = new System.Drawing.Size(336, 16);
            this.HwVersionLabel.TabIndex = 27;
            this.HwVersionLabel.Text = "label7";
            // 
            // label6
            // 
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(24, 104);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(80, 16);
            this.label6.TabIndex = 26;
            this.label6.Text = "H/W Version:";
            // 
            // CardTypeLabel
            // 
            this.CardTypeLabel.Location = new System.Drawing.Point(136, 80);
            this.CardTypeLabel.Name = "CardTypeLabel";
            this.CardTypeLabel.Size = new System.Drawing.Size(336, 16);
            this.CardTypeLabel.TabIndex = 25;
            this.CardTypeLabel.Text = "label6";
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(24, 80);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(64, 16);
            this.label1.TabIndex = 24;
            this.label1.Text = "Card Type:";
            // 
            // GrayLightIcon
            // 
            this.GrayLightIcon.BackColor = System.Drawing.SystemColors.Control;
            this.GrayLightIcon.Image = ((System.Drawing.Image)(resources.GetObject("GrayLightIcon.Image")));
            this.GrayLightIcon.Location = new System.Drawing.Point(136, 48);
            this.GrayLightIcon.Name = "GrayLightIcon";
            this.GrayLightIcon.Size = new System.Drawing.Size(24, 24);
            this.GrayLightIcon.TabIndex = 48;
            this.GrayLightIcon.TabStop = false;
            // 
            // UpdateStatusTimer
            // 
            this.UpdateStatusTimer.Interval = 500;
            this.UpdateStatusTimer.Tick += new System.EventHandler(this.UpdateStatusTimer_Tick);
            // 
            // AlarmsButton
            // 
            this.AlarmsButton.BackColor = System.Drawing.Color.Transparent;
            this.AlarmsButton.Image = null;
            this.AlarmsButton.Location = new System.Drawing.Point(392, 296);
            this.AlarmsButton.Name = "AlarmsButton";
            this.AlarmsButton.Size = new System.Drawing.Size(72, 24);
            this.AlarmsButton.TabIndex = 49;
            this.AlarmsButton.Text = "Alarms";
            this.AlarmsButton.Click += new System.EventHandler(this.AlarmsButton_Click);
            // 
            // ConfigurationForm
            // 
            this.Controls.Add(this.AlarmsButton);
            this.Controls.Add(this.GrayLightIcon);
            this.Controls.Add(this.RedLightIcon);
            this.Controls.Add(this.GreenLightIcon);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.RFTypeLabel);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.DecryptionTypeLabel);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.InDbTypeLabel);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.OutputTypeLabel);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.OutDbTypeLabel);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.SwVersionLabel);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.HwVersionLabel);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.CardTypeLabel);
            this.Controls.Add(this.label1);
            this.Name = "ConfigurationForm";
            this.Size = new System.Drawing.Size(552, 344);
            this.ResumeLayout(false);

        }
		#endregion

        /// <summary>
        /// Converts attributes of teh unit config datapack (as received from the MXComunicator) to corresponding object.
        /// </summary>
        /// <param name="ConfigToProject">The datapack any property of which assumes certian logical value.</param>
        public void ProjectConfigDataPackToUI(MXConfigDataPack ConfigToProject)
		{
            // A null pack leaves the labels with whatever text they last held.
            if (ConfigToProject == null)
                return;

            // The pack is expected to be an MX4_16_ConfigDataPack; the as-cast gives null for any
            // other type.
            MX4_16_ConfigDataPack MxConfig = ConfigToProject as MX4_16_ConfigDataPack;
            // With a 4- or 5-channel quad mosaic output, the card name is shown with MX4 replaced
            // by MX16.
            if (MxConfig.OutputType == MXOutputType.Ch4QuadMosaic || MxConfig.OutputType == MXOutputType.Ch5QuadMosaic)
                CardTypeLabel.Text = MX4TextToMX16(MXCardTypeConvertor.MXCardTypeToString(MxConfig.CardType));
            else
                CardTypeLabel.Text = MXCardTypeConvertor.MXCardTypeToString(MxConfig.CardType);

			// Shown as version.revision, e.g. HwVersion 2 and HwRevision 3 display as "2.3".
			HwVersionLabel.Text = MxConfig.HwVersion.ToString() + "." + MxConfig.HwRevision.ToString();
			SwVersionLabel.Text = MxConfig.SwVersion.ToString() + "." + MxConfig.SwRevision.ToString();
			// Each enum value is turned into display text by its own convertor class.
			OutDbTypeLabel.Text = MXOutDbTypeConvertor.MXOutDbTypeToString(MxConfig.OutDbType);
			OutputTypeLabel.Text = MXOutputTypeConvertor.MXOutputTypeToString(MxConfig.OutputType);
			InDbTypeLabel.Text = MXInDbTypeConvertor.MXInDbTypeToString(MxConfig.InDbType);
            DecryptionTypeLabel.Text = MXDecryptionTypeConvertor.MXDecryptionTypeToString(MxConfig.DecryptionType);
			
				RFTypeLabel.Text = MXRfTypeConvertor.MXRfTypeToString(MxConfig.RfType);
		}
        /// <summary>
        /// Converts attributes of teh unit statu datapack (as received from the MXComunicator) to corresponding object.
        /// </summary>
        /// <param name="StatusToProject">The datapack any property of which assumes certian logical value.</param>
		public void ProjectStatusDataPackToUI(MXStatusDataPack StatusToProject)
		{
            // Same three-way light logic as UpdateStatus, but applied to a pack passed in rather
            // than fetched from the unit.
            if (StatusToProject != null)
            {
                if (StatusToProject.AlarmPresent)
                {
                    RedLightIcon.Visible = true;
                    GreenLightIcon.Visible = false;
                    GrayLightIcon.Visible = false;
                }
                else
                {
                    RedLightIcon.Visible = false;
                    GreenLightIcon.Visible = true;
                    GrayLightIcon.Visible = false;
                }
            }
            else
            {
                RedLightIcon.Visible = false;
                GreenLightIcon.Visible = false;
                GrayLightIcon.Visible = true;
            }
		}

        /// <summary>
        /// Opens the alarms of the chosen unit in a child window.
        /// </summary>
        /// <param name="sender">Ignored.</param>
        /// <param name="e">Ignored.</param>
		private void AlarmsButton_Click(object sender, System.EventArgs e)
		{
			// Show is non-modal and each click builds a new window, so several alarm windows for
			// the unit can be open at once.
			AlarmsForm AlarmsDialog = new AlarmsForm(Unit);
			AlarmsDialog.Show();
		}
        /// <summary>
        /// Fires the update status display.
        /// </summary>
        /// <param name="sender">Ignored.</param>
        /// <param name="e">Ignored.</param>
		private void UpdateStatusTimer_Tick(object sender, System.EventArgs e)
		{
			// A Windows Forms timer raises Tick on the UI thread, so UpdateStatus can change the
			// icons directly.
			UpdateStatus();
		}

		#endregion

		#region Properties

        /// <summary>
        /// An paroperty for manipulation an MXUnit object.
        /// </summary>
		public virtual MXUnit Unit
		{
			set
			{
					// The value must be non-null, because the next two calls read from it straight
					// away; the config is projected before the status.
					m_Unit = value;
					ProjectConfigDataPackToUI(m_Unit.SaveToConfigDataPack());
					ProjectStatusDataPackToUI(m_Unit.SaveToStatusDataPack());
			}
			get
			{
				return m_Unit;
			}
		}

		#endregion
	}
}
