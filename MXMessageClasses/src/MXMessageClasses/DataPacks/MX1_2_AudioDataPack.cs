/*
 * Holds one audio decoder's settings and writes a subset of them to and from an "AudioDataPack"
 * data-node folder, one string item per field. SaveToDataNode and LoadFromDataNode use the same
 * key constants, so a folder written by one is read back by the other. StreamContent, DataRate,
 * SamplingFrequency, the four channel counts and AudioClipping are never written or read, so they
 * do not survive a round trip.
 */
using System;
using MXFramework;
using BasicDataNode;

namespace MXMessageClasses.DataPacks
{
    public class MX1_2_AudioDataPack
    {
        /// <summary>
        /// Item keys of the saved folder; renaming one stops older saved folders from loading that
        /// field.
        /// </summary>
        public const string KDecoderId = "DecoderID";
        public const string KAudioId = "AudioID";
        public const string KMute = "Mute";
        public const string KAudioAttenuation = "AudioAttenuation";
        public const string KPreferredPid = "PreferredPid";
        public const string KLanguagePrio1 = "LanguagePrio1";
        public const string KLanguagePrio2 = "LanguagePrio2";
        public const string KLanguagePrio3 = "LanguagePrio3";
        public const string KLanguagePrio4 = "LanguagePrio4";
        public const string KAudioDataPack = "AudioDataPack";
        public const string KStcOffset = "StcOffset";
        public const string KDigOut = "DigitalOutput";

        
        public MXFramework.MXAudioStreamContent StreamContent;
        public ulong DataRate;
        public ulong SamplingFrequency;
        public byte NumberOfChannels;
        public byte NumberOfFrontChannels;
        public byte NumberOfRearChannels;
        public byte NumberOfLFEChannels;
        public byte DecoderId;
        public byte AudioId;
        public bool Mute;
        public byte AudioAttenuation;
        public uint PrefferedPid;
        /// <summary>
        /// Three language priorities in order, persisted as LanguagePrio1 to LanguagePrio3; the
        /// constructor creates the array, and save and load both index entries 0 to 2, so it must
        /// keep at least three entries.
        /// </summary>
        public string[] LanguagePrio;
        public byte StcOffset;
        public byte AudioClipping;
        public MXFramework.MX1_2_Digital_Audio_out AudDigOut;
        

        public MX1_2_AudioDataPack()
        {
            LanguagePrio = new string[3];
        }

        public DataNodeFolder SaveToDataNode()
        {
            // Numeric fields are written with ToString and read back with the matching Convert
            // call, so their values survive unchanged; Mute is written as "True" or "False", the
            // form Convert.ToBoolean reads.
            DataNodeFolder FatherFolder = new DataNodeFolder(KAudioDataPack, new DataNodeFolderCollection(), new DataNodeItemCollection());
            FatherFolder.AddSubItem(new DataNodeItem(KDecoderId, this.DecoderId.ToString()));
            FatherFolder.AddSubItem(new DataNodeItem(KAudioId, this.AudioId.ToString()));
            FatherFolder.AddSubItem(new DataNodeItem(KMute, this.Mute.ToString()));
            FatherFolder.AddSubItem(new DataNodeItem(KAudioAttenuation, this.AudioAttenuation.ToString()));
            FatherFolder.AddSubItem(new DataNodeItem(KPreferredPid, this.PrefferedPid.ToString()));
            FatherFolder.AddSubItem(new DataNodeItem(KLanguagePrio1, this.LanguagePrio[0]));
            FatherFolder.AddSubItem(new DataNodeItem(KLanguagePrio2, this.LanguagePrio[1]));
            FatherFolder.AddSubItem(new DataNodeItem(KLanguagePrio3, this.LanguagePrio[2]));
            FatherFolder.AddSubItem(new DataNodeItem(KStcOffset, this.StcOffset.ToString()));
            // The digital output enum is stored through its byte value and cast back from a byte
            // on load, so only byte-sized values round-trip.
            FatherFolder.AddSubItem(new DataNodeItem(KDigOut, ((byte)this.AudDigOut).ToString()));
            return FatherFolder;
        }

        public void LoadFromDataNode(DataNodeFolder DataNode)
        {
            // Load overwrites the fields in place and fills the existing LanguagePrio array rather
            // than replacing it; a malformed number or flag makes its Convert call throw
            // FormatException.
            DecoderId = Convert.ToByte(DataNode.GetValueOfSubItem(KDecoderId));
            AudioId = Convert.ToByte(DataNode.GetValueOfSubItem(KAudioId));
            Mute = Convert.ToBoolean(DataNode.GetValueOfSubItem(KMute));
            AudioAttenuation = Convert.ToByte(DataNode.GetValueOfSubItem(KAudioAttenuation));
            PrefferedPid = Convert.ToUInt32(DataNode.GetValueOfSubItem(KPreferredPid));
            LanguagePrio[0] = DataNode.GetValueOfSubItem(KLanguagePrio1);
            LanguagePrio[1] = DataNode.GetValueOfSubItem(KLanguagePrio2);
            LanguagePrio[2] = DataNode.GetValueOfSubItem(KLanguagePrio3);
            StcOffset = Convert.ToByte(DataNode.GetValueOfSubItem(KStcOffset));
            AudDigOut = (MXFramework.MX1_2_Digital_Audio_out)Convert.ToByte(DataNode.GetValueOfSubItem(KDigOut));
        }
    }
}
