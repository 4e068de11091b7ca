/*
 * Holds the MCD settings of a unit with two CAM entries and maps them to an MCDDataPack folder,
 * overriding the MXMCDDataPack save and load methods. Save writes the mode and the input as items
 * and then adds each CamClass sub-folder. Load parses the same items and hands the i-th CamClass
 * sub-folder to Cam[i], which in turn loads its service and PID lists.
 */
using System;
using BasicDataNode;
using MXFramework;

namespace MXMessageClasses.DataPacks
{
	public class MX4_16_MCDDataPack : MXMCDDataPack
    {
        #region Constants
        public const string KMCDDataPack = "MCDDataPack";
        public const string KSlotID = "SlotID";
        public const string KMCDInput = "MCDInput";
        public const string KMCDMode = "MCDMode";
        #endregion

        #region Members.
        public int SlotID;				// MCD is available on this slot.
        public bool MCDMode;				// MCD mode.
        public MXInputType MCDInput;		// On which input should we output service(s) if MCD selected ?
        public MX4_16_CamClass[] Cam;	// All CAMs data.
        #endregion

        #region Construction/Destruction.

        public MX4_16_MCDDataPack()
        {
            // Exactly two CamClass objects are created, and load walks Cam.Length, so it also
            // expects two CamClass sub-folders. Each CamClass builds 12 service lists of 24 PID
            // entries, so one pack holds 2 × 12 × 24 = 576 MCDPidList objects.
            Cam = new MX4_16_CamClass[2];
            for (int i = 0; i < 2; ++i)
                Cam[i] = new MX4_16_CamClass();
        }
        #endregion

        #region Operator Methods.

        public override DataNodeFolder SaveToDataNode()
        {
            DataNodeFolder FolderNode = new DataNodeFolder(KMCDDataPack, new DataNodeFolderCollection(), new DataNodeItemCollection());

            // Add all SubItems.
            FolderNode.AddSubItem(new DataNodeItem(KMCDMode, MCDMode.ToString()));
            // The input type is stored as text through MXInputTypeConvertor and restored with
            // StringToMXInputType, so the two conversions must stay in agreement.
            FolderNode.AddSubItem(new DataNodeItem(KMCDInput, MXInputTypeConvertor.MXInputTypeToString(MCDInput)));
            foreach (MX4_16_CamClass CurrCam in Cam)
                FolderNode.AddSubFolder(CurrCam.SaveToDataNode());

            return FolderNode;
        }

        public override void LoadFromDataNode(DataNodeFolder DataNode)
        {
            // Convert.ToBoolean accepts the True/False text that bool.ToString wrote on save.
            MCDMode = Convert.ToBoolean(DataNode.GetValueOfSubItem(KMCDMode));
            MCDInput = MXInputTypeConvertor.StringToMXInputType(DataNode.GetValueOfSubItem(KMCDInput));
            for (int i = 0; i < Cam.Length; i++)
                Cam[i].LoadFromDataNode(DataNode.GetSubFoldersByName(MX4_16_CamClass.KCamClass)[i]);
        }
        #endregion
    }
}
