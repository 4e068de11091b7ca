using System;
using MXFramework;
using MXMessageClasses.DataPacks;
using MXMessageClassesBase;

namespace MXMessageClasses
{
    /// <summary>
    /// Sets the MX4_16 receiver tuning as a text command of fixed-width digit fields.
    /// </summary>
    public class ReceiverMX4_16_CommandMessage : MXMessageBase , IMXMessage
    {
        /// <summary>
        /// Filed representing the receiver's data package
        /// </summary>
        public MX4_16_ReceiverDataPack DataPack = new MX4_16_ReceiverDataPack();

        public ReceiverMX4_16_CommandMessage():base() { }

        #region IMXMessage Members

        public byte[] SaveToMXMessageString()
        {
            String CurrentCommand;
            int ia;

            // Sending Message consists:
            //      command = Command
            //      mode = MOD
            //      input freq.(5 digits)
            //      symbol rate(5 digits)
            //      Viterbi
            //      LNB freq.(5 digits)
            //      Polarization
            //      Horizontal DC
            //      Vertical DC
            //      22Khz

            ia = (int)MXMessageType.Command;
            int ir = (int)MXMessageActualMode.Receiver;
            // Fields are fixed width with no separators, so each ToNumDigs width must match what
            // the card expects; e.g. frequency 1234 with width 5 is sent as five digits.
            CurrentCommand = ToNumDigs(DataPack.InpFreq, 5);
            CurrentCommand += ToNumDigs(DataPack.SymbRate, 5);
            CurrentCommand += MXViterbiTypeConvertor.MXViterbiTypeToInt(DataPack.Viterbi);
            CurrentCommand += ToNumDigs(DataPack.LNBFreq, 5);
            CurrentCommand += MXPolarizationTypeConvertor.MXPolarizationTypeToInt(DataPack.Polarization);
            CurrentCommand += ToNumDigs(DataPack.HorizontalDC, 2);
            CurrentCommand += ToNumDigs(DataPack.VerticalDC, 2);
            CurrentCommand += BoolToInt(DataPack.Control22Khz);

            // The text command is converted to bytes and sent as a command in MOD mode.
            return GenerateMXMessage(
                (MXMessageType)(ia),
                (MXMessageActualMode)(ir),
                StringToByteArray(CurrentCommand),
                MXType.MX4_16);
        }

        /// <summary>
        /// Proccessing a <see cref="byte"/>[] Receiver MX4-16 message.
        /// </summary>
        /// <param name="Str"><see cref="byte"/>[] that represent the request sent from the card</param>
        public void LoadFromMXMessageResponseString(byte[] Str)
        {
            MXType MxType;
            MXMessageActualMode ActualMsgMode;
            MXMessageType MsgType;
            byte[] ByteToConvert;
            DecodeMXMessage(Str, out MsgType, out ActualMsgMode, out ByteToConvert, out MxType);
            // A busy reply returns without setting the error flag.
            if (m_Busy)
                return;
            if (MsgType != MXMessageType.ReplyOK)
            {
                m_ErrorOccured = true;
            }
        }

        public string GetLoadText()
        {
            return "Setting Unit Receiver Information...";
        }
        #endregion
    }

}
