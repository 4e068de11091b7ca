/*
 * Holds one decoder's service-or-PID selection, input type, audio type, audio and PCR PIDs and
 * three flags, and writes each as a string item in a "DecoderInfo" folder. MXDecoderInfoCollection
 * saves its packs through these two methods and, on load, creates one pack of this type per
 * sub-folder.
 */
using System;
using BasicDataNode;

namespace MXMessageClasses.DataPacks
{
    public class MX4_16_DecoderInfoDataPack : MXDecoderInfoDataPack
    {
        //used to save this data type
        private const string KDecoderInfo = "DecoderInfo";
        private const string KServiceIdOrVideoPid = "ServiceIdOrVideoPid";
        private const string KAudioPid = "AudioPid";
        private const string KPcrPid = "PcrPid";
        private const string KDecoderInputType = "DecoderInputType";
        private const string KServiceOrManualType = "ServiceOrManualType";
        private const string KAC3OrMusicamType = "AC3OrMusicamType";
        private const string KVideoPts = "VideoPts";
        private const string KAudioPts = "AudioPts";
        private const string KPCR = "PCR";

        public uint ServiceIdOrVideoPid;
        /// <summary>
        /// AudioPid, PcrPid and the three flags start at zero or false until a load or a caller
        /// sets them.
        /// </summary>
        public uint AudioPid = 0;
        public uint PcrPid = 0;
        public MXFramework.MXDecoderInputType Input;
        public MXFramework.MXServiceOrManualType ServiceOrManual;
        public MXFramework.MXAC3OrMusicamType AC3Musicam;
        public bool VideoPts = false;
        public bool AudioPts = false;
        public bool PCR = false;

        public MX4_16_DecoderInfoDataPack()
        {
        }

        public DataNodeFolder SaveToDataNode()
        {
            // Item order does not matter, since loading looks each item up by its key.
            DataNodeFolder FatherFolder = new DataNodeFolder(KDecoderInfo, new DataNodeFolderCollection(), new DataNodeItemCollection());
            FatherFolder.AddSubItem(new DataNodeItem(KServiceIdOrVideoPid, this.ServiceIdOrVideoPid.ToString()));
            FatherFolder.AddSubItem(new DataNodeItem(KAudioPid, this.AudioPid.ToString()));
            FatherFolder.AddSubItem(new DataNodeItem(KPcrPid, this.PcrPid.ToString()));
            // The three enums are stored as their int values and cast back after Convert.ToInt32,
            // and the cast accepts any int, named member or not.
            FatherFolder.AddSubItem(new DataNodeItem(KDecoderInputType, ((int)this.Input).ToString()));
            FatherFolder.AddSubItem(new DataNodeItem(KServiceOrManualType, ((int)this.ServiceOrManual).ToString()));
            FatherFolder.AddSubItem(new DataNodeItem(KAC3OrMusicamType, ((int)this.AC3Musicam).ToString()));
            // Flags are written as "True" or "False", the form Convert.ToBoolean reads back.
            FatherFolder.AddSubItem(new DataNodeItem(KVideoPts, this.VideoPts.ToString()));
            FatherFolder.AddSubItem(new DataNodeItem(KAudioPts, this.AudioPts.ToString()));
            FatherFolder.AddSubItem(new DataNodeItem(KPCR, this.PCR.ToString()));
            return FatherFolder;
        }

        public void LoadFromDataNode(DataNodeFolder DataNode)
        {
            // Every field is overwritten; a malformed number or flag makes the matching Convert
            // call throw FormatException.
            ServiceIdOrVideoPid = Convert.ToUInt32(DataNode.GetValueOfSubItem(KServiceIdOrVideoPid));
            AudioPid = Convert.ToUInt32(DataNode.GetValueOfSubItem(KAudioPid));
            PcrPid = Convert.ToUInt32(DataNode.GetValueOfSubItem(KPcrPid));
            Input = (MXFramework.MXDecoderInputType)Convert.ToInt32(DataNode.GetValueOfSubItem(KDecoderInputType));
            ServiceOrManual = (MXFramework.MXServiceOrManualType)Convert.ToInt32(DataNode.GetValueOfSubItem(KServiceOrManualType));
            AC3Musicam = (MXFramework.MXAC3OrMusicamType)Convert.ToInt32(DataNode.GetValueOfSubItem(KAC3OrMusicamType));
            VideoPts = Convert.ToBoolean(DataNode.GetValueOfSubItem(KVideoPts));
            AudioPts = Convert.ToBoolean(DataNode.GetValueOfSubItem(KAudioPts));
            PCR = Convert.ToBoolean(DataNode.GetValueOfSubItem(KPCR));
        }
    }
}
