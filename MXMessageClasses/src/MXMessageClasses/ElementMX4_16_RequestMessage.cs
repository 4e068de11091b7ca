/*
 * Requests the element list of one service on one decoder from an MX4_16 unit and parses the reply
 * into DataPack.Elements. The request payload is the decoder number in uppercase hex, followed by
 * the service id passed through DecToCharHex with width 4. The reply starts with a one-character
 * decoder echo and a two-digit element count. One 12-character record per element follows, each
 * read by FillMXElement.
 */
using System;

using MXMessageClassesBase;
using MXMessageClasses.DataPacks;
using MXFramework;

namespace MXMessageClasses
{
    public class ElementMX4_16_RequestMessage : MXMessageBase, IMXMessage
    {
        #region Variabls.

        public MXElementDataPack DataPack = new MXElementDataPack();

        #endregion

        #region Element Building Functions.

        private void FillMXElement(out MXElement Element, ref byte[] MsgData)
        {
            // Record layout: service id (4 hex chars), original network id (2), transport stream
            // id (2), name (3 chars) and MCD flag (1 decimal char, 0 meaning off and any other
            // digit on).
            uint ServiceId = GetNumberFromHexCharByteArray(SnapBytesFromByteArray(ref MsgData, 4));
            uint OriginalNetworkID = GetNumberFromHexCharByteArray(SnapBytesFromByteArray(ref MsgData, 2));
            uint TransportStreamID = GetNumberFromHexCharByteArray(SnapBytesFromByteArray(ref MsgData, 2));
            string ServiceName = ByteArrayToString(SnapBytesFromByteArray(ref MsgData, 3));
            bool MCDMode;
            if (GetNumberFromDecCharByteArray(SnapBytesFromByteArray(ref MsgData, 1)) == 0)
                MCDMode = false;
            else
                MCDMode = true;
            Element = new MXElement(ServiceId, OriginalNetworkID, TransportStreamID, ServiceName, MCDMode, MX1_2_PrvDataAdditionalInfo.GUI_DEFAULT_ADDINFO);
        }

        #endregion

        public ElementMX4_16_RequestMessage()
		{
		}

        #region IMXMessage Members

        public byte[] SaveToMXMessageString()
        {
            int Type = (int)(MXMessageType.Request);
            int Actual = (int)(MXMessageActualMode.ServicesInfoList);

            byte[][] TempDataGroup = new byte[2][];
            // ToString("X") gives one character for decoder numbers 0 to 15, so 10 becomes "A".
            // From 16 upward it gives two characters, and the payload grows.
            TempDataGroup[0] = StringToByteArray(DataPack.DecoderNumber.ToString("X"));
            TempDataGroup[1] = DecToCharHex(DataPack.ServiceID, 4);

            return GenerateMXMessage((MXMessageType)Type, (MXMessageActualMode)Actual, ConnectByteArrays(TempDataGroup), MXType.MX4_16);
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
                if (m_Busy) return;
                byte Decoder = SnapBytesFromByteArray(ref DecodedMsg, 1)[0];
                // A mismatched decoder echo sets the error flag, but parsing still continues.
                if (CharByteHexDigitToDecValue(Decoder) != DataPack.DecoderNumber)
                    m_ErrorOccured = true;

                uint NumOfElements = GetNumberFromDecCharByteArray(SnapBytesFromByteArray(ref DecodedMsg, 2));
                MXElement CurrElement;
                for (int Ctr = 0; Ctr < (int)NumOfElements; Ctr++)
                {
                    FillMXElement(out CurrElement, ref DecodedMsg);
                    DataPack.Elements.AddElement(CurrElement);
                }
            }
            catch
            {
                m_ErrorOccured = true;
            }
        }
		
		public string GetLoadText()
		{
			return "Getting Elements...";
		}
		#endregion
	}
}
