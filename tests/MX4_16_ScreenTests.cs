/*
 * Checks that the MX4, MX16 and MX4-with-MCD card screens send what the user enters to a unit and
 * show what the unit holds. Each test gets a unit from one of the three helpers and opens a screen
 * with Screens.Of. It sets controls through Dialog.Field and fires handlers by name through
 * Dialog.Click. It then reads the unit's state back, either through Screens.Reload or through the
 * Decoders and Output helpers, which send a fresh request and return the data pack that the reply
 * filled. Dialogs that a handler opens are answered by Dialog.Answer or Screens.Pick, which are
 * always called before the click or press that opens the dialog.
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
    /// The screens that MX4UI and MX16UI build for stand-in MX4_16 units: an MX4 card, an MX16
    /// card and an MX4 card with MCD.
    /// </summary>
    public class MX4_16_ScreenTests
    {
        /// <summary>
        /// Each of the three unit helpers calls WorkFolder.Create first and then asks
        /// StandIn.Connected for the unit with its own address and card type name, so every test
        /// starts from the same calls.
        /// </summary>
        private static MXUnit MX4()
        {
            WorkFolder.Create();
            return StandIn.Connected("127.0.0.27", "MX4_16");
        }

        private static MXUnit MX16()
        {
            WorkFolder.Create();
            return StandIn.Connected("127.0.0.28", "MX16");
        }

        private static MXUnit MCD()
        {
            WorkFolder.Create();
            return StandIn.Connected("127.0.0.29", "MX4_16_MCD");
        }

        /// <summary>
        /// Returns the data pack filled by a fresh decoder request, so a check sees what the unit
        /// reports rather than what the screen shows; the assertion fails the test at once if the
        /// send fails.
        /// </summary>
        private static MXDecoderDataPack Decoders(MXUnit Unit)
        {
            DecoderMX4_16_RequestMessage Request = new DecoderMX4_16_RequestMessage();
            Assert.True(Unit.Communicator.SendMXMessage(Request, true));
            return Request.DataPack;
        }

        /// <summary>
        /// Same pattern as Decoders but for the output settings, which hold volume, teletext,
        /// screen type, genlock and mosaic PIDs.
        /// </summary>
        private static MXOutputDataPack Output(MXUnit Unit)
        {
            OutputMXRequestMessage Request = new OutputMXRequestMessage();
            Assert.True(Unit.Communicator.SendMXMessage(Request, true));
            return Request.DataPack;
        }

        [Fact]
        public void DealerPicksTheScreensOfTheCard()
        {
            System.Drawing.Size Size;
            // MXUIDealer picks the UI class from the config data pack alone, and the size it gives
            // out is not checked; the MCD card is checked through the form that Screens.Of finds
            // among the tabs it builds.
            Assert.IsType<UI.MX4UI>(new MXUIDealer().DealUI(MX4().SaveToConfigDataPack(), out Size));
            Assert.IsType<UI.MX16UI>(new MXUIDealer().DealUI(MX16().SaveToConfigDataPack(), out Size));
            Assert.IsType<MX4_16_MCDForm>(Screens.Of<MX4_16_MCDForm>(MCD()));
        }

        [Fact]
        public void ConfigurationPanelShowsTheCardAndItsStatus()
        {
            MXUnit Unit = MX4();
            ConfigurationForm Form = Screens.Of<ConfigurationForm>(Unit);
            // The label must show the card type as MXCardTypeConvertor turns it into text, the
            // same conversion the assertion uses.
            Assert.Equal(MXCardTypeConvertor.MXCardTypeToString(Unit.SaveToConfigDataPack().CardType), Screens.Text(Form, "CardTypeLabel"));
            Assert.NotEqual("", Screens.Text(Form, "RFTypeLabel"));
            // One run of the status timer handler refreshes the status display, after which the
            // green light icon must be visible for this unit.
            Dialog.Click(Form, "UpdateStatusTimer_Tick");
            Assert.True(Dialog.Field<Control>(Form, "GreenLightIcon").Visible);
            // Screens.Opened uses Last with a predicate, which throws when no visible AlarmsForm
            // exists, so the alarms click must have shown one; closing it keeps it from staying
            // among the open forms.
            Dialog.Click(Form, "AlarmsButton_Click");
            Screens.Opened("AlarmsForm").Close();
        }

        [Fact]
        public void ReceiverAppliesItsSatelliteSettingsAndShowsItsStatus()
        {
            MX4_16_ReceiverForm Form = Screens.Of<MX4_16_ReceiverForm>(MX4());
            // Reloading first puts the unit's current values in the form before any edit.
            Screens.Reload(Form);
            Dialog.Field<TextBox>(Form, "InputFrequencyTextBox").Text = "1320";
            Dialog.Field<RadioButton>(Form, "VerticalPolarizationRadioBtn").Checked = true;
            Dialog.Click(Form, "ChangeVerticalPolarizationBtn_Click");
            Dialog.Field<TextBox>(Form, "VerticalPolarizationTextBox").Text = "14";
            Dialog.Field<RadioButton>(Form, "ManualViterbiRadioBtn").Checked = true;
            Dialog.Field<ComboBox>(Form, "ViterbiCombo").SelectedIndex = 4;
            // After the apply, frequency and polarization are overwritten with other values, so
            // the reload can restore 1320 and vertical polarization only from the unit.
            Dialog.Click(Form, "ReceiverApplyBtn_Click");
            Dialog.Field<TextBox>(Form, "InputFrequencyTextBox").Text = "0";
            Dialog.Field<RadioButton>(Form, "HorizontalPolarizationRadioBtn").Checked = true;
            Screens.Reload(Form);
            // Frequency 1320, vertical polarization, the vertical value 14 and Viterbi index 4
            // must all survive the trip to the unit and back.
            Assert.Equal("1320", Screens.Text(Form, "InputFrequencyTextBox"));
            Assert.True(Dialog.Field<RadioButton>(Form, "VerticalPolarizationRadioBtn").Checked);
            Assert.Equal("14", Screens.Text(Form, "VerticalPolarizationTextBox"));
            Assert.Equal(4, Dialog.Field<ComboBox>(Form, "ViterbiCombo").SelectedIndex);

            string Status = null;
            // The answer for the next MX4_16_LNBStat dialog runs its status timer once and copies
            // the status label out of the dialog; unlike other calls, it names no button, passing
            // null.
            Dialog.Answer<MX4_16_LNBStat>(f =>
            {
                Dialog.Click(f, "UpdateStatusTimer_Tick");
                Status = Dialog.Field<Label>(f, "StatusLabel").Text;
            }, null);
            Dialog.Click(Form, "LNBStat_Click");
            // Status is set only if the LNBStat click opened the dialog; a null Status fails
            // StartsWith.
            Assert.StartsWith("RX Signal: Yes", Status);
        }

        [Fact]
        public void SavedConfigurationIsLoadedBackIntoTheUnit()
        {
            MXUnit Unit = MX4();
            string File = System.IO.Path.GetFullPath("unit.xml");
            // The output edits are made before SaveConfigurationToDataNode so that the written
            // file carries them, and they are checked again after the load.
            Unit.SaveToOutputDataPack().DecoderOutput[0].AC3 = MXAC3Type.DownMX;
            Unit.SaveToOutputDataPack().Mosaic10RndOverTime1 = 7;
            Unit.SaveToOutputDataPack().ScreenType = MXScreenType.Mosaic10ChPAL;
            Unit.SaveConfigurationToDataNode(File).SaveToXMLFile(File);
            // Saved is the frequency that went into the file; the command moves the unit 60 away
            // from it (1320 would become 1380), so only the load can bring Saved back.
            uint Saved = Unit.SaveToReceiverDataPack().InpFreq;
            ReceiverMX4_16_CommandMessage Change = new ReceiverMX4_16_CommandMessage();
            Change.DataPack.InpFreq = Saved + 60;
            Assert.True(Unit.Communicator.SendMXMessage(Change, true));
            // The folder is read back from the same full path that the save wrote.
            Unit.LoadConfigurationFromDataNode(new BasicDataNode.DataNodeFolder(File), File);
            Assert.Equal(Saved, Unit.SaveToReceiverDataPack().InpFreq);
            Assert.Equal(MXAC3Type.DownMX, Unit.SaveToOutputDataPack().DecoderOutput[0].AC3);
            Assert.Equal(7, Unit.SaveToOutputDataPack().Mosaic10RndOverTime1);
            Assert.Equal(MXScreenType.Mosaic10ChPAL, Unit.SaveToOutputDataPack().ScreenType);
            // After SetAllUnitDataPacks, a fresh receiver request must report Saved rather than
            // Saved + 60, so the loaded value reaches the unit and not only the local data pack.
            Unit.SetAllUnitDataPacks();
            ReceiverMX4_16_RequestMessage Request = new ReceiverMX4_16_RequestMessage();
            Assert.True(Unit.Communicator.SendMXMessage(Request, true));
            Assert.Equal(Saved, Request.DataPack.InpFreq);
        }

        [Fact]
        public void MX4DecodersSendThePickedServiceTheAppliedOutputAndTheChannelReset()
        {
            MXUnit Unit = MX4();
            DecodersForm Form = Screens.Of<DecodersForm>(Unit);
            Screens.Reload(Form);
            PanelsComponent.PanelsComponent Panels = Dialog.Field<PanelsComponent.PanelsComponent>(Form, "DecodersComponent");
            // Pick registers the answer first: service row 3 with no stream; pressing panel 2
            // opens the picker, and decoder 2 must then carry service 104.
            Screens.Pick(3);
            Dialog.Press(Panels, 2, true);
            Assert.Equal(104u, ((MX4_16_DecoderInfoDataPack)Decoders(Unit).Decoders[2]).ServiceIdOrVideoPid);

            // No picker is registered for this press; the volume and input edits that follow land
            // on decoder 1, as the checks on index 1 show.
            Dialog.Press(Panels, 1, false);
            Dialog.Field<TrackBar>(Form, "VolumeTrackBar").Value = 40;
            Dialog.Field<ComboBox>(Form, "InputComboBox").SelectedIndex = 1;
            Dialog.Click(Form, "DecodersApplyConfiguration_Click");
            // The track bar value 40 is stored as volume 24, so the screen converts the track bar
            // value before sending, and input index 1 is sent as CAM1.
            Assert.Equal(24u, Output(Unit).DecoderOutput[1].Volume);
            Assert.Equal(MXDecoderInputType.CAM1, ((MX4_16_DecoderInfoDataPack)Decoders(Unit).Decoders[1]).Input);

            // NTSC shows the closed caption settings in place of teletext; an empty teletext PID
            // keeps the stored one.
            ComboBox Mode = Dialog.Field<ComboBox>(Form, "ModeComboBox");
            Mode.SelectedIndex = 1;
            Assert.True(Dialog.Field<Control>(Form, "CCGroupBox").Visible);
            Mode.SelectedIndex = 0;
            // With teletext on and an empty PID box, the apply must still go through and send
            // TTXON.
            Dialog.Field<CheckBox>(Form, "TTXOn").Checked = true;
            Dialog.Field<Control>(Form, "TTXPid").Text = "";
            Dialog.Click(Form, "DecodersApplyConfiguration_Click");
            Assert.Equal(MXTTXCCType.TTXON, Output(Unit).DecoderOutput[1].TTXCC);

            // StandIn.Start with the same address and type name gives the object whose Resets
            // counter is read; the channel reset click must raise it by exactly one.
            MXUnitStandIn.Unit StandInUnit = StandIn.Start("127.0.0.27", "MX4_16");
            int Resets = StandInUnit.Resets;
            Dialog.Click(Form, "ResetChan_Click");
            Assert.Equal(Resets + 1, StandInUnit.Resets);

            // A card without the dual ASI input board offers no second ASI input.
            System.Reflection.FieldInfo InDbType = typeof(MX4_16_ConfigDataPack).GetField("m_InDbType", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            // m_InDbType is private, so reflection sets it on the data pack the unit returns; the
            // finally block sets it to DualASIInDb even if projecting the data pack throws.
            InDbType.SetValue(Unit.SaveToConfigDataPack(), MXInDbType.SingleASIInDb);
            try
            {
                Form.ProjectConfigDataPackToUI(Unit.SaveToConfigDataPack());
            }
            finally
            {
                InDbType.SetValue(Unit.SaveToConfigDataPack(), MXInDbType.DualASIInDb);
            }
            // The items are cast to string, and Cast throws if the combo box holds any other kind
            // of item.
            Assert.DoesNotContain("ASI2", Dialog.Field<ComboBox>(Form, "InputComboBox").Items.Cast<string>());
        }

        [Fact]
        public void MX16DecodersSendAMosaicTileAndAQuadService()
        {
            MXUnit Unit = MX16();
            MX16DecodersForm Form = Screens.Of<MX16DecodersForm>(Unit);
            Screens.Reload(Form);
            PanelsComponent.PanelsComponent Panels = Dialog.Field<PanelsComponent.PanelsComponent>(Form, "DecodersComponent");
            // PAL mode together with the Mosaic16 radio button decide the screen type that the
            // panel press sends: Mosaic16ChPAL.
            Dialog.Field<ComboBox>(Form, "ModeComboBox").Text = "PAL";
            Dialog.Field<RadioButton>(Form, "Mosaic16RadioButton").Checked = true;
            // Pick(1, 0) selects service row 1 and its stream row 0; after panel 9 is pressed, the
            // stream's PID must appear in the MosaicPids entry at [1, 2].
            Screens.Pick(1, 0);
            Dialog.Press(Panels, 9, true);
            MXOutputDataPack Sent = Output(Unit);
            Assert.Equal(MXScreenType.Mosaic16ChPAL, Sent.ScreenType);
            Assert.Equal(0x210, Sent.MosaicPids[1, 2].PID);

            // The mode is set to PAL again after the Quad radio button changes, and panel 0 with
            // service row 2 must send QuadPAL and put service 103 on decoder 0.
            Dialog.Field<RadioButton>(Form, "QuadRadioButton").Checked = true;
            Dialog.Field<ComboBox>(Form, "ModeComboBox").Text = "PAL";
            Screens.Pick(2);
            Dialog.Press(Panels, 0, true);
            Assert.Equal(MXScreenType.QuadPAL, Output(Unit).ScreenType);
            Assert.Equal(103u, ((MX4_16_DecoderInfoDataPack)Decoders(Unit).Decoders[0]).ServiceIdOrVideoPid);
        }

        [Fact]
        public void GeneralDecodingAppliesScreenModeAndCamInputs()
        {
            MXUnit Unit = MX4();
            GeneralDecodingForm Form = Screens.Of<GeneralDecodingForm>(Unit);
            Screens.Reload(Form);
            Dialog.Field<RadioButton>(Form, "QuadRadioBtn").Checked = true;
            // CAM1 input index 2 must be sent as NIMSrc, and the TS output is chosen by its item
            // text IN1 rather than by index; if IN1 were missing, IndexOf would give -1 and the
            // selection would be cleared.
            Dialog.Field<ComboBox>(Form, "CAM1InputComboBox").SelectedIndex = 2;
            ComboBox TSOut = Dialog.Field<ComboBox>(Form, "TSOutputComboBox");
            TSOut.SelectedIndex = TSOut.Items.IndexOf("IN1");
            Dialog.Click(Form, "GeneralDecodingApplyConfigurationBtn_Click");
            Assert.Equal(MXScreenType.QuadPAL, Output(Unit).ScreenType);
            Assert.Equal(MXInputType.NIMSrc, Decoders(Unit).CAMInput[0]);
            Assert.Equal(MXTSOutSrcType.TSOutASISrc, Decoders(Unit).TSOutSrc);
            // Both controls are reset before the reload, so the checks see the unit's stored
            // values and not what is left in the screen.
            Dialog.Field<ComboBox>(Form, "CAM1InputComboBox").SelectedIndex = 0;
            TSOut.SelectedIndex = 0;
            Screens.Reload(Form);
            Assert.Equal(2, Dialog.Field<ComboBox>(Form, "CAM1InputComboBox").SelectedIndex);
            Assert.Equal("IN1", TSOut.Text);
        }

        [Fact]
        public void MX16GeneralDecodingAppliesGenlockAndTsOutSource()
        {
            MXUnit Unit = MX16();
            MX16GeneralDecoding Form = Screens.Of<MX16GeneralDecoding>(Unit);
            Screens.Reload(Form);
            // One apply sends genlock index 2 as NTSC and TS output index 2 as the third decoder's
            // output.
            Dialog.Field<CheckBox>(Form, "GenLockCheckBox").Checked = true;
            Dialog.Field<ComboBox>(Form, "GenLockPalNTSCCombo").SelectedIndex = 2;
            Dialog.Field<ComboBox>(Form, "TSOutputComboBox").SelectedIndex = 2;
            Dialog.Click(Form, "GeneralDecodingApplyConfigurationBtn_Click");
            Assert.Equal(MXGenLockType.NTSC, Output(Unit).GenLock);
            Assert.Equal(MXTSOutSrcType.TSOutDecoder3, Decoders(Unit).TSOutSrc);
        }

        [Fact]
        public void McdUnitThatHoldsAServiceConnectsAndListsIt()
        {
            MXUnit Unit = MCD();
            // The command puts one service, id 102, in the first CAM's slot list, with room for 8;
            // a new MXUnit on the same IP then runs ConnectionInits, so the list is built from
            // what the unit reports.
            MCDMX4_16_CommandMessage Hold = new MCDMX4_16_CommandMessage();
            Hold.DataPack.Cam[0].MaxServInSlot = 8;
            Hold.DataPack.Cam[0].CurrServInSlot = 1;
            Hold.DataPack.Cam[0].ServList[0].ServiceID = 102;
            Assert.True(Unit.Communicator.SendMXMessage(Hold, true));
            MXUnit Again = new MXUnit("MX4_16_MCD", Unit.IP);
            Again.ConnectionInits();
            // The first item of the service list must read 102.
            ListBox Services = Dialog.Field<ListBox>(Screens.Of<MX4_16_MCDForm>(Again), "ServiceList");
            Assert.Equal("102", Services.Items[0]);
        }

        [Fact]
        public void McdAddsThePickedStreamsAppliesAndRemovesThem()
        {
            MX4_16_MCDForm Form = Screens.Of<MX4_16_MCDForm>(MCD());
            Screens.Reload(Form);
            // Count is taken once the second CAM's services are shown, so the later checks measure
            // against the list as it was before the add.
            Dialog.Click(Form, "Cam2_Click");
            ListBox Services = Dialog.Field<ListBox>(Form, "ServiceList");
            int Count = Services.Items.Count;
            // PickStreams(1, 0, 1) selects service row 1 and checks stream rows 0 and 1; after
            // apply and reload, the new service must sit at index Count with those two elements.
            Screens.PickStreams(1, 0, 1);
            Dialog.Click(Form, "AddElement_Click");
            Dialog.Click(Form, "ApplyButton_Click");
            Screens.Reload(Form);
            // The second CAM is clicked again after each reload, before its list is read.
            Dialog.Click(Form, "Cam2_Click");
            Assert.Equal(Count + 1, Services.Items.Count);
            Services.SelectedIndex = Count;
            Assert.Equal(2, Dialog.Field<ListView>(Form, "ElementList").Items.Count);

            // With the added service still selected, removing it and applying must bring the list
            // back to Count.
            Dialog.Click(Form, "RemoveService_Click");
            Dialog.Click(Form, "ApplyButton_Click");
            Screens.Reload(Form);
            Dialog.Click(Form, "Cam2_Click");
            Assert.Equal(Count, Services.Items.Count);
        }
    }
}
