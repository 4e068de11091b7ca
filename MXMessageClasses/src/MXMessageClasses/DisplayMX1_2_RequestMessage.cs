/*
 * Asks an MX1_2 unit for the display settings of one decoder output and unpacks the reply into
 * DataPack. The request body carries only the decoder and display IDs. The reply must be a Display
 * response that echoes both IDs before its fields are read in order with SnapBytesFromByteArray,
 * which shortens Data on each call. Any failure ends in the error flag rather than an exception.
 */
using MXMessageClassesBase;
using MXMessageClasses.DataPacks;
using MXFramework;

namespace MXMessageClasses
{
	/// <summary>
	/// Asks an MX1_2 unit for the display settings of one decoder output; the reply has the 16-byte
	/// layout that DisplayMX1_2_CommandMessage sends.
	/// </summary>
	public class DisplayMX1_2_RequestMessage : MXMessageBase, IMXMessage
	{
		public MX1_2_DisplayDataPack DataPack = new MX1_2_DisplayDataPack();

		public byte[] SaveToMXMessageString()
		{
			// Bytes 2 and 3 stay zero.
			byte[] MsgData = new byte[4];
			MsgData[0] = DataPack.DecoderId;
			MsgData[1] = DataPack.DisplayId;
			return GenerateMXMessage(MXMessageType.Request, MXMessageActualMode.Display, MsgData, MXType.MX1_2);
		}

		public void LoadFromMXMessageResponseString(byte[] Str)
		{
			try
			{
				MXType MxType;
				byte[] Data;
				MXMessageType MsgType;
				MXMessageActualMode ActualMode;
				DecodeMXMessage(Str, out MsgType, out ActualMode, out Data, out MxType);
				// A Busy reply, a wrong message type or a reply for another mode is rejected
				// before the body is touched.
				if (m_Busy || MsgType != MXMessageType.Response || ActualMode != MXMessageActualMode.Display)
				{
					m_ErrorOccured = true;
					return;
				}
				// The two reads consume the echoed decoder ID and then the display ID; if the
				// decoder ID differs, the second read does not happen.
				if (SnapBytesFromByteArray(ref Data, 1)[0] != DataPack.DecoderId || SnapBytesFromByteArray(ref Data, 1)[0] != DataPack.DisplayId)
				{
					m_ErrorOccured = true;
					return;
				}
				// Fields are stored as they are read, so a body that runs short leaves the earlier
				// fields already changed before the throw lands in the catch. Fourteen bytes are
				// read in all, and any further bytes are ignored.
				DataPack.VidFormat = (MX1_2_OutputVideoFormat)SnapBytesFromByteArray(ref Data, 1)[0];
				DataPack.TeletextCntrl = MX1_2_IntToBool(SnapBytesFromByteArray(ref Data, 1)[0]);
				DataPack.SubtitleMode = MX1_2_IntToBool(SnapBytesFromByteArray(ref Data, 1)[0]);
				DataPack.ClosedCaption = (MX1_2_ClosedCaption)SnapBytesFromByteArray(ref Data, 1)[0];
				// VPS in bit 0, WSS in bit 1, VITS in bit 2 and the WSS type from bit 4 up.
				byte Flags = SnapBytesFromByteArray(ref Data, 1)[0];
				DataPack.VpsCntrl = IntToBool(Flags & 0x01);
				DataPack.WssCntrl = IntToBool(Flags & 0x02);
				DataPack.VitsCntrl = IntToBool(Flags & 0x04);
				// For example, flags 0x23 give VPS on, WSS on, VITS off and WSS type 2.
				DataPack.WssType = (GUI_Wss_Type)(Flags >> 4);
				DataPack.SdiEmbeddedAudio = (MX1_2_SDI_Embedded_Audio)SnapBytesFromByteArray(ref Data, 1)[0];
				// The VBI PID is two little-endian bytes.
				DataPack.VBIPid = ByteArrayToUInt(SnapBytesFromByteArray(ref Data, 2));
				DataPack.AspectRatio = (MX1_2_AspectRatio)SnapBytesFromByteArray(ref Data, 1)[0];
				DataPack.AspectRationConversion = (MX1_2_AspectRatioConvertion)SnapBytesFromByteArray(ref Data, 1)[0];
				DataPack.DefaultPicure = (MX1_2_DefaultPicture)SnapBytesFromByteArray(ref Data, 1)[0];
			}
			catch
			{
				// A frame that is not whole, a wrong checksum or a body that is too short all end
				// here.
				m_ErrorOccured = true;
			}
		}

		public string GetLoadText()
		{
			return "Getting Decoder #" + (DataPack.DecoderId + 1).ToString() + " Display #" + (DataPack.DisplayId + 1).ToString() + "...";
		}
	}
}
