/*
 * Builds the MX1_2 command that sets the genlock mode and X/Y offsets, then checks the unit's
 * reply. The 5-byte body is the mode byte followed by each offset as two little-endian bytes.
 */
using System;
using MXFramework;
using MXMessageClassesBase;
using MXMessageClasses.DataPacks;

namespace MXMessageClasses
{
    /// <summary>
    /// Sets the genlock mode and offsets of an MX1_2 unit, in the layout that
    /// GenlockMX1_2_RequestMessage reads.
    /// </summary>
    public class GenlockMX1_2_CommandMessage : MXMessageBase, IMXMessage
    {
        public MX1_2_GenlockDataPack DataPack = new MX1_2_GenlockDataPack();

        public GenlockMX1_2_CommandMessage()
        {
        }

        public byte[] SaveToMXMessageString()
        {
            // For example, X offset 300 is sent as 0x2C, 0x01; only the low 16 bits of each offset
            // go out.
            byte[][] Fields = new byte[][] { new byte[] { (byte)DataPack.Mode }, UIntToByteArray(DataPack.XOffset), UIntToByteArray(DataPack.YOffset) };
            return GenerateMXMessage(MXMessageType.Command, MXMessageActualMode.Genlock, ConnectByteArrays(Fields), MXType.MX1_2);
        }

        public void LoadFromMXMessageResponseString(byte[] Str)
        {
            MXType MsgOrigin;
            MXMessageType Type;
            MXMessageActualMode ActualMode;
            byte[] DecodedMsg;
            DecodeMXMessage(Str, out Type, out ActualMode, out DecodedMsg, out MsgOrigin);
            // A Busy reply or anything but ReplyOK marks an error, and a malformed frame throws.
            if (m_Busy)
                m_ErrorOccured = true;
            else if (Type != MXMessageType.ReplyOK)
                m_ErrorOccured = true;
        }

        public string GetLoadText()
        {
            return "Setting Genlock Information...";
        }
    }
}
