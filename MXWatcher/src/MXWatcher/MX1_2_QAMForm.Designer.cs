namespace MXWatcher
{
    partial class MX1_2_QAMForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MX1_2_QAMForm));
            this.QAMGroupBox1 = new Stimulsoft.Controls.StiGroupBox();
            this.QAM256 = new Stimulsoft.Controls.StiRadioButton();
            this.QAM128 = new Stimulsoft.Controls.StiRadioButton();
            this.QAM64 = new Stimulsoft.Controls.StiRadioButton();
            this.QAM32 = new Stimulsoft.Controls.StiRadioButton();
            this.QAM16 = new Stimulsoft.Controls.StiRadioButton();
            this.ApplyButton = new Stimulsoft.Controls.StiButton();
            this.label1 = new System.Windows.Forms.Label();
            this.RedSyncLedPictureBox = new System.Windows.Forms.PictureBox();
            this.GreenSyncLedPictureBox = new System.Windows.Forms.PictureBox();
            this.LNBStatusButton = new Stimulsoft.Controls.StiButton();
            this.SymbolRateTextBox = new Stimulsoft.Controls.StiTextBox();
            this.InputFrequencyTextBox = new Stimulsoft.Controls.StiTextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.QAMGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.RedSyncLedPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GreenSyncLedPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // QAMGroupBox1
            // 
            this.QAMGroupBox1.Controls.Add(this.QAM256);
            this.QAMGroupBox1.Controls.Add(this.QAM128);
            this.QAMGroupBox1.Controls.Add(this.QAM64);
            this.QAMGroupBox1.Controls.Add(this.QAM32);
            this.QAMGroupBox1.Controls.Add(this.QAM16);
            this.QAMGroupBox1.Location = new System.Drawing.Point(33, 143);
            this.QAMGroupBox1.Name = "QAMGroupBox1";
            this.QAMGroupBox1.Padding = new System.Windows.Forms.Padding(6, 16, 6, 6);
            this.QAMGroupBox1.ResHeight = 0;
            this.QAMGroupBox1.Size = new System.Drawing.Size(144, 80);
            this.QAMGroupBox1.TabIndex = 30;
            this.QAMGroupBox1.Text = "QAM";
            // 
            // QAM256
            // 
            this.QAM256.Flat = true;
            this.QAM256.Image = null;
            this.QAM256.Location = new System.Drawing.Point(64, 56);
            this.QAM256.Name = "QAM256";
            this.QAM256.Size = new System.Drawing.Size(40, 16);
            this.QAM256.TabIndex = 34;
            this.QAM256.Text = "256";
            // 
            // QAM128
            // 
            this.QAM128.Flat = true;
            this.QAM128.Image = null;
            this.QAM128.Location = new System.Drawing.Point(16, 56);
            this.QAM128.Name = "QAM128";
            this.QAM128.Size = new System.Drawing.Size(40, 16);
            this.QAM128.TabIndex = 33;
            this.QAM128.Text = "128";
            // 
            // QAM64
            // 
            this.QAM64.Flat = true;
            this.QAM64.Image = null;
            this.QAM64.Location = new System.Drawing.Point(104, 24);
            this.QAM64.Name = "QAM64";
            this.QAM64.Size = new System.Drawing.Size(32, 16);
            this.QAM64.TabIndex = 32;
            this.QAM64.Text = "64";
            // 
            // QAM32
            // 
            this.QAM32.Flat = true;
            this.QAM32.Image = null;
            this.QAM32.Location = new System.Drawing.Point(64, 24);
            this.QAM32.Name = "QAM32";
            this.QAM32.Size = new System.Drawing.Size(32, 16);
            this.QAM32.TabIndex = 31;
            this.QAM32.Text = "32";
            // 
            // QAM16
            // 
            this.QAM16.Flat = true;
            this.QAM16.Image = null;
            this.QAM16.Location = new System.Drawing.Point(16, 24);
            this.QAM16.Name = "QAM16";
            this.QAM16.Size = new System.Drawing.Size(40, 16);
            this.QAM16.TabIndex = 30;
            this.QAM16.Text = "16";
            // 
            // ApplyButton
            // 
            this.ApplyButton.UseVisualStyleBackColor = false;
            this.ApplyButton.Location = new System.Drawing.Point(33, 288);
            this.ApplyButton.Name = "ApplyButton";
            this.ApplyButton.Size = new System.Drawing.Size(128, 24);
            this.ApplyButton.TabIndex = 51;
            this.ApplyButton.Text = "Apply Configuration";
            this.ApplyButton.Click += new System.EventHandler(this.ApplyButton_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(30, 35);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(72, 16);
            this.label1.TabIndex = 49;
            this.label1.Text = "Sync Status:";
            // 
            // RedSyncLedPictureBox
            // 
            this.RedSyncLedPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("RedSyncLedPictureBox.Image")));
            this.RedSyncLedPictureBox.Location = new System.Drawing.Point(178, 35);
            this.RedSyncLedPictureBox.Name = "RedSyncLedPictureBox";
            this.RedSyncLedPictureBox.Size = new System.Drawing.Size(16, 16);
            this.RedSyncLedPictureBox.TabIndex = 48;
            this.RedSyncLedPictureBox.TabStop = false;
            // 
            // GreenSyncLedPictureBox
            // 
            this.GreenSyncLedPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("GreenSyncLedPictureBox.Image")));
            this.GreenSyncLedPictureBox.Location = new System.Drawing.Point(178, 35);
            this.GreenSyncLedPictureBox.Name = "GreenSyncLedPictureBox";
            this.GreenSyncLedPictureBox.Size = new System.Drawing.Size(16, 16);
            this.GreenSyncLedPictureBox.TabIndex = 47;
            this.GreenSyncLedPictureBox.TabStop = false;
            // 
            // LNBStatusButton
            // 
            this.LNBStatusButton.UseVisualStyleBackColor = false;
            this.LNBStatusButton.Location = new System.Drawing.Point(49, 248);
            this.LNBStatusButton.Name = "LNBStatusButton";
            this.LNBStatusButton.Size = new System.Drawing.Size(96, 24);
            this.LNBStatusButton.TabIndex = 50;
            this.LNBStatusButton.Text = "Receiver Status";
            this.LNBStatusButton.Click += new System.EventHandler(this.LNBStatusButton_Click);
            // 
            // SymbolRateTextBox
            // 
            this.SymbolRateTextBox.Location = new System.Drawing.Point(166, 99);
            this.SymbolRateTextBox.Name = "SymbolRateTextBox";
            this.SymbolRateTextBox.Size = new System.Drawing.Size(40, 20);
            this.SymbolRateTextBox.TabIndex = 46;
            // 
            // InputFrequencyTextBox
            // 
            this.InputFrequencyTextBox.Location = new System.Drawing.Point(166, 67);
            this.InputFrequencyTextBox.Name = "InputFrequencyTextBox";
            this.InputFrequencyTextBox.Size = new System.Drawing.Size(40, 20);
            this.InputFrequencyTextBox.TabIndex = 45;
            // 
            // label17
            // 
            this.label17.Location = new System.Drawing.Point(30, 99);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(128, 16);
            this.label17.TabIndex = 44;
            this.label17.Text = "Symbol Rate (KBound):";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(30, 67);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(128, 16);
            this.label2.TabIndex = 43;
            this.label2.Text = "Input Frequency (MHz):";
            // 
            // MX1_2_QAMForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ApplyButton);
            this.Controls.Add(this.LNBStatusButton);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.RedSyncLedPictureBox);
            this.Controls.Add(this.GreenSyncLedPictureBox);
            this.Controls.Add(this.SymbolRateTextBox);
            this.Controls.Add(this.InputFrequencyTextBox);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.QAMGroupBox1);
            this.Name = "MX1_2_QAMForm";
            this.Size = new System.Drawing.Size(536, 416);
            this.QAMGroupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.RedSyncLedPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GreenSyncLedPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Stimulsoft.Controls.StiGroupBox QAMGroupBox1;
        private Stimulsoft.Controls.StiRadioButton QAM256;
        private Stimulsoft.Controls.StiRadioButton QAM128;
        private Stimulsoft.Controls.StiRadioButton QAM64;
        private Stimulsoft.Controls.StiRadioButton QAM32;
        private Stimulsoft.Controls.StiRadioButton QAM16;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox RedSyncLedPictureBox;
        private System.Windows.Forms.PictureBox GreenSyncLedPictureBox;
        private Stimulsoft.Controls.StiTextBox SymbolRateTextBox;
        private Stimulsoft.Controls.StiTextBox InputFrequencyTextBox;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label2;
        private Stimulsoft.Controls.StiButton ApplyButton;
        private Stimulsoft.Controls.StiButton LNBStatusButton;
    }
}
