/*
 * Builds the MX1_2 display command from DataPack and treats the reply as a plain success or
 * failure. The 16-byte payload packs one setting per byte, except byte 6, which combines several
 * flags.
 */
using MXMessageClassesBase;
using MXMessageClasses.DataPacks;
using MXFramework;

namespace MXMessageClasses
{
	public class DisplayMX1_2_CommandMessage: MXMessageBase , IMXMessage, IMXMessageBase
	{
		public MX1_2_DisplayDataPack DataPack = new MX1_2_DisplayDataPack();
		#region IMXMessageBase Members
		public byte[] SaveToMXMessageString()
		{
			// Only bytes 0 to 12 are written, and bytes 13 to 15 stay zero.
			byte [] MsgData = new byte[16];

			MsgData[0] = DataPack.DecoderId;
			MsgData[1] = DataPack.DisplayId;
			MsgData[2] = (byte)DataPack.VidFormat;
			MsgData[3] = (byte)MX1_2_BoolToInt (DataPack.TeletextCntrl);
			MsgData[4] = (byte)MX1_2_BoolToInt (DataPack.SubtitleMode);
			MsgData[5] = (byte)DataPack.ClosedCaption;
			// The VPS, WSS and VITS flags take weights 1, 2 and 4, and WssType is multiplied by 16
			// so it starts at bit 4. With VPS and VITS on, WSS off and WssType 1, this gives 1 + 4
			// + 16 = 21.
			MsgData[6] = (byte)(BoolToInt(DataPack.VpsCntrl) + 2*BoolToInt(DataPack.WssCntrl) + 4*BoolToInt(DataPack.VitsCntrl) + 16*(byte)(DataPack.WssType));
			MsgData[7] = (byte)DataPack.SdiEmbeddedAudio;
			MsgData[8] = UIntToByteArray(DataPack.VBIPid)[0];
			MsgData[9] = UIntToByteArray(DataPack.VBIPid)[1];
			MsgData[10] = (byte)DataPack.AspectRatio;
			MsgData[11] = (byte)DataPack.AspectRationConversion;
			MsgData[12] = (byte)DataPack.DefaultPicure;

			return GenerateMXMessage(MXMessageType.Command, MXMessageActualMode.Display, MsgData, MXFramework.MXType.MX1_2);
		}

		public void LoadFromMXMessageResponseString(byte [] Str)
		{
			MXType MxType;
			byte [] Data;
			MXMessageType MsgType;
			MXMessageActualMode ActualMode;

			DecodeMXMessage(Str, out MsgType, out ActualMode, out Data, out MxType);

			// A busy base or any reply other than ReplyOK sets m_ErrorOccured. The reply payload
			// is not read.
			if (m_Busy)
			{
				m_ErrorOccured = true;
			}
			else
			{
				if (MsgType != MXMessageType.ReplyOK)
					m_ErrorOccured = true;
			}
		}

		public string GetLoadText()
		{
			// The IDs are zero-based, so DecoderId 0 and DisplayId 1 show as "Decoder #1 Display
			// #2".
			return "Setting Decoder #" + (DataPack.DecoderId+1).ToString() + " Display #" + (DataPack.DisplayId+1).ToString() + "...";
		}
		#endregion
	}
}
