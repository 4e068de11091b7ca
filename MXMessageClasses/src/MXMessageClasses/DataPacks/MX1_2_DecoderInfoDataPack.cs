/*
 * Holds one decoder's input source, service id, PIDs and audio types, and copies them to and from
 * a DataNodeFolder of named string items. SaveToDataNode writes each field with ToString under its
 * key constant. LoadFromDataNode reads the same keys back with Convert. Changing a key string
 * breaks loading of nodes saved under the old one.
 */
using System;
using BasicDataNode;

namespace MXMessageClasses.DataPacks
{
	public class MX1_2_DecoderInfoDataPack : MXDecoderInfoDataPack
	{
		#region Constants

		/// <summary>
		/// Name given to the folder created by SaveToDataNode.
		/// </summary>
		public const string KDecoderInfoDataPack = "DecoderInfoDataPack";
		public const string KDecoderId = "DecoderId";
		public const string KInputSrc = "InputSrc";
		public const string KPcrPid = "PcrPid";
		public const string KVideoPid = "VideoPid";
		public const string KAudioPid_1 = "AudioPid_1";
		public const string KAudioType_1 = "AudioType_1";
		public const string KAudioPid_2 = "AudioPid_2";
		public const string KAudioType_2 = "AudioType_2";
		public const string KTeletextPid = "TeletextPid";
		public const string KSubtitlesPid = "SubTitlesPid";
		public const string KServiceId = "ServiceId";

		#endregion

		#region Properties

		/// <summary>
		/// DecoderMX1_2_RequestMessage sends this id and expects the reply to echo it.
		/// </summary>
		public byte DecoderId;
		public byte InputSrc;
		/// <summary>
		/// PID fields are uint, but DecoderMX1_2_RequestMessage fills them from 2-byte reply
		/// fields.
		/// </summary>
		public uint PcrPid;
		public uint VideoPid;
		public uint AudioPid_1;
		public byte AudioType_1;
		public uint AudioPid_2;
		public byte AudioType_2;
		/// <summary>
		/// This field is saved and loaded under the KTeletextPid key.
		/// </summary>
		public uint TeletexPid;
		public uint SubtitlePid;
		public uint ServiceId;

		#endregion

		public MX1_2_DecoderInfoDataPack()
		{
		}

		public DataNodeFolder SaveToDataNode()
		{
			DataNodeFolder DataNode = new DataNodeFolder(KDecoderInfoDataPack, new DataNodeFolderCollection(), new DataNodeItemCollection());
			DataNode.AddSubItem(new DataNodeItem(KDecoderId, DecoderId.ToString()));
			DataNode.AddSubItem(new DataNodeItem(KInputSrc, InputSrc.ToString()));
			DataNode.AddSubItem(new DataNodeItem(KPcrPid, PcrPid.ToString()));
			DataNode.AddSubItem(new DataNodeItem(KVideoPid, VideoPid.ToString()));
			DataNode.AddSubItem(new DataNodeItem(KAudioPid_1, AudioPid_1.ToString()));
			DataNode.AddSubItem(new DataNodeItem(KAudioType_1, AudioType_1.ToString()));
			DataNode.AddSubItem(new DataNodeItem(KAudioPid_2, AudioPid_2.ToString()));
			DataNode.AddSubItem(new DataNodeItem(KAudioType_2, AudioType_2.ToString()));
			DataNode.AddSubItem(new DataNodeItem(KTeletextPid, TeletexPid.ToString()));
			DataNode.AddSubItem(new DataNodeItem(KSubtitlesPid, SubtitlePid.ToString()));
			DataNode.AddSubItem(new DataNodeItem(KServiceId, ServiceId.ToString()));
			return DataNode;
		}

		public void LoadFromDataNode(DataNodeFolder DataNode)
		{
			// Convert throws on text that is not a number or is out of range, for example "300"
			// for a byte field. Nothing here catches that, so fields converted earlier keep their
			// new values.
			DecoderId = Convert.ToByte(DataNode.GetValueOfSubItem(KDecoderId));
			InputSrc = Convert.ToByte(DataNode.GetValueOfSubItem(KInputSrc));
			PcrPid = Convert.ToUInt32(DataNode.GetValueOfSubItem(KPcrPid));
			VideoPid = Convert.ToUInt32(DataNode.GetValueOfSubItem(KVideoPid));
			AudioPid_1 = Convert.ToUInt32(DataNode.GetValueOfSubItem(KAudioPid_1));
			AudioType_1 = Convert.ToByte(DataNode.GetValueOfSubItem(KAudioType_1));
			AudioPid_2 = Convert.ToUInt32(DataNode.GetValueOfSubItem(KAudioPid_2));
			AudioType_2 = Convert.ToByte(DataNode.GetValueOfSubItem(KAudioType_2));
			TeletexPid = Convert.ToUInt32(DataNode.GetValueOfSubItem(KTeletextPid));
			SubtitlePid = Convert.ToUInt32(DataNode.GetValueOfSubItem(KSubtitlesPid));
			ServiceId = Convert.ToUInt32(DataNode.GetValueOfSubItem(KServiceId));
		}
	}
}
