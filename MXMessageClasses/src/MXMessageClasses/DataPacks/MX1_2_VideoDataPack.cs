using MXFramework;
using BasicDataNode;

namespace MXMessageClasses.DataPacks
{
    /// <summary>
    /// Holds MX1_2 Video Specific Information
    /// </summary>
    public class MX1_2_VideoDataPack
    {
        public const string KVideoDataPack = "VideoDataPack";

        public const string KDecoderId = "DecoderId";

        public const string KVideoId = "VideoId";

        public const string KPreferedPid = "PreferedPid";

        #region Remote Switch Mode Params (Both GetVideoInfo & UserResVideoInfo)

        /// <summary>
        /// Video Decoder Id
        /// </summary>
        public byte DecoderId;
        /// <summary>
        /// Video Id
        /// </summary>
        public byte VideoId;

        /// <summary>
        /// Preferred Video PID
        /// </summary>
        public uint PreferedPid;

        #endregion

        #region Output Specific Information

        /// <summary>
        /// Video Height
        /// </summary>
        public ulong Height;
        /// <summary>
        /// Video Width
        /// </summary>
        public ulong Width;
        /// <summary>
        /// Aspect Ratio
        /// </summary>
        public MX1_2_AspectRatio AspectRatio;
        /// <summary>
        /// FrameRate
        /// </summary>
        public ulong FrameRate;
        /// <summary>
        /// MPEG Standard
        /// </summary>
        public MX1_2_MpegStandard MPEGStandard;
        /// <summary>
        /// Profile
        /// </summary>
        public MX1_2_VideoProfile Profile;
        /// <summary>
        /// Level
        /// </summary>
        public MX1_2_VideoLevel Level;
        /// <summary>
        /// Video Format
        /// </summary>
        public MX1_2_VideoFormat VideoFormat;
        /// <summary>
        /// Chroma Format
        /// </summary>
        public MX1_2_ChromaFormat ChromaFormat;
        #endregion

        /// <summary>
        /// Zero Parameter Constructor
        /// </summary>
        public MX1_2_VideoDataPack()
        {
        }

        /// <summary>
        /// Only the decoder id, video id and preferred PID are stored; the output fields are not
        /// saved.
        /// </summary>
        public DataNodeFolder SaveToDataNode()
        {
            DataNodeFolder CurrFolder = new DataNodeFolder(KVideoDataPack, new DataNodeFolderCollection(),
                               new DataNodeItemCollection());            
            // Values are stored as decimal text and read back with Convert, so the item keys must
            // match the K constants.
            CurrFolder.AddSubItem(new DataNodeItem(KDecoderId, this.DecoderId.ToString()));
            CurrFolder.AddSubItem(new DataNodeItem(KVideoId, this.VideoId.ToString()));
            CurrFolder.AddSubItem(new DataNodeItem(KPreferedPid, this.PreferedPid.ToString()));         
            return CurrFolder;
        }

        public void LoadFromDataNode(DataNodeFolder DataNode)
        {
            // Convert.ToByte throws when the stored text is above 255 or not a number, so a node
            // edited by hand can fail to load.
            this.DecoderId = System.Convert.ToByte(DataNode.GetValueOfSubItem(KDecoderId));
            this.VideoId = System.Convert.ToByte(DataNode.GetValueOfSubItem(KVideoId));
            // The PID is read as a 32-bit unsigned value; negative or non-numeric text throws.
            this.PreferedPid = System.Convert.ToUInt32(DataNode.GetValueOfSubItem(KPreferedPid));
        }
    }
}
