/*
 * Requests the MCD data for one CAM slot of an MX1_2 unit and decodes the reply into
 * MX1_2_MCDDataPack.Cam[slot]. After a four-byte header, the slot block comes in one of two
 * layouts chosen by its filter mode. The legacy layout nests PID entries inside each service. The
 * newer layout has a flat PID table followed by a zero-terminated service list, from which
 * per-service PID lists are rebuilt. All helpers read 16-bit values high byte first and advance
 * the same ref buffer, so their call order mirrors the wire layout.
 */
using System;
using System.Diagnostics;
using MXFramework;
using MXMessageClasses.DataPacks;
using MXMessageClassesBase;

namespace MXMessageClasses
{
    public class MCDMX1_2_RequestMessage : MXMessageBase, IMXMessage
    {
        private void FillPidList(ref MCDPidList PidList, ref byte[] Str)
        {
            // High byte first: bytes 0x01 0x02 give 0x0102, which is 258.
            PidList.PID = 256 * SnapBytesFromByteArray(ref Str, 1)[0];
            PidList.PID += SnapBytesFromByteArray(ref Str, 1)[0];
            PidList.Type = 256 * SnapBytesFromByteArray(ref Str, 1)[0];
            PidList.Type += SnapBytesFromByteArray(ref Str, 1)[0];            
        }

        /// <summary>
        /// Legacy service block: a 2-byte id, a 32-byte name, a PID count byte and one skipped
        /// byte, then MAX_MCD_ES_PER_SRV + 1 four-byte PID entries, all of which are read whatever
        /// the count says.
        /// </summary>
        private void FillServList(ref MX1_2_MCDServList SrvList, ref byte[] Str)
        {
            SrvList.ServiceID = 256 * SnapBytesFromByteArray(ref Str, 1)[0];
            SrvList.ServiceID += SnapBytesFromByteArray(ref Str, 1)[0];
            SrvList.ServiceName = ByteArrayToString(SnapBytesFromByteArray(ref Str, 32));
            SrvList.NumberOfCurrPids = SnapBytesFromByteArray(ref Str, 1)[0];
            SnapBytesFromByteArray(ref Str, 1);
            for (int i = 0; i < DataPacks.MX1_2_MCDServList.MAX_MCD_ES_PER_SRV + 1; i++)
                FillPidList(ref SrvList.PidList[i], ref Str);
        }

        /// <summary>
        /// A flat PID table entry is 8 bytes: service id, PID, type, service list index and a
        /// reserved byte.
        /// </summary>
        private void FillNewPidsEntry(ref MX1_2_MCDPIDsList entry, ref byte[] Str)
        {
            entry.ServiceId = (ushort)(256 * SnapBytesFromByteArray(ref Str, 1)[0]);
            entry.ServiceId += SnapBytesFromByteArray(ref Str, 1)[0];
            entry.PID = (ushort)(256 * SnapBytesFromByteArray(ref Str, 1)[0]);
            entry.PID += SnapBytesFromByteArray(ref Str, 1)[0];
            entry.Type = (ushort)(256 * SnapBytesFromByteArray(ref Str, 1)[0]);
            entry.Type += SnapBytesFromByteArray(ref Str, 1)[0];
            entry.SrvListIndex = SnapBytesFromByteArray(ref Str, 1)[0];
            entry.reserved = SnapBytesFromByteArray(ref Str, 1)[0];               
        }

        /// <summary>
        /// Reads the same 36-byte header as the legacy service block but no nested PID entries;
        /// those come from the flat table instead.
        /// </summary>
        private void FillNewServiceEntry(ref MX1_2_MCDServList SrvList, ref byte[] Str)
        {
            SrvList.ServiceID = 256 * SnapBytesFromByteArray(ref Str, 1)[0];
            SrvList.ServiceID += SnapBytesFromByteArray(ref Str, 1)[0];
            SrvList.ServiceName = ByteArrayToString(SnapBytesFromByteArray(ref Str, 32));
            SrvList.NumberOfCurrPids = SnapBytesFromByteArray(ref Str, 1)[0];
            SnapBytesFromByteArray(ref Str, 1);
        }

