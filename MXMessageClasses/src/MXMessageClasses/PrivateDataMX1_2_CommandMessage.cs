/*
 * Sends one private data channel's settings as a command and checks that the card answered
 * ReplyOK.
 */
using MXMessageClassesBase;
using MXFramework;

namespace MXMessageClasses
{
    public class PrivateDataMX1_2_CommandMessage : MXMessageBase, IMXMessage
    {
        public MX1_2_PrivateDataDataPack DataPack = new MX1_2_PrivateDataDataPack();

        #region IMXMessage Members
        public PrivateDataMX1_2_CommandMessage() : base() { }

        public byte[] SaveToMXMessageString()
        {
            // The parts go to ConnectByteArrays in this order. First comes a 4-byte block (channel
            // ID, data type, input source, flow control). Then come the OutRate and DataPid byte
            // arrays. Last is a 10-byte block with the format in byte 0, the filter in byte 1 and
            // zeros after.
            byte[] CurCommand = new byte[4];
            byte[] CurCommand2 = new byte[10];

            // Sending Message consists:
            //      command = Command
            //      mode = Private Data
            //      dataChannelId
            //      DataType
            //      input source
            //      flow control mode - yet undefined.
            //      format
            //      filter
            CurCommand[0] = DataPack.DataChannelId;
            CurCommand[1] = (byte)DataPack.DataType;
            CurCommand[2] = (byte)DataPack.DataInputSrc;
            CurCommand[3] = (byte)DataPack.FlowControl;
            CurCommand2[0] = (byte)DataPack.DataFormat;
            CurCommand2[1] = (byte)DataPack.DataFilter;

            int ia = (int)MXMessageType.Command;
            int ir = (int)MXMessageActualMode.PrvData;

            // This adds three last fields in Private data message format V1.2: OutRate, DataPid, and Format&Filter
            return GenerateMXMessage((MXMessageType)(ia),
                (MXMessageActualMode)(ir),
                ConnectByteArrays(
                    new byte[][]{
                    CurCommand, 
                    ULongToByteArray(DataPack.OutRate),
                    UIntToByteArray(DataPack.DataPid), 
                    CurCommand2}
                )
                , MXType.MX1_2);
        }

        public void LoadFromMXMessageResponseString(byte[] Str)
        {
            MXType RespType;
            MXMessageActualMode CurMode;
            MXMessageType CurMsgType;
            byte[] ByteToConvert;
            DecodeMXMessage(Str, out CurMsgType, out CurMode, out ByteToConvert,out RespType);
            // A busy reply returns without setting the error flag; any reply type other than
            // ReplyOK is an error.
            if (m_Busy)
                return;
            if (CurMsgType != MXMessageType.ReplyOK)
            {
                m_ErrorOccured = true;
            }
        }

        public string GetLoadText()
        {
            // Shows the channel ID plus one; for example, channel 0 is shown as #1.
            return "Setting Private Data #" + (DataPack.DataChannelId + 1).ToString() + " Information";
        }

        #endregion
    }
}
