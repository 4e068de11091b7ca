/*
 * Sends a Cam command for one slot and checks the device's reply. The four-byte payload holds the
 * slot id, input source and slot reset as bytes, and the last byte stays zero. The reply is only
 * checked and never stored: a busy flag, a type other than ReplyOK, or any exception sets
 * m_ErrorOccured.
 */
using MXMessageClassesBase;
using MXFramework;
using MXMessageClasses;
using MXMessageClasses.DataPacks;


namespace MXMessageClasses
{
	public class CamMX1_2_CommandMessage : MXMessageBase, IMXMessage, IMXMessageBase
	{
        #region Members.

        public MX1_2_CamDataPack DataPack = new MX1_2_CamDataPack();

        #endregion

        #region Construction/Destruction.

        public CamMX1_2_CommandMessage()
        {
        }

        #endregion

        #region Operator methods.

        public byte[] SaveToMXMessageString()
        {
            byte[] data = new byte[4];
            data[0] = DataPack.SlotId;
            data[1] = (byte) DataPack.InputSrc;
            data[2] = (byte) DataPack.SlotReset;

            return GenerateMXMessage(MXMessageType.Command, MXMessageActualMode.Cam,
                                     data, MXType.MX1_2);
        }

        public void LoadFromMXMessageResponseString(byte[] Str)
        {
            try
            {
                MXType MXTp;
                byte[] MsgData;
                MXMessageType MsgTy;
                MXMessageActualMode MsgActualMode;


                DecodeMXMessage(Str, out MsgTy, out MsgActualMode, out MsgData, out MXTp);
                // Neither check returns early; each only sets the error flag, and both can apply
                // to the same reply.
                if (m_Busy == true)
                    m_ErrorOccured = true;
                if (MsgTy != MXMessageType.ReplyOK)
                    m_ErrorOccured = true;
            }
            catch
            {
                // An exception thrown while decoding becomes the error flag instead of reaching
                // the caller.
                m_ErrorOccured = true;
            }
        }

        public string GetLoadText()
        {
            // Unlike the decoder texts in the other messages, the slot id is shown as stored,
            // without adding one.
            return "Setting Cam #" + DataPack.SlotId.ToString();
        }
        #endregion
	}
}
