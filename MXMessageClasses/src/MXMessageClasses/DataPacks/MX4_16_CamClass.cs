/*
 * Describes one CAM slot: its maximum and current service counts, plus a fixed array of service
 * lists. SaveToDataNode writes the two counts as items and then adds one ServList sub-folder per
 * array entry, in array order. LoadFromDataNode reads the entries back by index, so the saved
 * order must match the array order.
 */
using System;
using BasicDataNode;

namespace MXMessageClasses.DataPacks
{
	public class MX4_16_CamClass
    {
        #region Constants
        public const string KCamClass = "CamClass";
        public const string KMaxServInSlot = "MaxServInSlot";
        public const string KCurrServInSlot = "CurrServInSlot";
        #endregion

        #region Members.

        public int MaxServInSlot;
        public int CurrServInSlot;
        public MX4_16_MCDServList[] ServList;
        #endregion

        #region Construction/Destruction.

        public MX4_16_CamClass()
        {
            // The array always has MAX_MCD_SERV_LIST entries, 12 with the current value. Every
            // entry is built here, so save and load never meet a null slot.
            ServList = new MX4_16_MCDServList[MX4_16_MCDServList.MAX_MCD_SERV_LIST];
            for (int i = 0; i < MX4_16_MCDServList.MAX_MCD_SERV_LIST; i++)
                ServList[i] = new MX4_16_MCDServList();
        }

        #endregion

        #region Operator Methods.

        public DataNodeFolder SaveToDataNode()
        {
            DataNodeFolder FolderNode = new DataNodeFolder(KCamClass, new DataNodeFolderCollection(), new DataNodeItemCollection());

            // Add all sub-item.
            FolderNode.AddSubItem(new DataNodeItem(KMaxServInSlot, MaxServInSlot.ToString()));
            FolderNode.AddSubItem(new DataNodeItem(KCurrServInSlot, CurrServInSlot.ToString()));
            foreach (MX4_16_MCDServList CurrMcdList in ServList)
                FolderNode.AddSubFolder(CurrMcdList.SaveToDataNode());

            return FolderNode;
        }

        public void LoadFromDataNode(DataNodeFolder DataNode)
        {
            MaxServInSlot = Convert.ToInt32(DataNode.GetValueOfSubItem(KMaxServInSlot));
            CurrServInSlot = Convert.ToInt32(DataNode.GetValueOfSubItem(KCurrServInSlot));
            // The loop runs over the array length rather than the folder contents. The folder is
            // expected to hold at least ServList.Length ServList sub-folders, and any extra ones
            // are ignored.
            for (int i = 0; i < ServList.Length; i++)
                ServList[i].LoadFromDataNode(DataNode.GetSubFoldersByName(MX4_16_MCDServList.KMCDServList)[i]);
        }

        #endregion
    }
}