        /// <summary>
        /// Scans the whole flat table and appends every entry whose ServiceId matches, in table
        /// order, setting OrigType and Type to the same value; PidList must have room for all
        /// matches.
        /// </summary>
        private void BuildPidsListPerService(ref MX1_2_MCDServList SrvList, MX1_2_MCDPIDsList[] PidsList)
        {
            int SerPidsCount = 0;
            for (int i = 0; i < MX1_2_MCDPIDsList.MAX_PIDS_LIST; i++)
            {
                if (SrvList.ServiceID != PidsList[i].ServiceId)
                    continue;
                SrvList.PidList[SerPidsCount].PID = PidsList[i].PID;
                SrvList.PidList[SerPidsCount].OrigType = PidsList[i].Type;
                SrvList.PidList[SerPidsCount].Type = PidsList[i].Type;
                SerPidsCount++;
            }

            // A count that disagrees with the service header is only logged, and the counted value
            // wins.
            if (SrvList.NumberOfCurrPids != SerPidsCount)
                System.Diagnostics.Debug.WriteLine("Incorrect Number of CurrPids");
            SrvList.NumberOfCurrPids = SerPidsCount;
        }

        private void FillMCDSlot(ref MX1_2_CamClass Cam, ref byte[] Str)
        {
            Cam.MaxServInSlot = SnapBytesFromByteArray(ref Str, 1)[0];
            Cam.CurrServInSlot = SnapBytesFromByteArray(ref Str, 1)[0];
            Cam.MCDDecMode = (MX1_2_MCDDecMode)SnapBytesFromByteArray(ref Str, 1)[0];
            Cam.MCDEsFilter = (MX1_2_MCDEsFilterMode)SnapBytesFromByteArray(ref Str, 1)[0];


            // The filter mode byte selects the layout, so it must be read before any service data.
            if (MX1_2_MCDEsFilterMode.ES_AUTO_FILTER_MODE_NOT_PRESENT == Cam.MCDEsFilter) // old MCD
            {
                for (int ServId = 0; ServId < MX1_2_MCDServList.MAX_MCD_SERV_PER_SLOT + 1; ServId++)
                    FillServList(ref Cam.ServList[ServId], ref Str);
            }
            else
            {
                // The flat PID table comes before the service list and must be read first because
                // BuildPidsListPerService needs it.
                for (int i = 0; i < MX1_2_MCDPIDsList.MAX_PIDS_LIST; i++)
                {
                    FillNewPidsEntry(ref Cam.PidsList[i], ref Str);
                }

                for (int i = 0; i < MX1_2_MCDServList.MAX_MCD_SERVICE_LIST; i++)
                {
                    FillNewServiceEntry(ref Cam.ServList[i], ref Str);
                    // A service id of 0 ends the list: the entries after it are not read, and the
                    // zero entry's header is already stored in ServList[i].
                    if (0 == Cam.ServList[i].ServiceID)
                        break;
                    BuildPidsListPerService(ref Cam.ServList[i], Cam.PidsList);
                }
            }
        }
                
        public MX1_2_MCDDataPack DataPack = new MX1_2_MCDDataPack();

        public MCDMX1_2_RequestMessage()
        {
        }

        public MCDMX1_2_RequestMessage(int Slot)
        {
            DataPack.SlotID = Slot;
        }

        public byte[] SaveToMXMessageString()
        {
            byte[] MsgData = new byte[4];

            // SlotID is cast to a byte, so only its low eight bits are sent.
            MsgData[0] = (byte)DataPack.SlotID;

            return GenerateMXMessage(MXMessageType.Request,
                                     MXMessageActualMode.MCD, MsgData, MXType.MX1_2);
        }

        public void LoadFromMXMessageResponseString(byte[] Str)
        {
            try
            {
                MXType MxType;
                MXMessageType MessageType;
                MXMessageActualMode ActualMode;
                byte[] MessageData;

                DecodeMXMessage(Str, out MessageType, out ActualMode, out MessageData, out MxType);

                // A busy reply sets both the busy and error flags and leaves DataPack untouched.
                if (MessageType == MXMessageType.Busy)
                {
                    m_Busy = true;
                    m_ErrorOccured = true;
                    return;
                }

                DataPack.MCDMode = MX1_2_IntToBool(SnapBytesFromByteArray(ref MessageData, 1)[0]);
                DataPack.MCDInput = SnapBytesFromByteArray(ref MessageData, 1)[0];
                // The slot id in the reply replaces the requested one and, after one skipped byte,
                // picks which Cam entry is filled.
                DataPack.SlotID = SnapBytesFromByteArray(ref MessageData, 1)[0];
                SnapBytesFromByteArray(ref MessageData, 1);
                FillMCDSlot(ref DataPack.Cam[DataPack.SlotID], ref MessageData);
            }
            catch (System.Exception)
            {
                m_ErrorOccured = true;
            }
        }
 

        public string GetLoadText()
        {
            return "Getting Unit MCD Information Slot " + DataPack.SlotID.ToString() + "...";
        }
    }
}
