/*
 * Converts a set of decoder output settings to and from a DataNodeFolder named "DecoderOutput",
 * holding one text item per field. SaveToDataNode writes each field as a string under a fixed key,
 * and LoadFromDataNode reads the same keys back and parses them. The two methods must therefore
 * keep their key sets and value formats matched. Fields are public and can be set directly,
 * through the full constructor, or by loading.
 */
using System;
using BasicDataNode;
using MXFramework;

namespace MXMessageClasses.DataPacks
{
	public class MXDecoderOutput
	{
		/// <summary>
		/// Item keys shared by SaveToDataNode and LoadFromDataNode; renaming one stops data saved
		/// under the old name from loading.
		/// </summary>
		const string KDecoderOutput = "DecoderOutput";
		const string KMute = "Mute";
		const string KVolume = "Volume";
		const string KTTXId = "TTXId";
		const string KData = "Data";
		const string KLogo = "Logo";
		const string KTestSignal = "TestSignal";
		const string KOSD = "OSD";
		const string KDataPID = "DataPID";
		const string KPalOrNTSC = "PalOrNTSC";
		const string KAC3 = "AC3";
		const string KCC = "CC";
		const string KStcDelay = "StcDelay";
		public bool Mute;
		public uint Volume;
		public uint TTXId;
		public bool Data;
		public uint Logo;
		public bool TestSignal;
		public bool OSD;
		public uint DataPID;
		public MXPalNTSCType PalOrNTSC;
		public MXAC3Type AC3;
		public MXTTXCCType TTXCC;
		public uint StcDelay;

		/// <summary>
		/// Leaves every field at its default (false, 0, or the enum's zero value) until it is set
		/// directly or by LoadFromDataNode.
		/// </summary>
		public MXDecoderOutput()
		{
		}

		/// <summary>
		/// Takes every output setting at once, including AC3.
		/// </summary>
		public MXDecoderOutput(bool CurrMute, uint CurrVolume, uint CurrTTXId, bool CurrData, uint CurrLogo, 
			bool CurrTestSignal, bool CurrOSD, uint CurrDataPID, MXPalNTSCType CurrPalOrNTSC, MXAC3Type CurrAC3,
			MXTTXCCType CurrTTXCC, uint CurrStcDelay)
		{
			Mute = CurrMute;
			Volume = CurrVolume;
			TTXId = CurrTTXId;
			Data = CurrData;
			Logo = CurrLogo;
			TestSignal = CurrTestSignal;
			OSD = CurrOSD;
			DataPID = CurrDataPID;
			PalOrNTSC = CurrPalOrNTSC;
			AC3 = CurrAC3;
			TTXCC = CurrTTXCC;
			StcDelay = CurrStcDelay;
		}

		/// <summary>
		/// Builds a new folder with empty subfolder and item collections, then adds twelve items,
		/// one per field; booleans become "True" or "False" and unsigned numbers become decimal
		/// text.
		/// </summary>
		public DataNodeFolder SaveToDataNode()
		{
			DataNodeFolder RetVal = new DataNodeFolder(KDecoderOutput, new DataNodeFolderCollection(), new DataNodeItemCollection());

			RetVal.AddSubItem(new DataNodeItem(KMute, Mute.ToString()));
			RetVal.AddSubItem(new DataNodeItem(KVolume, Volume.ToString()));
			RetVal.AddSubItem(new DataNodeItem(KTTXId, TTXId.ToString()));
			RetVal.AddSubItem(new DataNodeItem(KData, Data.ToString()));
			RetVal.AddSubItem(new DataNodeItem(KLogo, Logo.ToString()));
			RetVal.AddSubItem(new DataNodeItem(KTestSignal, TestSignal.ToString()));
			RetVal.AddSubItem(new DataNodeItem(KOSD, OSD.ToString()));
			RetVal.AddSubItem(new DataNodeItem(KDataPID, DataPID.ToString()));
			// Enums are stored as their integer values so they load back by casting.
			RetVal.AddSubItem(new DataNodeItem(KPalOrNTSC, ((int)PalOrNTSC).ToString()));
			RetVal.AddSubItem(new DataNodeItem(KAC3, ((int)AC3).ToString()));
			// The TTXCC field is stored under the key "CC", not under its own name.
			RetVal.AddSubItem(new DataNodeItem(KCC, ((int)TTXCC).ToString()));
			RetVal.AddSubItem(new DataNodeItem(KStcDelay, StcDelay.ToString()));

			return RetVal;
		}

		/// <summary>
		/// Overwrites the fields in order; if a parse throws partway, fields read before it keep
		/// their new values and later ones keep their old values.
		/// </summary>
		public void LoadFromDataNode(DataNodeFolder DataNode)
		{
			Mute = Convert.ToBoolean(DataNode.GetValueOfSubItem(KMute));
			Volume = Convert.ToUInt32(DataNode.GetValueOfSubItem(KVolume));
			TTXId = Convert.ToUInt32(DataNode.GetValueOfSubItem(KTTXId));
			Data = Convert.ToBoolean(DataNode.GetValueOfSubItem(KData));
			Logo = Convert.ToUInt32(DataNode.GetValueOfSubItem(KLogo));
			TestSignal = Convert.ToBoolean(DataNode.GetValueOfSubItem(KTestSignal));
			OSD = Convert.ToBoolean(DataNode.GetValueOfSubItem(KOSD));
			DataPID = Convert.ToUInt32(DataNode.GetValueOfSubItem(KDataPID));
			// The cast accepts any integer, so a stored number with no matching enum member loads
			// without error.
			PalOrNTSC = (MXPalNTSCType)Convert.ToInt32(DataNode.GetValueOfSubItem(KPalOrNTSC));
			AC3 = (MXAC3Type)Convert.ToInt32(DataNode.GetValueOfSubItem(KAC3));
			TTXCC = (MXTTXCCType)Convert.ToInt32(DataNode.GetValueOfSubItem(KCC));
			// Text outside the uint range, such as "-1", makes ToUInt32 throw an
			// OverflowException.
			StcDelay = Convert.ToUInt32(DataNode.GetValueOfSubItem(KStcDelay));
		}
	}
}
