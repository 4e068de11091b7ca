/*
 * Requests the settings of one MX1_2 private-data channel and reads them into DataPack. The
 * request is four bytes, the first being DataChannelId. The reply must echo that id in its first
 * byte; only then are the remaining 11 bytes parsed. The class also exposes its error and busy
 * flags through properties.
 */
using System;
using MXFramework;

namespace MXMessageClasses
{
    public class PrivateDataMX1_2_RequestMessage : MXMessageClassesBase.MXMessageBase, IMXMessage
    {
        #region Variables.

        public MX1_2_PrivateDataDataPack DataPack = new MX1_2_PrivateDataDataPack();

        #endregion

        public PrivateDataMX1_2_RequestMessage()
        {
        }

        #region IMXMessage Members

        public byte[] SaveToMXMessageString()
        {
            byte[] MsgInfo = new byte[4];
            MsgInfo[0] = DataPack.DataChannelId;

            return GenerateMXMessage(MXMessageClassesBase.MXMessageType.Request, MXMessageClassesBase.MXMessageActualMode.PrvData, MsgInfo, MXType.MX1_2);
        }

        /// <summary>
        /// There is no try/catch here, so a reply too short for these reads throws to the caller
        /// instead of setting the error flag.
        /// </summary>
        public void LoadFromMXMessageResponseString(byte[] Str)
        {
            MXType MsgOrigin;
            byte[] DecodedMsg;
            MXMessageClassesBase.MXMessageActualMode ActualMode;
            MXMessageClassesBase.MXMessageType Type;
            DecodeMXMessage(Str, out Type, out ActualMode, out DecodedMsg, out MsgOrigin);
            // A Busy reply sets both the busy and error flags, and nothing is parsed.
            if (Type == MXMessageClassesBase.MXMessageType.Busy)
            {
                this.m_Busy = true;
                this.m_ErrorOccured = true;
            }
            else if (DataPack.DataChannelId != SnapBytesFromByteArray(ref DecodedMsg, 1)[0])
            {
                this.m_ErrorOccured = true;

            }
            else
            {
                DataPack.DataType = (MX1_2_PrivateDataType)SnapBytesFromByteArray(ref DecodedMsg, 1)[0];
                DataPack.DataInputSrc = SnapBytesFromByteArray(ref DecodedMsg, 1)[0];
                DataPack.FlowControl = (MX1_2_FlowControl)SnapBytesFromByteArray(ref DecodedMsg,1)[0];
                // Field sizes after the echo are: type, input source and flow control one byte
                // each, output rate four, PID two, format and filter one each.
                DataPack.OutRate = ByteArrayToULong(SnapBytesFromByteArray(ref DecodedMsg, 4));
                DataPack.DataPid = ByteArrayToUInt(SnapBytesFromByteArray(ref DecodedMsg, 2));
                DataPack.DataFormat = (MX1_2_PrivateDataFormat)SnapBytesFromByteArray(ref DecodedMsg, 1)[0];
                DataPack.DataFilter = (MX1_2_PrivateDataFilter)SnapBytesFromByteArray(ref DecodedMsg, 1)[0];

            }
        }

        public string GetLoadText()
        {
            return "Getting Private Data #" + (DataPack.DataChannelId+1 ).ToString() + " Information";
        }

        public bool ErrorOccured
        {
            get { return m_ErrorOccured; }
        }

        public bool UnitBusy
        {
            get { return m_Busy; }
        }

        public int WaitLoadTimeInMilli
        {
            get { return 0; }
        }

        #endregion
    }
}
