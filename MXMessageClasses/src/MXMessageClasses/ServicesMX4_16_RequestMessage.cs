/*
 * Requests one block of the service list for a decoder from an MX4_16 unit and replaces
 * DataPack.Services with the parsed block. The request payload is the decimal DecoderID followed
 * directly by the decimal BlockNumber, so decoder 1 block 3 sends "13". The service count is
 * computed from the length of the raw reply before decoding. FillMX4_16_Services then reads a
 * 4-character header and that many 81-character records through FillMX4_16_Service.
 */
using System;

using MXMessageClassesBase;
using MXMessageClasses.DataPacks;
using MXFramework;

namespace MXMessageClasses
{
    public class ServicesMX4_16_RequestMessage : MXMessageBase, IMXMessage
    {
        #region Service Building Functions.

        /// <summary>
        /// Record layout: MCD flag (1 decimal char); SMPTE time, CAS and service id (4 hex chars
        /// each); PID count and type (2 hex each); then the elementary stream list and provider (32
        /// chars each, with trailing spaces removed). That makes 81 characters in all.
        /// </summary>
        private void FillMX4_16_Service(ref byte[] Str, out MXService CurrMXService)
        {
            uint SmpteTime;
            string Provider;
            uint NumOfCurrPids, Type;
            string ElementaryStreamList;
            uint Cas;
            bool MCDMode;
            if (GetNumberFromDecCharByteArray(SnapBytesFromByteArray(ref Str, 1)) == 0)
                MCDMode = false;
            else
                MCDMode = true;
            SmpteTime = GetNumberFromHexCharByteArray(SnapBytesFromByteArray(ref Str, 4));
            Cas = GetNumberFromHexCharByteArray(SnapBytesFromByteArray(ref Str, 4));
            uint ServiceId = GetNumberFromHexCharByteArray(SnapBytesFromByteArray(ref Str, 4));
            NumOfCurrPids = GetNumberFromHexCharByteArray(SnapBytesFromByteArray(ref Str, 2));
            Type = GetNumberFromHexCharByteArray(SnapBytesFromByteArray(ref Str, 2));
            ElementaryStreamList = DeleteSpacesInTheEnd(ByteArrayToString(SnapBytesFromByteArray(ref Str, 32)));
            Provider = DeleteSpacesInTheEnd(ByteArrayToString(SnapBytesFromByteArray(ref Str, 32)));

            CurrMXService = new MXService(ServiceId, SmpteTime, Provider, NumOfCurrPids, ElementaryStreamList, Type, Cas, MCDMode);
        }
        private void FillMX4_16_Services(ref byte[] DecodedMsg, int CurrNumOfServices)
        {
            uint Decoder = GetNumberFromDecCharByteArray(SnapBytesFromByteArray(ref DecodedMsg, 1));
            DataPack.TotalNumOfServices = (GetNumberFromDecCharByteArray(SnapBytesFromByteArray(ref DecodedMsg, 2)));
            uint Block = (GetNumberFromDecCharByteArray(SnapBytesFromByteArray(ref DecodedMsg, 1)));
            // A decoder or block mismatch sets the error flag, but the block is still parsed.
            if (Decoder != DataPack.DecoderID)
                m_ErrorOccured = true;
            if (Block != DataPack.BlockNumber)
                m_ErrorOccured = true;

            // Clearing first means each load holds just the current block, not the blocks loaded
            // before.
            DataPack.Services.Clear();
            MXService CurrMXService;
            for (int Ctr = 0; Ctr < CurrNumOfServices; Ctr++)
            {
                FillMX4_16_Service(ref DecodedMsg, out CurrMXService);
                DataPack.Services.AddService(CurrMXService);
            }
        }

        private int GetNumOfMX4_16_Services(int Size)
        {
            // A raw reply of 263 bytes gives (263 - 20) / 81 = 3 services; integer division drops
            // any remainder.
            int Des = (Size - 20) / 81;
            return Des;
        }

        #endregion

        #region Variables.
        
        public MXServiceDataPack DataPack = new MXServiceDataPack();
        
        #endregion

        public ServicesMX4_16_RequestMessage()
		{
		}

        #region IMXMessage Members

        public byte[] SaveToMXMessageString()
        {
            return GenerateMXMessage(MXMessageType.Request, MXMessageActualMode.ServicesIdList, StringToByteArray(DataPack.DecoderID.ToString() + DataPack.BlockNumber.ToString()), MXType.MX4_16);
        }

        public void LoadFromMXMessageResponseString(byte[] Str)
        {
            try
            {
                MXType MsgOrigin;
                MXMessageActualMode ActualMode;
                MXMessageType Type;
                // The count comes from the raw Str, so the 20 subtracted there covers every
                // non-record byte of the undecoded message.
                int CurrNumOfServices = GetNumOfMX4_16_Services(Str.Length);
                byte[] DecodedMsg;
                DecodeMXMessage(Str, out Type, out ActualMode, out DecodedMsg, out MsgOrigin);
                if (m_Busy) return;
                FillMX4_16_Services(ref DecodedMsg, CurrNumOfServices);
            }
            catch
            {
                m_ErrorOccured = true;
            }
        }

        public string GetLoadText()
        {
            return "Getting Services: Decoder #" + (DataPack.DecoderID + 1).ToString() + " Block #" + DataPack.BlockNumber + "...";
        }

        #endregion
    }
}
