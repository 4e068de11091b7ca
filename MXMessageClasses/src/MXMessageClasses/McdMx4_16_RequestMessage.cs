/*
 * Requests the MCD settings of one slot from an MX4_16 unit. The request payload is the single
 * slot byte. The reply is read front to front in order through SnapBytesFromByteArray: slot id,
 * MCD mode, input type, then the slot's CAM record, which holds two counts and a fixed number of
 * service entries. Each service entry has its own fixed number of PID entries. Any exception while
 * parsing is turned into the error flag.
 */
using System;
using MXMessageClassesBase;
using MXMessageClasses.DataPacks;
using MXFramework;

namespace MXMessageClasses
{
	public class MCDMX4_16_RequestMessage : MXMessageClassesBase.MXMessageBase, MXFramework.IMXMessage
	{
        private void FillPidList(ref MXMessageClasses.DataPacks.MCDPidList PidList, ref System.Byte[] Str)
        {
            // Two consecutive bytes form a big-endian value. For example, 0x01 followed by 0x02
            // gives 258. Type is read the same way.
            PidList.PID = SnapBytesFromByteArray(ref Str, 1)[0] * 256;
            PidList.PID += SnapBytesFromByteArray(ref Str, 1)[0];
            PidList.Type = SnapBytesFromByteArray(ref Str, 1)[0] * 256;
            PidList.Type += SnapBytesFromByteArray(ref Str, 1)[0];
        }
        private void FillServList(ref MXMessageClasses.DataPacks.MX4_16_MCDServList SrvList, ref System.Byte[] Str)
        {
            SrvList.ServiceID = SnapBytesFromByteArray(ref Str, 1)[0]*256;
            SrvList.ServiceID += SnapBytesFromByteArray(ref Str, 1)[0];
            SrvList.NumberOfCurrPids = SnapBytesFromByteArray(ref Str, 1)[0];
            // All MAX_MCD_ES_LIST entries are read whatever NumberOfCurrPids holds, so each
            // service entry has a fixed size in the reply.
            for (int i = 0; i < MXMessageClasses.DataPacks.MX4_16_MCDServList.MAX_MCD_ES_LIST; i++)
                FillPidList(ref SrvList.PidList[i], ref Str);
        }
        private void FillMCDSlot(ref MXMessageClasses.DataPacks.MX4_16_CamClass Cam, ref System.Byte[] Str)
        {
            Cam.MaxServInSlot = SnapBytesFromByteArray(ref Str, 1)[0];
            Cam.CurrServInSlot = SnapBytesFromByteArray(ref Str, 1)[0];
            // All MAX_MCD_SERV_LIST service entries are read whatever CurrServInSlot says.
            for (int i = 0; i < MXMessageClasses.DataPacks.MX4_16_MCDServList.MAX_MCD_SERV_LIST; i++)
                FillServList(ref Cam.ServList[i], ref Str);
        }

		public MX4_16_MCDDataPack DataPack = new MX4_16_MCDDataPack();
		
		public MCDMX4_16_RequestMessage()
		{}
		/// <summary>
		/// Sets the slot that SaveToMXMessageString sends and that GetLoadText reports.
		/// </summary>
		public MCDMX4_16_RequestMessage(int Slot)
		{
			DataPack.SlotID = Slot;
		}
		public System.Byte[] SaveToMXMessageString()
		{
            System.Byte[] SendData = new System.Byte[1];
			// Only one byte is sent, so the slot id must fit in 0 to 255.
			SendData[0] = ((System.Byte)(DataPack.SlotID));
			return base.GenerateMXMessage(MXMessageType.Request,MXMessageActualMode.MCD,SendData,MXType.MX4_16);
		}
		public void LoadFromMXMessageResponseString(System.Byte[] Str)
		{
            try
            {
                MXFramework.MXType UnitType;
                MXMessageType MessageType;
                MXMessageActualMode MessageActualMode;
                System.Byte[] ResponseMessage;
                DecodeMXMessage(Str, out MessageType, out MessageActualMode, out ResponseMessage, out UnitType);
                // A busy reply sets both flags and leaves DataPack as it was.
                if (MessageType == MXMessageType.Busy)
                {
                    m_Busy = true;
                    m_ErrorOccured = true;
                    return;
                }
                DataPack.SlotID = SnapBytesFromByteArray(ref ResponseMessage, 1)[0];
                DataPack.MCDMode = IntToBool(SnapBytesFromByteArray(ref ResponseMessage, 1)[0]);
                DataPack.MCDInput = MXFramework.MXInputTypeConvertor.IntToMXInputType(SnapBytesFromByteArray(ref ResponseMessage, 1)[0]);
                // The slot id from the reply, not the one requested, selects the Cam entry. An id
                // outside the Cam array throws, and the catch below turns that into an error.
                FillMCDSlot(ref DataPack.Cam[DataPack.SlotID], ref ResponseMessage);
            }
            catch
            {
                // Fields already assigned before the failure, such as SlotID, keep their new
                // values.
                m_ErrorOccured = true;
            }
		}
		public System.String GetLoadText()
		{
			return "Getting Unit MCD Information Slot "+DataPack.SlotID.ToString()+"...";
		}
	}
}
