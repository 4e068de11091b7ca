/*
 * Requests one decoder's audio settings and reads the fixed-layout reply into MX1_2_AudioDataPack.
 * The request carries DataPack.DecoderId and DataPack.AudioId, so both must be set before saving
 * and again before loading, because the reply must echo them. Each SnapBytesFromByteArray call
 * removes bytes from the front of ActualMessage, so the order of the reads is the wire layout. A
 * wrong mode or id sets the error flag, but parsing goes on.
 */
using System;
using MXMessageClassesBase;
using MXFramework;
using MXMessageClasses.DataPacks;

namespace MXMessageClasses
{
	public class AudioMX1_2_RequestMessage : MXMessageBase, IMXMessage
	{
		public MX1_2_AudioDataPack DataPack = new MX1_2_AudioDataPack();

		public AudioMX1_2_RequestMessage()
		{
		}

		public byte[] SaveToMXMessageString()
		{
			// Four-byte payload; bytes 2 and 3 stay zero.
			byte[] MessageData = new byte[4];
			MessageData[0]= DataPack.DecoderId;
			MessageData[1]= DataPack.AudioId;
			return GenerateMXMessage(MXMessageType.Request, MXMessageActualMode.Audio, MessageData,MXType.MX1_2);;
		}

		public void LoadFromMXMessageResponseString(byte[] Str)
		{
			try
			{
				MXMessageType MessageType;
				MXMessageActualMode ActualMode;
				MXType Type;
				byte[] ActualMessage;
				this.DecodeMXMessage(Str, out MessageType, out ActualMode, out ActualMessage, out Type);

				if (ActualMode != MXMessageActualMode.Audio)
					m_ErrorOccured = true;

				if (SnapBytesFromByteArray(ref ActualMessage,1)[0] != DataPack.DecoderId)
					m_ErrorOccured = true;
				
				if (SnapBytesFromByteArray(ref ActualMessage,1)[0] != DataPack.AudioId)
					m_ErrorOccured = true;

				// One byte each for mute and attenuation.
				DataPack.Mute = MX1_2_IntToBool(SnapBytesFromByteArray(ref	ActualMessage,1)[0]);
				DataPack.AudioAttenuation = SnapBytesFromByteArray(ref	ActualMessage,1)[0];
				// Attenuation is capped at 32; a reply value of 40 is stored as 32.
				if (DataPack.AudioAttenuation>32)
				{
					DataPack.AudioAttenuation = 32;
				}

				// The preferred PID is a 2-byte field.
				DataPack.PrefferedPid = ByteArrayToUInt(SnapBytesFromByteArray(ref ActualMessage, 2));

				DataPack.AudioClipping = SnapBytesFromByteArray(ref	ActualMessage,1)[0];
				DataPack.AudDigOut = (MX1_2_Digital_Audio_out)SnapBytesFromByteArray(ref	ActualMessage,1)[0];
				// Reads one 4-byte string per LanguagePrio slot, so that array's length sets how
				// many bytes are read here and shifts every later field.
				for (int i = 0;i<DataPack.LanguagePrio.Length;i++)
					DataPack.LanguagePrio[i] = ByteArrayToString(SnapBytesFromByteArray(ref ActualMessage, 4));


				DataPack.StcOffset = SnapBytesFromByteArray(ref	ActualMessage,1)[0];
				// STC offset is capped at 100; 150 is stored as 100.
				if (DataPack.StcOffset>100)
				{
					DataPack.StcOffset = 100;
				}

				// uninitialized states
				SnapBytesFromByteArray(ref ActualMessage,3); // unused

				// Stream content follows the 3 skipped bytes.
				DataPack.StreamContent = (MXAudioStreamContent)SnapBytesFromByteArray(ref	ActualMessage,1)[0];

				// Data rate and sampling frequency take 4 bytes each.
				DataPack.DataRate = ByteArrayToULong(SnapBytesFromByteArray(ref ActualMessage, 4));
				DataPack.SamplingFrequency = ByteArrayToULong(SnapBytesFromByteArray(ref ActualMessage, 4));
				DataPack.NumberOfChannels = SnapBytesFromByteArray(ref	ActualMessage,1)[0];
				DataPack.NumberOfFrontChannels = SnapBytesFromByteArray(ref	ActualMessage,1)[0];
				DataPack.NumberOfRearChannels = SnapBytesFromByteArray(ref	ActualMessage,1)[0];
				DataPack.NumberOfLFEChannels = SnapBytesFromByteArray(ref	ActualMessage,1)[0];

				// The trailing 3 bytes are taken off and discarded.
				SnapBytesFromByteArray(ref ActualMessage,3); // unused
			}
			catch(Exception ee)
			{
				// Any read or cast exception becomes the error flag. Fields read before it keep
				// their new values.
				this.m_ErrorOccured = true;
			}
		}
		public string GetLoadText()
		{
			// Shown numbers are ids plus one; DecoderId 0 and AudioId 1 give "Getting Decoder #1
			// Audio #2...".
			return"Getting Decoder #"+(DataPack.DecoderId+1).ToString()+" Audio #"+(DataPack.AudioId+1).ToString()+"...";
		}
	}
}
