/*
 * Builds a BISS request for one decoder and reads that decoder's BISS state back from the reply.
 * SaveToMXMessageString sends a payload whose first byte is the decoder id.
 * LoadFromMXMessageResponseString decodes the reply and, unless the base reports busy, fills
 * DataPack in the order the fields appear on the wire.
 */
using System.Text;
using MXMessageClassesBase;
using MXFramework;
using MXMessageClasses.DataPacks;


namespace MXMessageClasses
{
    public class BISSMX1_2_RequestMessage : MXMessageBase, IMXMessage, IMXMessageBase
    {
        #region Members.
        public MX1_2_BISSDataPack DataPack = new MX1_2_BISSDataPack();
        #endregion

        #region Construction/Destruction.

        public BISSMX1_2_RequestMessage()
        {
        }

        #endregion

        #region Operator Methods.

        public byte[] SaveToMXMessageString()
        {
            // The payload is fixed at four bytes; only byte 0 is set and the other three stay
            // zero.
            byte[] data = new byte[4];
            data[0] = DataPack.DecoderId;

            return GenerateMXMessage(MXMessageType.Request, MXMessageActualMode.BISS,
                                     data, MXType.MX1_2);
        }

        public void LoadFromMXMessageResponseString(byte[] Str)
        {
            MXType MXTp;
            byte[] MsgData;
            MXMessageType MsgTy;
            MXMessageActualMode MsgActualMode;


            DecodeMXMessage(Str, out MsgTy, out MsgActualMode, out MsgData, out MXTp);
            // A busy reply only sets the error flag and leaves DataPack unchanged.
            if (m_Busy == true)
                m_ErrorOccured = true;
            else
            {
                DataPack.DecoderId = SnapBytesFromByteArray(ref MsgData, 1)[0];
                DataPack.BISSMode = (MX1_2_BISSMode)SnapBytesFromByteArray(ref MsgData, 1)[0];
                // Eight bytes between the mode and the active id are read and thrown away, so the
                // active id comes from the correct offset.
                SnapBytesFromByteArray(ref MsgData, 8);
                DataPack.ActiveId = (MX1_2_ActiveId)SnapBytesFromByteArray(ref MsgData, 1)[0];
            }
        }

        public string GetLoadText()
        {
            // The decoder number is shown one-based, so DecoderId 0 appears as Decoder 1.
            return "Getting BISS Information for Decoder " + (DataPack.DecoderId + 1).ToString();
        }
        #endregion
        
    }
}
