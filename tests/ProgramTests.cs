/*
 * Checks that the group tree survives a round trip in two ways. The main window must show a saved
 * Groups.xml as root, group and unit nodes. MXWatcherGroups must save a group and its unit and
 * load them back from the same file.
 */
using System.IO;
using System.Windows.Forms;
using MXFramework;
using Xunit;

namespace MXWatcher.Tests
{
    public class ProgramTests
    {
        [Fact]
        public void StartShowsTheGroupsFileInTheTree()
        {
            string Folder = WorkFolder.Create();
            StandIn.Start("127.0.0.42", "MX1_2");
            MXGroup Root = new MXGroup();
            MXGroup Group = new MXGroup();
            Group.GroupAlias = "Studio";
            Group.UnitCollection.AddUnit(new MXUnit("Rack 1", "127.0.0.42"));
            Root.GroupCollection.AddGroup(Group);
            Root.SaveToXMLFile(Path.Combine(Folder, "Groups.xml"));

            MXWatcherForm Form = new MXWatcherForm();
            TreeView Tree = (TreeView)Form.Controls.Find("GroupsTreeView", true)[0];
            // Tree.Nodes[0] is the root node: the group sits one level below it, and its unit one
            // level further down, with the MXUnit in that node's Tag.
            TreeNode GroupNode = Tree.Nodes[0].Nodes[0];
            Assert.Equal("Studio", GroupNode.Text);
            Assert.Equal("Rack 1", GroupNode.Nodes[0].Text);
            Assert.Equal("127.0.0.42", ((MXUnit)GroupNode.Nodes[0].Tag).IP);
            Window.Close(Form);
        }

        [Fact]
        public void GroupTreeIsSavedAndLoadedBack()
        {
            string File = Path.Combine(WorkFolder.Create(), "Groups.xml");
            StandIn.Start("127.0.0.43", "MX1_2");
            // An empty root is written first so that LoadUnitsFromXML has a file to read.
            // SaveUnitsToXML is then expected to write to that same file, which the second load
            // reads.
            new MXGroup().SaveToXMLFile(File);
            MXWatcherGroups.LoadUnitsFromXML(File);
            MXGroup Group = new MXGroup();
            Group.GroupAlias = "North";
            Group.GroupDescription = "Uplink";
            MXWatcherGroups.AddGroup(MXWatcherGroups.Groups, Group);
            MXWatcherGroups.AddUnit(Group, new MXUnit("Decoder A", "127.0.0.43"));
            MXWatcherGroups.SaveUnitsToXML();

            MXWatcherGroups.LoadUnitsFromXML(File);
            MXGroup Loaded = MXWatcherGroups.Groups.GroupCollection[0];
            Assert.Equal("North", Loaded.GroupAlias);
            Assert.Equal("Uplink", Loaded.GroupDescription);
            Assert.Equal("127.0.0.43", Loaded.UnitCollection[0].IP);
        }
    }
}
