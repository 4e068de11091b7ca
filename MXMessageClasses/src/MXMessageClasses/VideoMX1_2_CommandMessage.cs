/*
 * Sends a decoder's video selection to an MX1_2 unit and checks the reply. The payload is
 * DecoderId, VideoId and the first two bytes that UIntToByteArray returns for PreferedPid,
 * followed by zero padding. No other DataPack field is sent.
 */
using System;
using System.Text;
using MXFramework;
using MXMessageClassesBase;
using MXMessageClasses.DataPacks;

namespace MXMessageClasses
{
    public class VideoMX1_2_CommandMessage : MXMessageBase, IMXMessage
    {
        #region Variables.

        public MX1_2_VideoDataPack DataPack = new MX1_2_VideoDataPack();

        #endregion

        public VideoMX1_2_CommandMessage()
        {
        }

        #region IMXMessage Members

        public byte[] SaveToMXMessageString()
        {
            byte[] MsgInfo = new byte[4];
            MsgInfo[0] = DataPack.DecoderId;
            MsgInfo[1] = DataPack.VideoId;
            MsgInfo[2] = UIntToByteArray(DataPack.PreferedPid)[0];
            MsgInfo[3] = UIntToByteArray(DataPack.PreferedPid)[1];

            byte[][] TempDataGroup = new byte[2][];
            TempDataGroup[0] = MsgInfo;
            // The 20-byte block is left zeroed, so the payload is always 4 + 20 = 24 bytes.
            TempDataGroup[1] = new byte[20];

            return GenerateMXMessage(MXMessageType.Command, MXMessageActualMode.Video, ConnectByteArrays(TempDataGroup), MXType.MX1_2);
        }

        public void LoadFromMXMessageResponseString(byte[] Str)
        {
            MXType MsgOrigin;
            byte[] DecodedMsg;
            MXMessageType Type;
            MXMessageActualMode ActualMode;
            DecodeMXMessage(Str, out Type, out ActualMode, out DecodedMsg, out MsgOrigin);
            // A busy unit or a reply other than ReplyOK sets the error flag; a good reply leaves
            // the flag as it was.
            if (m_Busy)
                m_ErrorOccured = true;
            else if (Type != MXMessageType.ReplyOK)
                m_ErrorOccured = true;
        }

        public string GetLoadText()
        {
            return "Setting Decoder #" + (DataPack.DecoderId + 1).ToString() + " Video #" + (DataPack.VideoId + 1).ToString() + "...";
        }

        #endregion
    }
}
