/*
 * Builds the MX1_2 command that sends one decoder's settings as a 20-byte binary body and checks
 * the reply. The body follows DataPack field by field in a fixed order, and the reply only sets
 * the base error flag.
 */
using System;
using MXMessageClassesBase;
using MXMessageClasses.DataPacks;
using MXFramework;

namespace MXMessageClasses
{
	/// <summary>
	/// Sends the settings of one decoder to an MX1_2 unit, in the 20-byte layout that
	/// DecoderMX1_2_RequestMessage reads.
	/// </summary>
	public class DecoderMX1_2_CommandMessage : MXMessageBase, IMXMessage
	{
		public MX1_2_DecoderInfoDataPack DataPack = new MX1_2_DecoderInfoDataPack();

		public DecoderMX1_2_CommandMessage()
		{
		}

		public byte[] SaveToMXMessageString()
		{
			// Each PID goes out as two little-endian bytes, so only its low 16 bits are sent. The
			// 2+2+2+2+2+1+2+1+2+2 field bytes plus two zero bytes make the 20-byte body.
			byte[][] Fields = new byte[][] {
				new byte[] { DataPack.DecoderId, DataPack.InputSrc },
				UIntToByteArray(DataPack.ServiceId),
				UIntToByteArray(DataPack.PcrPid),
				UIntToByteArray(DataPack.VideoPid),
				UIntToByteArray(DataPack.AudioPid_1),
				new byte[] { DataPack.AudioType_1 },
				UIntToByteArray(DataPack.AudioPid_2),
				new byte[] { DataPack.AudioType_2 },
				UIntToByteArray(DataPack.TeletexPid),
				UIntToByteArray(DataPack.SubtitlePid),
				new byte[2] };
			return GenerateMXMessage(MXMessageType.Command, MXMessageActualMode.Decoder, ConnectByteArrays(Fields), MXType.MX1_2);
		}

		public void LoadFromMXMessageResponseString(byte[] Str)
		{
			MXType MsgOrigin;
			byte[] DecodedMsg;
			MXMessageType Type;
			MXMessageActualMode ActualMode;
			DecodeMXMessage(Str, out Type, out ActualMode, out DecodedMsg, out MsgOrigin);
			// A Busy reply or anything but ReplyOK marks an error, and a malformed frame throws.
			if (m_Busy)
				m_ErrorOccured = true;
			else if (Type != MXMessageType.ReplyOK)
				m_ErrorOccured = true;
		}

		public string GetLoadText()
		{
			return "Setting Decoder #" + (DataPack.DecoderId + 1).ToString() + " Information...";
		}
	}
}
