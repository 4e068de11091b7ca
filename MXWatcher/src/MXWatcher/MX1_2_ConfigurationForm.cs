/*
 * Shows one MX1_2 unit as a Windows Forms panel. The config pack supplies the firmware, boot and
 * hardware versions, the serial and option details, the input slots and the channel table, and the
 * status pack picks which of three stacked status lights is visible. The constructor first turns
 * the input slot types into numbered names, then assigns Unit, whose setter fills every control
 * through LoadUI, and only then starts the timer and creates the sync popup. Hovering over an
 * input row sends a sync query through the unit's Communicator and shows the answer in a balloon;
 * MouseLeave and a shared flag cancel that display. The two buttons open an alarms window or send
 * a reset after a confirmation.
 */
namespace MXWatcher
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using MXFramework;
    using MXMessageClasses;
    using MXMessageClasses.DataPacks;
    using Stimulsoft.Controls;

    /// <summary>
    /// Panel for one MX1_2 unit. Static details are filled whenever Unit is set; only the status
    /// light is refreshed afterwards, every 500 ms by UpdateStatusTimer.
    /// </summary>
    public class MX1_2_ConfigurationForm : UserControl
    {
        /// <summary>
        /// Has four columns: channel number, compression profile, first audio type and D2A type.
        /// LoadUI fills one row for each channel whose ChannelExist is set.
        /// </summary>
        private ListView ChannelsListView;
        private ColumnHeader ChanNum;
        private ColumnHeader ChnCompTpe;
        private ColumnHeader ChnAudType;
        private Label label1;
        /// <summary>
        /// Holds one row for each hardware slot that is not HW_INPUT_NONE, so its row positions can
        /// differ from slot indexes.
        /// </summary>
        private ListView InputsListView;
        private ColumnHeader InputType;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private Label label7;
        private Label label8;
        private Label label9;
        private Label SerialNumLabel;
        private Label HWVersionLabel;
        private Label BootVersionLabel;
        private Label CAMSLabel;
        private Label label13;
        /// <summary>
        /// The red, green and gray lights all sit at the same point, (120, 8). LoadUI and
        /// UpdateStatusTimer_Tick keep exactly one of them visible, so the visible image is the
        /// status.
        /// </summary>
        private PictureBox RedStatusLed;
        private PictureBox GreenStatusLed;
        private IContainer components;
        private IConnectionLossHandler ConnectionLossHandler;
        private Timer UpdateStatusTimer;
        private PictureBox GrayStatusLed;
        private StiButton AlarmsButton;
        private StiButton RstButton;
        private Label label14;
        private Label SWVersionLabel;
        /// <summary>
        /// Backing field for Unit. The timer, the buttons and the hover handler all read the unit
        /// through the property, each time they run.
        /// </summary>
        private MXUnit m_Unit;
        private Label Serial1Label;
        private Label Serial2Label;
        private Label QuadCfgLabel;
        /// <summary>
        /// Only the hover handlers use this popup, and it exists only once the constructor has
        /// finished.
        /// </summary>
        private MX1_2_InputSyncPopupForm InputSyncPopupForm;
        /// <summary>
        /// The row a sync query was last sent for. MouseMove compares against it to avoid repeat
        /// queries, and setting it to null lets the next hover query any row again.
        /// </summary>
        private ListViewItem m_LastItem;
        private ColumnHeader ChnD2AType;
        private Label label11;
        private Label label12;
        private Label VendorNameLabel;
        private Label MCDLabel;
        /// <summary>
        /// Display names per hardware input slot, indexed the same as HwInputType. Holds 32 slots,
        /// so a HwInputType longer than 32 would overflow in InputArranger.
        /// </summary>
        private string[] InputStrings = new string[0x20];
        /// <summary>
        /// Cleared by MouseLeave while a sync request is in flight; MouseMove checks it after the
        /// reply so a balloon is not shown once the pointer has left.
        /// </summary>
        private bool OpenStatusPopUps = false;

        /// <summary>
        /// ForUnit's config pack must be an MX1_2_ConfigDataPack. Otherwise the as cast gives null
        /// and reading HwInputType throws before any control is filled.
        /// </summary>
        public MX1_2_ConfigurationForm(MXUnit ForUnit, IConnectionLossHandler NConnectionLossHandler)
        {
            this.InitializeComponent();
            this.ConnectionLossHandler = NConnectionLossHandler;
            // InputStrings must be built before the Unit setter runs LoadUI, because LoadUI reads
            // them to label the input rows.
            this.InputArranger((ForUnit.SaveToConfigDataPack() as MX1_2_ConfigDataPack).HwInputType);
            this.Unit = ForUnit;
            // The timer starts only after Unit is assigned, so the first tick already finds a unit
            // to read.
            this.UpdateStatusTimer.Enabled = true;
            // The popup is created after the Unit setter, so nothing in LoadUI may touch
            // InputSyncPopupForm.
            this.InputSyncPopupForm = new MX1_2_InputSyncPopupForm();
        }

        private void AlarmsButton_Click(object sender, EventArgs e)
        {
            // Each click opens a new, non-modal alarms window for the current unit; earlier
            // windows are left open.
            AlarmsForm form = new AlarmsForm(this.Unit);
            form.Show();
        }

        /// <summary>
        /// Gives the "On"/"Off" text that the hover balloon shows for an input's sync status.
        /// </summary>
        protected string BoolToString(bool boolean)
        {
            if (boolean)
            {
                return "On";
            }
            return "Off";
        }

        /// <summary>
        /// Used for both the Quad and the MCD labels, turning their flags into "Assembled" or "Not
        /// Assembled".
        /// </summary>
        private string BoolToAssembledString(bool Status)
        {
            if (Status)
            {
                return "Assembled";
            }
            else
            {
                return "Not Assembled";
            }
        }

        /// <summary>
        /// Lists the 1-based positions of true entries, comma separated; { false, true, true }
        /// gives "2,3". An empty or all-false array gives "".
        /// </summary>
        private string TrueBoolsToNumbers(bool[] BoolArray)
        {
            string str = "";
            for (int i = 0; i < BoolArray.Length; i++)
            {
                if (BoolArray[i])
                {
                    // The comma goes only before the second and later numbers, so there is no
                    // leading or trailing comma.
                    if ("" != str)
                    {
                        str = str + ",";
                    }
                    str = str + (i + 1);
                }
            }
            return str;
        }

        /// <summary>
        /// Builds and places every control. The three status light images are loaded from the
        /// form's resources. The vendor caption and the vendor value start hidden, although LoadUI
        /// still sets the value's text. The timer is created inside components, so disposing
        /// components also disposes the timer.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager manager = new ComponentResourceManager(typeof(MX1_2_ConfigurationForm));
            this.ChannelsListView = new ListView();
            this.ChanNum = new ColumnHeader();
            this.ChnCompTpe = new ColumnHeader();
            this.ChnAudType = new ColumnHeader();
            this.ChnD2AType = new ColumnHeader();
            this.label1 = new Label();
            this.InputsListView = new ListView();
            this.InputType = new ColumnHeader();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.label5 = new Label();
            this.label6 = new Label();
            this.label7 = new Label();
            this.label8 = new Label();
            this.label9 = new Label();
            this.SerialNumLabel = new Label();
            this.HWVersionLabel = new Label();
            this.BootVersionLabel = new Label();
            this.QuadCfgLabel = new Label();
            this.Serial1Label = new Label();
            this.Serial2Label = new Label();
            this.CAMSLabel = new Label();
            this.label13 = new Label();
            this.RedStatusLed = new PictureBox();
            this.GreenStatusLed = new PictureBox();
            this.UpdateStatusTimer = new Timer(this.components);
            this.GrayStatusLed = new PictureBox();
            this.label14 = new Label();
            this.SWVersionLabel = new Label();
            this.RstButton = new StiButton();
            this.AlarmsButton = new StiButton();
            this.label11 = new Label();
            this.label12 = new Label();
            this.VendorNameLabel = new Label();
            this.MCDLabel = new Label();
            ((ISupportInitialize) this.RedStatusLed).BeginInit();
            ((ISupportInitialize) this.GreenStatusLed).BeginInit();
            ((ISupportInitialize) this.GrayStatusLed).BeginInit();
            base.SuspendLayout();
            ListView.ColumnHeaderCollection columns = this.ChannelsListView.Columns;
            ColumnHeader[] channelHeaders = new ColumnHeader[] { this.ChanNum, this.ChnCompTpe, this.ChnAudType, this.ChnD2AType };
            columns.AddRange(channelHeaders);
            this.ChannelsListView.FullRowSelect = true;
            this.ChannelsListView.Location = new Point(0x110, 0xc0);
            this.ChannelsListView.Name = "ChannelsListView";
            this.ChannelsListView.Size = new Size(0x100, 0x48);
            this.ChannelsListView.TabIndex = 0;
            this.ChannelsListView.UseCompatibleStateImageBehavior = false;
            this.ChannelsListView.View = View.Details;
            this.ChannelsListView.SelectedIndexChanged += new EventHandler(this.ChannelsListView_SelectedIndexChanged);
            this.ChanNum.Text = "#";
            this.ChanNum.Width = 0x1d;
            this.ChnCompTpe.Text = "Profile";
            this.ChnCompTpe.Width = 0x54;
            this.ChnAudType.Text = "Audio";
            this.ChnAudType.Width = 0x4f;
            this.ChnD2AType.Text = "D2A";
            this.label1.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold | FontStyle.Underline, GraphicsUnit.Point, 0xb1);
            this.label1.Location = new Point(0x130, 160);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x40, 0x10);
            this.label1.TabIndex = 1;
            this.label1.Text = "Channels :";
            ListView.ColumnHeaderCollection inputColumns = this.InputsListView.Columns;
            ColumnHeader[] inputHeaders = new ColumnHeader[] { this.InputType };
            inputColumns.AddRange(inputHeaders);
            this.InputsListView.FullRowSelect = true;
            this.InputsListView.Location = new Point(0x110, 0x30);
            this.InputsListView.Name = "InputsListView";
            this.InputsListView.ShowItemToolTips = true;
            this.InputsListView.Size = new Size(0x68, 0x60);
            this.InputsListView.TabIndex = 2;
            this.InputsListView.UseCompatibleStateImageBehavior = false;
            this.InputsListView.View = View.Details;
            this.InputsListView.SelectedIndexChanged += new EventHandler(this.InputsListView_SelectedIndexChanged);
            this.InputsListView.MouseMove += new MouseEventHandler(this.InputsListView_MouseMove);
            this.InputsListView.MouseLeave += new EventHandler(this.InputsListView_MouseLeave);
            this.InputType.Text = "Inputs";
            this.InputType.Width = 100;
            this.label2.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold | FontStyle.Underline, GraphicsUnit.Point, 0xb1);
            this.label2.Location = new Point(0x130, 0x18);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0x30, 0x10);
            this.label2.TabIndex = 3;
            this.label2.Text = "Inputs :";
            this.label3.Location = new Point(0x19, 70);
            this.label3.Name = "label3";
            this.label3.Size = new Size(0x62, 0x10);
            this.label3.TabIndex = 4;
            this.label3.Text = "Configuration ID:";
            this.label4.Location = new Point(0x19, 0x5c);
            this.label4.Name = "label4";
            this.label4.RightToLeft = RightToLeft.No;
            this.label4.Size = new Size(0x48, 0x10);
            this.label4.TabIndex = 5;
            this.label4.Text = "HW Version:";
            this.label5.Location = new Point(0x19, 0x74);
            this.label5.Name = "label5";
            this.label5.Size = new Size(0x48, 0x10);
            this.label5.TabIndex = 6;
            this.label5.Text = "Boot Version:";
            this.label6.Location = new Point(0x19, 0x89);
            this.label6.Name = "label6";
            this.label6.Size = new Size(0x40, 0x10);
            this.label6.TabIndex = 7;
            this.label6.Text = "Quad:";
            this.label7.Location = new Point(0x19, 160);
            this.label7.Name = "label7";
            this.label7.Size = new Size(0x48, 0x10);
            this.label7.TabIndex = 8;
            this.label7.Text = "Serial 1:";
            this.label8.Location = new Point(0x19, 0xb8);
            this.label8.Name = "label8";
            this.label8.Size = new Size(0x48, 0x10);
            this.label8.TabIndex = 9;
            this.label8.Text = "Serial 2:";
            this.label9.Location = new Point(0x19, 0xd0);
            this.label9.Name = "label9";
            this.label9.Size = new Size(0x40, 0x10);
            this.label9.TabIndex = 10;
            this.label9.Text = "CAMS:";
            this.SerialNumLabel.Location = new Point(0x7e, 70);
            this.SerialNumLabel.Name = "SerialNumLabel";
            this.SerialNumLabel.Size = new Size(0x30, 0x10);
            this.SerialNumLabel.TabIndex = 15;
            this.HWVersionLabel.Location = new Point(0x7e, 0x5c);
            this.HWVersionLabel.Name = "HWVersionLabel";
            this.HWVersionLabel.Size = new Size(0x30, 0x10);
            this.HWVersionLabel.TabIndex = 0x10;
            this.BootVersionLabel.Location = new Point(0x7e, 0x74);
            this.BootVersionLabel.Name = "BootVersionLabel";
            this.BootVersionLabel.Size = new Size(0x30, 0x10);
            this.BootVersionLabel.TabIndex = 0x11;
            this.QuadCfgLabel.Location = new Point(0x7e, 0x89);
            this.QuadCfgLabel.Name = "QuadCfgLabel";
            this.QuadCfgLabel.Size = new Size(0x68, 0x10);
            this.QuadCfgLabel.TabIndex = 0x12;
            this.Serial1Label.Location = new Point(0x7e, 160);
            this.Serial1Label.Name = "Serial1Label";
            this.Serial1Label.Size = new Size(0x60, 0x10);
            this.Serial1Label.TabIndex = 0x13;
            this.Serial2Label.Location = new Point(0x7e, 0xb8);
            this.Serial2Label.Name = "Serial2Label";
            this.Serial2Label.Size = new Size(0x60, 0x10);
            this.Serial2Label.TabIndex = 20;
            this.CAMSLabel.Location = new Point(0x7e, 0xd0);
            this.CAMSLabel.Name = "CAMSLabel";
            this.CAMSLabel.Size = new Size(0x60, 0x10);
            this.CAMSLabel.TabIndex = 0x15;
            this.label13.Font = new Font("Microsoft Sans Serif", 12f, FontStyle.Bold | FontStyle.Underline, GraphicsUnit.Point, 0xb1);
            this.label13.Location = new Point(0x18, 8);
            this.label13.Name = "label13";
            this.label13.Size = new Size(0x58, 0x18);
            this.label13.TabIndex = 0x19;
            this.label13.Text = "Unit Info:";
            this.RedStatusLed.Image = (Image) manager.GetObject("RedStatusLed.Image");
            this.RedStatusLed.Location = new Point(120, 8);
            this.RedStatusLed.Name = "RedStatusLed";
            this.RedStatusLed.Size = new Size(0x16, 0x18);
            this.RedStatusLed.TabIndex = 0x1a;
            this.RedStatusLed.TabStop = false;
            this.GreenStatusLed.Image = (Image) manager.GetObject("GreenStatusLed.Image");
            this.GreenStatusLed.Location = new Point(120, 8);
            this.GreenStatusLed.Name = "GreenStatusLed";
            this.GreenStatusLed.Size = new Size(0x18, 0x18);
            this.GreenStatusLed.TabIndex = 0x1b;
            this.GreenStatusLed.TabStop = false;
            this.UpdateStatusTimer.Interval = 500;
            this.UpdateStatusTimer.Tick += new EventHandler(this.UpdateStatusTimer_Tick);
            this.GrayStatusLed.Image = (Image) manager.GetObject("GrayStatusLed.Image");
            this.GrayStatusLed.Location = new Point(120, 8);
            this.GrayStatusLed.Name = "GrayStatusLed";
            this.GrayStatusLed.Size = new Size(0x18, 0x18);
            this.GrayStatusLed.TabIndex = 0x1d;
            this.GrayStatusLed.TabStop = false;
            this.label14.Location = new Point(0x19, 0x30);
            this.label14.Name = "label14";
            this.label14.Size = new Size(0x61, 0x10);
            this.label14.TabIndex = 0x20;
            this.label14.Text = "Firmware Version:";
            this.SWVersionLabel.Location = new Point(0x7e, 0x30);
            this.SWVersionLabel.Name = "SWVersionLabel";
            this.SWVersionLabel.Size = new Size(140, 0x10);
            this.SWVersionLabel.TabIndex = 0x21;
            this.RstButton.Location = new Point(0x1af, 0x138);
            this.RstButton.Name = "RstButton";
            this.RstButton.Size = new Size(0x61, 0x18);
            this.RstButton.TabIndex = 0x1f;
            this.RstButton.Text = "Reset Unit";
            this.RstButton.UseVisualStyleBackColor = false;
            this.RstButton.Click += new EventHandler(this.RstUnit_Click);
            this.AlarmsButton.Location = new Point(0x1af, 280);
            this.AlarmsButton.Name = "AlarmsButton";
            this.AlarmsButton.Size = new Size(0x61, 0x18);
            this.AlarmsButton.TabIndex = 30;
            this.AlarmsButton.Text = "Alarms";
            this.AlarmsButton.UseVisualStyleBackColor = false;
            this.AlarmsButton.Click += new EventHandler(this.AlarmsButton_Click);
            this.label11.Location = new Point(0x19, 0xe4);
            this.label11.Name = "label11";
            this.label11.Size = new Size(0x38, 0x10);
            this.label11.TabIndex = 12;
            this.label11.Text = "MCD:";
            this.label12.Location = new Point(0x19, 0xfc);
            this.label12.Name = "label12";
            this.label12.Size = new Size(0x38, 0x10);
            this.label12.TabIndex = 13;
            this.label12.Text = "Vendor:";
            this.label12.Visible = false;
            this.VendorNameLabel.Location = new Point(0x7e, 0xfc);
            this.VendorNameLabel.Name = "VendorNameLabel";
            this.VendorNameLabel.Size = new Size(0xb8, 0x10);
            this.VendorNameLabel.TabIndex = 0x18;
            this.VendorNameLabel.Visible = false;
            this.MCDLabel.Location = new Point(0x7e, 0xe4);
            this.MCDLabel.Name = "MCDLabel";
            this.MCDLabel.Size = new Size(0x60, 0x10);
            this.MCDLabel.TabIndex = 0x17;
            base.Controls.Add(this.SWVersionLabel);
            base.Controls.Add(this.label14);
            base.Controls.Add(this.RstButton);
            base.Controls.Add(this.AlarmsButton);
            base.Controls.Add(this.GrayStatusLed);
            base.Controls.Add(this.GreenStatusLed);
            base.Controls.Add(this.RedStatusLed);
            base.Controls.Add(this.label13);
            base.Controls.Add(this.VendorNameLabel);
            base.Controls.Add(this.MCDLabel);
            base.Controls.Add(this.CAMSLabel);
            base.Controls.Add(this.Serial2Label);
            base.Controls.Add(this.Serial1Label);
            base.Controls.Add(this.QuadCfgLabel);
            base.Controls.Add(this.BootVersionLabel);
            base.Controls.Add(this.HWVersionLabel);
            base.Controls.Add(this.SerialNumLabel);
            base.Controls.Add(this.label12);
            base.Controls.Add(this.label11);
            base.Controls.Add(this.label9);
            base.Controls.Add(this.label8);
            base.Controls.Add(this.label7);
            base.Controls.Add(this.label6);
            base.Controls.Add(this.label5);
            base.Controls.Add(this.label4);
            base.Controls.Add(this.label3);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.InputsListView);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.ChannelsListView);
            base.Name = "MX1_2_ConfigurationForm";
            base.Size = new Size(0x228, 0x164);
            base.Load += new EventHandler(this.MX1_2_ConfigurationForm_Load);
            ((ISupportInitialize) this.RedStatusLed).EndInit();
            ((ISupportInitialize) this.GreenStatusLed).EndInit();
            ((ISupportInitialize) this.GrayStatusLed).EndInit();
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Numbers each input within its own type in slot order, so slots of types A, B, A become
        /// "A 1", "B 1", "A 2". Types not listed here, including None, leave their slot null.
        /// </summary>
        private void InputArranger(MX1_2_InputType[] Inputs)
        {
            // Each counter serves exactly one case below and starts at 1, so the first slot of
            // each type is numbered 1. A counter belongs to the case that increments it, not to
            // what its name suggests.
            int sdiAes1Count = 1;
            int sdiVbi1Count = 1;
            int sdiAes2Count = 1;
            int sdiVbi2Count = 1;
            int sdiAes12Count = 1;
            int sdiAes2Vbi1Count = 1;
            int sdiAes12Vbi2Count = 1;
            int hdSdiAes1Count = 1;
            int hdSdiVbi1Count = 1;
            int analogAes1Count = 1;
            int analogAes2Count = 1;
            int analogAes12Count = 1;
            // Slot i of Inputs writes InputStrings[i], so the name index and the hardware slot
            // index stay the same. LoadUI and the Tag values depend on this.
            for (int i = 0; i < Inputs.Length; i++)
            {
                switch (Inputs[i])
                {
                    case MX1_2_InputType.HW_INPUT_ASI:
                        // Example: slots 0 and 3 both HW_INPUT_ASI, with slot 1 a different type,
                        // give the ASI text plus " 1" at index 0 and plus " 2" at index 3. The
                        // other type's own counter is unaffected.
                        this.InputStrings[i] = MX1_2_InputTypeConvertor.MX1_2_InputTypeToString(Inputs[i]) + " " + sdiAes1Count;
                        sdiAes1Count++;
                        break;

                    case MX1_2_InputType.HW_INPUT_FASI:
                        this.InputStrings[i] = MX1_2_InputTypeConvertor.MX1_2_InputTypeToString(Inputs[i]) + " " + sdiAes2Count;
                        sdiAes2Count++;
                        break;

                    case MX1_2_InputType.HW_INPUT_QPSK:
                        this.InputStrings[i] = MX1_2_InputTypeConvertor.MX1_2_InputTypeToString(Inputs[i]) + " " + sdiVbi1Count;
                        sdiVbi1Count++;
                        break;

                    case MX1_2_InputType.HW_INPUT_8PSK:
                        this.InputStrings[i] = MX1_2_InputTypeConvertor.MX1_2_InputTypeToString(Inputs[i]) + " " + sdiVbi2Count;
                        sdiVbi2Count++;
                        break;

                    case MX1_2_InputType.HW_INPUT_QAM:
                        this.InputStrings[i] = MX1_2_InputTypeConvertor.MX1_2_InputTypeToString(Inputs[i]) + " " + sdiAes12Count;
                        sdiAes12Count++;
                        break;

                    case MX1_2_InputType.HW_INPUT_DS3:
                        this.InputStrings[i] = MX1_2_InputTypeConvertor.MX1_2_InputTypeToString(Inputs[i]) + " " + sdiAes2Vbi1Count;
                        sdiAes2Vbi1Count++;
                        break;

                    case MX1_2_InputType.HW_INPUT_E3:
                        this.InputStrings[i] = MX1_2_InputTypeConvertor.MX1_2_InputTypeToString(Inputs[i]) + " " + sdiAes12Vbi2Count;
                        sdiAes12Vbi2Count++;
                        break;

                    case MX1_2_InputType.HW_INPUT_IP:
                        this.InputStrings[i] = MX1_2_InputTypeConvertor.MX1_2_InputTypeToString(Inputs[i]) + " " + hdSdiAes1Count;
                        hdSdiAes1Count++;
                        break;

                    case MX1_2_InputType.HW_INPUT_HDD:
                        this.InputStrings[i] = MX1_2_InputTypeConvertor.MX1_2_InputTypeToString(Inputs[i]) + " " + hdSdiVbi1Count;
                        hdSdiVbi1Count++;
                        break;

                    case MX1_2_InputType.HW_INPUT_GE:
                        this.InputStrings[i] = MX1_2_InputTypeConvertor.MX1_2_InputTypeToString(Inputs[i]) + " " + analogAes1Count;
                        analogAes1Count++;
                        break;

                    case MX1_2_InputType.HW_INPUT_DVBT:
                        this.InputStrings[i] = MX1_2_InputTypeConvertor.MX1_2_InputTypeToString(Inputs[i]) + " " + analogAes2Count;
                        analogAes2Count++;
                        break;

                    case MX1_2_InputType.HW_INPUT_DVB_S2:
                        this.InputStrings[i] = MX1_2_InputTypeConvertor.MX1_2_InputTypeToString(Inputs[i]) + " " + analogAes12Count;
                        analogAes12Count++;
                        break;
                }
            }
        }

        /// <summary>
        /// Clearing the flag tells a MouseMove that is still waiting for a reply not to open a
        /// balloon when the reply comes back.
        /// </summary>
        private void InputsListView_MouseLeave(object sender, EventArgs e)
        {
            this.OpenStatusPopUps = false;
            this.InputSyncPopupForm.Hide();
        }

        /// <summary>
        /// Sends one sync query each time the pointer lands on a different item, not on every move
        /// over the same item.
        /// </summary>
        private void InputsListView_MouseMove(object sender, MouseEventArgs e)
        {
            // Over empty space GetItemAt returns null, so nothing is sent and m_LastItem keeps its
            // value.
            if (this.InputsListView.GetItemAt(e.X, e.Y) != null)
            {
                if (this.InputsListView.GetItemAt(e.X, e.Y) != this.m_LastItem)
                {
                    // The flag is raised before the send, so only a MouseLeave during the wait can
                    // lower it.
                    this.OpenStatusPopUps = true;
                    this.m_LastItem = this.InputsListView.GetItemAt(e.X, e.Y);
                    // Tag holds the hardware slot index set in LoadUI, not the row index, because
                    // rows for None slots are skipped.
                    int inputIndex = (int) this.m_LastItem.Tag;
                    // The request carries both the slot index and that slot's input type, read
                    // from a freshly built config pack.
                    ReceiverMX1_2_RequestMessage message = new ReceiverMX1_2_RequestMessage(inputIndex, ((MX1_2_ConfigDataPack) this.Unit.SaveToConfigDataPack()).HwInputType[inputIndex]);
                    // The wait balloon opens at the pointer's screen position, the same place
                    // where the result balloon will appear.
                    this.InputSyncPopupForm.ShowWaitBalloon(this.InputsListView.PointToScreen(e.Location));
                    // Pumps messages so the wait balloon paints before the blocking send; this
                    // also lets MouseLeave run and clear OpenStatusPopUps meanwhile.
                    Application.DoEvents();
                    // After a successful send, the answer is read from
                    // message.DataPack.InputSyncStatus, so the call fills in the request object's
                    // data pack.
                    if (this.Unit.Communicator.SendMXMessage(message, true))
                    {
                        // The wait balloon is always hidden first, whether a result balloon
                        // follows or not.
                        this.InputSyncPopupForm.Hide();
                        if (this.OpenStatusPopUps)
                        {
                            // The item is looked up again at the original coordinates after the
                            // wait, so the rows must not be rebuilt while a query is pending.
                            this.InputSyncPopupForm.ShowBalloon(this.InputsListView.GetItemAt(e.X, e.Y).SubItems[0].Text, this.BoolToString(message.DataPack.InputSyncStatus), this.InputsListView.PointToScreen(e.Location));
                        }
                        else
                        {
                            // Forgetting the last item lets the next hover over the same row send
                            // a new query.
                            this.m_LastItem = null;
                        }
                    }
                    else
                    {
                        this.InputSyncPopupForm.Hide();
                        if (this.OpenStatusPopUps)
                        {
                            // A failed send shows the input as "Off", the same as an unsynced
                            // input.
                            this.InputSyncPopupForm.ShowBalloon(this.InputsListView.GetItemAt(e.X, e.Y).SubItems[0].Text, "Off", this.InputsListView.PointToScreen(e.Location));
                        }
                        else
                        {
                            this.m_LastItem = null;
                        }
                    }
                }
            }
        }

        private void InputsListView_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Everything shown here comes from two packs built by the unit: the config pack for the
        /// fixed details and the status pack for the light.
        /// </summary>
        private void LoadUI(MXUnit UnitToProject)
        {
            MX1_2_ConfigDataPack pack = UnitToProject.SaveToConfigDataPack() as MX1_2_ConfigDataPack;
            // Light colour: gray when no status pack exists, red when an alarm is present, green
            // otherwise. UpdateStatusTimer_Tick applies the same rule.
            if (UnitToProject.SaveToStatusDataPack() != null)
            {
                if (UnitToProject.SaveToStatusDataPack().AlarmPresent)
                {
                    this.RedStatusLed.Visible = true;
                    this.GrayStatusLed.Visible = false;
                    this.GreenStatusLed.Visible = false;
                }
                else
                {
                    this.RedStatusLed.Visible = false;
                    this.GrayStatusLed.Visible = false;
                    this.GreenStatusLed.Visible = true;
                }
            }
            else
            {
                this.RedStatusLed.Visible = false;
                this.GrayStatusLed.Visible = true;
                this.GreenStatusLed.Visible = false;
            }
            // A first version number of 9 or less is shown as three parts, e.g. 2.1.4. Above 9, a
            // card-family prefix is added and the third part becomes a build number, e.g. prefix
            // "4." with {12,3,7} gives "4.12.3 Build 7". Card types not listed get no prefix.
            if (pack.SwVersion[0] <= 9)
            {
                // Example: SwVersion {2,1,4} gives "2.1.4" with no card prefix and no "Build"
                // text.
                this.SWVersionLabel.Text = pack.SwVersion[0] + "." + pack.SwVersion[1] + "." + pack.SwVersion[2];
            }
            else
            {
                string prefix = "";
                switch (pack.CardType)
                {
                    case MXCardType.MX1_2_8IP:
                    case MXCardType.MX1_2_8ASI:
                    case MXCardType.MX1_2_8QAM:
                    case MXCardType.MX1_2_8QPSK:
                    case MXCardType.MX1_2_8TS_IP:
                        prefix = "3.";
                        break;

                    case MXCardType.MX1_2_8TS_Genlock:
                    case MXCardType.MX1_2_8TS:
                    case MXCardType.MX1_2_8QPSK_4B_CAM:
                    case MXCardType.MX1_2_8_ATSC:
                    case MXCardType.MX1_2_8DVB_BB_ASI:
                        prefix = "4.";
                        break;

                    case MXCardType.MX1_2_8_BB_ASI:
                        prefix = "5.";
                        break;
                }
                string versionText = prefix + pack.SwVersion[0] + "." + pack.SwVersion[1];
                // A build of 0 is left out. For example, prefix "3." with {12,3,0} gives "3.12.3",
                // while {12,3,5} gives "3.12.3 Build 5".
                if (pack.SwVersion[2] > 0)
                {
                    versionText = versionText + " Build " + pack.SwVersion[2];
                }
                this.SWVersionLabel.Text = versionText;
            }
            // Whole numbers get ".0" added so 2 shows as "2.0", while 2.5 is shown as it is.
            if (pack.BootVer == Math.Truncate((double) pack.BootVer))
            {
                this.BootVersionLabel.Text = pack.BootVer + ".0";
            }
            else
            {
                this.BootVersionLabel.Text = pack.BootVer.ToString();
            }
            if (pack.HwVer == Math.Truncate((double) pack.HwVer))
            {
                this.HWVersionLabel.Text = pack.HwVer + ".0";
            }
            else
            {
                this.HWVersionLabel.Text = pack.HwVer.ToString();
            }
            // SwVersion must hold at least three entries, because both branches above read index
            // 2.
            this.SerialNumLabel.Text = pack.HwSerialNumber.ToString();
            this.QuadCfgLabel.Text = this.BoolToAssembledString(pack.QuadCfg);
            // SerialType must hold at least two entries, one for each serial port label.
            this.Serial1Label.Text = MX1_2_SerialTypesConvertor.MX1_2_SerialTypesConvertorToString(pack.SerialType[0]);
            this.Serial2Label.Text = MX1_2_SerialTypesConvertor.MX1_2_SerialTypesConvertorToString(pack.SerialType[1]);
            // Example: CAMCfg {true, false, true} shows "1,3". If no CAM flag is set, the label is
            // blank.
            this.CAMSLabel.Text = this.TrueBoolsToNumbers(pack.CAMCfg);
            this.MCDLabel.Text = this.BoolToAssembledString(pack.McdEnabled);
            this.VendorNameLabel.Text = pack.VendorName;
            // Only the input list is cleared here; channel rows are appended, so setting Unit
            // again adds the channels a second time.
            this.InputsListView.Items.Clear();
            for (int i = 0; i < pack.HwInputType.Length; i++)
            {
                if (pack.HwInputType[i] != MX1_2_InputType.HW_INPUT_NONE)
                {
                    // Row text comes from InputStrings, which the constructor built from the unit
                    // passed to it.
                    ListViewItem item = new ListViewItem(this.InputStrings[i]);
                    item.Tag = i;
                    this.InputsListView.Items.Add(item);
                }
            }
            // Reads exactly eight channel entries, so ChannelCfg must hold at least eight.
            for (int j = 0; j < 8; j++)
            {
                if (pack.ChannelCfg[j].ChannelExist)
                {
                    // Channel numbers are shown 1-based, so ChannelCfg[0] appears as "1".
                    ListViewItem channelItem = new ListViewItem((j + 1).ToString());
                    // The second column is the compression profile; the following sub-items fill
                    // the Audio and D2A columns in order.
                    channelItem.SubItems.Add(MXCompressionFormatConvertor.MXCompressionFormatToString(pack.ChannelCfg[j].Type));
                    // When the first audio track is absent, the D2A text moves into the Audio
                    // column because no placeholder sub-item is added.
                    if (pack.ChannelCfg[j].ChannAudio[0].AudioExist)
                    {
                        channelItem.SubItems.Add(MXAudioTypeConvertor.MXAudioTypeToString(pack.ChannelCfg[j].ChannAudio[0].AudioType));
                    }
                    channelItem.SubItems.Add(GUI_D2A_Type_Convertor.D2A_Type_To_String(pack.ChannelCfg[j].D2AType));
                    this.ChannelsListView.Items.Add(channelItem);
                    // Rows for the second audio track are built but never added to the list.
                    for (int k = 1; k < 2; k++)
                    {
                        if (pack.ChannelCfg[j].ChannAudio[k].AudioExist)
                        {
                            ListViewItem audioItem = new ListViewItem("");
                            audioItem.SubItems.Add("");
                            audioItem.SubItems.Add(MXAudioTypeConvertor.MXAudioTypeToString(pack.ChannelCfg[j].ChannAudio[k].AudioType));
                        }
                    }
                }
            }
        }

        private void MX1_2_ConfigurationForm_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Disposing components also disposes UpdateStatusTimer, because the timer was created
        /// inside that container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
            // The timer is stopped after the base dispose, so disposing an already disposed timer
            // has to be harmless.
            this.UpdateStatusTimer.Enabled = false;
        }

        private void ChannelsListView_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// A null status pack is treated as the unit being disconnected, and nothing is sent.
        /// </summary>
        private void RstUnit_Click(object sender, EventArgs e)
        {
            if (this.Unit.SaveToStatusDataPack() != null)
            {
                // Reset is allowed only in the Operational, Configured or Idle download states;
                // any other state is taken to mean a software download is in progress. The cast
                // assumes the status pack is an MX1_2_StatusDataPack.
                if (((this.Unit.SaveToStatusDataPack() as MX1_2_StatusDataPack).DownloadStatus == MX1_2_DownStat.GUI_NO_DWNLD) || ((this.Unit.SaveToStatusDataPack() as MX1_2_StatusDataPack).DownloadStatus == MX1_2_DownStat.GUI_DWNLD_COMPLETED) || ((this.Unit.SaveToStatusDataPack() as MX1_2_StatusDataPack).DownloadStatus == MX1_2_DownStat.GUI_DWNLD_FAILED))
                {
                    // The reset is sent only if the user answers Yes; No leaves the unit alone
                    // without any further message.
                    if (MessageBox.Show("Are you sure that you want to reset this unit?", "Warning", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        ResetChannelMXCommandMessage message = new ResetChannelMXCommandMessage();
                        // The reset is sent with channel ID 0xaa, and always to this unit's Alias.
                        message.ChannelID = 0xaa;
                        // The reset goes through the unit's own Communicator and is addressed by
                        // Alias rather than through the single-argument send used for sync
                        // queries.
                        this.Unit.Communicator.SendMXMessage(message, this.Unit.Alias, true);
                    }
                }
                else
                {
                    MessageBox.Show("Unit currently downloading software, Please do not reset (if it doesnt, try reconnecting to the unit and reset again)", "Warning");
                }
            }
            else
            {
                MessageBox.Show("Unit is not Connected", "Error");
            }
        }

        /// <summary>
        /// Windows Forms timer ticks run on the UI thread, so the lights can be changed directly.
        /// Each tick builds the status pack once for the null check and again to read AlarmPresent.
        /// </summary>
        private void UpdateStatusTimer_Tick(object sender, EventArgs e)
        {
            if (this.Unit.SaveToStatusDataPack() != null)
            {
                if (this.Unit.SaveToStatusDataPack().AlarmPresent)
                {
                    this.RedStatusLed.Visible = true;
                    this.GreenStatusLed.Visible = false;
                    this.GrayStatusLed.Visible = false;
                }
                else
                {
                    this.RedStatusLed.Visible = false;
                    this.GreenStatusLed.Visible = true;
                    this.GrayStatusLed.Visible = false;
                }
            }
            else
            {
                // No status pack at all shows gray, the same as in LoadUI before any status has
                // been received.
                this.GrayStatusLed.Visible = true;
                this.RedStatusLed.Visible = false;
                this.GreenStatusLed.Visible = false;
            }
        }

        /// <summary>
        /// Reading Unit has no side effects. Assigning it reloads the panel from that unit's
        /// current packs.
        /// </summary>
        public MXUnit Unit
        {
            get
            {
                return this.m_Unit;
            }
            set
            {
                this.m_Unit = value;
                // Each assignment reloads the whole panel from the unit's current config and
                // status packs.
                this.LoadUI(this.m_Unit);
            }
        }
    }
}
