/*
 * Requests information for decoder DataPack.DecoderId and reads the reply into
 * MX1_2_DecoderInfoDataPack. A wrong mode or a wrong echoed decoder id flags an error and stops
 * parsing. A Busy reply sets both m_Busy and the error flag but is still parsed. Only the body
 * reads are inside the try, so an exception from DecodeMXMessage reaches the caller.
 */
using System;
using MXMessageClassesBase;
using MXMessageClasses.DataPacks;
using MXFramework;

namespace MXMessageClasses
{
	public class DecoderMX1_2_RequestMessage : MXMessageBase, IMXMessage
	{
		public MX1_2_DecoderInfoDataPack DataPack = new MX1_2_DecoderInfoDataPack();
		public DecoderMX1_2_RequestMessage()
		{
		}

		public byte[] SaveToMXMessageString()
		{
			// Four-byte payload, with only the first byte set.
			byte[] MessageData = new byte[4];
			MessageData[0] = DataPack.DecoderId;
			return GenerateMXMessage(MXMessageType.Request, MXMessageActualMode.Decoder, MessageData,MXType.MX1_2);
		}

		public void LoadFromMXMessageResponseString(byte[] Str)
		{
			MXMessageActualMode ActualMode;
			MXMessageType MessageType;
			MXType Type;
			byte[] ActualMessage;
			DecodeMXMessage(Str, out MessageType, out ActualMode, out ActualMessage, out Type);

			if (ActualMode != MXMessageActualMode.Decoder)
			{
				m_ErrorOccured = true;
				return;
			}

			// A Busy reply still falls through to the body parse below.
			if (MessageType == MXMessageType.Busy)
			{
				m_Busy = true;
				m_ErrorOccured = true;
			}

			try
			{	
				if (SnapBytesFromByteArray(ref	ActualMessage,1)[0] != DataPack.DecoderId)
				{					
					m_ErrorOccured = true;
					return;
				}

				DataPack.InputSrc = SnapBytesFromByteArray(ref	ActualMessage,1)[0];
				// On the wire the service id comes right after the input source, before the PIDs.
				DataPack.ServiceId = ByteArrayToUInt(SnapBytesFromByteArray(ref ActualMessage, 2));
				DataPack.PcrPid = ByteArrayToUInt(SnapBytesFromByteArray(ref ActualMessage, 2));
				DataPack.VideoPid = ByteArrayToUInt(SnapBytesFromByteArray(ref ActualMessage, 2));
				DataPack.AudioPid_1 = ByteArrayToUInt(SnapBytesFromByteArray(ref ActualMessage, 2));
				DataPack.AudioType_1 = SnapBytesFromByteArray(ref	ActualMessage,1)[0];
				DataPack.AudioPid_2 = ByteArrayToUInt(SnapBytesFromByteArray(ref ActualMessage, 2));
				DataPack.AudioType_2 = SnapBytesFromByteArray(ref	ActualMessage,1)[0];
				DataPack.TeletexPid = ByteArrayToUInt(SnapBytesFromByteArray(ref ActualMessage, 2));
				DataPack.SubtitlePid = ByteArrayToUInt(SnapBytesFromByteArray(ref ActualMessage, 2));
				// The last 2 bytes of the body are read and discarded.
				SnapBytesFromByteArray(ref ActualMessage,2); // unused
			}
			catch(Exception ee)
			{
				m_ErrorOccured = true;
			}

		}

		public string GetLoadText()
		{
			// Shows the id plus one; DecoderId 0 gives "Getting Decoder #1 Information".
			return "Getting Decoder #"+(DataPack.DecoderId+1).ToString()+" Information";
		}
	}
}
