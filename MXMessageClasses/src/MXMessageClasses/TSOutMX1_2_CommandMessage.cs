/*
 * Sends an ASI transport stream output's input source selection as a command and checks for a
 * ReplyOK answer.
 */
using MXMessageClasses;
using MXMessageClassesBase;
using MXMessageClasses.DataPacks;
using MXFramework;

namespace MXMessageClasses
{
    public class TSOutMX1_2_CommandMessage : MXMessageBase, IMXMessage
    {
        public MXMessageClasses.DataPacks.MX1_2_TSOutDataPack DataPack;

        public TSOutMX1_2_CommandMessage()
            : base()
        {
            DataPack = new MXMessageClasses.DataPacks.MX1_2_TSOutDataPack();
        }

        #region IMXMessage Members

        public byte[] SaveToMXMessageString()
        {
            // Sending Message consists:
            //      command = Command
            //      mode = Output
            //      TSoutId
            //      InputSrc
            byte[] Mes = new byte[4];
            // The payload is four bytes: output ID, input source, then two zero bytes.
            Mes[0] = DataPack.TSoutId;
            Mes[1] = DataPack.InputSrc;
            return GenerateMXMessage(MXMessageType.Command, 
                MXMessageActualMode.Output, Mes, MXType.MX1_2);
        }

        public void LoadFromMXMessageResponseString(byte[] Str)
        {
            MXType curMXType;
            byte[] ByteToConvert;
            MXMessageType CurMsgType;
            MXMessageActualMode CurMode;
            DecodeMXMessage(Str, out CurMsgType, out CurMode, out ByteToConvert, out curMXType);

            // A busy reply counts as an error here and skips the reply type check.
            if (m_Busy)
            {
                m_ErrorOccured = true;
                return;
            }
            if (CurMsgType != MXMessageType.ReplyOK) m_ErrorOccured = true;
        }

        public string GetLoadText()
        {
            // The output ID is zero-based and shown plus one; for example, ID 1 is shown as #2.
            return "Setting ASI Out #" + (DataPack.TSoutId +1).ToString();
        }

        #endregion
    }
}
