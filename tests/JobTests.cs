using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using BasicDataNode;
using MXFramework;
using MXMessageClasses;
using MXMessageClasses.DataPacks;
using Xunit;

namespace MXWatcher.Tests
{
    /// <summary>
    /// The main window's jobs against stand-in units, through the classes its handlers call.
    /// </summary>
    public class JobTests
    {
        /// <summary>
        /// Runs BackgroundStatusGetter's non-public UnitsForEach once, by reflection, over a
        /// collection holding only this unit. MethodInfo.Invoke returns only when that call
        /// returns, so the assertions after a Poll see what it did. If the method is renamed or
        /// made public, GetMethod gives null and the call throws NullReferenceException.
        /// </summary>
        private static void Poll(MXUnit Unit)
        {
            MXUnitCollection Units = new MXUnitCollection();
            Units.AddUnit(Unit);
            typeof(BackgroundStatusGetter).GetMethod("UnitsForEach", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(new BackgroundStatusGetter(), new object[] { Units });
        }

        /// <summary>
        /// Takes the unit's first receiver data pack and casts it to the MX1_2 type, so this works
        /// only for MX1_2 units. It sets the QPSK frequency and sends the pack as a receiver
        /// command, and the assertion fails the test if the send reports false.
        /// </summary>
        private static void Tune(MXUnit Unit, ulong Frequency)
        {
            MX1_2_ReceiverDataPack Qpsk = (MX1_2_ReceiverDataPack)Unit.SaveToReceiverCollection()[0];
            Qpsk.Parameters.QpskGetParams.Frequency = Frequency;
            ReceiverMX1_2_CommandMessage Command = new ReceiverMX1_2_CommandMessage();
            Command.DataPack = Qpsk;
            Assert.True(Unit.Communicator.SendMXMessage(Command, true));
        }

        [Fact]
        public void StatusPollLogsAnAlarmOfTheUnitAndItsEnd()
        {
            WorkFolder.Create();
            MXUnit Unit = StandIn.Connected("127.0.0.12", "MX1_2");
            // Tuning to 0 is expected to make the next poll raise a sync-loss alarm for QPSK input
            // 1 on the unit's status pack.
            Tune(Unit, 0);
            Poll(Unit);
            Assert.True(Unit.SaveToStatusDataPack().AlarmPresent);
            Assert.Contains("QPSK Input 1 : Sync Loss", Unit.SaveToStatusDataPack().GenAlarms.Cast<string>());
            // Tuning back to 1150 and polling again should clear the alarm. The unit's alarm log
            // must then hold both the raised entry and a "Cleared:" entry for the same text.
            Tune(Unit, 1150);
            Poll(Unit);
            Assert.False(Unit.SaveToStatusDataPack().AlarmPresent);
            List<string> Log = MXLogger.GetUnitAlarms(Unit).Cast<string>().ToList();
            Assert.Contains(Log, l => l.EndsWith("  QPSK Input 1 : Sync Loss"));
            Assert.Contains(Log, l => l.EndsWith("Cleared: QPSK Input 1 : Sync Loss"));
            // ClearLog is expected to leave no alarms for this unit.
            MXLogger.ClearLog();
            Assert.Empty(MXLogger.GetUnitAlarms(Unit));
        }

        [Fact]
        public void FindUnitsListsTheAddressesThatAnswerAndAddAllGroupsThem()
        {
            WorkFolder.Create();
            StandIn.Start("127.0.0.13", "MX4_16");
            MXGroup Root = new MXGroup();
            // An empty root group is written to Groups.xml in the current directory and loaded.
            // MXWatcherGroups.Groups therefore starts with no groups, and the file read back at
            // the end holds only what Add All wrote.
            new MXGroup().SaveToXMLFile("Groups.xml");
            MXWatcherGroups.LoadUnitsFromXML(Path.Combine(Directory.GetCurrentDirectory(), "Groups.xml"));
            TreeView Tree = new TreeView();
            // The find form gets a tree whose root node carries the group root in its Tag.
            Tree.Nodes.Add(new TreeNode { Tag = MXWatcherGroups.Groups });
            MXUnitFindForm Find = new MXUnitFindForm(Tree, MXWatcherGroups.Groups);
            Find.Show();
            Dialog.Type(Find, "StartIPTextBox", "127.0.0.13");
            Dialog.Type(Find, "EndIPTextBox", "127.0.0.14");
            // StartScan is non-public and is invoked by reflection; the test reads the found list
            // right after it returns.
            typeof(MXUnitFindForm).GetMethod("StartScan", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(Find, null);
            ListBox Found = (ListBox)Find.Controls.Find("FoundUnitsListBox", true)[0];
            Assert.Equal(new object[] { "127.0.0.13" }, Found.Items.Cast<object>().ToArray());
            // The answer to the add-group dialog is registered before the click that opens it: it
            // types Found and presses OK.
            Dialog.Answer<UAddGroupForm>(f => Dialog.Type(f, "GroupTextBox", "Found"), "OKButton");
            Dialog.Click(Find, "AddAllButton_Click");
            // Reads Groups.xml back from disk to check that Add All saved a group named Found
            // holding the found address.
            MXGroup Saved = new MXGroup(Path.Combine(Directory.GetCurrentDirectory(), "Groups.xml")).GroupCollection[0];
            Assert.Equal("Found", Saved.GroupAlias);
            Assert.Equal("127.0.0.13", Saved.UnitCollection[0].IP);
        }

        [Fact]
        public void OptionsAreKeptAndTheStartUpConnectionTakesEffect()
        {
            string Folder = WorkFolder.Create();
            StandIn.Start("127.0.0.15", "MX4_16");
            MXGroup Root = new MXGroup();
            Root.UnitCollection.AddUnit(new MXUnit("Rack", "127.0.0.15"));
            Root.SaveToXMLFile(Path.Combine(Folder, "Groups.xml"));
            IMXWatcherConfig Config = MXWatcherConfigGetter.GetConfig();
            // The options are set and saved; then PopupBars is changed in memory and InitConfig is
            // called. The asserts expect all four values as saved, PopupBars true included, so
            // InitConfig is expected to reload the saved configuration.
            Config.SetStartupConnection(StartupConnectionType.ConnectAll);
            Config.TimeToUnitCheckStatus = 2500;
            Config.IsDec = false;
            Config.PopupBars = true;
            Config.LogQPSK = true;
            Config.SaveConfiguration();
            Config.PopupBars = false;
            Config.InitConfig();
            Assert.Equal(2500, Config.TimeToUnitCheckStatus);
            Assert.False(Config.IsDec);
            Assert.True(Config.PopupBars);
            Assert.True(Config.LogQPSK);
            MXWatcherForm Form = new MXWatcherForm();
            Assert.True(MXWatcherGroups.Groups.UnitCollection[0].Connected);
            Window.Close(Form);
        }

        [Fact]
        public void SavedConfigurationIsLoadedBackIntoTheUnit()
        {
            string File = Path.Combine(WorkFolder.Create(), "unit.xml");
            MXUnit Unit = StandIn.Connected("127.0.0.12", "MX1_2");
            // The unit's current configuration is saved to unit.xml before decoder 0's service is
            // changed to 104.
            Unit.SaveConfigurationToDataNode(File).SaveToXMLFile(File);
            DecoderMX1_2_CommandMessage Change = new DecoderMX1_2_CommandMessage();
            Change.DataPack.DecoderId = 0;
            Change.DataPack.ServiceId = 104;
            Assert.True(Unit.Communicator.SendMXMessage(Change, true));
            // The unit takes no posted configuration, so the program loads the file and sends it.
            Assert.Throws<WebException>(() => XMLUtils.PostXmlFile(Unit.IP, "", File));
            // Loading the saved file and sending all data packs is expected to put back the
            // service the unit had when the file was saved, 101.
            Unit.LoadConfigurationFromDataNode(new DataNodeFolder(File), File);
            Unit.SetAllUnitDataPacks();
            DecoderMX1_2_RequestMessage Request = new DecoderMX1_2_RequestMessage();
            Assert.True(Unit.Communicator.SendMXMessage(Request, true));
            Assert.Equal(101u, Request.DataPack.ServiceId);
        }

        [Fact]
        public void BackupTakesTheConfigurationOfAPrimaryThatStopsAnswering()
        {
            WorkFolder.Create();
            MXUnit Primary = StandIn.Connected("127.0.0.16", "MX1_2");
            MXUnit Backup = StandIn.Connected("127.0.0.17", "MX1_2");
            ((MX1_2_DecoderInfoDataPack)Primary.Decoders[1].DecoderInfo).ServiceId = 104;
            Poll(Backup);
            MXRedundancyManager.InitRedundancy();
            MXRedundancyManager.RedundantCollection.AddRedundant(new MXRedundant("127.0.0.16", "127.0.0.17", 1));
            // With a stabilization factor of 2, the unreachable primary is polled twice before the
            // redundancy check. It is polled twice again after it answers again.
            MXRedundancyManager.StabilizationFactor = 2;
            Primary.Communicator.IP = "127.0.0.99";
            Poll(Primary);
            Poll(Primary);
            MXGroup Group = new MXGroup();
            Group.UnitCollection.AddUnit(Primary);
            Group.UnitCollection.AddUnit(Backup);
            MXRedundancyManager.RedundancyCheck(Group);
            Assert.True(Backup.Replacing);
            DecoderMX1_2_RequestMessage Request = new DecoderMX1_2_RequestMessage();
            Request.DataPack.DecoderId = 1;
            Assert.True(Backup.Communicator.SendMXMessage(Request, true));
            Assert.Equal(104u, Request.DataPack.ServiceId);
            // The primary answers again: the backup gets its own configuration back and is free
            // to take over at the next failure.
            Primary.Communicator.IP = "127.0.0.16";
            Poll(Primary);
            Poll(Primary);
            // After two good polls, the check is expected to release the backup, whose decoder 1
            // then no longer reports 104.
            MXRedundancyManager.RedundancyCheck(Group);
            Assert.False(Backup.Replacing);
            Assert.True(Backup.Communicator.SendMXMessage(Request, true));
            Assert.NotEqual(104u, Request.DataPack.ServiceId);
        }

        [Fact]
        public void SoftwareLoadersDeliverTheWholeFile()
        {
            string Folder = WorkFolder.Create();
            MXUnitStandIn.Unit Unit = StandIn.Start("127.0.0.18", "MX1_2");
            // A .bin file is lines of 36 bytes; the line that starts with 0x7FFFFFE4 ends it.
            byte[] Bin = new byte[36 * 60];
            BitConverter.GetBytes(0x7FFFFFE4).CopyTo(Bin, 36 * 59);
            File.WriteAllBytes(Path.Combine(Folder, "sw.bin"), Bin);
            new MXSoftwareLoader().SendSoftware(new SoftwareLoaderVars("127.0.0.1", "127.0.0.18", Path.Combine(Folder, "sw.bin"), ""));
            Assert.Equal(Bin.Length, Unit.SoftwareLength);
            // The .mxn loader is given a 3001-byte file and is expected to deliver every byte of
            // it.
            File.WriteAllBytes(Path.Combine(Folder, "sw.mxn"), new byte[3001]);
            NewSWLoader Loader = new NewSWLoader();
            Loader.NFilePath = Path.Combine(Folder, "sw.mxn");
            Loader.NRemoteIP = "127.0.0.18";
            Loader.SendSW();
            Assert.Equal(3001, Unit.SoftwareLength);
        }

        [Fact]
        public void TechnicianModeResetsTheTypedUnitAndLoadVersionReachesEveryUnitOfTheGroup()
        {
            string Folder = WorkFolder.Create();
            MXUnitStandIn.Unit First = StandIn.Start("127.0.0.19", "MX4_16");
            MXUnitStandIn.Unit Second = StandIn.Start("127.0.0.20", "MX4_16");
            MXTechnicianModeForm Technician = new MXTechnicianModeForm();
            Dialog.Type(Technician, "UnitIPTextBox", "127.0.0.19");
            // The reset count is read before the click and compared after it, so resets from
            // earlier steps don't affect the check.
            int Resets = First.Resets;
            Dialog.Click(Technician, "ResetUnitButton_Click");
            Assert.Equal(Resets + 1, First.Resets);

            File.WriteAllBytes(Path.Combine(Folder, "v2.mxn"), new byte[2000]);
            MXUnitCollection Units = new MXUnitCollection();
            Units.AddUnit(new MXUnit("One", "127.0.0.19"));
            Units.AddUnit(new MXUnit("Two", "127.0.0.20"));
            MXMultiLoaderForm Loader = new MXMultiLoaderForm("127.0.0.1", Units);
            Dialog.Type(Loader, "FilePathTextBox", Path.Combine(Folder, "v2.mxn"));
            Dialog.Click(Loader, "SendButton_Click");
            Assert.Equal(2000, First.SoftwareLength);
            Assert.Equal(2000, Second.SoftwareLength);
        }

        [Fact]
        public void QpskLoggingWritesTheLogThatTheLnbGraphDraws()
        {
            // The work folder is created with LogQPSKStatus True in its configuration text, and
            // LogQPSK is also set on the loaded config before the poll.
            string Folder = WorkFolder.Create("<LogQPSKStatus>True</LogQPSKStatus>");
            MXUnit Unit = StandIn.Connected("127.0.0.12", "MX1_2");
            MXWatcherConfigGetter.GetConfig().LogQPSK = true;
            Poll(Unit);
            // Single throws unless exactly one file is named for the unit's alias followed by
            // _QPSK and ending in .txt. Its first line is expected to end with the level 5.5 dB.
            string Log = Directory.GetFiles(Folder, Unit.Alias + "_QPSK*.txt").Single();
            Assert.EndsWith(" : 5.5 dB", File.ReadAllLines(Log)[0]);
        }
    }
}
