/*
 * Holds one PID entry of a CAM slot and persists only its PID and Type, as items of a "PidList"
 * folder. ServiceId, SrvListIndex and reserved keep whatever value they had before a load, zero
 * for a new entry.
 */
using System;
using BasicDataNode;

namespace MXMessageClasses.DataPacks
{
    public class MX1_2_MCDPIDsList
    {
        public const string KPidList = "PidList";
        public const string KPID = "PID";
        public const string KOrigType = "OrigType";
        public const string KType = "Type";

        public ushort ServiceId;
        public ushort PID;
        public ushort Type;
        public byte SrvListIndex;
        public byte reserved;

        /// <summary>
        /// Sizes MX1_2_CamClass.PidsList.
        /// </summary>
        public static readonly int MAX_PIDS_LIST = 48;

        public MX1_2_MCDPIDsList()
        {
            this.ServiceId = 0;
            this.PID = 0;
            this.Type = 0;
            this.SrvListIndex = 0;
            this.reserved = 0;
        }

        public DataNodeFolder SaveToDataNode()
        {
            DataNodeFolder FatherFolder = new DataNodeFolder(KPidList, new DataNodeFolderCollection(), new DataNodeItemCollection());
            FatherFolder.AddSubItem(new DataNodeItem(KPID, this.PID.ToString()));
            FatherFolder.AddSubItem(new DataNodeItem(KType, this.Type.ToString()));
            return FatherFolder;
        }

        public void LoadFromDataNode(DataNodeFolder DataNode)
        {
            // Read as an int and then cast to ushort, so a value saved from these ushort fields
            // comes back unchanged.
            PID = (ushort)Convert.ToInt32(DataNode.GetValueOfSubItem(KPID));
            Type = (ushort)Convert.ToInt32(DataNode.GetValueOfSubItem(KType));
        }
    }
}
