/*
 * Asks an MX4_16 unit for its decoder table, sending an empty payload, and parses the reply into
 * DataPack. The number of decoder records is derived from the decoded length. Each 18-character
 * record is parsed by FillMXDecoderInfo and appended to DataPack.Decoders. A 5-character trailer
 * of CAM inputs, TS output source and packet lengths is read last. Fields are taken front to back
 * by SnapBytesFromByteArray, so the read order must match the reply layout exactly.
 */
using System;

using MXMessageClassesBase;
using MXMessageClasses.DataPacks;
using MXFramework;

namespace MXMessageClasses
{
	public class DecoderMX4_16_RequestMessage : MXMessageBase, IMXMessage
    {
        #region Variabls.

        public MXDecoderDataPack DataPack = new MXDecoderDataPack();

        #endregion

        /// <summary>
        /// Reads one record: input (1 decimal char), service-or-manual flag (1), service id or
        /// video PID, audio PID and PCR PID (4 hex chars each), AC3/Musicam (1), then the video
        /// PTS, audio PTS and PCR flags (1 each). That makes 18 characters, matching
        /// KDecoderTextLength.
        /// </summary>
        private void FillMXDecoderInfo(ref byte[] MsgData, out MX4_16_DecoderInfoDataPack CurrDecoder)
        {
            CurrDecoder = new MX4_16_DecoderInfoDataPack();
            CurrDecoder.Input = MXDecoderInputTypeConvertor.IntToMXDecoderInputType(GetNumberFromDecCharByteArray(SnapBytesFromByteArray(ref MsgData, 1)));
            CurrDecoder.ServiceOrManual = MXServiceOrManualTypeConvertor.IntToMXServiceOrManual(GetNumberFromDecCharByteArray(SnapBytesFromByteArray(ref MsgData, 1)));
            CurrDecoder.ServiceIdOrVideoPid = GetNumberFromHexCharByteArray(SnapBytesFromByteArray(ref MsgData, 4));
            CurrDecoder.AudioPid = GetNumberFromHexCharByteArray(SnapBytesFromByteArray(ref MsgData, 4));
            CurrDecoder.PcrPid = GetNumberFromHexCharByteArray(SnapBytesFromByteArray(ref MsgData, 4));
            CurrDecoder.AC3Musicam = MXAC3OrMusicamConvertor.IntToAC3OrMusicamType(GetNumberFromDecCharByteArray(SnapBytesFromByteArray(ref MsgData, 1)));
            CurrDecoder.VideoPts = IntToBool((int)GetNumberFromDecCharByteArray(SnapBytesFromByteArray(ref MsgData, 1)));
            CurrDecoder.AudioPts = IntToBool((int)GetNumberFromDecCharByteArray(SnapBytesFromByteArray(ref MsgData, 1)));
            CurrDecoder.PCR = IntToBool((int)GetNumberFromDecCharByteArray(SnapBytesFromByteArray(ref MsgData, 1)));
        }

        private int GetNumOfDecoders(int StrLength)
        {
            // The trailer is subtracted and the remainder divided by the record size: a decoded
            // length of 77 gives (77 - 5) / 18 = 4 decoders. Integer division drops any partial
            // record, and lengths below 5 give 0.
            int Ret = (StrLength - KNonDecoderInfoText) / KDecoderTextLength;
            return Ret;
        }

		public DecoderMX4_16_RequestMessage()
		{
		}

        #region IMXMessage Members

        public byte[] SaveToMXMessageString()
        {
            return GenerateMXMessage(MXMessageType.Request, MXMessageActualMode.Decoder, new byte[0], MXType.MX4_16);
        }

        public void LoadFromMXMessageResponseString(byte[] Str)
        {
            try
            {
                MXType MsgOrigin;
                int NumOfDecoders;
                MXMessageType Type;
                MXMessageActualMode ActualMode;
                byte[] DecodedMsg;
                DecodeMXMessage(Str, out Type, out ActualMode, out DecodedMsg, out MsgOrigin);
                // A busy unit leaves DataPack untouched and does not set the error flag here.
                if (m_Busy) return;
                NumOfDecoders = GetNumOfDecoders(DecodedMsg.Length);

                MX4_16_DecoderInfoDataPack CurrDecoder;
                for (int Ctr = 0; Ctr < NumOfDecoders; Ctr++)
                {
                    FillMXDecoderInfo(ref DecodedMsg, out CurrDecoder);
                    // Nothing here clears Decoders first, so loading twice into the same instance
                    // appends to what is already there.
                    DataPack.Decoders.AddDecoderInfo(CurrDecoder);
                }
                // The trailer follows the last decoder record, so it can only be read after the
                // loop has consumed every record.
                DataPack.CAMInput[0] = MXInputTypeConvertor.IntToMXInputType(GetNumberFromHexCharByteArray(SnapBytesFromByteArray(ref DecodedMsg, 1)));
                DataPack.CAMInput[1] = MXInputTypeConvertor.IntToMXInputType(GetNumberFromHexCharByteArray(SnapBytesFromByteArray(ref DecodedMsg, 1)));
                DataPack.TSOutSrc = MXTSOutSrcTypeConvertor.IntToMXTSOutSrcType(GetNumberFromHexCharByteArray(SnapBytesFromByteArray(ref DecodedMsg, 1)));
                DataPack.PacketLength[0] = MXASIPacketLengthTypeConvertor.IntToMXASIPacketLengthType(GetNumberFromHexCharByteArray(SnapBytesFromByteArray(ref DecodedMsg, 1)));
                DataPack.PacketLength[1] = MXASIPacketLengthTypeConvertor.IntToMXASIPacketLengthType(GetNumberFromHexCharByteArray(SnapBytesFromByteArray(ref DecodedMsg, 1)));
            }
            catch
            {
                // Any exception, such as a reply too short for the fields read, becomes the error
                // flag; fields read before the failure keep their new values.
                m_ErrorOccured = true;
            }
        }

        public string GetLoadText()
        {
            return "Getting Unit Decoder Information...";
        }

        #endregion

        #region Contas.

        private const int KNonDecoderInfoText = 5;
        private const int KDecoderTextLength = 18;

        #endregion
    }
}
