/*
 * One service's entry in a CAM slot: the service id, a PID count and a fixed array of MCDPidList
 * entries. It serialises to a ServList folder with two items plus one PidList sub-folder per array
 * slot, and loads them back by position. The static MAX_ values are shared by all instances and
 * size the arrays here and in MX4_16_CamClass.
 */
using System;
using BasicDataNode;

namespace MXMessageClasses.DataPacks
{
	public class MX4_16_MCDServList
    {
        #region Constants.
        public const string KMCDServList = "ServList";
        public const string KServiceID = "ServiceID";
        public const string KNumberOfCurrPids = "NumberOfCurrPids";
        #endregion

        #region Members.
        public int ServiceID;
        public int NumberOfCurrPids;
        /// <summary>
        /// These limits are static and writable. Changing one at run time changes the size of every
        /// array built afterwards, while arrays already built keep their length.
        /// </summary>
        public static int MAX_MCD_SERV_ON_SLOT = 12;
        public static int MAX_MCD_ES_ON_SLOT = 24;
        public static int MAX_MCD_SERV_LIST = 12;
        public static int MAX_MCD_ES_LIST = 24;
        public MCDPidList [] PidList;
        #endregion

        #region Construction/Destruction.

        public MX4_16_MCDServList()
        {
            // PidList is always MAX_MCD_ES_LIST long (24). NumberOfCurrPids neither sizes nor
            // bounds it, and all 24 entries are saved and loaded.
            PidList = new MCDPidList[MAX_MCD_ES_LIST];
            for (int i = 0; i < MAX_MCD_ES_LIST; i++)
                PidList[i] = new MCDPidList();
        }

        #endregion

        #region Operator Methods

        public DataNodeFolder SaveToDataNode()
        {
            DataNodeFolder FolderNode = new DataNodeFolder(KMCDServList, new DataNodeFolderCollection(), new DataNodeItemCollection());

            // Add all SubItem.
            FolderNode.AddSubItem(new DataNodeItem(KServiceID, ServiceID.ToString()));
            FolderNode.AddSubItem(new DataNodeItem(KNumberOfCurrPids, NumberOfCurrPids.ToString()));
            foreach (MCDPidList CurrPidList in PidList)
                FolderNode.AddSubFolder(CurrPidList.SaveToDataNode());

            return FolderNode;
        }

        public void LoadFromDataNode(DataNodeFolder DataNode)
        {
            ServiceID = Convert.ToInt32(DataNode.GetValueOfSubItem(KServiceID));
            NumberOfCurrPids = Convert.ToInt32(DataNode.GetValueOfSubItem(KNumberOfCurrPids));
            // Reads by position: the i-th PidList sub-folder goes to PidList[i], so the folder
            // must hold at least PidList.Length of them.
            for (int i = 0; i < PidList.Length; i++)
                PidList[i].LoadFromDataNode(DataNode.GetSubFoldersByName(MCDPidList.KPidList)[i]);
        }

        #endregion

    }
}
