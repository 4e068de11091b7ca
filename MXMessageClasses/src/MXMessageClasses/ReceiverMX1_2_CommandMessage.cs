/*
 * Builds the MX1_2 Command for the Receiver mode for one hardware input, with
 * SaveToMXMessageString choosing the layout from DataPack.InputType. Every layout starts with the
 * input number, the input type and two zero bytes, then appends parameters specific to that input
 * type. Any input type not matched gets a blank body of zeros. Each payload is built as a string
 * and converted by StringToByteArray before GenerateMXMessage frames it.
 * LoadFromMXMessageResponseString decodes the reply and flags an error when the unit is not busy
 * and the reply is not ReplyOK.
 */
using MXFramework;
using MXMessageClassesBase;
using MXMessageClasses.DataPacks;

namespace MXMessageClasses
{
    public class ReceiverMX1_2_CommandMessage : MXMessageBase, IMXMessage
    { 
        /// <summary>
        /// Holds the Mx receiver data pack
        /// </summary>
        public MX1_2_ReceiverDataPack DataPack = new MX1_2_ReceiverDataPack();

        /// <summary>
        /// Default constructor. Initializes the data packet
        /// </summary>
        public ReceiverMX1_2_CommandMessage()
            : base ()
        {
        
        }

        /// <summary>
        /// Converts The QPSK Data Packet to MXBinaryMessage Info
        /// </summary>
        /// <returns>The MXBinaryMessage Info</returns>
        private byte[] SaveToQPSKMessageString()
        {
            // QPSK body: frequency, LNB frequency and symbol rate, each cast to ulong and
            // converted, then polarization, Viterbi and LNB tone state as single chars, then one
            // pad byte.
            string ToSend = "";
            ToSend += ((char)this.DataPack.HwInputNumber).ToString();
            ToSend += ((char)this.DataPack.InputType).ToString();
            ToSend += MXMessageBase.ByteArrayToString(new byte[2]);
            ToSend += MXMessageBase.ByteArrayToString(this.ULongToByteArray((ulong)this.DataPack.Parameters.QpskGetParams.Frequency));
            ToSend += MXMessageBase.ByteArrayToString(this.ULongToByteArray((ulong)this.DataPack.Parameters.QpskGetParams.LnbFrequency));
            ToSend += MXMessageBase.ByteArrayToString(this.ULongToByteArray((ulong)this.DataPack.Parameters.QpskGetParams.SymbolRate));
            // Polarization and Viterbi go through their converter classes to get the wire codes,
            // not the raw enum values.
            ToSend += (char)MXPolarizationTypeConvertor.MXPolarizationTypeToInt(this.DataPack.Parameters.QpskGetParams.Polarization);
            ToSend += (char)MXViterbiTypeConvertor.MXViterbiTypeToInt(this.DataPack.Parameters.QpskGetParams.Viterbi);
            ToSend += (char)MX1_2_BoolToInt(this.DataPack.Parameters.QpskGetParams.LnbToneState);
            ToSend += MXMessageBase.ByteArrayToString(new byte[1]);

            return GenerateMXMessage(MXMessageType.Command, MXMessageActualMode.Receiver, 
                                        MXMessageBase.StringToByteArray(ToSend), MXType.MX1_2);
        }

        /// <summary>
        /// Create MX1_2 Blank message for non tuner
        /// </summary>
        /// <returns>blank array</returns>
        private byte[] SaveToBlankMessageString()
        {
            string ToSend = "";
            ToSend += ((char)this.DataPack.HwInputNumber).ToString();
            ToSend += ((char)this.DataPack.InputType).ToString();
            ToSend += MXMessageBase.ByteArrayToString(new byte[2]);
            // No tuner parameters apply, so 16 zero bytes take their place after the common
            // header.
            ToSend += MXMessageBase.ByteArrayToString(new byte[16]);

            return GenerateMXMessage(MXMessageType.Command, MXMessageActualMode.Receiver,
                                        MXMessageBase.StringToByteArray(ToSend), MXType.MX1_2);
        }

