/*
 * Settings tab for one unit that maps each of four transport stream outputs to a board input and
 * edits the genlock mode and offsets. The constructor fills the output lists from the unit's
 * available inputs and shows the values the unit object already holds. GotSelected asks the device
 * for the four outputs and, when the config reports genlock, for the genlock settings, storing
 * each reply in the unit before showing it. Apply reads the controls back into data packs and
 * sends them; a failed send hands control to the connection loss handler and stops.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MXMessageClasses.DataPacks;
using MXMessageClasses;

namespace MXWatcher
{
    public class MX_Xtream_GeneralDecoding : System.Windows.Forms.UserControl, IUITab
    {
        private Stimulsoft.Controls.StiGroupBox stiGroupBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private Stimulsoft.Controls.StiComboBox ASIOut2ComboBox;
        private Stimulsoft.Controls.StiComboBox ASIOut1ComboBox;
        private Stimulsoft.Controls.StiButton ApplyButton;
        /// <summary>
        /// Unit whose cached packs are shown and through whose Communicator every message is sent.
        /// </summary>
        private MXFramework.MXUnit m_Unit;
        /// <summary>
        /// Called whenever a send returns false; the calling method then returns without sending or
        /// requesting the rest.
        /// </summary>
        private MXFramework.IConnectionLossHandler m_ConnectionLossHandler;
        private Stimulsoft.Controls.StiGroupBox GenlockGroupBox;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label11;
        private Stimulsoft.Controls.StiTextBox GenlockXOffsetTextBox;
        private Stimulsoft.Controls.StiTextBox GenlockYoffsetTextBox;
        private Stimulsoft.Controls.StiComboBox GenlockModeComboBox;
        private System.Windows.Forms.Label label13;
        private Stimulsoft.Controls.StiComboBox ASIOut4ComboBox;
        private Stimulsoft.Controls.StiComboBox ASIOut3ComboBox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        MXFramework.MX1_2_BoardInputs_NEW[] ASI1Inputs = new MXFramework.MX1_2_BoardInputs_NEW[32];
        MXFramework.MX1_2_BoardInputs_NEW[] ASI2Inputs = new MXFramework.MX1_2_BoardInputs_NEW[32];
        MXFramework.MX1_2_BoardInputs_NEW[] ASI3Inputs = new MXFramework.MX1_2_BoardInputs_NEW[32];
        MXFramework.MX1_2_BoardInputs_NEW[] ASI4Inputs = new MXFramework.MX1_2_BoardInputs_NEW[32];

        /// <summary>
        /// Fixed form type that GetFormType returns.
        /// </summary>
        MXFramework.MX1_2_FormType m_FormType = MXFramework.MX1_2_FormType.MX1_2_GeneralDecodingFormType;

        public MX_Xtream_GeneralDecoding(MXFramework.MXUnit Unit, MXFramework.IConnectionLossHandler ConnectionLossHanlder)
        {
            InitializeComponent();

            m_Unit = Unit;
            m_ConnectionLossHandler = ConnectionLossHanlder;

            // The lists are filled before ProjectTSOutDataPackToUI below sets each list's Text to
            // the name of its current input.
            ASIOut1ComboBox.Items.AddRange(Unit.BoardInputs.GetAvailableInputs());
            ASIOut2ComboBox.Items.AddRange(Unit.BoardInputs.GetAvailableInputs());
            ASIOut3ComboBox.Items.AddRange(Unit.BoardInputs.GetAvailableInputs());
            ASIOut4ComboBox.Items.AddRange(Unit.BoardInputs.GetAvailableInputs());

            ProjectTSOutDataPackToUI(m_Unit.SaveToTSOutDataPackArray(), m_Unit.SaveToCamDataPackArray());
            // For the MX1_2_8TS_IP and MX1_2_8DVB_BB_ASI card types, null is passed as the decoder
            // info instead of Decoders[0]'s. The config pack is cast with as, so a config of
            // another type arrives as null.
            if (m_Unit.SaveToConfigDataPack().CardType != MXFramework.MXCardType.MX1_2_8TS_IP && m_Unit.SaveToConfigDataPack().CardType != MXFramework.MXCardType.MX1_2_8DVB_BB_ASI)
                ProjectDecoderConfigDataPackToUI(m_Unit.SaveToConfigDataPack() as MX1_2_ConfigDataPack, m_Unit.Decoders[0].DecoderInfo as MX1_2_DecoderInfoDataPack);
            else
                ProjectDecoderConfigDataPackToUI(m_Unit.SaveToConfigDataPack() as MX1_2_ConfigDataPack, null);
            // The genlock fields are filled only when the unit holds a genlock pack; otherwise
            // they keep their designer state, with no mode selected and empty offsets.
            if (Unit.SaveToGenlockDataPack() != null)
                ProjectGenlockDataPackToUI(Unit.SaveToGenlockDataPack()); 
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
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

        private void ProjectDecoderConfigDataPackToUI(MX1_2_ConfigDataPack ConfigDataPack, MX1_2_DecoderInfoDataPack DecoderDataPack)
        {
            ASIOut1ComboBox.Enabled = true;
            ASIOut2ComboBox.Enabled = true;
            ASIOut3ComboBox.Enabled = true;
            ASIOut4ComboBox.Enabled = true;
            // The genlock group is enabled only when the config reports genlock, the same
            // condition under which Apply sends and GotSelected requests genlock.
            if (ConfigDataPack.Genlock) GenlockGroupBox.Enabled = true;
            else GenlockGroupBox.Enabled = false;
        }

        private void ProjectGenlockDataPackToUI(MXMessageClasses.DataPacks.MX1_2_GenlockDataPack DataPackToProject)
        {
            // The mode value is used directly as the list index, so 0 selects "Off" and 1 selects
            // "External", the two items added in InitializeComponent.
            GenlockModeComboBox.SelectedIndex = (byte)DataPackToProject.Mode;
            GenlockXOffsetTextBox.Text = DataPackToProject.XOffset.ToString();
            GenlockYoffsetTextBox.Text = DataPackToProject.YOffset.ToString();
        }

        private void ProjectTSOutDataPackToUI(MX1_2_TSOutDataPack[] DataPackToProject, MXMessageClasses.DataPacks.MX1_2_CamDataPack[] CamDataPack)
        {
            // Outputs map to array slots 0 to 3, so the array must hold at least four packs; Text
            // is set to the input's name rather than an index being chosen.
            ASIOut1ComboBox.Text = m_Unit.BoardInputs.GetInputName(DataPackToProject[0].InputSrc);
            ASIOut2ComboBox.Text = m_Unit.BoardInputs.GetInputName(DataPackToProject[1].InputSrc);
            ASIOut3ComboBox.Text = m_Unit.BoardInputs.GetInputName(DataPackToProject[2].InputSrc);
            ASIOut4ComboBox.Text = m_Unit.BoardInputs.GetInputName(DataPackToProject[3].InputSrc);
        }

        private void SaveUIToGenlockDataPack(ref MX1_2_GenlockDataPack DataPackToSave)
        {
            // The reverse of the projection: the selected index becomes the mode. Empty or
            // non-numeric text leaves that offset as it is in the pack.
            DataPackToSave.Mode = (MXFramework.GUI_Genlock_Type)GenlockModeComboBox.SelectedIndex;
            uint offset;
            if (UInt32.TryParse(GenlockXOffsetTextBox.Text, out offset))
                DataPackToSave.XOffset = offset;
            if (UInt32.TryParse(GenlockYoffsetTextBox.Text, out offset))
                DataPackToSave.YOffset = offset;
        }

        private void SaveUIToTSOutDataPack(ref MX1_2_TSOutDataPack[] DataPackToProject)
        {
            // An output with no selection (index -1) keeps the InputSrc it already had; otherwise
            // the shown name is mapped back to a board input and narrowed to a byte.
            if (ASIOut1ComboBox.SelectedIndex >= 0)
                DataPackToProject[0].InputSrc = (byte)m_Unit.BoardInputs.GetBoardInput(ASIOut1ComboBox.Text);
            if (ASIOut2ComboBox.SelectedIndex >= 0)
                DataPackToProject[1].InputSrc = (byte)m_Unit.BoardInputs.GetBoardInput(ASIOut2ComboBox.Text);
            if (ASIOut3ComboBox.SelectedIndex >= 0)
                DataPackToProject[2].InputSrc = (byte)m_Unit.BoardInputs.GetBoardInput(ASIOut3ComboBox.Text);
            if (ASIOut4ComboBox.SelectedIndex >= 0)
                DataPackToProject[3].InputSrc = (byte)m_Unit.BoardInputs.GetBoardInput(ASIOut4ComboBox.Text);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.stiGroupBox1 = new Stimulsoft.Controls.StiGroupBox();
            this.ASIOut4ComboBox = new Stimulsoft.Controls.StiComboBox();
            this.ASIOut3ComboBox = new Stimulsoft.Controls.StiComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.ASIOut2ComboBox = new Stimulsoft.Controls.StiComboBox();
            this.ASIOut1ComboBox = new Stimulsoft.Controls.StiComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.ApplyButton = new Stimulsoft.Controls.StiButton();
            this.GenlockGroupBox = new Stimulsoft.Controls.StiGroupBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.GenlockXOffsetTextBox = new Stimulsoft.Controls.StiTextBox();
            this.GenlockYoffsetTextBox = new Stimulsoft.Controls.StiTextBox();
            this.GenlockModeComboBox = new Stimulsoft.Controls.StiComboBox();
            this.stiGroupBox1.SuspendLayout();
            this.GenlockGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // stiGroupBox1
            // 
            this.stiGroupBox1.Controls.Add(this.ASIOut4ComboBox);
            this.stiGroupBox1.Controls.Add(this.ASIOut3ComboBox);
            this.stiGroupBox1.Controls.Add(this.label3);
            this.stiGroupBox1.Controls.Add(this.label4);
            this.stiGroupBox1.Controls.Add(this.ASIOut2ComboBox);
            this.stiGroupBox1.Controls.Add(this.ASIOut1ComboBox);
            this.stiGroupBox1.Controls.Add(this.label2);
            this.stiGroupBox1.Controls.Add(this.label1);
            this.stiGroupBox1.Location = new System.Drawing.Point(16, 8);
            this.stiGroupBox1.Name = "stiGroupBox1";
            this.stiGroupBox1.Padding = new System.Windows.Forms.Padding(6, 16, 6, 6);
            this.stiGroupBox1.ResHeight = 0;
            this.stiGroupBox1.Size = new System.Drawing.Size(223, 169);
            this.stiGroupBox1.TabIndex = 0;
            this.stiGroupBox1.Text = "TS Out";
            // 
            // ASIOut4ComboBox
            // 
            this.ASIOut4ComboBox.Location = new System.Drawing.Point(88, 127);
            this.ASIOut4ComboBox.Name = "ASIOut4ComboBox";
            this.ASIOut4ComboBox.Size = new System.Drawing.Size(112, 21);
            this.ASIOut4ComboBox.TabIndex = 7;
            // 
            // ASIOut3ComboBox
            // 
            this.ASIOut3ComboBox.Location = new System.Drawing.Point(88, 96);
            this.ASIOut3ComboBox.Name = "ASIOut3ComboBox";
            this.ASIOut3ComboBox.Size = new System.Drawing.Size(112, 21);
            this.ASIOut3ComboBox.TabIndex = 6;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(16, 132);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(64, 16);
            this.label3.TabIndex = 5;
            this.label3.Text = "ASI Out 4";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(16, 100);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(64, 16);
            this.label4.TabIndex = 4;
            this.label4.Text = "ASI Out 3";
            // 
            // ASIOut2ComboBox
            // 
            this.ASIOut2ComboBox.Location = new System.Drawing.Point(88, 59);
            this.ASIOut2ComboBox.Name = "ASIOut2ComboBox";
            this.ASIOut2ComboBox.Size = new System.Drawing.Size(112, 21);
            this.ASIOut2ComboBox.TabIndex = 3;
            // 
            // ASIOut1ComboBox
            // 
            this.ASIOut1ComboBox.Location = new System.Drawing.Point(88, 28);
            this.ASIOut1ComboBox.Name = "ASIOut1ComboBox";
            this.ASIOut1ComboBox.Size = new System.Drawing.Size(112, 21);
            this.ASIOut1ComboBox.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(16, 64);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(64, 16);
            this.label2.TabIndex = 1;
            this.label2.Text = "ASI Out 2";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(16, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(64, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "ASI Out 1";
            // 
            // ApplyButton
            // 
            this.ApplyButton.Location = new System.Drawing.Point(104, 306);
            this.ApplyButton.Name = "ApplyButton";
            this.ApplyButton.Size = new System.Drawing.Size(80, 24);
            this.ApplyButton.TabIndex = 1;
            this.ApplyButton.Text = "Apply";
            this.ApplyButton.UseVisualStyleBackColor = false;
            this.ApplyButton.Click += new System.EventHandler(this.ApplyButton_Click);
            // 
            // GenlockGroupBox
            // 
            this.GenlockGroupBox.Controls.Add(this.label13);
            this.GenlockGroupBox.Controls.Add(this.label12);
            this.GenlockGroupBox.Controls.Add(this.label11);
            this.GenlockGroupBox.Controls.Add(this.GenlockXOffsetTextBox);
            this.GenlockGroupBox.Controls.Add(this.GenlockYoffsetTextBox);
            this.GenlockGroupBox.Controls.Add(this.GenlockModeComboBox);
            this.GenlockGroupBox.Location = new System.Drawing.Point(16, 193);
            this.GenlockGroupBox.Name = "GenlockGroupBox";
            this.GenlockGroupBox.Padding = new System.Windows.Forms.Padding(6, 16, 6, 6);
            this.GenlockGroupBox.ResHeight = 0;
            this.GenlockGroupBox.Size = new System.Drawing.Size(223, 95);
            this.GenlockGroupBox.TabIndex = 3;
            this.GenlockGroupBox.Text = "Genlock";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(125, 67);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(45, 13);
            this.label13.TabIndex = 5;
            this.label13.Text = "Y Offset";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(28, 67);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(45, 13);
            this.label12.TabIndex = 4;
            this.label12.Text = "X Offset";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(19, 30);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(37, 13);
            this.label11.TabIndex = 3;
            this.label11.Text = "Mode:";
            // 
            // GenlockXOffsetTextBox
            // 
            this.GenlockXOffsetTextBox.Location = new System.Drawing.Point(79, 63);
            this.GenlockXOffsetTextBox.Name = "GenlockXOffsetTextBox";
            this.GenlockXOffsetTextBox.Size = new System.Drawing.Size(32, 20);
            this.GenlockXOffsetTextBox.TabIndex = 2;
            // 
            // GenlockYoffsetTextBox
            // 
            this.GenlockYoffsetTextBox.Location = new System.Drawing.Point(176, 63);
            this.GenlockYoffsetTextBox.Name = "GenlockYoffsetTextBox";
            this.GenlockYoffsetTextBox.Size = new System.Drawing.Size(32, 20);
            this.GenlockYoffsetTextBox.TabIndex = 1;
            // 
            // GenlockModeComboBox
            // 
            this.GenlockModeComboBox.FormattingEnabled = true;
            this.GenlockModeComboBox.Items.AddRange(new object[] {
            "Off",
            "External"});
            this.GenlockModeComboBox.Location = new System.Drawing.Point(62, 27);
            this.GenlockModeComboBox.Name = "GenlockModeComboBox";
            this.GenlockModeComboBox.Size = new System.Drawing.Size(108, 21);
            this.GenlockModeComboBox.TabIndex = 0;
            // 
            // MX_Xtream_GeneralDecoding
            // 
            this.Controls.Add(this.GenlockGroupBox);
            this.Controls.Add(this.ApplyButton);
            this.Controls.Add(this.stiGroupBox1);
            this.Name = "MX_Xtream_GeneralDecoding";
            this.Size = new System.Drawing.Size(720, 456);
            this.Load += new System.EventHandler(this.MX1_2_GeneralDecoding_Load);
            this.stiGroupBox1.ResumeLayout(false);
            this.GenlockGroupBox.ResumeLayout(false);
            this.GenlockGroupBox.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        private void ApplyButton_Click(object sender, System.EventArgs e)
        {
            // Offsets are checked only when a mode past "Off" is chosen. With "Off" or nothing
            // selected any text passes, and SaveUIToGenlockDataPack then skips text that doesn't
            // parse.
            if (GenlockModeComboBox.SelectedIndex > 0)
            {
                uint XOffset, YOffset;
                // Accepts whole numbers from 0 to 719: "719" passes, while "720", "-1" and "" fail
                // TryParse or the bound and stop Apply before anything is sent.
                if (!UInt32.TryParse(GenlockXOffsetTextBox.Text, out XOffset) || XOffset > 719)
                {
                    MessageBox.Show("Please insert a number between 0 and 719 in Genlock X Offset", "Error");
                    return;
                }
                // Same rule for Y, with 575 as the upper bound.
                if (!UInt32.TryParse(GenlockYoffsetTextBox.Text, out YOffset) || YOffset > 575)
                {
                    MessageBox.Show("Please insert a number between 0 and 575 in Genlock Y Offset", "Error");
                    return;
                }
            }
            // Starts from the unit's current packs, so fields other than InputSrc are sent with
            // the values they already had.
            MX1_2_TSOutDataPack[] TSoutDataPacksToSend = m_Unit.SaveToTSOutDataPackArray();

            SaveUIToTSOutDataPack(ref TSoutDataPacksToSend);

            TSOutMX1_2_CommandMessage SendTSoutMX1_2_CommandMessage;
            // One command per output, slots 0 to 3. A failure stops the loop, so outputs already
            // sent keep their new input and genlock is not sent.
            for (int i = 0; i < 4; i++)
            {
                SendTSoutMX1_2_CommandMessage = new TSOutMX1_2_CommandMessage();
                SendTSoutMX1_2_CommandMessage.DataPack = TSoutDataPacksToSend[i];
                if (!m_Unit.Communicator.SendMXMessage(SendTSoutMX1_2_CommandMessage, m_Unit.Alias, false))
                {
                    m_ConnectionLossHandler.HandleConnectionLoss();
                    return;
                }
            }

            // Genlock is sent only when the unit's config reports it, in a new message whose pack
            // is filled from the controls.
            if ((m_Unit.SaveToConfigDataPack() as MX1_2_ConfigDataPack).Genlock)
            {
                GenlockMX1_2_CommandMessage SendGenlockCommandMessage = new GenlockMX1_2_CommandMessage();
                SaveUIToGenlockDataPack(ref SendGenlockCommandMessage.DataPack);
                if (!m_Unit.Communicator.SendMXMessage(SendGenlockCommandMessage, m_Unit.Alias, false))
                {
                    m_ConnectionLossHandler.HandleConnectionLoss();
                    return;
                }
            }
        }

        #region IUITab Members

        public void GotSelected()
        {
            TSOutMX1_2_RequestMessage RequestMessage;

            // Requests outputs 0 to 3 one at a time. After a successful send, the request's
            // DataPack is stored in the unit under the same index; the first failure stops the
            // refresh before the lists are updated.
            for (byte j = 0; j < 4; j++)
            {
                RequestMessage = new TSOutMX1_2_RequestMessage();
                RequestMessage.DataPack.TSoutId = j;
                if (m_Unit.Communicator.SendMXMessage(RequestMessage, m_Unit.Alias, false))
                {
                    m_Unit.LoadFromTSOutDataPack(RequestMessage.DataPack, j);

                }
                else
                {
                    m_ConnectionLossHandler.HandleConnectionLoss();
                    return;
                }
            }
            // The lists are refreshed from the unit only after all four replies have been stored.
            ProjectTSOutDataPackToUI(m_Unit.SaveToTSOutDataPackArray(), m_Unit.SaveToCamDataPackArray());
            if ((m_Unit.SaveToConfigDataPack() as MX1_2_ConfigDataPack).Genlock)
            {
                GenlockMX1_2_RequestMessage genlockRequest = new GenlockMX1_2_RequestMessage();
                // This request uses the SendMXMessage overload that takes no unit alias.
                if (m_Unit.Communicator.SendMXMessage(genlockRequest, false))
                {
                    // The reply is stored in the unit as well as shown, so later projections from
                    // the unit show the same values.
                    m_Unit.LoadFromGenlockDataPack(genlockRequest.DataPack);
                    ProjectGenlockDataPackToUI(genlockRequest.DataPack);
                }
                else
                {
                    m_ConnectionLossHandler.HandleConnectionLoss();
                    return;
                }

            }
        }

        public MXFramework.MX1_2_FormType GetFormType()
        {
            return m_FormType;
        }

        #endregion

        private void MX1_2_GeneralDecoding_Load(object sender, EventArgs e)
        {

        }


    }
}
