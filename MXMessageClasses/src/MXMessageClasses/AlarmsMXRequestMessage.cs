/*
 * Builds the alarm request and turns the alarm reply into general and per-decoder alarm text. The
 * request has an empty payload. The reply is a run of records, each with a 3-byte decoder
 * identifier, one separator byte that must be Space, and alarm text ending at a zero byte. Decoder
 * 0 records go to a local general list. Other records go into two parallel lists, where index i of
 * each belongs to the same alarm. These are then regrouped into DataPack by decoder number.
 * Problems set m_ErrorOccured instead of throwing.
 */
using System;
using MXMessageClassesBase;
using System.Collections;
using MXMessageClasses.DataPacks;
using MXFramework;

namespace MXMessageClasses
{
	public class AlarmsMXRequestMessage : MXMessageBase, IMXMessage
	{
		// 3 bytes for decoder number
		private const int KAlarmBelongsToLength = 3;
		/// <summary>
		/// Alarm text bytes, one entry per alarm, matching AlarmsDecoderNumber by index. Nothing in
		/// this class clears either list, so they keep growing across loads on one instance.
		/// </summary>
		private ArrayList DecoderAlarms = new ArrayList();
		private ArrayList AlarmsDecoderNumber = new ArrayList();
		/// <summary>
		/// Anything but 3 bytes throws, and the caller's catch turns that into the error flag. Only
		/// the first byte is used: 0x00 gives 0 (a general alarm), and any other value goes through
		/// CharByteHexDigitToDecValue.
		/// </summary>
		private int GetDecoderNumFromByteArray(byte[] DecoderIdentifier)
		{
			if (DecoderIdentifier.Length != KAlarmBelongsToLength)
				throw new Exception("The decoder identifier in the message isn't in the proper length!");

			if (DecoderIdentifier[0] == 0x00)
				return 0;
			else
			return (int)CharByteHexDigitToDecValue(DecoderIdentifier[0]);
		}

		// if no alarms return null
		private string[] GetDecoderAlarms(int DecoderNumber)
		{
			int NumberOfDecoderAlarms = 0;
			int i ;
			foreach (int key in AlarmsDecoderNumber)
				if (key == DecoderNumber)
					NumberOfDecoderAlarms++;

			if (NumberOfDecoderAlarms == 0)
				return null;

			string[] Arr = new string[NumberOfDecoderAlarms];
			int CurrString = 0;
			for (i = 0; i < AlarmsDecoderNumber.Count; i++)
			{
				if ((int)AlarmsDecoderNumber[i] == DecoderNumber)
				{
					Arr[CurrString] = ByteArrayToString((byte[])DecoderAlarms[i]);
					CurrString++;
				}
			}
			return Arr;
		}
			

		public MXAlarmDataPack DataPack = new MXAlarmDataPack();

		public AlarmsMXRequestMessage()
		{
			DecoderAlarms = new ArrayList();
			AlarmsDecoderNumber = new ArrayList();
		}

		public byte[] SaveToMXMessageString()
		{
			// The alarm request has no payload and is sent as MX4_16.
			return GenerateMXMessage(MXMessageType.Request, MXMessageActualMode.AlarmContrast, new byte[0],MXType.MX4_16);
		}

		public void LoadFromMXMessageResponseString(byte[] Str)
		{
			try
			{
				MXMessageActualMode ActualMode;
				MXMessageType MessageType;
				MXType Type;
				byte[] ActualMessage;
				// Mode and type are not checked here; only the body in ActualMessage is parsed.
				DecodeMXMessage(Str, out MessageType, out ActualMode, out ActualMessage, out Type);

				ArrayList GeneralAlarms = new ArrayList();

				// Each pass takes one record off the front of ActualMessage. An error ends the
				// loop after the current pass.
				while ( (ActualMessage.Length > 0) && (!m_ErrorOccured))
				{
					byte[] DecoderIdentifier = SnapBytesFromByteArray(ref ActualMessage, 3);
					byte ReservedChar = SnapBytesFromByteArray(ref ActualMessage, 1)[0];
					// A wrong separator flags the error, but this record's text is still read and
					// stored before the loop stops.
					if (ReservedChar != (byte)MXMessageCharCode.Space)
						m_ErrorOccured = true;

					byte[]AlarmText = SnapBytesFromByteArrayUntilByte(ref ActualMessage, (byte)0);
					if (AlarmText == null)
						m_ErrorOccured = true;
					else
					{
						int DecoderNum = GetDecoderNumFromByteArray(DecoderIdentifier);
					

						// Decoder number 0 marks an alarm that belongs to no decoder.
						if (DecoderNum == 0)
							GeneralAlarms.Add(AlarmText);
						else
						{
							DecoderAlarms.Add(AlarmText);
							AlarmsDecoderNumber.Add(DecoderNum);
						}
					}
				}
				// DataPack is replaced only after a clean parse; otherwise it keeps its previous
				// arrays.
				if (!m_ErrorOccured)
				{
					DataPack.GeneralAlarms = new string[GeneralAlarms.Count];

					// copy the general alarms to the data pack
					for (int i = 0; i < GeneralAlarms.Count; i++)
						DataPack.GeneralAlarms[i] = ByteArrayToString((byte[])GeneralAlarms[i]);
				
					// now read all decoders

					// first count decoders
					int DecoderCount = 0;
					// The count is the highest decoder number that has alarms, so a gap does not
					// end the count: alarms for decoders 1 and 3 give three entries.
					foreach (int key in AlarmsDecoderNumber)
						if (key > DecoderCount)
							DecoderCount = key;
					
					// Slot i holds decoder i+1. Decoders with no alarms get an empty array, not
					// null, through the ?? fallback in the loop.
					DataPack.DecodersAlarms = new string[DecoderCount][];

					// now build decoders alarms
					for (int i = 0; i < DecoderCount; i++)
						DataPack.DecodersAlarms[i] = GetDecoderAlarms(i+1) ?? new string[0];
				}
			}
			catch(Exception e)
			{
				// Exceptions from reads or from GetDecoderNumFromByteArray end up here as the
				// error flag.
				m_ErrorOccured = true;
			}
		}

		public string GetLoadText()
		{
			return "Getting Alarms...";
		}
	}
}
