/*
 * Requests the MUX settings for one input and service and parses the reply, including its PID
 * remapping list, into DataPack. Any exception during decoding or parsing is caught and turned
 * into the error flag.
 */
using System.Windows.Forms;
using MXFramework;
using MXMessageClassesBase;
using MXMessageClasses.DataPacks;

namespace MXMessageClasses
{
    public class MX_Xtream_MUXRequestMessage : MXMessageBase, IMXMessage
    {
        public MXMessageClasses.DataPacks.MX_Xtream_MUXDataPack DataPack = new MXMessageClasses.DataPacks.MX_Xtream_MUXDataPack();

        /// <summary>
        /// Constructoe for <see cref="MX_Xtream_MUXRequestMessage"/> Class
        /// </summary>
        public MX_Xtream_MUXRequestMessage(byte ConsumerID, ushort ServiceID)
        {
            // The consumer ID is used as the MUX input ID, and the service ID is sent as the old
            // service ID.
            DataPack.MuxInputId = ConsumerID;
            DataPack.OldServiceID = ServiceID;
        }

        #region IMXMessage Members

        public byte[] SaveToMXMessageString()
        {
            byte[] Mex = new byte[4];
            Mex[0] = DataPack.MuxInputId;
            // The service ID goes out high byte first; for example, 0x1234 becomes 0x12 in byte 1
            // and 0x34 in byte 2, and byte 3 stays zero.
            Mex[1] = (byte)(DataPack.OldServiceID / 0x100);
            Mex[2] = (byte)(DataPack.OldServiceID % 0x100);
            return GenerateMXMessage(MXMessageType.Request, MXMessageActualMode.MUX, Mex, MXType.MX1_2);
        }

        public void LoadFromMXMessageResponseString(byte[] Str)
        {
            try
            {
                MXType MxType;
                MXMessageType MessageType;
                MXMessageActualMode ActualMessageMode;
                byte[] ByteToConvert;
                DecodeMXMessage(Str, out MessageType, out ActualMessageMode, out ByteToConvert, out MxType);
                // Busy is detected here from the decoded message type, and it sets both m_Busy and
                // the error flag.
                if (MessageType == MXMessageType.Busy)
                {
                    m_Busy = true;
                    m_ErrorOccured = true;
                    return;
                }
                DataPack.MuxInputId = SnapBytesFromByteArray(ref ByteToConvert, 1)[0];
                DataPack.PIDsNumber = SnapBytesFromByteArray(ref ByteToConvert, 1)[0];
                DataPack.OldServiceID = ByteArrayToUInt16(SnapBytesFromByteArray(ref ByteToConvert, 2));
                DataPack.NewServiceID = ByteArrayToUInt16(SnapBytesFromByteArray(ref ByteToConvert, 2));
                FillPIdsList(ref DataPack.PIDsList, ref ByteToConvert, DataPack.PIDsNumber);
            }
            catch
            {
                m_ErrorOccured = true;
            }
        }

        public string GetLoadText()
        {
            return "Getting Unit MUX Information";
        }

        #endregion

        private void FillPIdsList(ref DataPacks.MUXPidsListEntry[] List, ref byte[] DecStr, int numberOfPids)
        {
            // Each entry takes 8 bytes: a 2-byte old PID, a 2-byte new PID, 1 byte outputs, 1 byte
            // info and two reserved bytes. The count is capped by List.Length; for example,
            // PIDsNumber 3 reads 24 bytes.
            for (int i = 0; i < numberOfPids && i < List.Length; i++)
            {
                List[i].OldPID = ByteArrayToUInt16(SnapBytesFromByteArray(ref DecStr, 2));
                List[i].NewPID = ByteArrayToUInt16(SnapBytesFromByteArray(ref DecStr, 2));
                List[i].Outputs = SnapBytesFromByteArray(ref DecStr, 1)[0];
                List[i].Info = SnapBytesFromByteArray(ref DecStr, 1)[0];
                List[i].reserved[0] = SnapBytesFromByteArray(ref DecStr, 1)[0];
                List[i].reserved[1] = SnapBytesFromByteArray(ref DecStr, 1)[0];
            }
        }

    }
}
