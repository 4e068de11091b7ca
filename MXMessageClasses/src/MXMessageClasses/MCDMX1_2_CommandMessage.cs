/*
 * Builds the MX1_2 Command for the MCD mode for the one CAM slot selected by DataPack.SlotID. The
 * payload is built as a string with one char per field and converted by StringToByteArray before
 * GenerateMXMessage frames it. The header carries MCD mode, input, slot id and a pad byte, then
 * that slot's maximum and current service counts, decoding mode and ES filter mode. When the
 * filter mode is ES_AUTO_FILTER_MODE_NOT_PRESENT, services are written in a nested per-service
 * layout. Otherwise SaveToPidsAndServicesToMXMessageNewString writes a flat PID table followed by
 * a service table. The reply check resets the error flag and then judges both the reply type and
 * the device mode.
 */
using System;
using System.Text;
using MXMessageClassesBase;
using MXMessageClasses.DataPacks;
using MXFramework;

namespace MXMessageClasses
{
    /// <summary>
    /// Converts From MCD Data Settings to MXMessage Info
    /// </summary>
    public class MCDMX1_2_CommandMessage : MXMessageBase, IMXMessage
    {
       /// <summary>
       /// Holds MCD Encoder Settings
       /// </summary>
        public MX1_2_MCDDataPack DataPack = new MX1_2_MCDDataPack();

        /// <summary>
        /// Constructor
        /// </summary>
        public MCDMX1_2_CommandMessage()
            : base ()
        {            
        }

        /// <summary>
        /// Constructor with data initialization
        /// </summary>
        /// <param name="ToSendData">To Send Data</param>
        public MCDMX1_2_CommandMessage(MX1_2_MCDDataPack ToSendData)
            : base ()
        {
            // Replaces the data pack created by the field initializer with the caller's settings.
            this.DataPack = ToSendData;
        }

        /// <summary>
        /// Converts MCD Encoder Settings To MXMessage Info
        /// </summary>
        /// <returns>MXBinaryMessage Info</returns>
        public byte[] SaveToMXMessageString()
        {
            int CamsIter, ServListIter;
            string SendData = "";
            SendData += ((char)this.MX1_2_BoolToInt(this.DataPack.MCDMode)).ToString();
            SendData += ((char)this.DataPack.MCDInput).ToString();
            SendData += ((char)this.DataPack.SlotID).ToString();
            SendData += MXMessageBase.ByteArrayToString(new byte[1]);
            // Every per-slot field is read from Cam[SlotID], so SlotID must be a valid index into
            // Cam.
            SendData += ((char)this.DataPack.Cam[this.DataPack.SlotID].MaxServInSlot).ToString();
            SendData += ((char)this.DataPack.Cam[this.DataPack.SlotID].CurrServInSlot).ToString();
            SendData += ((char)(byte)this.DataPack.Cam[this.DataPack.SlotID].MCDDecMode).ToString();
            SendData += ((char)(byte)this.DataPack.Cam[this.DataPack.SlotID].MCDEsFilter).ToString();
            if (MX1_2_MCDEsFilterMode.ES_AUTO_FILTER_MODE_NOT_PRESENT == this.DataPack.Cam[this.DataPack.SlotID].MCDEsFilter)
            {
                // The loop runs MAX_MCD_SERV_PER_SLOT + 1 times and writes every entry in that
                // range, used or not. Each service is a 2-char id, a 32-char padded name, a PID
                // count and a pad char. These are followed by MAX_MCD_ES_PER_SRV + 1 PID entries
                // of 4 chars each (PID, then original type).
                for (CamsIter = 0; CamsIter < ( MX1_2_MCDServList.MAX_MCD_SERV_PER_SLOT + 1); CamsIter++)
                {
                    // 16-bit values are split high byte first. For example, ServiceID 0x1234
                    // becomes the char 0x12 followed by 0x34.
                    SendData += ((char)(this.DataPack.Cam[this.DataPack.SlotID].ServList[CamsIter].ServiceID / 0x100)).ToString();
                    SendData += ((char)(this.DataPack.Cam[this.DataPack.SlotID].ServList[CamsIter].ServiceID % 0x100)).ToString();
                    // A null name is replaced by "" inside the data pack itself, so serializing
                    // changes the pack.
                    if (null == this.DataPack.Cam[this.DataPack.SlotID].ServList[CamsIter].ServiceName)
                        this.DataPack.Cam[this.DataPack.SlotID].ServList[CamsIter].ServiceName = "";
                    SendData += this.StringPadder(this.DataPack.Cam[this.DataPack.SlotID].ServList[CamsIter].ServiceName, 32);
                    SendData += ((char)this.DataPack.Cam[this.DataPack.SlotID].ServList[CamsIter].NumberOfCurrPids).ToString();
                    SendData += MXMessageBase.ByteArrayToString(new byte[1]);
                    for (ServListIter = 0; ServListIter < ( MX1_2_MCDServList.MAX_MCD_ES_PER_SRV + 1); ServListIter++)
                    {
                        SendData += ((char)(this.DataPack.Cam[this.DataPack.SlotID].ServList[CamsIter].PidList[ServListIter].PID / 0x100)).ToString();
                        SendData += ((char)(this.DataPack.Cam[this.DataPack.SlotID].ServList[CamsIter].PidList[ServListIter].PID % 0x100)).ToString();
                        SendData += ((char)(this.DataPack.Cam[this.DataPack.SlotID].ServList[CamsIter].PidList[ServListIter].OrigType / 0x100)).ToString();
                        SendData += ((char)(this.DataPack.Cam[this.DataPack.SlotID].ServList[CamsIter].PidList[ServListIter].OrigType % 0x100)).ToString();
                    }
                }
            }
            else
            { 
                SaveToPidsAndServicesToMXMessageNewString(ref SendData, this.DataPack.Cam[this.DataPack.SlotID]);
            }

            return GenerateMXMessage(MXMessageType.Command, MXMessageActualMode.MCD, StringToByteArray(SendData), MXType.MX1_2);
        }

