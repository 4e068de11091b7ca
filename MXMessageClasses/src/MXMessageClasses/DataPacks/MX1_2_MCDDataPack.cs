/*
 * Defines a base pack whose save returns null and whose load does nothing. It also defines an
 * MX1_2 variant that persists a slot's mode, input and ID together with four CAM sub-packs under
 * an "MCDDataPack" folder.
 */
using System;
using BasicDataNode;

namespace MXMessageClasses.DataPacks
{
    public class MXMCDDataPack {
        public MXMCDDataPack()
        {
        }

        /// <summary>
        /// Derived packs override this; the base returns null, so a caller holding a plain
        /// MXMCDDataPack gets no folder.
        /// </summary>
        public virtual DataNodeFolder SaveToDataNode()
        {
            return null;
        }

        public virtual void LoadFromDataNode(DataNodeFolder DataNode) { }
    }

    public class MX1_2_MCDDataPack : MXMCDDataPack
    {
        public const string KMCDDataPack = "MCDDataPack";
        public const string KSlotID = "SlotID";
        public const string KMCDInput = "MCDInput";
        public const string KMCDMode = "MCDMode";

        public int SlotID;
        public bool MCDMode;
        public byte MCDInput;

        public MX1_2_CamClass[] Cam;

        public MX1_2_MCDDataPack()
        {
            // Four CAMs, each saved as its own "CamClass" sub-folder in array order.
            Cam = new MX1_2_CamClass[4];
            for (int i = 0; i < 4; i++) Cam[i] = new MX1_2_CamClass();
        }

        public override DataNodeFolder SaveToDataNode()
        {
            DataNodeFolder FatherFolder = new DataNodeFolder(KMCDDataPack, new DataNodeFolderCollection(), new DataNodeItemCollection());
            FatherFolder.AddSubItem(new DataNodeItem(KMCDMode, this.MCDMode.ToString()));
            FatherFolder.AddSubItem(new DataNodeItem(KMCDInput, this.MCDInput.ToString()));
            FatherFolder.AddSubItem(new DataNodeItem(KSlotID, this.SlotID.ToString()));

            foreach (MX1_2_CamClass c in this.Cam)
                FatherFolder.AddSubFolder(c.SaveToDataNode());

            return FatherFolder;
        }

        public override void LoadFromDataNode(DataNodeFolder DataNode)
        {
            MCDMode = Convert.ToBoolean(DataNode.GetValueOfSubItem(KMCDMode));
            MCDInput = Convert.ToByte(DataNode.GetValueOfSubItem(KMCDInput));
            // SlotID is written as an int but read through Convert.ToByte, so only values 0..255
            // round-trip.
            SlotID = Convert.ToByte(DataNode.GetValueOfSubItem(KSlotID));
            for (int i = 0; i < Cam.Length; i++)
            {
                // The i-th "CamClass" sub-folder loads into Cam[i]; at least four such sub-folders
                // are needed.
                Cam[i].LoadFromDataNode(DataNode.GetSubFoldersByName(MX1_2_CamClass.KCamClass)[i]);
            }
        }
    }
}
