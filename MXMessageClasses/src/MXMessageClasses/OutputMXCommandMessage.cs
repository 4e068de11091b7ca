/*
 * Builds the MX4_16 output command by appending fields as characters to one string, which becomes
 * the message payload. The fields are each decoder output's settings, the screen type, four quad
 * entries, a 4 by 4 mosaic grid, two round-over-time values and the genlock type. The reply is
 * checked only for ReplyOK. The full constructor copies its arguments into DataPack, which its
 * field initializer has created before any constructor body runs.
 */
using System;
using MXMessageClasses.DataPacks;
using MXFramework;
using MXMessageClassesBase;

namespace MXMessageClasses
{
    public class OutputMXCommandMessage : MXMessageBase, IMXMessage, IMXMessageBase
    {
        //this message also handles mosaic output
        
        //command messages
        public OutputMXCommandMessage() : base()
        {
        }

        /// <summary>
        /// The PID arrays are stored by reference, so later changes made by the caller show up in
        /// what SaveToMXMessageString sends.
        /// </summary>
        public OutputMXCommandMessage(MXDecoderOutputCollection CurrOutputCollection, MXGenLockType CurrGenLock,
            MXMosaicPids[] QuadPids, MXMosaicPids[,] MosaicPids, int Mosaic10RndOverTime1, int Mosaic10RndOverTime2)
        {
            DataPack.DecoderOutput = CurrOutputCollection;
            DataPack.GenLock = CurrGenLock;
            DataPack.MosaicPids = MosaicPids;
            DataPack.QuadPids = QuadPids;
            DataPack.Mosaic10RndOverTime1 = Mosaic10RndOverTime1;
            DataPack.Mosaic10RndOverTime2 = Mosaic10RndOverTime2;
        }

        #region IMXMessage Members
        public System.Byte[] SaveToMXMessageString()
        {
            //create data to be send - the same as receive only with mosaic
            string Data = "";
 	        // Each output's fields are appended in a fixed order, with widths passed to the
 	        // helpers (2 for volume, 3 for STC delay, 4 for TTX id and data PID); this order is
 	        // the payload layout.
 	        foreach (MXDecoderOutput TmpOutput in DataPack.DecoderOutput)
	        {
                //save the decoder
                Data += BoolToString(TmpOutput.Mute) +
                ToNumDigs(TmpOutput.Volume, 2) + 
                MXAC3TypeConvertor.MXAC3TypeToInt(TmpOutput.AC3) + 
                ToNumDigs(TmpOutput.StcDelay, 3) + 
                MXPalNTSCTypeConvertor.MXPalNTSCTypeToInt(TmpOutput.PalOrNTSC) + 
                MXTTXCCTypeConvertor.MXTTXCCTypeToInt(TmpOutput.TTXCC) + 
                ByteArrayToString(DecToCharHex((int)TmpOutput.TTXId, 4)) +
                TmpOutput.Logo + 
                BoolToInt(TmpOutput.Data) +
                ByteArrayToString(DecToCharHex((int)TmpOutput.DataPID, 4)) + 
                BoolToInt(TmpOutput.OSD) + 
                BoolToInt(TmpOutput.TestSignal);
	        }
            //save the screen
            Data += (char)(byte)MXScreenTypeConvertor.MXScreenTypeToInt(DataPack.ScreenType);

            //save the mosaic pids

            //save the quad
            byte[] TmpByte = new byte[1]; //only 1 bit for encrypted
            // Exactly four quad entries are read, so QuadPids needs at least four elements; each
            // entry adds service PID (width 4), name padded to 32, PID (width 4) and one
            // encrypted-flag byte.
            for (int i = 0; i < 4; i++)
            {
                // The one-byte TmpByte is reused and refilled before each entry, so it always
                // holds the current entry's flag.
                TmpByte[0] = (byte)BoolToInt(DataPack.QuadPids[i].Encrypted); 
                Data += ByteArrayToString(DecToCharHex(DataPack.QuadPids[i].ServicePID, 4)) +
                    AddSpacesInTheEnd(DataPack.QuadPids[i].ServiceName, 32) +
                    ByteArrayToString(DecToCharHex(DataPack.QuadPids[i].PID, 4)) +
                    ByteArrayToString(TmpByte);
            }

            //save the mosaic
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                {
                    // MosaicPids must be at least 4 by 4; entries are written row by row, i then
                    // j, in the same layout as the quad entries.
                    TmpByte[0] = (byte)BoolToInt(DataPack.MosaicPids[i, j].Encrypted);
                    Data += ByteArrayToString(DecToCharHex(DataPack.MosaicPids[i, j].ServicePID, 4)) +
                        AddSpacesInTheEnd(DataPack.MosaicPids[i, j].ServiceName, 32) +
                        ByteArrayToString(DecToCharHex(DataPack.MosaicPids[i, j].PID, 4)) +
                        ByteArrayToString(TmpByte);
                }

            //save the mosaic round over time
            Data += ((char)(byte)DataPack.Mosaic10RndOverTime1).ToString() + (char)(byte)DataPack.Mosaic10RndOverTime2;
	        //finally save overlay type
	        Data += MXGenLockTypeConvertor.MXGenLockTypeToInt(DataPack.GenLock);
            

            // Sent as a Command in Output mode for MX4_16; the two round-over-time values and the
            // screen type were each cut to one character through a byte cast, so only 0..255 is
            // sent intact.
            return GenerateMXMessage(MXMessageType.Command, MXMessageActualMode.Output, StringToByteArray(Data), MXFramework.MXType.MX4_16);
        }

        public void LoadFromMXMessageResponseString(byte[] Str)
        {
            //if == MX_REPLY_OK, error did not occur
            m_ErrorOccured = false; 
            MXFramework.MXType MXType;
            MXMessageActualMode Mode;
            MXMessageType MsgType;
            byte[] TmpBuffer;
            // The error flag is cleared before decoding, and no try block surrounds the call, so
            // an exception from DecodeMXMessage reaches the caller.
            DecodeMXMessage(Str, out MsgType, out Mode, out TmpBuffer, out MXType);
            if (MsgType != MXMessageType.ReplyOK)
                m_ErrorOccured = true;
        }

        public string GetLoadText()
        {
            return "Setting Unit Output...";
        }

        public override int WaitLoadTimeInMilli
        {
            get
            {
                // Six seconds, replacing the base class's wait time for this message.
                return 6000;
            }
        }

        #endregion

        /// <summary>
        /// Created by the field initializer so it exists before either constructor body runs; the
        /// full constructor writes into this instance.
        /// </summary>
        public MXOutputDataPack DataPack = new MXOutputDataPack();
    }
}
