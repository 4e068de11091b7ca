/*
 * Converts a group of units and nested groups to and from a DataNodeFolder tree, and through that
 * tree to and from an XML file. LoadFromDataNode reads the alias and description items. It then
 * builds an MXUnit for each subfolder under the unit node and a child MXGroup for each subfolder
 * under the group node, recursing through nested groups. SaveToDataNode writes the same layout
 * back by calling each child's own SaveToDataNode. The XML methods only wrap these two, so the
 * folder layout is the contract both directions share.
 */
using BasicDataNode;

namespace MXFramework
{
    public class MXGroup
    {
        #region Private Const
        private const string KGroupAlias = "GroupAlias";
        private const string KUnitNode = "UnitNode";
        private const string KGroupNode = "GroupNode";
        private const string KGroupConfig = "GroupConfig";
        private const string KGroupDesc = "GroupDesc";
        #endregion

        #region Public Fields
        public string GroupAlias;
        public string GroupDescription;

        /// <summary>
        /// Loading adds to these existing collections instead of replacing them, so loading into a
        /// group that already has members keeps those members.
        /// </summary>
        public MXGroupCollection GroupCollection = new MXGroupCollection();
        public MXUnitCollection UnitCollection = new MXUnitCollection();
        #endregion

        #region Constructor
        public MXGroup(DataNodeFolder GroupInformation)
        {
            LoadFromDataNode(GroupInformation);
        }

        public MXGroup(string XMLFilePath)
        {
            LoadFromXMLFile(XMLFilePath);
        }

        public MXGroup()
        {
        }
        #endregion

        #region Convetersion

        public void LoadFromDataNode(DataNodeFolder GroupInformation)
        {
            // These keys match the names SaveToDataNode writes, so renaming a constant changes
            // both the stored format and what existing files load.
            GroupDescription = GroupInformation.GetValueOfSubItem(KGroupDesc);
            GroupAlias = GroupInformation.GetValueOfSubItem(KGroupAlias);
            DataNodeFolder TempUnitNode = GroupInformation.GetSubFolderByName(KUnitNode);
            DataNodeFolder TempGroupNode = GroupInformation.GetSubFolderByName(KGroupNode);

            // Either child folder may be missing, and the group then keeps whatever units or
            // subgroups it already has.
            if (TempUnitNode != null)
            {
                foreach (DataNodeFolder UnitData in TempUnitNode.SubFolders)
                {
                    MXUnit TempUnit = new MXUnit(UnitData);
                    UnitCollection.AddUnit(TempUnit);
                }
            }

            if (TempGroupNode != null)
            {
                foreach (DataNodeFolder GroupData in TempGroupNode.SubFolders)
                {
                    MXGroup TempGroup = new MXGroup(GroupData);
                    GroupCollection.AddGroup(TempGroup);
                }
            }
        }

        public DataNodeFolder SaveToDataNode()
        {
            DataNodeFolder GroupFolder = new DataNodeFolder();
            // The returned folder and the subgroup container are both named GroupNode, so a saved
            // child group sits as a GroupNode folder inside the parent's GroupNode container,
            // which is the shape LoadFromDataNode walks.
            GroupFolder.FolderName = KGroupNode;
            DataNodeItem GroupAliasItem = new DataNodeItem(KGroupAlias, GroupAlias);
            DataNodeItem GroupDescriptionItem = new DataNodeItem(KGroupDesc, GroupDescription);
            GroupFolder.AddSubItem(GroupAliasItem);
            GroupFolder.AddSubItem(GroupDescriptionItem);

            DataNodeFolder GroupData = new DataNodeFolder();
            GroupData.FolderName = KGroupNode;

            DataNodeFolder UnitNode = new DataNodeFolder();
            UnitNode.FolderName = KUnitNode;

            foreach (MXUnit Unit in UnitCollection)
                UnitNode.AddSubFolder(Unit.SaveToDataNode());
            foreach (MXGroup Group in GroupCollection)
                GroupData.AddSubFolder(Group.SaveToDataNode());

            GroupFolder.AddSubFolder(UnitNode);
            GroupFolder.AddSubFolder(GroupData);
            return GroupFolder;
        }

        public void LoadFromXMLFile(string XMLPath)
        {
            DataNodeFolder GroupDataNode = new DataNodeFolder(XMLPath);
            LoadFromDataNode(GroupDataNode);
        }

        public void SaveToXMLFile(string XMLPath)
        {
            DataNodeFolder UnitDataNode = this.SaveToDataNode();
            // Only the outermost folder is renamed for the file; LoadFromDataNode never reads the
            // root's name, so the rename does not stop the file from loading.
            UnitDataNode.FolderName = "File";
            UnitDataNode.SaveToXMLFile(XMLPath);
        }
        #endregion
    }
}
