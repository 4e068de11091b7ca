/*
 * Holds the display output settings for one decoder and round-trips a subset of them through a
 * DataNodeFolder named DisplayDataPack. SaveToDataNode writes six items keyed by the K constants,
 * and LoadFromDataNode reads the same six back by key, so the key strings must stay unchanged for
 * saved data to load. The VPS, WSS, VITS, SDI audio, VBI PID, aspect-ratio and default-picture
 * fields are not saved, and loading leaves them as they were.
 */
using System;
using BasicDataNode;
using MXFramework;


namespace MXMessageClasses.DataPacks
{
    public class MX1_2_DisplayDataPack 
    {
        #region Variables and Constans.
        
        public const string KDisplayDataPack = "DisplayDataPack";
        public const string KDecoderId = "DecoderId";
        public const string KDisplayId = "DisplayId";
        public const string KVidFormat = "VideoFormat";
        public const string KTeletextCntrl = "TeletextCntrl";
        public const string KSubtitleMode = "SubtitleMode";
        public const string KClosedCaption = "ClosedCaption";
        
        public byte DecoderId;
        public byte DisplayId;
        public MX1_2_OutputVideoFormat VidFormat;
        public bool TeletextCntrl;
        public bool SubtitleMode;
        public MX1_2_ClosedCaption ClosedCaption;
        public bool VpsCntrl;
        public bool WssCntrl;
        public bool VitsCntrl;
        public MX1_2_SDI_Embedded_Audio SdiEmbeddedAudio;
        public GUI_Wss_Type WssType;
        public UInt32 VBIPid;
        public MX1_2_AspectRatio AspectRatio;
        public MX1_2_AspectRatioConvertion AspectRationConversion;
        public MX1_2_DefaultPicture DefaultPicure;
        #endregion

        public MX1_2_DisplayDataPack()
        {
        }

        #region DataNode Functions

        public DataNodeFolder SaveToDataNode()
        {
            DataNodeFolder TempFolder = new DataNodeFolder(KDisplayDataPack, new DataNodeFolderCollection(), new DataNodeItemCollection());
            TempFolder.AddSubItem(new DataNodeItem(KDecoderId, DecoderId.ToString()));
            TempFolder.AddSubItem(new DataNodeItem(KDisplayId, DisplayId.ToString()));
            // Enums are written as their Int32 value, so a format with value 3 becomes "3".
            // Loading reads it back with Convert.ToInt32 and a cast.
            TempFolder.AddSubItem(new DataNodeItem(KVidFormat, ((Int32)VidFormat).ToString()));
            // bool.ToString yields "True" or "False", which Convert.ToBoolean accepts on load.
            TempFolder.AddSubItem(new DataNodeItem(KTeletextCntrl, TeletextCntrl.ToString()));
            TempFolder.AddSubItem(new DataNodeItem(KSubtitleMode, SubtitleMode.ToString()));
            TempFolder.AddSubItem(new DataNodeItem(KClosedCaption, ((Int32)ClosedCaption).ToString()));

            return TempFolder;
        }

        public void LoadFromDataNode(DataNodeFolder DataNode)
        {
            // Each value is fetched by key, so the order of these reads need not match the save
            // order.
            DecoderId = Convert.ToByte(DataNode.GetValueOfSubItem(KDecoderId));
            DisplayId = Convert.ToByte(DataNode.GetValueOfSubItem(KDisplayId));
            VidFormat = (MX1_2_OutputVideoFormat)Convert.ToInt32(DataNode.GetValueOfSubItem(KVidFormat));
            TeletextCntrl = Convert.ToBoolean(DataNode.GetValueOfSubItem(KTeletextCntrl));
            SubtitleMode = Convert.ToBoolean(DataNode.GetValueOfSubItem(KSubtitleMode));
            ClosedCaption = (MX1_2_ClosedCaption)Convert.ToInt32(DataNode.GetValueOfSubItem(KClosedCaption));
        }

        #endregion
    }
}