        /// <summary>
        /// Converts IP Packet data into MXBinaryMessage
        /// </summary>
        /// <returns>MXBinaryMessage Info</returns>
        private byte[] SaveToIPMessageString()
        {
            string ToSend = "";
            ToSend += ((char)this.DataPack.HwInputNumber).ToString();
            ToSend += ((char)this.DataPack.InputType).ToString();
            ToSend += MXMessageBase.ByteArrayToString(new byte[2]);
            // The host address uses the network-order conversion, unlike the port and the tuner
            // frequencies. The stream mode char and 9 zero bytes follow.
            ToSend += MXMessageBase.ByteArrayToString(this.NetworkOrderULongToByteArray(this.DataPack.Parameters.IPGetParams.HostAdd));
            ToSend += MXMessageBase.ByteArrayToString(this.UIntToByteArray(this.DataPack.Parameters.IPGetParams.Port));
            ToSend += ((char)this.DataPack.Parameters.IPGetParams.StreamMode).ToString();
            ToSend += MXMessageBase.ByteArrayToString(new byte[9]);

            return GenerateMXMessage(MXMessageType.Command, MXMessageActualMode.Receiver,
                                        MXMessageBase.StringToByteArray(ToSend), MXType.MX1_2);
        }

        /// <summary>
        /// Converts DVB receiver settings in to MX1_2_CommandMessage Info
        /// </summary>
        /// <returns>MX1_2_CommandMessage</returns>
        private byte[] SaveToDVBMessageString()
        {
            string ToSend = "";
            ToSend += ((char)this.DataPack.HwInputNumber).ToString();
            ToSend += ((char)this.DataPack.InputType).ToString();
            ToSend += MXMessageBase.ByteArrayToString(new byte[2]);
            // DVB body: frequency and symbol rate go through ULongToByteArray, while LNB frequency
            // and acquisition range go through UIntToByteArray. Four packed chars follow.
            ToSend += MXMessageBase.ByteArrayToString(this.ULongToByteArray(this.DataPack.Parameters.DVBGetParams.uFrequency));
            ToSend += MXMessageBase.ByteArrayToString(this.UIntToByteArray(this.DataPack.Parameters.DVBGetParams.uLnbFrequency));
            ToSend += MXMessageBase.ByteArrayToString(this.UIntToByteArray(this.DataPack.Parameters.DVBGetParams.AcqRange));
            ToSend += MXMessageBase.ByteArrayToString(this.ULongToByteArray(this.DataPack.Parameters.DVBGetParams.uSymbolRate));
            // Polarization, LNB input, LNB power and 22 kHz control are OR'ed into one byte, so
            // their enum values must use separate bits. The S2 case adds 2; for example, with
            // every other field 0 and CurrentDvbType equal to GUI_S2_MODE_MASK, the byte is 2.
            ToSend += (char)((byte)this.DataPack.Parameters.DVBGetParams.Polarization | (byte)this.DataPack.Parameters.DVBGetParams.LnbInput | (byte)this.DataPack.Parameters.DVBGetParams.LnbPower | (byte)this.DataPack.Parameters.DVBGetParams._22KhzControl | (byte)(this.DataPack.Parameters.DVBGetParams.CurrentDvbType == GUI_DVB_TYPE.GUI_S2_MODE_MASK ? 2 : 0));
            // FEC coding and DVB type share one byte by OR, so they too must occupy separate bits.
            ToSend += (char)((byte)this.DataPack.Parameters.DVBGetParams.FECCoding | (byte)this.DataPack.Parameters.DVBGetParams.DvbType);
            // ISIEnabled contributes the value 1 to this byte, alongside pilot detection, spectral
            // inversion, roll-off and modulation type. The ISI value itself follows as its own
            // char.
            ToSend += (char)((byte)this.DataPack.Parameters.DVBGetParams.PilotDetection | (byte)this.DataPack.Parameters.DVBGetParams.SpectralInversion | (byte)this.DataPack.Parameters.DVBGetParams.RollOff | (byte)this.DataPack.Parameters.DVBGetParams.ModulationType | (byte)(this.DataPack.Parameters.DVBGetParams.ISIEnabled ? 1 : 0));
            ToSend += (char)(this.DataPack.Parameters.DVBGetParams.ISIByte);

            return GenerateMXMessage(MXMessageType.Command, MXMessageActualMode.Receiver,
                                       MXMessageBase.StringToByteArray(ToSend), MXType.MX1_2);
        }

