/*
 * Describes one CAM slot: four scalar settings plus fixed arrays of service entries and PID
 * entries, all created by the constructor. Saving writes the scalars as items and adds one
 * "ServList" sub-folder per service entry. Loading reads those sub-folders back by position, so
 * the folder must hold at least as many as ServList has entries. PidsList is neither saved nor
 * loaded.
 */
using System;
using MXFramework;
using BasicDataNode;

namespace MXMessageClasses.DataPacks
{
    public class MX1_2_CamClass
    {
        public const string KCamClass = "CamClass";
        public const string KMaxServInSlot = "MaxServInSlot";
        public const string KCurrServInSlot = "CurrServInSlot";
        public const string KMCDDecMode = "MCDDecMode";
        public const string KMCDEsFilterMode = "MCDEsFilterMode";

        public int MaxServInSlot;
        public int CurrServInSlot;
        public MXFramework.MX1_2_MCDDecMode MCDDecMode;
        public MXFramework.MX1_2_MCDEsFilterMode MCDEsFilter;
        public MX1_2_MCDServList[] ServList;
        public MX1_2_MCDPIDsList[] PidsList;

        public MX1_2_CamClass()
        {
            // 48 entries (MAX_PIDS_LIST), each pre-created so callers can set fields without null
            // checks.
            PidsList = new MX1_2_MCDPIDsList[MX1_2_MCDPIDsList.MAX_PIDS_LIST ];
            for (int i = 0; i < MX1_2_MCDPIDsList.MAX_PIDS_LIST; i++) 
                PidsList[i] = new MX1_2_MCDPIDsList();
            
            // One more than MAX_MCD_SERVICE_LIST, so 25 entries, every one of them saved and
            // loaded.
            ServList=new MX1_2_MCDServList[MX1_2_MCDServList.MAX_MCD_SERVICE_LIST +1];
            for (int i = 0; i < MX1_2_MCDServList.MAX_MCD_SERVICE_LIST + 1; i++)
                    ServList[i]=new MX1_2_MCDServList();
        }

        public DataNodeFolder SaveToDataNode()
        {
            DataNodeFolder FatherFolder = new DataNodeFolder(KCamClass, new DataNodeFolderCollection(), new DataNodeItemCollection());
            FatherFolder.AddSubItem(new DataNodeItem(KMaxServInSlot, this.MaxServInSlot.ToString()));
            FatherFolder.AddSubItem(new DataNodeItem(KCurrServInSlot, this.CurrServInSlot.ToString()));
            // Enums are stored through their int value but read back via Convert.ToByte, so a
            // stored value must lie in 0..255 to load.
            FatherFolder.AddSubItem(new DataNodeItem(KMCDDecMode, ((int)this.MCDDecMode).ToString()));
            FatherFolder.AddSubItem(new DataNodeItem(KMCDEsFilterMode, ((int)this.MCDEsFilter).ToString()));

            foreach (MX1_2_MCDServList ser in this.ServList)
                FatherFolder.AddSubFolder(ser.SaveToDataNode());
            
            return FatherFolder;
        }

        public void LoadFromDataNode(DataNodeFolder DataNode)
        {
            MaxServInSlot = Convert.ToInt32(DataNode.GetValueOfSubItem(KMaxServInSlot));
            CurrServInSlot = Convert.ToInt32(DataNode.GetValueOfSubItem(KCurrServInSlot));
            MCDDecMode = (MXFramework.MX1_2_MCDDecMode)Convert.ToByte(DataNode.GetValueOfSubItem(KMCDDecMode));
            MCDEsFilter = (MXFramework.MX1_2_MCDEsFilterMode)Convert.ToByte(DataNode.GetValueOfSubItem(KMCDEsFilterMode));
            
            // The i-th "ServList" sub-folder fills ServList[i], so the order of sub-folders
            // decides which entry receives which data.
            for (int i = 0; i < ServList.Length; i++) {
                ServList[i].LoadFromDataNode(DataNode.GetSubFoldersByName(MX1_2_MCDServList.KMCDServList)[i]);
            }
        }

    }
}
