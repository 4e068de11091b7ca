/*
 * Drives the MX1_2 screens against a unit answering at a local address and checks what each screen
 * sends to the unit and reads back from it. Most tests follow one pattern. They load the screen
 * from the unit, enter a value and apply it. They then overwrite the field with a different value
 * and reload, so the final assertion can only pass if the value came back from the unit. Dialogs
 * that a click opens are answered ahead of the click through Dialog.Answer or
 * Dialog.AnswerMessageBox, and private handlers are reached by name through Dialog.Click.
 */
using System.Linq;
using System.Windows.Forms;
using MXFramework;
using MXMessageClasses;
using MXMessageClasses.DataPacks;
using Xunit;

namespace MXWatcher.Tests
{
    /// <summary>
    /// The screens that MX1_2_UI builds for a stand-in MX1_2 unit.
    /// </summary>
    public class MX1_2_ScreenTests
    {
        /// <summary>
        /// The shared unit address for most tests; the BISS and address-change tests use their own
        /// addresses so their changes stay off this unit.
        /// </summary>
        private const string Address = "127.0.0.23";

        /// <summary>
        /// Creates the work folder before connecting, and returns a newly connected MXUnit for
        /// Address each time it is called.
        /// </summary>
        private static MXUnit Unit()
        {
            WorkFolder.Create();
            return StandIn.Connected(Address, "MX1_2");
        }

        /// <summary>
        /// Skip is passed through to Screens.Of, which selects the screen of type T built for the
        /// unit.
        /// </summary>
        private static T Screen<T>(int Skip = 0) where T : Control
        {
            return Screens.Of<T>(Unit(), Skip);
        }

