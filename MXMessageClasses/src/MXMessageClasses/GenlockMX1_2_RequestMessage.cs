/*
 * Requests the MX1_2 genlock settings and reads them back into DataPack. The request payload is
 * four zero bytes. The reply holds a one-byte mode followed by two-byte X and Y offsets converted
 * by ByteArrayToUInt.
 */
using System;
using MXFramework;
using MXMessageClassesBase;
using MXMessageClasses.DataPacks;

namespace MXMessageClasses
{
    public class GenlockMX1_2_RequestMessage : MXMessageBase, IMXMessage
    {
        #region Variables.

        public MX1_2_GenlockDataPack DataPack = new MX1_2_GenlockDataPack();

        #endregion

        public GenlockMX1_2_RequestMessage()
        {
        }

        public byte[] SaveToMXMessageString()
        {
            byte[] MsgInfo = new byte[4];
           
            return GenerateMXMessage(MXMessageType.Request, MXMessageActualMode.Genlock, MsgInfo, MXType.MX1_2);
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
                // When busy, the method returns before touching DataPack. A reply shorter than the
                // 5 bytes read below throws inside the try and becomes the error flag.
                if (m_Busy) return;
                DataPack.Mode = (GUI_Genlock_Type)SnapBytesFromByteArray(ref DecodedMsg, 1)[0];
                DataPack.XOffset = ByteArrayToUInt(SnapBytesFromByteArray(ref DecodedMsg, 2));
                DataPack.YOffset = ByteArrayToUInt(SnapBytesFromByteArray(ref DecodedMsg, 2));
            }
            catch
            {
                m_ErrorOccured = true;
            }
        }

        public string GetLoadText()
        {
            return "Getting Genlock Information...";
        }
    }
}
