/*
 * Builds the MX1_2 command that sets one audio of a decoder, then checks the unit's reply.
 * SaveToMXMessageString packs DataPack into a 40-byte body and frames it.
 * LoadFromMXMessageResponseString leaves the outcome in the base error flag.
 */
using System;
using MXMessageClassesBase;
using MXMessageClasses.DataPacks;
using MXFramework;

namespace MXMessageClasses
{
	/// <summary>
	/// Sets one audio of an MX1_2 decoder. The body has the 40-byte layout that
	/// AudioMX1_2_RequestMessage reads; the fields that only the unit measures go out as zero.
	/// </summary>
	public class AudioMX1_2_CommandMessage : MXMessageBase, IMXMessage
	{
		public MX1_2_AudioDataPack DataPack = new MX1_2_AudioDataPack();

		public AudioMX1_2_CommandMessage()
		{
		}

		public byte[] SaveToMXMessageString()
		{
			// Each language priority takes four bytes, cut or padded with zero chars; for example
			// "en" becomes 'e','n',0,0.
			byte[] Languages = new byte[4 * DataPack.LanguagePrio.Length];
			for (int i = 0; i < DataPack.LanguagePrio.Length; i++)
				ByteArrayMemCpy(StringToByteArray(StringPadder(DataPack.LanguagePrio[i], 4)), Languages, 4 * i);
			// The fixed fields take 9 bytes, so the zero tail fills the body to 40. With more than
			// seven languages the tail size would be negative and creating the array throws.
			byte[][] Fields = new byte[][] {
				new byte[] { DataPack.DecoderId, DataPack.AudioId, (byte)MX1_2_BoolToInt(DataPack.Mute), DataPack.AudioAttenuation },
				UIntToByteArray(DataPack.PrefferedPid),
				new byte[] { DataPack.AudioClipping, (byte)DataPack.AudDigOut },
				Languages,
				new byte[] { DataPack.StcOffset },
				new byte[40 - 9 - Languages.Length] };
			return GenerateMXMessage(MXMessageType.Command, MXMessageActualMode.Audio, ConnectByteArrays(Fields), MXType.MX1_2);
		}

		public void LoadFromMXMessageResponseString(byte[] Str)
		{
			MXType MsgOrigin;
			byte[] DecodedMsg;
			MXMessageType Type;
			MXMessageActualMode ActualMode;
			DecodeMXMessage(Str, out Type, out ActualMode, out DecodedMsg, out MsgOrigin);
			// DecodeMXMessage has already flagged a ReplyNOK, and a frame that is not whole throws
			// out of this method. A Busy reply is counted as an error too.
			if (m_Busy)
				m_ErrorOccured = true;
			else if (Type != MXMessageType.ReplyOK)
				m_ErrorOccured = true;
		}

		public string GetLoadText()
		{
			return "Setting Decoder #" + (DataPack.DecoderId + 1).ToString() + " Audio #" + (DataPack.AudioId + 1).ToString() + "...";
		}
	}
}
