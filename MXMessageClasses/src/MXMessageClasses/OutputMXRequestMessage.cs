/*
 * Requests the output configuration of an MX4_16 unit and parses the unit's reply into DataPack.
 * SaveToMXMessageString sends a Request with an empty payload. LoadFromMXMessageResponseString
 * decodes the reply and, unless the unit is busy, reads the payload front to back with
 * SnapBytesFromByteArray. Each of those calls takes the next bytes from CurrMessageData by ref, so
 * the order of the reads is the wire layout. That layout is four decoder output blocks, the screen
 * type, four quad PID entries, a 4×4 mosaic grid, two mosaic bytes and the genlock type.
 */
using System;
using MXMessageClasses.DataPacks;
using MXMessageClassesBase;
using MXFramework;

namespace MXMessageClasses
{
    /// <summary>
    /// Requests output info for QuadDevice
    /// </summary>
    public class OutputMXRequestMessage : MXMessageBase, IMXMessage
    {
        /// <summary>
        /// Holds Dataslot Information
        /// </summary>
        public MXOutputDataPack DataPack = new MXOutputDataPack();
       
        private const int KDecoderMsgLength = 18;
        private const int KNonDecoderMsgLength = 3;
        

        /// <summary>
        /// Parameter-less constructor.
        /// </summary>
        public OutputMXRequestMessage()
            : base()
        {
        }

        /// <summary>
        /// Reads one decoder block of 21 bytes from the front of MsgData, and the ref parameter
        /// lets the caller's buffer advance past it. The field widths in order are 1, 2, 1, 3, 1,
        /// 1, 4, 1, 1, 4, 1 and 1. The two 4-byte fields go through the hex-character reader and
        /// all the others through the decimal-character reader.
        /// </summary>
        private void FillMXDecoderOutput(ref byte[] MsgData, out MXDecoderOutput CurrDecoderOutput)
        {
            bool SwitchMode = IntToBool((int)this.GetNumberFromDecCharByteArray(this.SnapBytesFromByteArray(ref MsgData, 1)));
            uint SwitchDelay = this.GetNumberFromDecCharByteArray(this.SnapBytesFromByteArray(ref MsgData, 2));
            MXAC3Type CurrMxAc3Type = MXAC3TypeConvertor.IntToMXAC3Type(this.GetNumberFromDecCharByteArray(this.SnapBytesFromByteArray(ref MsgData, 1)));
            uint CCAtten = this.GetNumberFromDecCharByteArray(this.SnapBytesFromByteArray(ref MsgData, 3));
            MXPalNTSCType CurrMxPalNtscType = MXPalNTSCTypeConvertor.IntToMXPalNTSCType(this.GetNumberFromDecCharByteArray(this.SnapBytesFromByteArray(ref MsgData, 1)));
            MXTTXCCType CurrMxCcTtxType = MXTTXCCTypeConvertor.IntToMXTTXCCType(this.GetNumberFromDecCharByteArray(this.SnapBytesFromByteArray(ref MsgData, 1)));
            uint SelectedPid = this.GetNumberFromHexCharByteArray(this.SnapBytesFromByteArray(ref MsgData, 4));
            uint UsrProgDelay = this.GetNumberFromDecCharByteArray(this.SnapBytesFromByteArray(ref MsgData, 1));
            bool UserProgLoopBack = IntToBool((int)this.GetNumberFromDecCharByteArray(this.SnapBytesFromByteArray(ref MsgData, 1)));
            uint DolbyDDelay = this.GetNumberFromHexCharByteArray(this.SnapBytesFromByteArray(ref MsgData, 4));
            bool DolbyDOptMode = IntToBool((int)this.GetNumberFromDecCharByteArray(this.SnapBytesFromByteArray(ref MsgData, 1)));
            bool DolbyDLoopBack = IntToBool((int)this.GetNumberFromDecCharByteArray(this.SnapBytesFromByteArray(ref MsgData, 1)));
            // The constructor's argument order differs from the order in which the fields are
            // read, so both must be kept in step when a field changes.
            CurrDecoderOutput = new MXDecoderOutput(SwitchMode, SwitchDelay, SelectedPid, UserProgLoopBack, UsrProgDelay, DolbyDLoopBack, DolbyDOptMode, DolbyDDelay, CurrMxPalNtscType, CurrMxAc3Type, CurrMxCcTtxType, CCAtten);
        
        }

