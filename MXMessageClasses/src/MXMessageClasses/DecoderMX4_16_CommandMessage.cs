/*
 * Builds the MX4_16 command that sends every decoder plus the unit-wide CAM, output and
 * packet-length settings as one ASCII text body. Each decoder in DataPack.Decoders adds its fields
 * in enumeration order, and the five one-digit unit fields follow them. The reply is only checked
 * for ReplyOK.
 */
using System;
using MXMessageClassesBase;
using MXMessageClasses.DataPacks;
using MXFramework;

namespace MXMessageClasses
{
	/// <summary>
	/// Sends all decoder settings, the CAM inputs, output source and ASI packet lengths to an
	/// MX4_16 unit, in the text layout that DecoderMX4_16_RequestMessage reads.
	/// </summary>
	public class DecoderMX4_16_CommandMessage : MXMessageBase, IMXMessage
	{
		public MXDecoderDataPack DataPack = new MXDecoderDataPack();

		public DecoderMX4_16_CommandMessage()
		{
		}

		public byte[] SaveToMXMessageString()
		{
			string Data = "";
			foreach (MX4_16_DecoderInfoDataPack Decoder in DataPack.Decoders)
			{
				// PIDs go out as at least four upper-case hex digits, for example 256 becomes
				// "0100". The enum and bool fields go out as decimal text, and each bool is "1" or
				// "0".
				Data += MXDecoderInputTypeConvertor.MXDecoderInputTypeToInt(Decoder.Input).ToString() +
					MXServiceOrManualTypeConvertor.MXServiceOrManualToInt(Decoder.ServiceOrManual).ToString() +
					ByteArrayToString(DecToCharHex((int)Decoder.ServiceIdOrVideoPid, 4)) +
					ByteArrayToString(DecToCharHex((int)Decoder.AudioPid, 4)) +
					ByteArrayToString(DecToCharHex((int)Decoder.PcrPid, 4)) +
					MXAC3OrMusicamConvertor.AC3OrMusicamToInt(Decoder.AC3Musicam).ToString() +
					BoolToString(Decoder.VideoPts) + BoolToString(Decoder.AudioPts) + BoolToString(Decoder.PCR);
			}
			// Width 1 is only a minimum, so a value above 15 takes more digits. CAMInput and
			// PacketLength need at least two entries, or indexing them throws.
			Data += ByteArrayToString(DecToCharHex(MXInputTypeConvertor.MXInputTypeToInt(DataPack.CAMInput[0]), 1)) +
				ByteArrayToString(DecToCharHex(MXInputTypeConvertor.MXInputTypeToInt(DataPack.CAMInput[1]), 1)) +
				ByteArrayToString(DecToCharHex(MXTSOutSrcTypeConvertor.MXTSOutSrcTypeToInt(DataPack.TSOutSrc), 1)) +
				ByteArrayToString(DecToCharHex(MXASIPacketLengthTypeConvertor.MXASIPacketLengthTypeToInt(DataPack.PacketLength[0]), 1)) +
				ByteArrayToString(DecToCharHex(MXASIPacketLengthTypeConvertor.MXASIPacketLengthTypeToInt(DataPack.PacketLength[1]), 1));
			return GenerateMXMessage(MXMessageType.Command, MXMessageActualMode.Decoder, StringToByteArray(Data), MXType.MX4_16);
		}

		public void LoadFromMXMessageResponseString(byte[] Str)
		{
			MXType MsgOrigin;
			byte[] DecodedMsg;
			MXMessageType Type;
			MXMessageActualMode ActualMode;
			DecodeMXMessage(Str, out Type, out ActualMode, out DecodedMsg, out MsgOrigin);
			// A Busy reply is not ReplyOK, so it is also flagged as an error, and UnitBusy still
			// reports it.
			if (Type != MXMessageType.ReplyOK)
				m_ErrorOccured = true;
		}

		public string GetLoadText()
		{
			return "Setting Unit Decoder Information...";
		}
	}
}
