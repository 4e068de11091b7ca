using System.IO;
using System.Windows.Forms;
using MXFramework;
using Xunit;

namespace MXWatcher.Tests
{
    public class MainWindowTests
    {
        /// <summary>
        /// The main window as Main builds it, on a Groups.xml with group Studio holding one unit.
        /// </summary>
        private static MXWatcherForm Start(out TreeView Tree)
        {
            string Folder = WorkFolder.Create();
            // The units answer, so that the status poll of the window holds the send lock briefly.
            StandIn.Start("127.0.0.40", "MX1_2");
            StandIn.Start("127.0.0.41", "MX1_2");
            MXGroup Root = new MXGroup();
            MXGroup Group = new MXGroup();
            Group.GroupAlias = "Studio";
            Group.UnitCollection.AddUnit(new MXUnit("Rack 1", "127.0.0.40"));
            Root.GroupCollection.AddGroup(Group);
            Root.SaveToXMLFile(Path.Combine(Folder, "Groups.xml"));
            MXWatcherForm Form = new MXWatcherForm();
            // Controls.Find with searchAllChildren true searches nested containers too, and
            // indexing [0] throws if no control has that name.
            Tree = (TreeView)Form.Controls.Find("GroupsTreeView", true)[0];
            return Form;
        }

        private static MXGroup SavedGroups()
        {
            // Reads Groups.xml afresh from the current directory, which must be the folder where
            // Start saved it, so the asserts see what the handlers wrote.
            return new MXGroup(Path.Combine(Directory.GetCurrentDirectory(), "Groups.xml"));
        }

        [Fact]
        public void GroupsAreAddedEditedAndDeleted()
        {
            TreeView Tree;
            MXWatcherForm Form = Start(out Tree);
            // Tree.Nodes[0] is the root; with it selected, the new group follows Studio, at index
            // 1 in the saved file.
            Tree.SelectedNode = Tree.Nodes[0];
            Dialog.Answer<UAddGroupForm>(f => Dialog.Type(f, "GroupTextBox", "Newsroom"), "OKButton");
            Form.AddGroup_Click(null, null);
            Assert.Equal("Newsroom", SavedGroups().GroupCollection[1].GroupAlias);

            // Editing and deleting both act on the selected new group; after the delete, only
            // Studio is left in the tree and in the file.
            Tree.SelectedNode = Tree.Nodes[0].Nodes[1];
            Dialog.Answer<UAddGroupForm>(f => { Dialog.Type(f, "GroupTextBox", "News"); Dialog.Type(f, "DescTextBox", "Floor 2"); }, "OKButton");
            Form.EditGroup_Click(null, null);
            Assert.Equal("News", Tree.Nodes[0].Nodes[1].Text);
            Assert.Equal("Floor 2", SavedGroups().GroupCollection[1].GroupDescription);

            Form.DeleteGroup_Click(null, null);
            Assert.Equal(1, Tree.Nodes[0].Nodes.Count);
            Assert.Equal(1, SavedGroups().GroupCollection.Count);
            Window.Close(Form);
        }

        [Fact]
        public void UnitsAreAddedFlaggedAndDeletedAndATakenAddressIsRefused()
        {
            TreeView Tree;
            MXWatcherForm Form = Start(out Tree);
            TreeNode Studio = Tree.Nodes[0].Nodes[0];
            Tree.SelectedNode = Studio;
            Dialog.Answer<UEditUnitForm>(f => { Dialog.Type(f, "AliasTextBox", "Rack 2"); Dialog.Type(f, "IPAddressTextBox", "127.0.0.41"); }, "OKButton");
            Form.AddUnit_Click(null, null);
            Dialog.Answer<UEditUnitForm>(f => { Dialog.Type(f, "AliasTextBox", "Rack 3"); Dialog.Type(f, "IPAddressTextBox", "127.0.0.41"); }, "OKButton");
            Dialog.AnswerMessageBox();
            Form.AddUnit_Click(null, null);
            MXUnitCollection Units = SavedGroups().GroupCollection[0].UnitCollection;
            Assert.Equal(2, Units.Count);
            Assert.Equal("Rack 2", Units[1].Alias);

            // Studio.Nodes[1] is Rack 2. The two handlers are expected to turn its enabled flag
            // off and its QPSK redundancy on, and to save both changes to the file.
            Tree.SelectedNode = Studio.Nodes[1];
            Dialog.Click(Form, "EnableDisableUnit_Click");
            Dialog.Click(Form, "EnableDisableQPSKRedundancyMenuItem_Click");
            Units = SavedGroups().GroupCollection[0].UnitCollection;
            Assert.False(Units[1].Enabled);
            Assert.True(Units[1].QPSKRedundancy);

            Dialog.Answer<UEditUnitForm>(f => Dialog.Type(f, "IPAddressTextBox", "127.0.0.40"), "OKButton");
            Dialog.AnswerMessageBox();
            Form.EditUnitInfoBtn_Click(null, null);
            Assert.Equal("127.0.0.41", SavedGroups().GroupCollection[0].UnitCollection[1].IP);

            // The delete acts on Rack 2, which is still selected.
            Form.DeleteUnitMenuItem_Click(null, null);
            Assert.Equal(1, SavedGroups().GroupCollection[0].UnitCollection.Count);
            Window.Close(Form);
        }