        [Fact]
        public void ConfigurationPanelShowsTheUnitAndItsInputSyncAndResetsIt()
        {
            MX1_2_ConfigurationForm Config = Screen<MX1_2_ConfigurationForm>();
            // The unit reports its vendor name null-padded, so the trailing '\0' characters are
            // trimmed before the comparison.
            Assert.Equal("3.4.25", Screens.Text(Config, "SWVersionLabel"));
            Assert.Equal("Stand-in", Screens.Text(Config, "VendorNameLabel").TrimEnd('\0'));
            ListView Inputs = (ListView)Config.Controls.Find("InputsListView", true)[0];
            Assert.Equal(6, Inputs.Items.Count);
            System.Drawing.Rectangle Row = Inputs.Items[0].Bounds;
            // The hover handler is private, so it is called by reflection with a point two pixels
            // inside the first row's bounds. That lands on the first row, and the call should open
            // the sync popup for that input.
            typeof(MX1_2_ConfigurationForm).GetMethod("InputsListView_MouseMove", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(Config, new object[] { Inputs, new MouseEventArgs(MouseButtons.None, 0, Row.X + 2, Row.Y + 2, 0) });
            Assert.Equal("On", Screens.Text(Screens.Opened("MX1_2_InputSyncPopupForm"), "SyncStatusLabel"));

            // The Resets counter is read before the reset. The test relies on a second Start call
            // for the same address returning a unit whose counter shows the one reset.
            int Resets = StandIn.Start(Address, "MX1_2").Resets;
            // The answer is arranged before the click because RstUnit_Click asks for confirmation
            // first.
            Dialog.AnswerMessageBox();
            Dialog.Click(Config, "RstUnit_Click");
            Assert.Equal(Resets + 1, StandIn.Start(Address, "MX1_2").Resets);
            Dialog.Click(Config, "AlarmsButton_Click");
            Screens.Opened("AlarmsForm").Close();
        }

        [Fact]
        public void ReceiverTabsApplyTheirFrequencyAndReloadIt()
        {
            // All four receiver tabs go through the same apply-and-reload round trip; only the
            // frequency differs.
            foreach (Control Form in new Control[] { Screen<MX1_2_ReceiverForm>(), Screen<MX1_2_DVBReceiverForm>(), Screen<MX1_2_QAMForm>(), Screen<MX1_2_DVBTForm>() })
            {
                // The QAM tab gets 506 and the other tabs get 1310.
                string Frequency = Form is MX1_2_QAMForm ? "506" : "1310";
                // Reloading first fills the other fields from the unit, so Apply sends the unit's
                // own settings along with the new frequency.
                Screens.Reload(Form);
                Form.Controls.Find("InputFrequencyTextBox", true)[0].Text = Frequency;
                Dialog.Click(Form, "ApplyButton_Click");
                // Writing "0" before the reload makes the assertion fail if the reload leaves the
                // text box alone.
                Form.Controls.Find("InputFrequencyTextBox", true)[0].Text = "0";
                Screens.Reload(Form);
                Assert.Equal(Frequency, Screens.Text(Form, "InputFrequencyTextBox"));
            }
        }

        [Fact]
        public void QamTabRefusesASymbolRateOutOfRange()
        {
            MX1_2_QAMForm Form = Screen<MX1_2_QAMForm>();
            Screens.Reload(Form);
            // The rate held before the edit is recorded, so the test can show that the refused 869
            // never reached the unit.
            string Rate = Screens.Text(Form, "SymbolRateTextBox");
            Form.Controls.Find("SymbolRateTextBox", true)[0].Text = "869";
            // The out-of-range rate is expected to raise a message box, so an answer is arranged
            // before the click.
            Dialog.AnswerMessageBox();
            Dialog.Click(Form, "ApplyButton_Click");
            Screens.Reload(Form);
            Assert.Equal(Rate, Screens.Text(Form, "SymbolRateTextBox"));
        }

        [Fact]
        public void ReceiverStatusKeepsPollingTheInput()
        {
            MXUnit ForUnit = Unit();
            MX1_2_ReceiverForm Form = Screen<MX1_2_ReceiverForm>();
            Dialog.Click(Form, "LNBStatusButton_Click");
            Form Status = Screens.Opened("MX1_2_LNBStat");
            // The timer handler is called directly, so one poll runs at once without waiting for
            // the timer to fire.
            Dialog.Click(Status, "UpdateStatusTimer_Tick");
            Assert.Equal("12.5 dB", Screens.Text(Status, "S2NTextBox"));
            // The QPSK receiver pack is taken from the unit and sent back with frequency 0. The
            // next poll must then show the unknown value "??.? dB" in place of "12.5 dB".
            MX1_2_ReceiverDataPack Qpsk = (MX1_2_ReceiverDataPack)ForUnit.SaveToReceiverCollection()[0];
            ulong Frequency = Qpsk.Parameters.QpskGetParams.Frequency;
            Qpsk.Parameters.QpskGetParams.Frequency = 0;
            ReceiverMX1_2_CommandMessage Command = new ReceiverMX1_2_CommandMessage();
            Command.DataPack = Qpsk;
            Assert.True(ForUnit.Communicator.SendMXMessage(Command, true));
            Dialog.Click(Status, "UpdateStatusTimer_Tick");
            Assert.Equal("??.? dB", Screens.Text(Status, "S2NTextBox"));
            // The original frequency is sent back before the test ends, because other tests
            // connect to the same address.
            Qpsk.Parameters.QpskGetParams.Frequency = Frequency;
            Assert.True(ForUnit.Communicator.SendMXMessage(Command, true));
            Status.Close();
        }

        /// <summary>
        /// Asks the unit for the current state of decoder Id and returns the reply pack. The tests
        /// use it to read what a screen actually sent.
        /// </summary>
        private static MX1_2_DecoderInfoDataPack Decoder(MXUnit ForUnit, byte Id)
        {
            DecoderMX1_2_RequestMessage Request = new DecoderMX1_2_RequestMessage();
            Request.DataPack.DecoderId = Id;
            Assert.True(ForUnit.Communicator.SendMXMessage(Request, true));
            return Request.DataPack;
        }

        [Fact]
        public void DecoderPanelsSendThePickedServiceAndTheAppliedInput()
        {
            MXUnit ForUnit = Unit();
            MX1_2_DecodersForm Form = Screen<MX1_2_DecodersForm>();
            PanelsComponent.PanelsComponent Panels = Dialog.Field<PanelsComponent.PanelsComponent>(Form, "DecodersComponent");
            // Panel 1 is pressed once to open its service choice; Screens.Pick(3) arranges the
            // answer, and the second press sends it.
            Dialog.Press(Panels, 1, false);
            Screens.Pick(3);
            Dialog.Press(Panels, 1, true);
            // The picked index maps to service id 101 + index, as the timer and IP output tests
            // also show. Index 3 therefore gives 104.
            Assert.Equal(104u, Decoder(ForUnit, 1).ServiceId);
            Assert.Equal("Service Name: Music", Panels.GetLabelByName(1, UIConsts.DecoderLabelServiceNameText).Text);

            Dialog.Press(Panels, 0, false);
            ComboBox Input = Dialog.Field<ComboBox>(Form, "DecInputComboBox");
            // Other is a combo index chosen to differ from the decoder's current InputSrc, so
            // Apply is a real change. CurrInputs maps that index to the input value the unit
            // should report.
            int Other = Decoder(ForUnit, 0).InputSrc == 0 ? 1 : 0;
            Input.SelectedIndex = Other;
            // Sent along with the input change; the display request below then reads back 2.
            Dialog.Field<NumericUpDown>(Form, "SDIEmbeddedAudioCount").Value = 2;
            Dialog.Click(Form, "ApplyConfigurationButton_Click");
            Assert.Equal(Dialog.Field<byte[]>(Form, "CurrInputs")[Other], Decoder(ForUnit, 0).InputSrc);
            DisplayMX1_2_RequestMessage Display = new DisplayMX1_2_RequestMessage();
            Assert.True(ForUnit.Communicator.SendMXMessage(Display, true));
            Assert.Equal(2, (int)Display.DataPack.SdiEmbeddedAudio);
        }

        [Fact]
        public void DecoderInfoDialogsSetTheirValuesAndReloadThem()
        {
            MX1_2_DecodersForm Form = Screen<MX1_2_DecodersForm>();
            Dialog.Press(Dialog.Field<PanelsComponent.PanelsComponent>(Form, "DecodersComponent"), 0, false);
            // Each row gives the handler that opens a dialog, the dialog's form name, the field to
            // edit and the value to set. Every dialog goes through the same set, overwrite and
            // reload check.
            foreach (string[] Info in new string[][] {
                new string[] { "VidInfButton_Click", "MX1_2_VideoInfoForm", "PreferedPidTextBox", "600" },
                new string[] { "AudInfoButton_Click", "MX1_2_AudioInfoForm", "AttenuationTextBox", "6" },
                new string[] { "VBIInfoButton_Click", "MX1_2_VBIInfoForm", "VBIPidTextBox", "700" } })
            {
                Dialog.Click(Form, Info[0]);
                Form Opened = Screens.Opened(Info[1]);
                Dialog.Field<Control>(Opened, Info[2]).Text = Info[3];
                Dialog.Click(Opened, "SetButton_Click");
                Dialog.Field<Control>(Opened, Info[2]).Text = "1";
                Dialog.Click(Opened, "ReloadButton_Click");
                Assert.Equal(Info[3], Dialog.Field<Control>(Opened, Info[2]).Text);
                Opened.Close();
            }

            Dialog.Click(Form, "DisplayInfoButton_Click");
            Form Display = Screens.Opened("MX1_2_DisplayInfoForm");
            CheckBox Subtitles = Dialog.Field<CheckBox>(Display, "SubtitlesCheckBox");
            // The checkbox is flipped from whatever state it loaded in, so Set always sends a
            // change.
            bool Shown = !Subtitles.Checked;
            Subtitles.Checked = Shown;
            Dialog.Click(Display, "SetButton_Click");
            // The opposite value is restored before Reload, so the assertion passes only if the
            // unit kept Shown.
            Subtitles.Checked = !Shown;
            Dialog.Click(Display, "ReloadButton_Click");
            Assert.Equal(Shown, Subtitles.Checked);
            Display.Close();
        }

        [Fact]
        public void DecoderBissOfAUnitWithoutTheMcdBissBoardSetsItsKeyAndActiveIdAndReloadsThem()
        {
            WorkFolder.Create();
            // This unit kind has no MCD BISS board. Here the decoder screen shows its own BISS
            // button, and the test asserts that before clicking it.
            MX1_2_DecodersForm Form = Screens.Of<MX1_2_DecodersForm>(StandIn.Connected("127.0.0.31", "MX1_2_NoMCDBISS"));
            Dialog.Press(Dialog.Field<PanelsComponent.PanelsComponent>(Form, "DecodersComponent"), 0, false);
            Assert.True(Dialog.Field<Control>(Form, "BissInfoButton").Visible);
            Dialog.Click(Form, "BissInfoButton_Click");
            Form BISS = Screens.Opened("MX1_2_BISSForm");
            ComboBox Mode = Dialog.Field<ComboBox>(BISS, "BISSComboBox");
            Mode.SelectedIndex = 2;
            Dialog.Field<RadioButton>(BISS, "BuriedIdRadioButton").Checked = true;
            // The key is 16 hex digits, which is 8 bytes; the MCD BISS test checks that the first
            // byte arrives as 0x01.
            Dialog.Field<TextBox>(BISS, "BISSTextBox").Text = "0123456789ABCDEF";
            Dialog.Click(BISS, "SetButton_Click");
            Dialog.Click(BISS, "ReloadButton_Click");
            Assert.Equal(2, Mode.SelectedIndex);
            Assert.True(Dialog.Field<RadioButton>(BISS, "BuriedIdRadioButton").Checked);
            BISS.Close();
        }

        [Fact]
        public void ServiceSwitchTimerSwitchesTheDecoderThroughThePickedServices()
        {
            MXUnit ForUnit = Unit();
            // The timer dialog is built for decoder 1 and drives that decoder's service switching.
            DecoderTimer Timer = new DecoderTimer(ForUnit);
            Timer.LoadDecoderId(1);
            Dialog.Field<TextBox>(Timer, "TimerTimeTextBox").Text = "1";
            // The service-selection dialog opens from StartButton_Click, so its answer is
            // registered first. Items 0 and 2 are checked, which are services 101 and 103.
            Dialog.Answer<MX1_2_ChannelTimerSelectForm>(f =>
            {
                ListView Services = Dialog.Field<ListView>(f, "ServicesListView");
                Services.Items[0].Checked = Services.Items[2].Checked = true;
            }, "OKButton");
            Dialog.Click(Timer, "StartButton_Click");
            try
            {
                // Expecting 101 again after 103 shows the timer cycles back through the list. It
                // does not stop at the last service.
                foreach (uint Service in new uint[] { 101, 103, 101 })
                {
                    System.Diagnostics.Stopwatch Waited = System.Diagnostics.Stopwatch.StartNew();
                    // Switching runs on the timer, so each service is polled every 100 ms for up
                    // to 3 s before the assertion.
                    while (Decoder(ForUnit, 1).ServiceId != Service && Waited.ElapsedMilliseconds < 3000)
                        System.Threading.Thread.Sleep(100);
                    Assert.Equal(Service, Decoder(ForUnit, 1).ServiceId);
                }
            }
            finally
            {
                // Stop runs in finally so a failed wait cannot leave a running timer for later
                // tests; the collection count then confirms that none remains.
                Dialog.Click(Timer, "StopButton_Click");
            }
            Assert.Equal(0, MXChannelTimer.TimerCollection.Count);

            // On the hour list, a service is switched to at its hour and minute.
            Dialog.Field<RadioButton>(Timer, "HourListadioButton").Checked = true;
            Dialog.Answer<MX1_2_ChannelTimerSelectForm>(f =>
            {
                Dialog.Field<ListView>(f, "ServicesListView").Items[3].Checked = true;
                // The hour row is set to the current time in H:mm, so the entry falls due in the
                // current minute and service 104 is switched to within the wait.
                Dialog.Answer<MXHourTimerSet>(h => h.ChannelHours.Items[0].Text = System.DateTime.Now.ToString("H:mm"), "OKButton");
            }, "OKButton");
            Dialog.Click(Timer, "StartButton_Click");
            try
            {
                System.Diagnostics.Stopwatch Waited = System.Diagnostics.Stopwatch.StartNew();
                while (Decoder(ForUnit, 1).ServiceId != 104 && Waited.ElapsedMilliseconds < 3000)
                    System.Threading.Thread.Sleep(100);
                Assert.Equal(104u, Decoder(ForUnit, 1).ServiceId);

                // The hour table of the running timer is shown from a newly opened dialog too.
                DecoderTimer Reopened = new DecoderTimer(ForUnit);
                Reopened.LoadDecoderId(1);
                // Rows starts at -1 so the assertion fails if the hour-table dialog never opens.
                int Rows = -1;
                Dialog.Answer<MXHourTimerSet>(h => Rows = h.ChannelHours.Items.Count, "OKButton");
                Dialog.Click(Reopened, "ViewHourTableButton_Click");
                Assert.Equal(1, Rows);
            }
            finally
            {
                // Stops the hour-list timer, even if an assertion failed.
                Dialog.Click(Timer, "StopButton_Click");
            }
        }

        [Fact]
        public void GeneralDecodingAppliesTsOutPrivateDataAndGenlockAndReloadsThem()
        {
            MXUnit ForUnit = Unit();
            MX1_2_GeneralDecoding Form = Screen<MX1_2_GeneralDecoding>();
            Screens.Reload(Form);
            ComboBox Out = Dialog.Field<ComboBox>(Form, "ASIOut1ComboBox");
            // The last output choice is picked; its input value is checked through the ASI1Inputs
            // table after the reload.
            Out.SelectedIndex = Out.Items.Count - 1;
            Dialog.Field<ComboBox>(Form, "GenlockModeComboBox").SelectedIndex = 1;
            Dialog.Field<TextBox>(Form, "GenlockXOffsetTextBox").Text = "12";
            Dialog.Field<TextBox>(Form, "Prv1InputPIDTextBox").Text = "300";
            Dialog.Click(Form, "ApplyButton_Click");
            // Both text boxes are zeroed before the reload so the assertions prove the values came
            // from the unit.
            Dialog.Field<TextBox>(Form, "GenlockXOffsetTextBox").Text = "0";
            Dialog.Field<TextBox>(Form, "Prv1InputPIDTextBox").Text = "0";
            Screens.Reload(Form);
            Assert.Equal("12", Screens.Text(Form, "GenlockXOffsetTextBox"));
            Assert.Equal("300", Screens.Text(Form, "Prv1InputPIDTextBox"));
            Assert.Equal(Dialog.Field<byte[]>(Form, "ASI1Inputs")[Out.Items.Count - 1], ForUnit.SaveToTSOutDataPackArray()[0].InputSrc);

            // The arranged pick answers the PID-selection dialog opened by the button, which
            // should fill the text box with 529.
            Screens.Pick(1, 1);
            Dialog.Click(Form, "Prv1InputPIDSButton_Click");
            Assert.Equal("529", Screens.Text(Form, "Prv1InputPIDTextBox"));
        }

        [Fact]
        public void CamsApplyTheirInputAndRestart()
        {
            // The unit handle is kept so its CamRestarts counter can be read before and after the
            // reset.
            MXUnitStandIn.Unit StandInUnit = StandIn.Start(Address, "MX1_2");
            MX1_2_CAMForm Form = Screen<MX1_2_CAMForm>();
            Screens.Reload(Form);
            ComboBox Input = Dialog.Field<ComboBox>(Form, "CAM1InputComboBox");
            Input.SelectedIndex = 2;
            // The chosen entry's text is compared after the reload, not the index alone.
            string Chosen = Input.Text;
            Dialog.Click(Form, "CAM1ApplyButton_Click");
            Input.SelectedIndex = 0;
            Screens.Reload(Form);
            Assert.Equal(Chosen, Input.Text);
            int Restarts = StandInUnit.CamRestarts;
            Dialog.Click(Form, "CAM1ResetButton_Click");
            Assert.Equal(Restarts + 1, StandInUnit.CamRestarts);

            // A unit with only CAM slot 2 configured shows that slot.
            MXUnit Slot2Only = new MXUnit("Slot2Only", Address);
            Slot2Only.ConnectionInits();
            ((MX1_2_ConfigDataPack)Slot2Only.SaveToConfigDataPack()).CAMCfg[0] = false;
            MX1_2_CAMForm Only2 = new MX1_2_CAMForm(Slot2Only, null);
            Screens.Reload(Only2);
            Assert.Equal(Screens.Text(Form, "CAM2StatusLabel"), Screens.Text(Only2, "CAM2StatusLabel"));
        }

        [Fact]
        public void McdAddsThePickedStreamsAppliesAndRemovesThem()
        {
            MX1_2_MCDForm Form = Screen<MX1_2_MCDForm>();
            Screens.Reload(Form);
            ListView Services = Dialog.Field<ListView>(Form, "ServiceList");
            // The arranged stream pick answers the dialog that AddElement_Click opens.
            Screens.PickStreams(2, 0, 1);
            Dialog.Click(Form, "AddElement_Click");
            Dialog.Click(Form, "ApplyButton_Click");
            Screens.Reload(Form);
            // The service added by the apply appears as the last row, with id 103.
            Assert.Equal("103", Services.Items.Cast<ListViewItem>().Last().Text);
            Services.Items[Services.Items.Count - 1].Selected = true;
            ListView Elements = Dialog.Field<ListView>(Form, "ElementList");
            Assert.Equal(2, Elements.Items.Count);

            // Removing the first stream moves the second up with its original type.
            MX1_2_MCDServList Service = Dialog.Field<MX1_2_CamClass[]>(Form, "m_CamClass")[0].ServList[Services.Items.Count - 1];
            uint SecondType = Service.PidList[1].OrigType;
            // The two types are checked to differ first, so the check after removal can show that
            // the second stream's own type moved up.
            Assert.NotEqual(Service.PidList[0].OrigType, SecondType);
            Elements.Items[0].Selected = true;
            Dialog.Click(Form, "RemoveElement_Click");
            Assert.Equal(SecondType, Service.PidList[0].OrigType);

            // A slot that reports no filter mode is sent without one, and an empty maximum keeps
            // the held one.
            Dialog.Field<MX1_2_CamClass[]>(Form, "m_CamClass")[0].MCDEsFilter = MXFramework.MX1_2_MCDEsFilterMode.ES_AUTO_FILTER_MODE_NOT_PRESENT;
            // The slot is set to report no filter mode before the unit pack is projected onto the
            // screen. With the maximum then cleared, saving must keep the no-filter mode and the
            // held maximum of 8.
            Form.ProjectMCDDataPackToUI(0, (MX1_2_MCDDataPack)Unit().SaveToMCDDataPack());
            Dialog.Field<Control>(Form, "MaxServInSlot").Text = "";
            MX1_2_MCDDataPack Sent = Form.SaveUIToMCDDataPack();
            Assert.Equal(MXFramework.MX1_2_MCDEsFilterMode.ES_AUTO_FILTER_MODE_NOT_PRESENT, Sent.Cam[0].MCDEsFilter);
            Assert.Equal(8, Sent.Cam[0].MaxServInSlot);
            // The reload brings the screen back from the unit before the service removal below.
            Screens.Reload(Form);
            Services.Items[Services.Items.Count - 1].Selected = true;

            // The count is taken before the removal, so after apply and reload exactly one service
            // must be gone.
            int Count = Services.Items.Count;
            Dialog.Click(Form, "RemoveService_Click");
            Dialog.Click(Form, "ApplyButton_Click");
            Screens.Reload(Form);
            Assert.Equal(Count - 1, Services.Items.Count);
        }

        [Fact]
        public void McdBissSetsAServiceItsBissAndPidsAndAppliesThem()
        {
            MX1_2_MCDBISSForm Form = Screen<MX1_2_MCDBISSForm>();
            Screens.Reload(Form);
            ListView Services = Dialog.Field<ListView>(Form, "BISSServicesListView");
            // Row 1 is selected before the double click, which opens the BISS dialog for that row.
            Services.Items[1].Selected = true;
            Dialog.Answer<MX1_2_BISSForm>(f =>
            {
                // Pick index 2 gives service 103. The BISS combo index 2 should arrive as BISS_E,
                // and the key's first hex pair "01" as the byte 0x01.
                Screens.Pick(2);
                Dialog.Click(f, "ChangeServiceIDButton_Click");
                Dialog.Field<ComboBox>(f, "BISSComboBox").SelectedIndex = 2;
                Dialog.Field<RadioButton>(f, "BuriedIdRadioButton").Checked = true;
                Dialog.Field<TextBox>(f, "BISSTextBox").Text = "0123456789ABCDEF";
            }, "SetButton");
            Dialog.Click(Form, "BISSServicesListView_DoubleClick");
            Assert.Equal("103", Services.Items[1].SubItems[2].Text);
            Services.Items[1].Selected = true;
            // Checking only the first PID yields one elementary stream, with PID 0x220 as the unit
            // reports it.
            Dialog.Answer<MX1_2_MCDBISSPidSelectionForm>(f => Dialog.Field<ListView>(f, "PIDListView").Items[0].Checked = true, "OKButton");
            Dialog.Click(Form, "SelectPidsButton_Click");
            Dialog.Field<CheckBox>(Form, "MCDBISSEnabledCheckBox").Checked = true;
            Dialog.Click(Form, "ApplyButton_Click");

            // A fresh request reads back what the unit stored, rather than the screen's own state.
            MCDBISSMX1_2_RequestMessage Request = new MCDBISSMX1_2_RequestMessage();
            Assert.True(Unit().Communicator.SendMXMessage(Request, true));
            Assert.True(Request.DataPack.CurrentWorkMode);
            Assert.Equal(103u, Request.DataPack.DscrMcdList[0].SrvId);
            Assert.Equal(MX1_2_BISSMode.BISS_E, Request.DataPack.DscrMcdList[0].EcnrType);
            Assert.Equal(0x01, Request.DataPack.DscrMcdList[0].BissCw.EncSessWord[0]);
            Assert.Equal(MX1_2_ActiveId.GUI_USE_BURIED_ID, Request.DataPack.DscrMcdList[0].BissCw.ActiveIdMode);
            Assert.Equal(1, Request.DataPack.DscrMcdList[0].NumOfEs);
            Assert.Equal(0x220u, Request.DataPack.DscrMcdList[0].PidList[0].Pid);

            // On a single service channel the Decoder row lists the PIDs of that service.
            MXUnit ForUnit = Unit();
            // The pack carries only the single-service capability and one PID. That makes slot 0 a
            // single-service channel for the screen built next.
            MX1_2_MCDBISSDataPack Single = new MX1_2_MCDBISSDataPack();
            Single.DscrCapabilities = MX1_2_DscrCapabilities.GUI_DSCR_SINGLE_SRV_ONLY;
            Single.DscrSingleService.NumOfEs = 1;
            Single.DscrSingleService.PidList[0].Pid = 0x230;
            ForUnit.LoadFromMCDBISSDataPack(Single, 0);
            MX1_2_MCDBISSForm SingleForm = new MX1_2_MCDBISSForm(ForUnit, null);
            // The screen is placed in a shown window before its lists are driven.
            System.Windows.Forms.Form Window = new System.Windows.Forms.Form();
            Window.Controls.Add(SingleForm);
            Window.Show();
            Dialog.Field<ListView>(SingleForm, "BISSServicesListView").Items[0].Selected = true;
            Dialog.Click(SingleForm, "BISSServicesListView_SelectedIndexChanged");
            // The expected text is formatted through the configured hex-or-decimal setting, so the
            // test holds under either display choice.
            Assert.Equal(MXWatcherConfigGetter.GetConfig().DecToStringHexOrDec(0x230), Dialog.Field<ListView>(SingleForm, "BISSPidListView").Items[0].Text);
            Window.Close();
            Screens.Reload(Form);
        }

        [Fact]
        public void IpOutputTakesAChangedOutputWithItsServices()
        {
            MXUnit ForUnit = Unit();
            MX1_2_IpOutputForm Form = Screen<MX1_2_IpOutputForm>();
            Screens.Reload(Form);
            ListView Outputs = Dialog.Field<ListView>(Form, "IPOutListView");
            Outputs.Items[0].Selected = true;
            // The address bytes are cloned, so later changes to the unit's array cannot alter the
            // copy that the refusal check compares against.
            byte[] Before = (byte[])ForUnit.SaveToIPOutputDataPack()[0].IPOutputInstances[0].IpAddr.Clone();
            bool Refused = false;
            Dialog.Answer<MX1_2_IpOutChangeForm>(f =>
            {
                // A port out of range is refused with a message, and nothing is taken.
                Dialog.Field<TextBox>(f, "IPAddressTextBox").Text = "239.1.1.8";
                // Port numbers only go up to 65535, so 70000 must be refused.
                Dialog.Field<TextBox>(f, "PortTextBox").Text = "70000";
                Dialog.AnswerMessageBox();
                Dialog.Click(f, "OKButton_Click");
                // Refused requires both that the dialog stayed open and that the unit's address is
                // unchanged.
                Refused = f.DialogResult == DialogResult.None && Before.SequenceEqual(ForUnit.SaveToIPOutputDataPack()[0].IPOutputInstances[0].IpAddr);
                Dialog.Field<TextBox>(f, "IPAddressTextBox").Text = "239.1.1.9";
                Dialog.Field<TextBox>(f, "PortTextBox").Text = "5000";
                Dialog.Field<RadioButton>(f, "FilteringModeServiceFilteringRadioButton").Checked = true;
                // Service item 1 is checked, which the unit must then hold as filtering service
                // 102.
                Dialog.Answer<MX1_2_ChannelTimerSelectForm>(g => Dialog.Field<ListView>(g, "ServicesListView").Items[1].Checked = true, "OKButton");
                Dialog.Click(f, "SelectServicesButton_Click");
            }, "OKButton");
            Dialog.Click(Form, "IPOutListView_DoubleClick");
            // Checked only after the dialog has closed, since the flag is set inside the answer
            // callback.
            Assert.True(Refused);
            Dialog.Field<CheckBox>(Form, "IpOutputEnabledCheckBox").Checked = true;
            Dialog.Click(Form, "ApplyButton_Click");
            Screens.Reload(Form);
            Assert.Equal("239.1.1.9", Outputs.Items[0].SubItems[1].Text);
            Assert.Equal("5000", Outputs.Items[0].SubItems[2].Text);
            Assert.Equal(102u, ForUnit.SaveToIPOutputDataPack()[0].IPOutputInstances[0].FilteringSrvList[0]);
            Assert.True(ForUnit.SaveToIPOutputDataPack()[0].IpOutputEnabled);
        }

        [Fact]
        public void IpInputSendsTheStreamSettingsOfTheInput()
        {
            MXUnit ForUnit = Unit();
            MX1_2_LanVideo Form = Screen<MX1_2_LanVideo>();
            // Multicast is selected, and the unit reports it as stream mode 2.
            Dialog.Field<RadioButton>(Form, "MultiCastRadioButton1").Checked = true;
            Dialog.Field<TextBox>(Form, "UnitStreamIP1").Text = "239.2.2.2";
            Dialog.Field<TextBox>(Form, "UnitStreamPort1").Text = "5004";
            Dialog.Click(Form, "SendUnitStreamCommand1_Click");
            ReceiverMX1_2_RequestMessage Request = new ReceiverMX1_2_RequestMessage(4, MX1_2_InputType.HW_INPUT_IP);
            Assert.True(ForUnit.Communicator.SendMXMessage(Request, true));
            Assert.Equal(0xEF020202ul, Request.DataPack.Parameters.IPGetParams.HostAdd);
            Assert.Equal(5004u, Request.DataPack.Parameters.IPGetParams.Port);
            Assert.Equal(2, (int)Request.DataPack.Parameters.IPGetParams.StreamMode);
        }

        [Fact]
        public void MaintenanceSendsSoftwareWhilePollingTheStatus()
        {
            string Folder = WorkFolder.Create();
            MXUnitStandIn.Unit StandInUnit = StandIn.Start(Address, "MX1_2");
            MX1_2_MaitananceForm Form = Screen<MX1_2_MaitananceForm>();
            // The file holds thirty 36-byte records with one int written at the start of the last
            // record. The unit must receive exactly all 1080 bytes.
            byte[] Bin = new byte[36 * 30];
            System.BitConverter.GetBytes(0x7FFFFFE4).CopyTo(Bin, 36 * 29);
            System.IO.File.WriteAllBytes(System.IO.Path.Combine(Folder, "sw.bin"), Bin);
            Dialog.Field<TextBox>(Form, "FilePath").Text = System.IO.Path.Combine(Folder, "sw.bin");
            Dialog.AnswerMessageBox();
            Dialog.Click(Form, "SendButton_Click");
            Assert.Equal(Bin.Length, StandInUnit.SoftwareLength);
            // After the send the form is enabled again.
            Assert.True(Form.Enabled);
        }

        [Fact]
        public void MaintenanceMovesTheUnitToTheAppliedAddress()
        {
            WorkFolder.Create();
            // A separate address is used, so moving this unit leaves the shared Address unit
            // alone.
            StandIn.Start("127.0.0.24", "MX1_2");
            MXUnit ForUnit = new MXUnit("Moving", "127.0.0.24");
            ForUnit.ConnectionInits();
            MX1_2_MaitananceForm Form = new MX1_2_MaitananceForm(ForUnit);
            Screens.Reload(Form);
            Dialog.Field<Control>(Form, "IpStreamingIPAddressTextBox").Text = "10.0.1.30";
            Dialog.Click(Form, "IpSreamingIPConfigApplyButton_Click");
            // The streaming address is applied first; unlike the unit address, it does not move
            // the connection.
            Assert.Equal("10.0.1.30", ForUnit.SaveToIPStreamingConfigDataPack().UnitIPAddress.ToString());
            Dialog.Field<Control>(Form, "IPAddressTextBox").Text = "127.0.0.25";
            Dialog.Click(Form, "IPConfigApplyButton_Click");
            // After the apply, the MXUnit's IP already holds the new address.
            Assert.Equal("127.0.0.25", ForUnit.IP);
            System.Threading.Thread.Sleep(200);
            // Reconnecting at the new address must succeed, and the unit must report that address
            // as its own.
            ForUnit.ConnectionInits();
            Assert.True(ForUnit.Connected);
            Assert.Equal("127.0.0.25", ForUnit.SaveToIPConfigDataPack().UnitIPAddress.ToString());
        }
    }
}
