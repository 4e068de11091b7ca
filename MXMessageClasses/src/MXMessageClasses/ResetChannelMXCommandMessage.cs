/*
 * Builds a restart command for one channel, or for the whole unit when ChannelID is 0xaa, and
 * treats any reply other than ReplyOK as an error.
 */
using MXFramework;
using MXMessageClassesBase;

namespace MXMessageClasses
{
    public class ResetChannelMXCommandMessage : MXMessageBase,  IMXMessage
    {
        public int ChannelID;
        public ResetChannelMXCommandMessage()
        {
        }

        public byte[] SaveToMXMessageString()
        {
            byte[] MsgData = new byte[1];
            MsgData[0] = (byte)ChannelID;
            // The value 0xaa switches both the unit type to MX1_2 and the label; any other id goes
            // out as an MX4_16 channel restart, truncated to a byte.
            if (ChannelID != 0xaa)
                return GenerateMXMessage(MXMessageType.Command,MXMessageActualMode.RestartChannel, MsgData, MXType.MX4_16);
            else return GenerateMXMessage(MXMessageType.Command, MXMessageActualMode.RestartChannel, MsgData, MXType.MX1_2);
        }

        public void LoadFromMXMessageResponseString(byte[] Str)
        {
            MXType MxType;
            MXMessageActualMode ActMode;
            byte[] MessageData;
            MXMessageType MessageType;
            DecodeMXMessage(Str, out MessageType, out ActMode, out MessageData, out MxType);
            // A busy reply returns early without marking an error.
            if (m_Busy)
                return;

            if (MessageType != MXMessageType.ReplyOK)
                m_ErrorOccured = true;
        }

        public string GetLoadText()
        {
            // Channel ids are zero-based, so ChannelID 0 is shown as "Channel Number 1".
            if (ChannelID != 0xaa)
                return "Restarting Channel Number " + (ChannelID + 1).ToString() + "...";
            else return "Restarting Unit...";
        }
    }
}