        [Fact]
        public void GroupDVBS2AdvancedSettingsReachEveryEnabledUnitOfTheGroup()
        {
            string Folder = WorkFolder.Create();
            StandIn.Start("127.0.0.21", "MX1_2");
            StandIn.Start("127.0.0.22", "MX1_2");
            MXGroup Root = new MXGroup();
            MXGroup Group = new MXGroup();
            Group.UnitCollection.AddUnit(new MXUnit("On", "127.0.0.21"));
            Group.UnitCollection.AddUnit(new MXUnit("Off", "127.0.0.22"));
            // The second unit is saved disabled, so the group setting is expected to skip it: the
            // enabled unit must report PLS1 77 and the disabled one 0.
            Group.UnitCollection[1].Enabled = false;
            Root.GroupCollection.AddGroup(Group);
            Root.SaveToXMLFile(Path.Combine(Folder, "Groups.xml"));
            MXWatcherForm Form = new MXWatcherForm();
            TreeView Tree = (TreeView)Form.Controls.Find("GroupsTreeView", true)[0];
            Tree.SelectedNode = Tree.Nodes[0].Nodes[0];
            Dialog.Answer<MXAdvancedDVBS2Form>(f => Dialog.Type(f, "PLS1TextBox", "77"), "SetButton");
            Dialog.Click(Form, "DVBS2_Advanced_Click");
            // Group is the in-memory tree that was written to the file, and its units carry the
            // same addresses as the ones the window loaded.
            foreach (MXUnit Unit in Group.UnitCollection)
            {
                MXMessageClasses.DVBS2AdvancedMX1_2_RequestMessage Request = new MXMessageClasses.DVBS2AdvancedMX1_2_RequestMessage();
                Assert.True(Unit.Communicator.SendMXMessage(Request, true));
                Assert.Equal(Unit.Enabled ? 77u : 0u, Request.DataPack.Pls1Value);
            }
            Window.Close(Form);
        }

        [Fact]
        public void StatusTickOfAConnectedMX4_16UnitWithATabOpenKeepsTheWindowRunning()
        {
            string Folder = WorkFolder.Create();
            StandIn.Start("127.0.0.30", "MX4_16");
            MXGroup Root = new MXGroup();
            Root.UnitCollection.AddUnit(new MXUnit("MX4", "127.0.0.30"));
            Root.SaveToXMLFile(Path.Combine(Folder, "Groups.xml"));
            MXWatcherForm Form = new MXWatcherForm();
            // Unlike the other tests here, this one shows the window before connecting, switching
            // tabs and ticking.
            Form.Show();
            TreeView Tree = (TreeView)Form.Controls.Find("GroupsTreeView", true)[0];
            Tree.SelectedNode = Tree.Nodes[0].Nodes[0];
            // Connecting the selected MX4_16 unit and moving MaintabControl to its second page
            // makes the timer tick run with a tab open. The test passes if the tick throws nothing
            // and the unit stays connected.
            Dialog.Click(Form, "ConnectButton_Click");
            TabControl Tabs = (TabControl)Form.Controls.Find("MaintabControl", true)[0];
            Tabs.SelectedIndex = 1;
            Dialog.Click(Form, "StatusTimer_Tick");
            Assert.True(((MXUnit)Tree.SelectedNode.Tag).Connected);
            Window.Close(Form);
        }
    }
}
