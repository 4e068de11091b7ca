/*
 * Provides two windows for a unit's decoders. The first is a dialog that edits one decoder's VBI
 * display settings: Vits, VPS, WSS mode and VBI PID. It reads the unit's cached display data and
 * configuration. Set sends the edited values to the unit, and Reload requests fresh values, which
 * are then shown. A failed send is passed to the connection-loss handler. The second is a popup
 * balloon that shows either an input's name and sync status or a wait message, switching between
 * the two by label visibility.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MXMessageClasses;
using MXMessageClasses.DataPacks;
using MXFramework;

namespace MXWatcher
{
    public class MX1_2_VBIInfoForm : System.Windows.Forms.Form
    {
        private Stimulsoft.Controls.StiButton ReloadButton;
        private Stimulsoft.Controls.StiButton SetButton;
        private Stimulsoft.Controls.StiButton OKButton;
        private System.Windows.Forms.Label label2;
        private Stimulsoft.Controls.StiCheckBox VitsCheckBox;
        private Stimulsoft.Controls.StiCheckBox VPSCheckBox;
        /// <summary>
        /// Index used both into Unit.Decoders and into the config pack's ChannelCfg; also sent as
        /// DecoderId and DisplayId.
        /// </summary>
        private byte m_DecoderId;
        private MXUnit m_Unit;
        private Stimulsoft.Controls.StiComboBox WssComboBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private Stimulsoft.Controls.StiTextBox VBIPidTextBox;
        IConnectionLossHandler m_ConnectionLossHandler;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        
        public MX1_2_VBIInfoForm(MXUnit Unit, int DecoderId, IConnectionLossHandler ConnectionLossHandler)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            m_Unit = Unit;
            // The cast to byte keeps only the low 8 bits, so for example 260 becomes 4.
            m_DecoderId = (byte)DecoderId;
            m_ConnectionLossHandler = ConnectionLossHandler;
            // Config is projected before display data because the display projection also checks
            // the D2A type to clear VPS. The unit must return an MX1_2_ConfigDataPack; otherwise
            // the as-cast yields null and the next call throws.
            ProjectConfigDataPack((Unit.SaveToConfigDataPack() as MX1_2_ConfigDataPack));
            ProjectDataPackToUI(Unit.Decoders[m_DecoderId].DisplayData);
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
            this.VitsCheckBox = new Stimulsoft.Controls.StiCheckBox();
            this.VPSCheckBox = new Stimulsoft.Controls.StiCheckBox();
            this.ReloadButton = new Stimulsoft.Controls.StiButton();
            this.SetButton = new Stimulsoft.Controls.StiButton();
            this.OKButton = new Stimulsoft.Controls.StiButton();
            this.label2 = new System.Windows.Forms.Label();
            this.WssComboBox = new Stimulsoft.Controls.StiComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.VBIPidTextBox = new Stimulsoft.Controls.StiTextBox();
            this.SuspendLayout();
            // 
            // VitsCheckBox
            // 
            this.VitsCheckBox.Image = null;
            this.VitsCheckBox.Location = new System.Drawing.Point(115, 111);
            this.VitsCheckBox.Name = "VitsCheckBox";
            this.VitsCheckBox.Size = new System.Drawing.Size(67, 18);
            this.VitsCheckBox.TabIndex = 0;
            this.VitsCheckBox.Text = "Vits";
            // 
            // VPSCheckBox
            // 
            this.VPSCheckBox.Image = null;
            this.VPSCheckBox.Location = new System.Drawing.Point(115, 85);
            this.VPSCheckBox.Name = "VPSCheckBox";
            this.VPSCheckBox.Size = new System.Drawing.Size(67, 19);
            this.VPSCheckBox.TabIndex = 2;
            this.VPSCheckBox.Text = "VPS";
            // 
            // ReloadButton
            // 
            this.ReloadButton.Location = new System.Drawing.Point(29, 175);
            this.ReloadButton.Name = "ReloadButton";
            this.ReloadButton.Size = new System.Drawing.Size(67, 28);
            this.ReloadButton.TabIndex = 3;
            this.ReloadButton.Text = "Reload";
            this.ReloadButton.UseVisualStyleBackColor = false;
            this.ReloadButton.Click += new System.EventHandler(this.ReloadButton_Click);
            // 
            // SetButton
            // 
            this.SetButton.Location = new System.Drawing.Point(115, 175);
            this.SetButton.Name = "SetButton";
            this.SetButton.Size = new System.Drawing.Size(67, 28);
            this.SetButton.TabIndex = 4;
            this.SetButton.Text = "Set";
            this.SetButton.UseVisualStyleBackColor = false;
            this.SetButton.Click += new System.EventHandler(this.SetButton_Click);
            // 
            // OKButton
            // 
            this.OKButton.Location = new System.Drawing.Point(202, 175);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(67, 28);
            this.OKButton.TabIndex = 5;
            this.OKButton.Text = "Close";
            this.OKButton.UseVisualStyleBackColor = false;
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.label2.Location = new System.Drawing.Point(77, 18);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(163, 28);
            this.label2.TabIndex = 6;
            this.label2.Text = "VBI Information:";
            this.label2.Click += new System.EventHandler(this.label2_Click);
            // 
            // WssComboBox
            // 
            this.WssComboBox.FormattingEnabled = true;
            this.WssComboBox.Items.AddRange(new object[] {
            "Off",
            "Wss 4:3",
            "Wss 16:9",
            "Wss Stream Info",
            "Wss Video Info"});
            this.WssComboBox.Location = new System.Drawing.Point(115, 50);
            this.WssComboBox.Name = "WssComboBox";
            this.WssComboBox.Size = new System.Drawing.Size(106, 23);
            this.WssComboBox.TabIndex = 7;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(77, 53);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(39, 17);
            this.label1.TabIndex = 8;
            this.label1.Text = "Wss:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(88, 143);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(57, 17);
            this.label3.TabIndex = 9;
            this.label3.Text = "VBI Pid:";
            // 
            // VBIPidTextBox
            // 
            this.VBIPidTextBox.Location = new System.Drawing.Point(144, 138);
            this.VBIPidTextBox.Name = "VBIPidTextBox";
            this.VBIPidTextBox.Size = new System.Drawing.Size(72, 22);
            this.VBIPidTextBox.TabIndex = 10;
            // 
            // MX1_2_VBIInfoForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
            this.ClientSize = new System.Drawing.Size(279, 216);
            this.Controls.Add(this.VBIPidTextBox);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.WssComboBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.SetButton);
            this.Controls.Add(this.ReloadButton);
            this.Controls.Add(this.VPSCheckBox);
            this.Controls.Add(this.VitsCheckBox);
            this.Name = "MX1_2_VBIInfoForm";
            this.Text = "MX1_2_VIBInfoForm";
            this.Load += new System.EventHandler(this.MX1_2_VBIInfoForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

        private void OKButton_Click(object sender, EventArgs e)
        {
            // Hides rather than closes, so the same instance can be shown again.
            this.Hide();
        }

        /// <summary>
        /// VPS can be edited only when this decoder's channel uses the Zvi D2A type.
        /// </summary>
        private void ProjectConfigDataPack(MX1_2_ConfigDataPack DataPack)
        {
            if (DataPack.ChannelCfg[m_DecoderId].D2AType == GUI_D2A_Type.Zvi)
                VPSCheckBox.Enabled = true;
            else
                VPSCheckBox.Enabled = false;
        }


        /// <summary>
        /// Writes the control values into the pack. It is called inside a try block, so a PID
        /// string that cannot be parsed throws after the checkbox and WSS fields have already been
        /// written.
        /// </summary>
        private void SaveUIToDataPack(ref MX1_2_DisplayDataPack DataPack)
        {
            IMXWatcherConfig config = MXWatcherConfigGetter.GetConfig();
            DataPack.VitsCntrl = VitsCheckBox.Checked;
            DataPack.VpsCntrl = VPSCheckBox.Checked;
            if (WssComboBox.SelectedIndex == 0)
            {
                DataPack.WssCntrl = false;
            }
            else
            {
                DataPack.WssCntrl = true;
                // Combo index 0 means off, so the WSS type is the index minus one; "Wss 16:9" at
                // index 2 gives type 1.
                DataPack.WssType = (GUI_Wss_Type)(WssComboBox.SelectedIndex - 1);
            }
            DataPack.VBIPid = config.StringHexOrDecToInt(VBIPidTextBox.Text);
        }

        /// <summary>
        /// The inverse of SaveUIToDataPack: WSS type 1 with WssCntrl set selects index 2.
        /// </summary>
        private void ProjectDataPackToUI(MX1_2_DisplayDataPack DataPack)
        {
            IMXWatcherConfig config = MXWatcherConfigGetter.GetConfig();
            VitsCheckBox.Checked = DataPack.VitsCntrl;
            VPSCheckBox.Checked = DataPack.VpsCntrl;
            if (DataPack.WssCntrl)
                WssComboBox.SelectedIndex = (byte)DataPack.WssType + 1;
            else
                WssComboBox.SelectedIndex = 0;
            VBIPidTextBox.Text = config.DecToStringHexOrDec(DataPack.VBIPid);
            // Clears VPS when the channel is not Zvi, so the disabled checkbox is never shown
            // ticked.
            if ((m_Unit.SaveToConfigDataPack() as MX1_2_ConfigDataPack).ChannelCfg[m_DecoderId].D2AType != GUI_D2A_Type.Zvi)
                VPSCheckBox.Checked = false;
        }


        /// <summary>
        /// Starts from the decoder's cached display data, so fields without a control keep their
        /// cached values.
        /// </summary>
        private void SetButton_Click(object sender, EventArgs e)
        {
            
            DisplayMX1_2_CommandMessage message = new DisplayMX1_2_CommandMessage();
            message.DataPack = m_Unit.Decoders[m_DecoderId].DisplayData;
            message.DataPack.DecoderId = m_DecoderId;
            message.DataPack.DisplayId = m_DecoderId;
            try
            {
                SaveUIToDataPack(ref message.DataPack);

            }
            catch
            {
                // Nothing is sent when any value fails to convert.
                MessageBox.Show("Please Insert Legal Values", "Error");
                return;
            }
            if (!m_Unit.Communicator.SendMXMessage(message, m_Unit.Alias, false))
            {
                m_ConnectionLossHandler.HandleConnectionLoss();
            }
        }

        /// <summary>
        /// Public, so other code can trigger a reload as well as the button.
        /// </summary>
        public void ReloadButton_Click(object sender, EventArgs e)
        {
            DisplayMX1_2_RequestMessage message = new DisplayMX1_2_RequestMessage();
            message.DataPack.DecoderId = m_DecoderId;
            message.DataPack.DisplayId = m_DecoderId;
            if (!m_Unit.Communicator.SendMXMessage(message, m_Unit.Alias, false))
            {
                m_ConnectionLossHandler.HandleConnectionLoss();
            }
            else
            {
                // Runs only when the send succeeds; the message's DataPack becomes the decoder's
                // cached display data.
                m_Unit.Decoders[m_DecoderId].DisplayData = message.DataPack;
                ProjectDataPackToUI(message.DataPack);
            }
        }

        private void MX1_2_VBIInfoForm_Load(object sender, EventArgs e)
        {

        }

        private void label2_Click(object sender, EventArgs e)
        {

        }

    }


    /// <summary>
    /// A balloon window positioned at a screen point through the base class Show.
    /// </summary>
    public class MX1_2_InputSyncPopupForm : Rilling.Common.UI.Forms.BalloonWindow
    {
        private Label label1;
        private Label label2;
        private Label SyncStatusLabel;
        private Label InputNameLabel;
        private Label RetInfoLabel;
  
        private System.ComponentModel.IContainer components = null;
        public MX1_2_InputSyncPopupForm()
        {
            InitializeComponent();
        }

        public void ShowBalloon(string InputName, string InputSyncStatus, Point pt)
        {
            // Offsets the balloon 4 pixels right and down from the given point.
            pt.X += 4;
            pt.Y += 4;
            label1.Visible = true;
            label2.Visible = true;
            InputNameLabel.Visible = true;
            SyncStatusLabel.Visible = true;
            RetInfoLabel.Visible = false;
            InputNameLabel.Text = InputName;
            SyncStatusLabel.Text = InputSyncStatus;
            base.Show(pt);
        }

        /// <summary>
        /// Leaves the previous name and status text in place, only hidden. The wait label sits
        /// between the two label rows in the layout, so the two modes overlap the same space.
        /// </summary>
        public void ShowWaitBalloon(Point pt)
        {
            pt.X += 4;
            pt.Y += 4;
            label1.Visible = false;
            label2.Visible = false;
            InputNameLabel.Visible = false;
            SyncStatusLabel.Visible = false;
            RetInfoLabel.Visible = true;
            base.Show(pt);
        }

        private void MX1_2_InputSyncPopupForm_Load(object sender, EventArgs e)
        {

        }

        private void RetInfoLabel_Click(object sender, EventArgs e)
        {

        }

        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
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
            this.label2 = new System.Windows.Forms.Label();
            this.SyncStatusLabel = new System.Windows.Forms.Label();
            this.InputNameLabel = new System.Windows.Forms.Label();
            this.RetInfoLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(21, 39);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(68, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Input Name: ";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(21, 64);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(70, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Sync Status: ";
            // 
            // SyncStatusLabel
            // 
            this.SyncStatusLabel.AutoSize = true;
            this.SyncStatusLabel.Location = new System.Drawing.Point(117, 64);
            this.SyncStatusLabel.Name = "SyncStatusLabel";
            this.SyncStatusLabel.Size = new System.Drawing.Size(0, 13);
            this.SyncStatusLabel.TabIndex = 3;
            // 
            // InputNameLabel
            // 
            this.InputNameLabel.AutoSize = true;
            this.InputNameLabel.Location = new System.Drawing.Point(117, 39);
            this.InputNameLabel.Name = "InputNameLabel";
            this.InputNameLabel.Size = new System.Drawing.Size(0, 13);
            this.InputNameLabel.TabIndex = 4;
            // 
            // RetInfoLabel
            // 
            this.RetInfoLabel.AutoSize = true;
            this.RetInfoLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.RetInfoLabel.Location = new System.Drawing.Point(21, 49);
            this.RetInfoLabel.Name = "RetInfoLabel";
            this.RetInfoLabel.Size = new System.Drawing.Size(245, 15);
            this.RetInfoLabel.TabIndex = 5;
            this.RetInfoLabel.Text = "Please Wait, Retrieving Information...";
            this.RetInfoLabel.Click += new System.EventHandler(this.RetInfoLabel_Click);
            // 
            // MX1_2_InputSyncPopupForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(300, 92);
            this.Controls.Add(this.RetInfoLabel);
            this.Controls.Add(this.InputNameLabel);
            this.Controls.Add(this.SyncStatusLabel);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "MX1_2_InputSyncPopupForm";
            this.Text = "MX1_2_InputSyncPopupForm";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.MX1_2_InputSyncPopupForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
    }
}
