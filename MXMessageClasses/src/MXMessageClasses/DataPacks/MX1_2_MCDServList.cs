/*
 * One service of a CAM slot: an ID, a PID count, a name and a fixed array of 11 PID entries. It is
 * saved as a "ServList" folder holding the three items plus one sub-folder per PID entry. Loading
 * reads the items by key and the PID sub-folders by position, looking them up by the name
 * MX1_2_MCDPIDsList.KPidList.
 */
using System;
using BasicDataNode;

namespace MXMessageClasses.DataPacks
{
    public class MX1_2_MCDServList
    {
        public const string KMCDServList = "ServList";
        public const string KServiceID = "ServiceID";
        public const string KNumberOfCurrPids = "NumberOfCurrPids";
        public const string KServiceName = "ServiceName";


        /// <summary>
        /// These limits size the arrays: MAX_MCD_SERVICE_LIST + 1 service entries per CAM and
        /// MAX_MCD_ES_PER_SRV + 1 PID entries per service.
        /// </summary>
        public static readonly int MAX_MCD_SERV_PER_SLOT = 12;
        public static readonly int MAX_MCD_SERVICE_LIST = 24;
        public static readonly int MAX_MCD_ES_PER_SRV = 10;

        public int ServiceID;
        public int NumberOfCurrPids;
        public MCDPidList[] PidList;
        public string ServiceName;
        
        public MX1_2_MCDServList()
        {
            // Eleven entries, all created here so save and load can walk the whole array.
            PidList = new MCDPidList[MAX_MCD_ES_PER_SRV + 1];
            for (int i = 0; i < (MAX_MCD_ES_PER_SRV + 1); i++)
                PidList[i] = new MCDPidList();
        }

        public DataNodeFolder SaveToDataNode()
        {
            DataNodeFolder FatherFolder = new DataNodeFolder(KMCDServList, new DataNodeFolderCollection(), new DataNodeItemCollection());

            FatherFolder.AddSubItem(new DataNodeItem(KServiceID, this.ServiceID.ToString()));
            FatherFolder.AddSubItem(new DataNodeItem(KNumberOfCurrPids, this.NumberOfCurrPids.ToString()));
            FatherFolder.AddSubItem(new DataNodeItem(KServiceName, this.ServiceName));

            foreach (MCDPidList PidList in this.PidList)
            {
                FatherFolder.AddSubFolder(PidList.SaveToDataNode());
            }
            return FatherFolder;
        }

        public void LoadFromDataNode(DataNodeFolder DataNode)
        {
            ServiceName = DataNode.GetValueOfSubItem(KServiceName);
            ServiceID = Convert.ToInt32(DataNode.GetValueOfSubItem(KServiceID));
            NumberOfCurrPids = Convert.ToInt32(DataNode.GetValueOfSubItem(KNumberOfCurrPids));

            for (int i = 0; i < PidList.Length; i++)
            {
                // Needs at least PidList.Length sub-folders with that name; the i-th one fills
                // PidList[i].
                PidList[i].LoadFromDataNode(DataNode.GetSubFoldersByName(MX1_2_MCDPIDsList.KPidList)[i]);
            }
        }
    }
}
