namespace MXWatcher
{
    partial class MX1_2_MCDBISSForm
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.BISSServicesListView = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.BISSPidListView = new System.Windows.Forms.ListView();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.ChannelText = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.MCDBISSEnabledCheckBox = new Stimulsoft.Controls.StiCheckBox();
            this.ApplyButton = new Stimulsoft.Controls.StiButton();
            this.SelectPidsButton = new Stimulsoft.Controls.StiButton();
            this.Channel3Button = new Stimulsoft.Controls.StiButton();
            this.Channel2Button = new Stimulsoft.Controls.StiButton();
            this.Channel1Button = new Stimulsoft.Controls.StiButton();
            this.SuspendLayout();
            // 
            // BISSServicesListView
            // 
            this.BISSServicesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
            this.BISSServicesListView.FullRowSelect = true;
            this.BISSServicesListView.GridLines = true;
            this.BISSServicesListView.Location = new System.Drawing.Point(216, 89);
            this.BISSServicesListView.MultiSelect = false;
            this.BISSServicesListView.Name = "BISSServicesListView";
            this.BISSServicesListView.Size = new System.Drawing.Size(204, 306);
            this.BISSServicesListView.TabIndex = 4;
            this.BISSServicesListView.UseCompatibleStateImageBehavior = false;
            this.BISSServicesListView.View = System.Windows.Forms.View.Details;
            this.BISSServicesListView.DoubleClick += new System.EventHandler(this.BISSServicesListView_DoubleClick);
            this.BISSServicesListView.SelectedIndexChanged += new System.EventHandler(this.BISSServicesListView_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Consumer";
            this.columnHeader1.Width = 67;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Type";
            this.columnHeader2.Width = 55;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Service ID";
            this.columnHeader3.Width = 67;
            // 
            // BISSPidListView
            // 
            this.BISSPidListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader4,
            this.columnHeader5});
            this.BISSPidListView.GridLines = true;
            this.BISSPidListView.Location = new System.Drawing.Point(471, 48);
            this.BISSPidListView.Name = "BISSPidListView";
            this.BISSPidListView.Size = new System.Drawing.Size(91, 87);
            this.BISSPidListView.TabIndex = 5;
            this.BISSPidListView.UseCompatibleStateImageBehavior = false;
            this.BISSPidListView.View = System.Windows.Forms.View.Details;
            this.BISSPidListView.Visible = false;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "PID";
            this.columnHeader4.Width = 66;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Type";
            this.columnHeader5.Width = 63;
            // 
            // ChannelText
            // 
            this.ChannelText.AutoSize = true;
            this.ChannelText.Font = new System.Drawing.Font("Microsoft Sans Serif", 13.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.ChannelText.Location = new System.Drawing.Point(271, 26);
            this.ChannelText.Name = "ChannelText";
            this.ChannelText.Size = new System.Drawing.Size(82, 22);
            this.ChannelText.TabIndex = 11;
            this.ChannelText.Text = "Channel ";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(280, 64);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 13);
            this.label1.TabIndex = 12;
            this.label1.Text = "Service List:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(492, 26);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(47, 13);
            this.label2.TabIndex = 13;
            this.label2.Text = "PID List:";
            this.label2.Visible = false;
            // 
            // MCDBISSEnabledCheckBox
            // 
            this.MCDBISSEnabledCheckBox.Image = null;
            this.MCDBISSEnabledCheckBox.Location = new System.Drawing.Point(34, 132);
            this.MCDBISSEnabledCheckBox.Name = "MCDBISSEnabledCheckBox";
            this.MCDBISSEnabledCheckBox.Size = new System.Drawing.Size(118, 18);
            this.MCDBISSEnabledCheckBox.TabIndex = 14;
            this.MCDBISSEnabledCheckBox.Text = "BISS Enabled";
            this.MCDBISSEnabledCheckBox.UseVisualStyleBackColor = true;
            // 
            // ApplyButton
            // 
            this.ApplyButton.Location = new System.Drawing.Point(22, 403);
            this.ApplyButton.Name = "ApplyButton";
            this.ApplyButton.Size = new System.Drawing.Size(64, 24);
            this.ApplyButton.TabIndex = 10;
            this.ApplyButton.Text = "Apply";
            this.ApplyButton.UseVisualStyleBackColor = true;
            this.ApplyButton.Click += new System.EventHandler(this.ApplyButton_Click);
            // 
            // SelectPidsButton
            // 
            this.SelectPidsButton.Location = new System.Drawing.Point(488, 141);
            this.SelectPidsButton.Name = "SelectPidsButton";
            this.SelectPidsButton.Size = new System.Drawing.Size(74, 24);
            this.SelectPidsButton.TabIndex = 8;
            this.SelectPidsButton.Text = "Select PIDs";
            this.SelectPidsButton.UseVisualStyleBackColor = true;
            this.SelectPidsButton.Visible = false;
            this.SelectPidsButton.Click += new System.EventHandler(this.SelectPidsButton_Click);
            // 
            // Channel3Button
            // 
            this.Channel3Button.Location = new System.Drawing.Point(159, 20);
            this.Channel3Button.Name = "Channel3Button";
            this.Channel3Button.Size = new System.Drawing.Size(64, 34);
            this.Channel3Button.TabIndex = 2;
            this.Channel3Button.Text = "IP Out";
            this.Channel3Button.UseVisualStyleBackColor = true;
            this.Channel3Button.Click += new System.EventHandler(this.Channel3Button_Click);
            // 
            // Channel2Button
            // 
            this.Channel2Button.Location = new System.Drawing.Point(83, 20);
            this.Channel2Button.Name = "Channel2Button";
            this.Channel2Button.Size = new System.Drawing.Size(70, 34);
            this.Channel2Button.TabIndex = 1;
            this.Channel2Button.Text = "Decoder 2 / TS Out 2";
            this.Channel2Button.UseVisualStyleBackColor = true;
            this.Channel2Button.Click += new System.EventHandler(this.Channel2Button_Click);
            // 
            // Channel1Button
            // 
            this.Channel1Button.Location = new System.Drawing.Point(13, 20);
            this.Channel1Button.Name = "Channel1Button";
            this.Channel1Button.Size = new System.Drawing.Size(64, 34);
            this.Channel1Button.TabIndex = 0;
            this.Channel1Button.Text = "Decoder 1";
            this.Channel1Button.UseVisualStyleBackColor = true;
            this.Channel1Button.Click += new System.EventHandler(this.Channel1Button_Click);
            // 
            // MX1_2_MCDBISSForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.MCDBISSEnabledCheckBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ChannelText);
            this.Controls.Add(this.ApplyButton);
            this.Controls.Add(this.SelectPidsButton);
            this.Controls.Add(this.BISSPidListView);
            this.Controls.Add(this.BISSServicesListView);
            this.Controls.Add(this.Channel3Button);
            this.Controls.Add(this.Channel2Button);
            this.Controls.Add(this.Channel1Button);
            this.Name = "MX1_2_MCDBISSForm";
            this.Size = new System.Drawing.Size(580, 440);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private Stimulsoft.Controls.StiButton Channel1Button;
        private Stimulsoft.Controls.StiButton Channel2Button;
        private Stimulsoft.Controls.StiButton Channel3Button;
        private System.Windows.Forms.ListView BISSServicesListView;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ListView BISSPidListView;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private Stimulsoft.Controls.StiButton SelectPidsButton;
        private Stimulsoft.Controls.StiButton ApplyButton;
        private System.Windows.Forms.Label ChannelText;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private Stimulsoft.Controls.StiCheckBox MCDBISSEnabledCheckBox;
        private System.Windows.Forms.ColumnHeader columnHeader1;
    }
}
