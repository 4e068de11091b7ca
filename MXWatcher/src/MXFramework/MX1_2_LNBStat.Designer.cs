namespace MXFramework
{
    public class MX1_2_LNBStat : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label BERTextBox;
        private System.Windows.Forms.Label AGCLevelTextBox;
        private System.Windows.Forms.Label S2NTextBox;

        private System.ComponentModel.IContainer components;

        private MXUnit m_Unit;
        private int m_InputNum;
        private Stimulsoft.Controls.StiButton OKButton;

        private string IntToStringWithSign(float Num)
        {
            if (Num > 0)
                return "+" + Num.ToString();

            return Num.ToString();
        }

        public MXUnit Unit
        {
            get { return m_Unit; }
            set
            {
                m_Unit = value;

                ProjectDataPackToUI((m_Unit.SaveToReceiverCollection()[InputNum]) as MXMessageClasses.DataPacks.MX1_2_ReceiverDataPack);
            }
        }

        public int InputNum
        {
            get { return m_InputNum; }
            set
            {
                m_InputNum = value;

                ProjectDataPackToUI((m_Unit.SaveToReceiverCollection()[InputNum]) as MXMessageClasses.DataPacks.MX1_2_ReceiverDataPack);
            }
        }

        public MX1_2_LNBStat(MXUnit ForUnit, int ForInputNum, IConnectionLossHandler ConnectionLossHandler)
        {
            InitializeComponent();

            LNBStatusChart.ValueMultiplier = 5;
            Unit = ForUnit;
            InputNum = ForInputNum;
            m_ConnectionLossHandler = ConnectionLossHandler;

            UpdateStatusTimer.Enabled = true;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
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
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.BERTextBox = new System.Windows.Forms.Label();
            this.AGCLevelTextBox = new System.Windows.Forms.Label();
            this.S2NTextBox = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.OKButton = new Stimulsoft.Controls.StiButton();
            this.label4 = new System.Windows.Forms.Label();
            this.ReceivingMarginTextBox = new System.Windows.Forms.Label();
            this.UpdateStatusTimer = new System.Windows.Forms.Timer(this.components);
            this.LNBStatusChart = new ChartControl.UserControl1();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(11, 87);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(105, 15);
            this.label2.TabIndex = 1;
            this.label2.Text = "Receiving Level";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(11, 108);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(96, 14);
            this.label3.TabIndex = 2;
            this.label3.Text = "EB/N0";
            // 
            // BERTextBox
            // 
            this.BERTextBox.AutoSize = true;
            this.BERTextBox.Location = new System.Drawing.Point(133, 65);
            this.BERTextBox.Name = "BERTextBox";
            this.BERTextBox.Size = new System.Drawing.Size(0, 17);
            this.BERTextBox.TabIndex = 3;
            // 
            // AGCLevelTextBox
            // 
            this.AGCLevelTextBox.AutoSize = true;
            this.AGCLevelTextBox.Location = new System.Drawing.Point(133, 87);
            this.AGCLevelTextBox.Name = "AGCLevelTextBox";
            this.AGCLevelTextBox.Size = new System.Drawing.Size(0, 17);
            this.AGCLevelTextBox.TabIndex = 4;
            // 
            // S2NTextBox
            // 
            this.S2NTextBox.AutoSize = true;
            this.S2NTextBox.Location = new System.Drawing.Point(133, 108);
            this.S2NTextBox.Name = "S2NTextBox";
            this.S2NTextBox.Size = new System.Drawing.Size(0, 17);
            this.S2NTextBox.TabIndex = 5;
            // 
            // label13
            // 
            this.label13.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label13.Location = new System.Drawing.Point(10, 21);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(163, 27);
            this.label13.TabIndex = 27;
            this.label13.Text = "Receiver Status";
            // 
            // OKButton
            // 
            this.OKButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.OKButton.Location = new System.Drawing.Point(83, 239);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(36, 27);
            this.OKButton.TabIndex = 28;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = false;
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(11, 130);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(115, 15);
            this.label4.TabIndex = 30;
            this.label4.Text = "Receiving Margin";
            // 
            // ReceivingMarginTextBox
            // 
            this.ReceivingMarginTextBox.AutoSize = true;
            this.ReceivingMarginTextBox.Location = new System.Drawing.Point(133, 130);
            this.ReceivingMarginTextBox.Name = "ReceivingMarginTextBox";
            this.ReceivingMarginTextBox.Size = new System.Drawing.Size(0, 17);
            this.ReceivingMarginTextBox.TabIndex = 31;
            // 
            // UpdateStatusTimer
            // 
            this.UpdateStatusTimer.Interval = 500;
            this.UpdateStatusTimer.Tick += new System.EventHandler(this.UpdateStatusTimer_Tick);
            // 
            // LNBStatusChart
            // 
            this.LNBStatusChart.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LNBStatusChart.BackColor = System.Drawing.Color.Black;
            this.LNBStatusChart.Location = new System.Drawing.Point(14, 167);
            this.LNBStatusChart.Name = "LNBStatusChart";
            this.LNBStatusChart.Size = new System.Drawing.Size(179, 65);
            this.LNBStatusChart.TabIndex = 32;
            this.LNBStatusChart.Load += new System.EventHandler(this.LNBStatusChart_Load);
            this.LNBStatusChart.Resize += new System.EventHandler(this.LNBStatusChart_Resize);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(11, 64);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(96, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "BER";
            // 
            // MX1_2_LNBStat
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
            this.ClientSize = new System.Drawing.Size(207, 279);
            this.Controls.Add(this.LNBStatusChart);
            this.Controls.Add(this.ReceivingMarginTextBox);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.S2NTextBox);
            this.Controls.Add(this.AGCLevelTextBox);
            this.Controls.Add(this.BERTextBox);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Name = "MX1_2_LNBStat";
            this.Text = "Receiver Status";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MX1_2_LNBStat_Closing);
            this.Load += new System.EventHandler(this.MX1_2_LNBStat_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private void OKButton_Click(object sender, System.EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.OK;
            UpdateStatusTimer.Stop();
            UpdateStatusTimer.Enabled = false;
            UpdateStatusTimer.Dispose();
            this.Hide();
        }

        private void ProjectDataPackToUI(MXMessageClasses.DataPacks.MX1_2_ReceiverDataPack DataPack)
        {
            if (!DataPack.InputSyncStatus)
            {
                BERTextBox.Text = "?.? e-7";
                AGCLevelTextBox.Text = "-??.? dBm";
                S2NTextBox.Text = "??.? dB";
                ReceivingMarginTextBox.Text = "??.? dB";
            }
            else
            {
                switch (DataPack.InputType)
                {
                    case MX1_2_InputType.HW_INPUT_QPSK:
                        BERTextBox.Text = DataPack.Parameters.QpskGetParams.BER.ToString() + " e-7";
                        AGCLevelTextBox.Text = DataPack.Parameters.QpskGetParams.AGC_Level.ToString() + " dBm";
                        S2NTextBox.Text = DataPack.Parameters.QpskGetParams.S2N.ToString() + " dB";
                        ReceivingMarginTextBox.Text = IntToStringWithSign(DataPack.Parameters.QpskGetParams.S2N - 7f) + " dB";
                        LNBStatusChart.AddValue(DataPack.Parameters.QpskGetParams.S2N - 7f);
                        break;

                    case MX1_2_InputType.HW_INPUT_QAM:
                        BERTextBox.Text = DataPack.Parameters.QAMGetParams.BER.ToString() + " e-7";
                        AGCLevelTextBox.Text = DataPack.Parameters.QAMGetParams.AGC_Level.ToString() + " dBm";
                        S2NTextBox.Text = DataPack.Parameters.QAMGetParams.S2N.ToString() + " dB";
                        ReceivingMarginTextBox.Text = IntToStringWithSign(DataPack.Parameters.QAMGetParams.S2N - 7f) + " dB";
                        LNBStatusChart.AddValue(DataPack.Parameters.QAMGetParams.S2N - 7f);
                        break;

                    case MX1_2_InputType.HW_INPUT_DVBT:
                        BERTextBox.Text = DataPack.Parameters.DVBTGetParams.BER.ToString() + " e-7";
                        AGCLevelTextBox.Text = DataPack.Parameters.DVBTGetParams.AGC_Level.ToString() + " dBm";
                        S2NTextBox.Text = DataPack.Parameters.DVBTGetParams.S2N.ToString() + " dB";
                        ReceivingMarginTextBox.Text = IntToStringWithSign(DataPack.Parameters.DVBTGetParams.S2N - 7f) + " dB";
                        LNBStatusChart.AddValue(DataPack.Parameters.DVBTGetParams.S2N - 7f);
                        break;

                    case MX1_2_InputType.HW_INPUT_DVB_S2:
                        float EbN0 = (float)DataPack.Parameters.DVBGetParams.SigEbN0 / 100f;

                        BERTextBox.Text = DataPack.Parameters.DVBGetParams.SigBerAfterViterbi.ToString() + " e-6";
                        AGCLevelTextBox.Text = ((float)DataPack.Parameters.DVBGetParams.SignalLevel / 100f).ToString() + " dBm";
                        S2NTextBox.Text = EbN0.ToString() + " dB";
                        ReceivingMarginTextBox.Text = (EbN0 - 10) + " dB";
                        LNBStatusChart.AddValue(EbN0 - 10);
                        break;

                    case MX1_2_InputType.HW_INPUT_ASI:
                        break;
                }
            }
        }

        private void ReloadButton_Click(object sender, System.EventArgs e)
        {
            MXMessageClasses.ReceiverMX1_2_RequestMessage Request = new MXMessageClasses.ReceiverMX1_2_RequestMessage(InputNum,
                (Unit.SaveToConfigDataPack() as MXMessageClasses.DataPacks.MX1_2_ConfigDataPack).HwInputType[InputNum]);

            if (Unit.Communicator.SendMXMessage(Request, Unit.Alias, false) == false)
            {
                m_ConnectionLossHandler.HandleConnectionLoss();
                Unit.Connected = false;
                return;
            }

            Unit.LoadAndReplaceReceiverDataPack(Request.DataPack);
            ProjectDataPackToUI((Unit.SaveToReceiverCollection()[InputNum]) as MXMessageClasses.DataPacks.MX1_2_ReceiverDataPack);
        }

        private void UpdateStatusTimer_Tick(object sender, System.EventArgs e)
        {
            MXMessageClasses.ReceiverMX1_2_RequestMessage Request = new MXMessageClasses.ReceiverMX1_2_RequestMessage(InputNum,
                (Unit.SaveToConfigDataPack() as MXMessageClasses.DataPacks.MX1_2_ConfigDataPack).HwInputType[InputNum]);

            if (Unit.Communicator.SendMXMessage(Request, true) == false)
            {
                m_ConnectionLossHandler.HandleConnectionLoss();
                Unit.Connected = false;
                return;
            }

            Unit.LoadAndReplaceReceiverDataPack(Request.DataPack);
            ProjectDataPackToUI((Unit.SaveToReceiverCollection()[InputNum]) as MXMessageClasses.DataPacks.MX1_2_ReceiverDataPack);
        }

        private void MX1_2_LNBStat_Load(object sender, System.EventArgs e)
        {

        }

        private void MX1_2_LNBStat_Closing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            if (UpdateStatusTimer != null)
            {
                UpdateStatusTimer.Stop();
                UpdateStatusTimer.Enabled = false;
                UpdateStatusTimer.Dispose();
            }
        }

        private IConnectionLossHandler m_ConnectionLossHandler;

        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label ReceivingMarginTextBox;
        private System.Windows.Forms.Timer UpdateStatusTimer;
        private ChartControl.UserControl1 LNBStatusChart;
        private System.Windows.Forms.Label label1;

        private void LNBStatusChart_Resize(object sender, System.EventArgs e)
        {
        }

        private void LNBStatusChart_Load(object sender, System.EventArgs e)
        {
        }
    }
}
