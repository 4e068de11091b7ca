/*
 * Requests which input feeds one MX1_2 transport stream output. The request is four bytes, the
 * first being TSoutId. The reply must carry the Output mode and echo TSoutId, and then gives a
 * one-byte input source.
 */
using System;
using MXFramework;
using MXMessageClassesBase;
using MXMessageClasses.DataPacks;

namespace MXMessageClasses
{
    public class TSOutMX1_2_RequestMessage : MXMessageBase, IMXMessage
    {
        #region Variables.

        public MX1_2_TSOutDataPack DataPack;

        #endregion 

        public TSOutMX1_2_RequestMessage()
        {
            DataPack = new MX1_2_TSOutDataPack();
        }

        public byte[] SaveToMXMessageString()
        {
            byte[] MsgInfo = new byte[4];
            MsgInfo[0] = DataPack.TSoutId;

            return GenerateMXMessage(MXMessageType.Request, MXMessageActualMode.Output, MsgInfo, MXType.MX1_2);
        }

        public void LoadFromMXMessageResponseString(byte[] Str)
        {
            try
            {
                MXType MsgOrigin;
                MXMessageType Type;
                MXMessageActualMode ActualMode;
                byte[] DecodedMsg;
                DecodeMXMessage(Str, out Type, out ActualMode, out DecodedMsg, out MsgOrigin);
                // A mode or id mismatch only sets the error flag; InputSrc is still read, and no
                // busy check is made.
                if (ActualMode != MXMessageActualMode.Output)
                    m_ErrorOccured = true;
                if (SnapBytesFromByteArray(ref DecodedMsg, 1)[0] != DataPack.TSoutId)
                    m_ErrorOccured = true;
                DataPack.InputSrc = SnapBytesFromByteArray(ref DecodedMsg, 1)[0];
            }
            catch
            {
                // A reply too short for the two reads throws and is recorded as an error.
                m_ErrorOccured = true;
            }
        }

        public string GetLoadText()
        {
            return "Getting ASI Out #" + (DataPack.TSoutId + 1).ToString();
        }
    }
}
