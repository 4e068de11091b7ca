/*
 * Turns a BISS setting into an MX1_2 command message and judges the unit's reply.
 * SaveToMXMessageString builds an 18-byte payload from DataPack and passes it to
 * GenerateMXMessage. LoadFromMXMessageResponseString only sets the error flag and reads no data
 * back.
 */
using System;
using MXFramework;
using MXMessageClassesBase;
using MXMessageClasses.DataPacks;

namespace MXMessageClasses
{
    public class BISSMX1_2_CommandMessage : MXMessageBase, IMXMessage
    {
        #region Variables.

        public MX1_2_BISSDataPack DataPack = new MX1_2_BISSDataPack();

        #endregion

        public BISSMX1_2_CommandMessage()
        {
        }

        #region IMXMessage Members

        public byte[] SaveToMXMessageString()
        {
            byte[] MsgHeader = new byte[2];
            MsgHeader[0] = DataPack.DecoderId;
            MsgHeader[1] = (byte)DataPack.BISSMode;

            byte[] ActiveIdInfo = new byte[1];
            ActiveIdInfo[0] = (byte)DataPack.ActiveId;

            byte[] BISSKey = new byte[8];
            byte[] ActiveIdKey = new byte[7];
            // Only the first 8 of the 16 BISS bytes and the first 7 of the 14 ActiveIdValue bytes
            // are sent; the rest of each array is ignored.
            Array.Copy(DataPack.BISS, BISSKey, BISSKey.Length);
            Array.Copy(DataPack.ActiveIdValue, ActiveIdKey, ActiveIdKey.Length);

            // The active-id byte is built first but placed third. Payload order is header (decoder
            // id, mode), key, active-id byte, active-id key: 2 + 8 + 1 + 7 = 18 bytes.
            byte[][] TempDataGroup = new byte[4][];
            TempDataGroup[0] = MsgHeader;
            TempDataGroup[1] = BISSKey;
            TempDataGroup[2] = ActiveIdInfo;
            TempDataGroup[3] = ActiveIdKey;

            return GenerateMXMessage(MXMessageType.Command, MXMessageActualMode.BISS, ConnectByteArrays(TempDataGroup), MXType.MX1_2);
        }

        public void LoadFromMXMessageResponseString(byte[] Str)
        {
            MXType MsgOrigin;
            byte[] DecodedMsg;
            MXMessageType Type;
            MXMessageActualMode ActualMode;
            DecodeMXMessage(Str, out Type, out ActualMode, out DecodedMsg, out MsgOrigin);
            // A busy unit or a reply other than ReplyOK sets the error flag; a good reply does not
            // clear an earlier error.
            if (m_Busy)
                m_ErrorOccured = true;
            else if (Type != MXMessageType.ReplyOK)
                m_ErrorOccured = true;
        }

        public string GetLoadText()
        {
            return "Setting BISS #" + DataPack.DecoderId + " Information";
        }

        #endregion
    }
}
