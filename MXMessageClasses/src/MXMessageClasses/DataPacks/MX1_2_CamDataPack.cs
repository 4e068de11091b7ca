/*
 * Holds the state of one CAM slot and stores part of it in a DataNodeFolder named CamDataPack.
 * Only InputSrc and SlotId are saved and loaded. The other fields are not persisted, and
 * LoadFromDataNode leaves them unchanged.
 */
using System;
using MXFramework;
using BasicDataNode;

namespace MXMessageClasses.DataPacks
{
    public class MX1_2_CamDataPack 
    {
        #region Variables and Constans.

        public const string KCamDataPack = "CamDataPack";
        public const string KInputSrc = "InputSrc";
        public const string KSlotId = "SlotId";

        public byte SlotId;
        public MX1_2_CamState CamState;
        public MX1_2_CamInput InputSrc;
        public byte ApplicType;
        public UInt32 ApplicManufacturer;
        public byte MenuStringLen;
        public string MenuString;
        public byte NumOfCasIds;
        public UInt32[] CasId;
        public byte SlotReset;
        #endregion

        public MX1_2_CamDataPack()
        {
            // CasId gets 16 entries up front; NumOfCasIds is a separate field and is not tied to
            // this size here.
            CasId = new UInt32[16];
        }

        #region DataNode Functions

        public DataNodeFolder SaveToDataNode()
        {
            DataNodeFolder TempFolder = new DataNodeFolder(KCamDataPack, new DataNodeFolderCollection(), new DataNodeItemCollection());
            TempFolder.AddSubItem(new DataNodeItem(KInputSrc, ((Int32)InputSrc).ToString()));
            TempFolder.AddSubItem(new DataNodeItem(KSlotId, SlotId.ToString()));
            return TempFolder;
        }

        public void LoadFromDataNode(DataNodeFolder DataNode)
        {
            // InputSrc is saved as an Int32 string but read back through Convert.ToByte, so stored
            // values must lie within 0 to 255.
            InputSrc = (MX1_2_CamInput)Convert.ToByte(DataNode.GetValueOfSubItem(KInputSrc));
            SlotId = Convert.ToByte(DataNode.GetValueOfSubItem(KSlotId));
        }

        #endregion
    }
}
