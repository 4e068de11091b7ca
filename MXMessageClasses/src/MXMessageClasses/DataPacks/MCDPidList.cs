/*
 * Holds one PID entry (PID, type and original type) and converts it to and from a PidList folder
 * with one text sub-item per field. The K constants are the item names used in both directions, so
 * renaming one stops folders saved earlier from loading.
 */
using System;
using BasicDataNode;

namespace MXMessageClasses.DataPacks
{
    public class MCDPidList
    {
        #region Constants.
        public const string KPidList = "PidList";
        public const string KPID = "PID";
        public const string KOrigType = "OrigType";
        public const string KType = "Type";
        #endregion

        #region Members.
        public int PID;
        public int Type;
        /// <summary>
        /// This field is unsigned, so it is written and parsed with ToUInt32, unlike the two int
        /// fields.
        /// </summary>
        public uint OrigType;
        #endregion

        #region Construction/Destruction.

        public MCDPidList()
        {
        }

        #endregion

        #region Operator Methods.

        public DataNodeFolder SaveToDataNode()
        {
            DataNodeFolder FolderNode = new DataNodeFolder(KPidList, new DataNodeFolderCollection(), new DataNodeItemCollection());

            // Add all SubItem.
            FolderNode.AddSubItem(new DataNodeItem(KPID, PID.ToString()));
            FolderNode.AddSubItem(new DataNodeItem(KType, Type.ToString()));
            FolderNode.AddSubItem(new DataNodeItem(KOrigType, OrigType.ToString()));

            return FolderNode;
        }

        public void LoadFromDataNode(DataNodeFolder DataNode)
        {
            // Each value is parsed back from the decimal text that SaveToDataNode wrote with
            // ToString.
            PID = Convert.ToInt32(DataNode.GetValueOfSubItem(KPID));
            Type = Convert.ToInt32(DataNode.GetValueOfSubItem(KType));
            OrigType = Convert.ToUInt32(DataNode.GetValueOfSubItem(KOrigType));
        }
        #endregion
    }
}