        /// <summary>
        /// Loads The Unit Configuration
        /// </summary>
        /// <returns>The MXBinaryMessage Info</returns>
        public byte[] SaveToMXMessageString()
        {
            // The request carries no payload and is framed as MX4_16, unlike the MX1_2 command
            // classes.
            return GenerateMXMessage(MXMessageType.Request, MXMessageActualMode.Output, new byte[0], MXType.MX4_16);
        }

        /// <summary>
        ///     Reads out output settings.
        /// </summary>
        /// <param name="Str">
        ///     Byte array of a MX binary message.
        /// </param>
        public void LoadFromMXMessageResponseString(byte[] Str)
        {
            MXType CurrMxType;
            byte[] CurrMessageData;
            MXMessageType CurrMessageType;
            MXMessageActualMode CurrDeviceType;
            DecodeMXMessage(Str, out CurrMessageType, out CurrDeviceType, out CurrMessageData, out CurrMxType);
     
            // A busy reply leaves DataPack untouched and sets no error flag.
            if (this.m_Busy)
                return;

           
            // The decoder count is fixed at four, so the reply must carry four 21-byte blocks
            // before the screen type.
            int NoDecoders = 4;

            for (int i = 0; i < NoDecoders; i++)
            {
                MXDecoderOutput CurrDecoderOutput;
                this.FillMXDecoderOutput(ref CurrMessageData, out CurrDecoderOutput);
                this.DataPack.DecoderOutput.AddDecoderOutput(CurrDecoderOutput);
            }

            // The screen type and the encrypted flags are taken as raw byte values, not parsed
            // from digit characters like the numeric fields.
            this.DataPack.ScreenType = MXScreenTypeConvertor.IntToMXScreenType(this.SnapBytesFromByteArray(ref CurrMessageData, 1)[0]);

            for (int i = 0; i < 4; i++)
            {
                // Each quad entry is 41 bytes: a 4-char hex service PID, a 32-byte name, a 4-char
                // hex PID and one encrypted byte.
                this.DataPack.QuadPids[i].ServicePID = (int)this.GetNumberFromHexCharByteArray(this.SnapBytesFromByteArray(ref CurrMessageData, 4));
                this.DataPack.QuadPids[i].ServiceName = MXMessageBase.ByteArrayToString(this.SnapBytesFromByteArray(ref CurrMessageData, 32));
                this.DataPack.QuadPids[i].PID = (int)this.GetNumberFromHexCharByteArray(this.SnapBytesFromByteArray(ref CurrMessageData, 4));
                this.DataPack.QuadPids[i].Encrypted = IntToBool(this.SnapBytesFromByteArray(ref CurrMessageData, 1)[0]);
            }

            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                     // The 16 mosaic entries use the same 41-byte layout in row-major order (row
                     // i, then column j), 656 bytes in all.
                     this.DataPack.MosaicPids[i,j].ServicePID = (int)this.GetNumberFromHexCharByteArray(this.SnapBytesFromByteArray(ref CurrMessageData, 4));
                     this.DataPack.MosaicPids[i,j].ServiceName = MXMessageBase.ByteArrayToString(this.SnapBytesFromByteArray(ref CurrMessageData, 32));
                     this.DataPack.MosaicPids[i,j].PID = (int)this.GetNumberFromHexCharByteArray(this.SnapBytesFromByteArray(ref CurrMessageData, 4));
                     this.DataPack.MosaicPids[i,j].Encrypted = IntToBool(this.SnapBytesFromByteArray(ref CurrMessageData, 1)[0]);
                }
            }

            // Both mosaic bytes are stored as raw values.
            this.DataPack.Mosaic10RndOverTime1 = this.SnapBytesFromByteArray(ref CurrMessageData, 1)[0];
            this.DataPack.Mosaic10RndOverTime2 = this.SnapBytesFromByteArray(ref CurrMessageData, 1)[0];

            // Genlock is the last field, read as one decimal character.
            this.DataPack.GenLock = MXGenLockTypeConvertor.IntToMXGenLockType(this.GetNumberFromDecCharByteArray(this.SnapBytesFromByteArray(ref CurrMessageData, 1)));
        }

        /// <summary>
        /// Returns The Load Message
        /// </summary>
        /// <returns>The Load Message</returns>
        public string GetLoadText()
        {
            return "Getting Unit Output Information...";
        }
    }


}
