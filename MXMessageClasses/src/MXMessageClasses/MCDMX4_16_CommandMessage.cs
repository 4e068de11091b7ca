/*
 * Sends the MCD configuration of one CAM slot to an MX4_16 unit and checks the reply.
 * SaveToMXMessageString builds a string in which each character carries one byte-sized value, then
 * converts it with StringToByteArray. The values come from DataPack and from DataPack.Cam indexed
 * by SlotID. Every entry of the service list, and of each service's PID list, is written up to the
 * MAX_MCD constants, whatever the current counts say.
 */
using System;

using MXMessageClassesBase;
using MXMessageClasses.DataPacks;
using MXFramework;

namespace MXMessageClasses
{
	public class MCDMX4_16_CommandMessage : MXMessageBase , IMXMessage
	{
		#region Variabls.

        public MX4_16_MCDDataPack DataPack = new MX4_16_MCDDataPack();
		#endregion

		#region Constructor & Destructor.

		public MCDMX4_16_CommandMessage()
        {
        }
        public MCDMX4_16_CommandMessage(MX4_16_MCDDataPack ToSendData)
        {
            DataPack = ToSendData;
        }
		#endregion

		#region IMXMessage Members

		public byte[] SaveToMXMessageString()
        {
            string TempStr = ""; 
            int Ctr;
            int Ctr2;
            TempStr += Convert.ToChar(DataPack.SlotID).ToString();
            TempStr += Convert.ToChar(BoolToInt(DataPack.MCDMode)).ToString();
            TempStr += Convert.ToChar(MXInputTypeConvertor.MXInputTypeToInt(DataPack.MCDInput)).ToString();
            // SlotID must be a valid index into DataPack.Cam.
            TempStr += Convert.ToChar(DataPack.Cam[DataPack.SlotID].MaxServInSlot).ToString();
            TempStr += Convert.ToChar(DataPack.Cam[DataPack.SlotID].CurrServInSlot).ToString();
            for (Ctr=0;Ctr < MX4_16_MCDServList.MAX_MCD_SERV_LIST;Ctr++)
            {
                // 16-bit values are split high byte then low byte: ServiceID 4660 (0x1234) gives
                // 4660 / 256 = 18 (0x12) and 4660 % 256 = 52 (0x34).
                TempStr += Convert.ToChar(DataPack.Cam[DataPack.SlotID].ServList[Ctr].ServiceID/256).ToString();
                TempStr += Convert.ToChar(DataPack.Cam[DataPack.SlotID].ServList[Ctr].ServiceID%256).ToString();
                TempStr += Convert.ToChar(DataPack.Cam[DataPack.SlotID].ServList[Ctr].NumberOfCurrPids).ToString();
                for (Ctr2=0;Ctr2 < MX4_16_MCDServList.MAX_MCD_ES_LIST;Ctr2++)
                {
                    TempStr += Convert.ToChar(DataPack.Cam[DataPack.SlotID].ServList[Ctr].PidList[Ctr2].PID / 256).ToString();
                    TempStr += Convert.ToChar(DataPack.Cam[DataPack.SlotID].ServList[Ctr].PidList[Ctr2].PID % 256).ToString();
                    TempStr += Convert.ToChar(DataPack.Cam[DataPack.SlotID].ServList[Ctr].PidList[Ctr2].Type / 256).ToString();
                    TempStr += Convert.ToChar(DataPack.Cam[DataPack.SlotID].ServList[Ctr].PidList[Ctr2].Type % 256).ToString();
                }
            }
            return GenerateMXMessage(MXMessageType.Command, MXMessageActualMode.MCD, StringToByteArray(TempStr), MXType.MX4_16);
        }

		public void LoadFromMXMessageResponseString(byte[] Str) 
        {
            // The flag is cleared first, then set if the reply is not ReplyOK or does not carry
            // the MCD mode; no busy check is made.
            m_ErrorOccured = false;
            MXType MsgOrigin;
            byte[] DecodedMsg;
            MXMessageType Type;
            MXMessageActualMode ActualMode;
            DecodeMXMessage(Str, out Type, out ActualMode, out DecodedMsg, out MsgOrigin);
            if(Type != MXMessageType.ReplyOK)
                m_ErrorOccured = true;
            if (ActualMode != MXMessageActualMode.MCD)
                m_ErrorOccured = true;
		}
		
		public string GetLoadText()
		{
            return "Setting Unit MCD Information Slot " + DataPack.SlotID.ToString() + "...";
		}
		#endregion
	}
}
