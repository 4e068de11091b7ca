/*
 * Sends a MUX remapping command for one MX1_2 input and checks the reply. The payload is built as
 * a string in which each character carries one byte value. It is then turned into bytes and
 * wrapped by GenerateMXMessage. LoadFromMXMessageResponseString only sets the error flag; it reads
 * no data back.
 */
using System;
using MXMessageClassesBase;
using MXMessageClasses.DataPacks;
using MXFramework;

namespace MXMessageClasses
{
	public class MX_Xtream_MUXCommandMessage : MXMessageClassesBase.MXMessageBase, MXFramework.IMXMessage
	{
		public MX_Xtream_MUXDataPack DataPack = new MX_Xtream_MUXDataPack();

		public MX_Xtream_MUXCommandMessage()
		{
		}
		public MX_Xtream_MUXCommandMessage(MX_Xtream_MUXDataPack ToSendData)
		{
			DataPack = ToSendData;
		}
		/// <summary>
		/// Layout: input id, PID count, two '0' characters, old and new service IDs (2 bytes each),
		/// then always 20 PID entries of 8 characters each. That gives 168 characters whatever
		/// PIDsNumber says, so PIDsList must have at least 20 elements.
		/// </summary>
		public System.Byte[] SaveToMXMessageString()
		{
			string SendData = "";
			SendData += ((char)DataPack.MuxInputId).ToString();
			SendData += ((char)DataPack.PIDsNumber).ToString();
			SendData += "00";
			SendData += ConvertUInt16ToString(DataPack.OldServiceID);
			SendData += ConvertUInt16ToString(DataPack.NewServiceID);
			for (int i = 0; i < 20; i++)
			{
				SendData += ConvertUInt16ToString(DataPack.PIDsList[i].OldPID);
				SendData += ConvertUInt16ToString(DataPack.PIDsList[i].NewPID);
				SendData += ((char)DataPack.PIDsList[i].Outputs).ToString();
				SendData += ((char)DataPack.PIDsList[i].Info).ToString();
				SendData += "00";
			}
			return GenerateMXMessage(MXMessageType.Command, MXMessageActualMode.MUX, MXMessageBase.StringToByteArray(SendData), MXType.MX1_2);
		}
		public void LoadFromMXMessageResponseString(System.Byte[] Str)
		{
			// The flag is cleared first so that a result from an earlier reply does not carry
			// over. Either a non-OK reply type or a reply for a mode other than MUX marks an
			// error.
			m_ErrorOccured = false;
			MXType UnitType;
			System.Byte[] Buffer;
			MXMessageType MessageType;
			MXMessageActualMode MessageActualMode;
			DecodeMXMessage(Str, out MessageType, out MessageActualMode, out Buffer, out UnitType);
			if (MessageType != MXMessageType.ReplyOK)
				m_ErrorOccured = true;
			if (MessageActualMode != MXMessageActualMode.MUX)
				m_ErrorOccured = true;
		}
		public System.String GetLoadText()
		{
			return "Setting Unit MUX Information";
		}
		/// <summary>
		/// Writes the high byte first. For example, 4660 (0x1234) gives the characters 18 and 52.
		/// </summary>
		private string ConvertUInt16ToString(ushort Value)
		{
			string Result = "";
			Result += ((char)(Value / 256)).ToString();
			Result += ((char)(Value % 256)).ToString();
			return Result;
		}
	}
}