        private byte[] SaveToQAMMessageString()
        {
            string ToSend = "";
            ToSend += ((char)this.DataPack.HwInputNumber).ToString();
            ToSend += ((char)this.DataPack.InputType).ToString();
            ToSend += MXMessageBase.ByteArrayToString(new byte[2]);
            ToSend += MXMessageBase.ByteArrayToString(this.ULongToByteArray((ulong)this.DataPack.Parameters.QAMGetParams.Frequency));
            ToSend += MXMessageBase.ByteArrayToString(this.ULongToByteArray((ulong)this.DataPack.Parameters.QAMGetParams.SymbolRate));
            byte[] temp = new byte[1];
            // The QAM type goes through MXQAMTypeToMX1_2_Int to get the MX1_2 code. It is followed
            // by 7 zero bytes of padding.
            temp[0] = (byte)MXQAMTypeConvertor.MXQAMTypeToMX1_2_Int(this.DataPack.Parameters.QAMGetParams.QAMType); 
            ToSend += MXMessageBase.ByteArrayToString(temp);
            ToSend += MXMessageBase.ByteArrayToString(new byte[7]);

            return GenerateMXMessage(MXMessageType.Command, MXMessageActualMode.Receiver,
                                        MXMessageBase.StringToByteArray(ToSend), MXType.MX1_2);
        }

        private byte[] SaveToDVBTMessageString()
        {
            string ToSend = "";
            ToSend += ((char)this.DataPack.HwInputNumber).ToString();
            ToSend += ((char)this.DataPack.InputType).ToString();
            ToSend += MXMessageBase.ByteArrayToString(new byte[2]);
            ToSend += MXMessageBase.ByteArrayToString(this.ULongToByteArray((ulong)this.DataPack.Parameters.DVBTGetParams.Frequency));
            byte[] temp = new byte[2];
            // Mode and guard are each cast to a single byte, and 10 zero bytes follow.
            temp[0] = (byte)this.DataPack.Parameters.DVBTGetParams.Mode;
            temp[1] = (byte)this.DataPack.Parameters.DVBTGetParams.Guard;
            ToSend += MXMessageBase.ByteArrayToString(temp);
            ToSend += MXMessageBase.ByteArrayToString(new byte[10]);

            return GenerateMXMessage(MXMessageType.Command, MXMessageActualMode.Receiver,
                                        MXMessageBase.StringToByteArray(ToSend), MXType.MX1_2);
        }
        /// <summary>
        /// Converts MX1_2_CommandMessage in to MXBinaryMessage Info
        /// </summary>
        /// <returns>MXBinaryMessage Info</returns>
        public byte[] SaveToMXMessageString()
        {
         
            // Each input type is tested in turn. Any value not listed, including an unknown one,
            // falls through to the blank layout.
            if (this.DataPack.InputType == MX1_2_InputType.HW_INPUT_QPSK)
            {
                return SaveToQPSKMessageString();
            }
            else if (this.DataPack.InputType == MX1_2_InputType.HW_INPUT_IP)
            {
                return SaveToIPMessageString();
            }
            else if (this.DataPack.InputType == MX1_2_InputType.HW_INPUT_DVB_S2)
            {
                return SaveToDVBMessageString();
            }
            else if (this.DataPack.InputType == MX1_2_InputType.HW_INPUT_QAM)
            {
                return SaveToQAMMessageString();
            }
            else if (this.DataPack.InputType == MX1_2_InputType.HW_INPUT_DVBT)
            {
                return SaveToDVBTMessageString();
            }
            else
            {
                return SaveToBlankMessageString();     
            }
        }

        /// <summary>
        /// Loads The MXMessageInfo, Decodes it and sets itself
        /// </summary>
        /// <param name="Str">Str</param>
        public void LoadFromMXMessageResponseString(byte[] Str)
        {
            MXType CurrMxType;
            MXMessageActualMode CurrDeviceMode;
            MXMessageType CurrMessageType;
            byte[] CurrMessageData; 

            DecodeMXMessage(Str, out CurrMessageType, out CurrDeviceMode, out CurrMessageData, out CurrMxType); 
            
            // A busy unit ends the check without setting the error flag, so busy is not reported
            // as a failure here.
            if (this.m_Busy)
                return;

            // The flag is only ever set here, so an earlier error on the same object stays set.
            if (CurrMessageType != MXMessageType.ReplyOK)
                this.m_ErrorOccured = true;
        }

        /// <summary>
        /// Returns The Load Text
        /// </summary>
        /// <returns>LoadText</returns>
        public string GetLoadText()
        {
            return "Setting Unit Receiver Information...";
        }
    }
}
