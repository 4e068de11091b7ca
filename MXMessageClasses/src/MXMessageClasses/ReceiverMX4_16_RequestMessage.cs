/*
 * Requests MX-4/16 receiver settings with an empty payload and fills MX4_16_ReceiverDataPack from
 * the reply's fixed-width fields.
 */
using MXFramework;
using MXMessageClasses.DataPacks;
using MXMessageClassesBase;

namespace MXMessageClasses
{
    public class ReceiverMX4_16_RequestMessage : MXMessageBase, IMXMessage
    {
        public MX4_16_ReceiverDataPack DataPack = new MX4_16_ReceiverDataPack();
        /// <summary>
        /// Field widths in order are 5, 5, 1, 5, 1, 2, 2 and 1 bytes, covering input frequency,
        /// symbol rate, Viterbi, LNB frequency, polarization, horizontal DC, vertical DC and 22
        /// kHz. Each field is converted by GetNumberFromDecCharByteArray.
        /// </summary>
        private void FillMX4_16_Receiver(ref byte[] MsgData)
        {
            DataPack.InpFreq = GetNumberFromDecCharByteArray(SnapBytesFromByteArray(ref MsgData, 5));
            DataPack.SymbRate = GetNumberFromDecCharByteArray(SnapBytesFromByteArray(ref MsgData, 5));
            DataPack.Viterbi = MXViterbiTypeConvertor.IntToMXViterbiType(GetNumberFromDecCharByteArray(SnapBytesFromByteArray(ref MsgData, 1)));
            DataPack.LNBFreq = GetNumberFromDecCharByteArray(SnapBytesFromByteArray(ref MsgData, 5));
            DataPack.Polarization = MXPolarizationTypeConvertor.IntToMXPolarizationType(GetNumberFromDecCharByteArray(SnapBytesFromByteArray(ref MsgData, 1)));
            DataPack.HorizontalDC = GetNumberFromDecCharByteArray(SnapBytesFromByteArray(ref MsgData, 2));
            DataPack.VerticalDC = GetNumberFromDecCharByteArray(SnapBytesFromByteArray(ref MsgData, 2));
            // Only a value of exactly 1 turns 22 kHz control on.
            if (GetNumberFromDecCharByteArray(SnapBytesFromByteArray(ref MsgData, 1)) == 1)
                DataPack.Control22Khz = true;
            else DataPack.Control22Khz = false;
        }

        public ReceiverMX4_16_RequestMessage()
        {
        }

        public byte[] SaveToMXMessageString()
        {
            return GenerateMXMessage(MXMessageType.Request, MXMessageActualMode.Receiver, new byte[0], MXType.MX4_16);
        }

        /// <summary>
        /// Unlike the MX1_2 messages there is no try/catch here, so decoding or read exceptions
        /// reach the caller; a busy reply returns without setting the error flag.
        /// </summary>
        public void LoadFromMXMessageResponseString(byte[] Str)
        {
            MXType MxType;
            MXMessageActualMode ActMode;
            byte[] MessageData;
            MXMessageType MessageType;
            DecodeMXMessage(Str, out MessageType, out ActMode, out MessageData, out MxType);
            if (m_Busy)
                return;

            FillMX4_16_Receiver(ref MessageData);
        }

        public string GetLoadText()
        {
            return "Getting Unit Receiver Information...";
        }
    }
}