        /// <summary>
        /// Writes the flat layout into the caller's string through ref. It first writes up to
        /// MAX_PIDS_LIST PID entries of 8 chars each and pads them with zero entries to exactly
        /// MAX_PIDS_LIST. It then writes MAX_MCD_SERVICE_LIST service headers.
        /// </summary>
        private void SaveToPidsAndServicesToMXMessageNewString(ref string ToSendData, MX1_2_CamClass cam)
        {
            int PidsCount = 0;
            int SrvListIter = 0;
            for (; SrvListIter < MX1_2_MCDServList.MAX_MCD_SERVICE_LIST; SrvListIter++)
            {
                // A ServiceID of 0 ends the scan, so services after the first zero id contribute
                // no PID entries.
                if (0 == cam.ServList[SrvListIter].ServiceID)
                {
                    break;
                }

                // At most NumberOfCurrPids PIDs are taken from a service, and the inner loop stops
                // early at the first PID of 0.
                for (int j = 0; j < cam.ServList[SrvListIter].NumberOfCurrPids; j++)
                {
                    if (0 == cam.ServList[SrvListIter].PidList[j].PID)
                    {
                        break;
                    }

                    ToSendData += ((char)(cam.ServList[SrvListIter].ServiceID / 0x100)).ToString();
                    ToSendData += ((char)(cam.ServList[SrvListIter].ServiceID % 0x100)).ToString();
                    ToSendData += ((char)(cam.ServList[SrvListIter].PidList[j].PID / 0x100)).ToString();
                    ToSendData += ((char)(cam.ServList[SrvListIter].PidList[j].PID % 0x100)).ToString();
                    ToSendData += ((char)(cam.ServList[SrvListIter].PidList[j].OrigType / 0x100)).ToString();
                    ToSendData += ((char)(cam.ServList[SrvListIter].PidList[j].OrigType % 0x100)).ToString();
                    // The service's index in ServList is stored as the seventh char and a zero
                    // char ends the entry. Each entry is 2+2+2+1+1 = 8 chars.
                    ToSendData += (char)SrvListIter;
                    ToSendData += '\0';

                    PidsCount++;

                    // The cap is tested inside the PID loop and again after it, so both loops stop
                    // once MAX_PIDS_LIST entries have been written.
                    if (MX1_2_MCDPIDsList.MAX_PIDS_LIST == PidsCount)
                    {
                        break;
                    }
                }

                if (MX1_2_MCDPIDsList.MAX_PIDS_LIST == PidsCount)
                {
                    break;
                }
            }

            // Zero entries of 8 chars pad the table to a constant length. For example, with 5
            // entries written, MAX_PIDS_LIST − 5 zero entries follow.
            while (PidsCount < MX1_2_MCDPIDsList.MAX_PIDS_LIST)
            {
                for (int j = 0; j < 8; j++)
                {
                    ToSendData += '\0';
                }

                PidsCount++;
            }

            // This service table covers every index up to MAX_MCD_SERVICE_LIST, including entries
            // with id 0 that the PID scan stopped at.
            for (SrvListIter = 0; SrvListIter < MX1_2_MCDServList.MAX_MCD_SERVICE_LIST; SrvListIter++)
            {
                ToSendData += ((char)(cam.ServList[SrvListIter].ServiceID / 0x100)).ToString();
                ToSendData += ((char)(cam.ServList[SrvListIter].ServiceID % 0x100)).ToString();
                if (null == cam.ServList[SrvListIter].ServiceName)
                    cam.ServList[SrvListIter].ServiceName = "";
                ToSendData += this.StringPadder(cam.ServList[SrvListIter].ServiceName, 32);
                ToSendData += ((char)cam.ServList[SrvListIter].NumberOfCurrPids).ToString();
                ToSendData += MXMessageBase.ByteArrayToString(new byte[1]); 
            }
        }

        /// <summary>
        /// Loads the MX Message Response String
        /// </summary>
        /// <param name="Str"></param>
        public void LoadFromMXMessageResponseString(byte[] Str)
        {
            // The flag is reset first, so the result reflects only this reply.
            this.m_ErrorOccured = false;
            MXType CurrMxType;
            byte[] CurrMessageData;
            MXMessageType CurrMessageType;
            MXMessageActualMode CurrDeviceType;
            DecodeMXMessage(Str, out CurrMessageType, out CurrDeviceType, out CurrMessageData, out CurrMxType);

            if (CurrMessageType != MXMessageType.ReplyOK)
                this.m_ErrorOccured = true;
            // A reply from another device mode also counts as an error, even when its type is
            // ReplyOK.
            if (CurrDeviceType != MXMessageActualMode.MCD)
                this.m_ErrorOccured = true;
        }

        /// <summary>
        /// Returns the load text
        /// </summary>
        /// <returns>Load Text</returns>
        public string GetLoadText()
        {
            return ("Setting Unit MCD Information Slot " + this.DataPack.SlotID.ToString() + "...");
        }
    }
}
