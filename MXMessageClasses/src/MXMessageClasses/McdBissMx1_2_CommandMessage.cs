/*
 * Serializes the MCD/BISS descrambler settings of one MX1_2 channel into a fixed 972-byte payload
 * and sends it as a command. The payload has an 8-byte header and then descrambler blocks: the
 * single-service block first, then one block for each DscrMcdList entry. FillByteArray writes each
 * block and advances a shared Position by ref, so the blocks sit back to back. The reply is
 * checked only for a busy state and the OK type.
 */
using System;
using MXMessageClassesBase;
using MXMessageClasses.DataPacks;
using MXFramework;

namespace MXMessageClasses
{
	public class MCDBISSMX1_2_CommandMessage : MXMessageClassesBase.MXMessageBase, MXFramework.IMXMessage
	{		
		public MX1_2_MCDBISSDataPack DataPack = new MX1_2_MCDBISSDataPack();
		
		public MCDBISSMX1_2_CommandMessage()
		{
		}


        /// <summary>
        /// Writes one descrambler block starting at Position and leaves Position just past it. The
        /// block holds status, encryption type and a 2-byte service id. Each PID takes 4 bytes: 2
        /// for the PID, 1 for the type and 1 left zero. Next come the session word bytes, the
        /// encrypted session word bytes, the active-id mode, the active-id bytes, 2 skipped bytes,
        /// NumOfEs, and 31 skipped bytes. The block length depends on the array lengths, and every
        /// block must fit in the 972-byte buffer or an index exception is thrown.
        /// </summary>
        private void FillByteArray(ref System.Byte[] SendData, ref int Position, 
            MX1_2_MCDBISSDataPack.GuiDscrList DscrList)
        {
            SendData[Position] = DscrList.Status;
            Position++;
            SendData[Position] = (byte)DscrList.EcnrType;
            Position++;
            SendData[Position] = UIntToByteArray(DscrList.SrvId)[0];
            Position++;
            SendData[Position] = UIntToByteArray(DscrList.SrvId)[1];
            Position++;
            for (int i = 0; i < DscrList.PidList.Length; i++)
            {
                SendData[Position] = UIntToByteArray(DscrList.PidList[i].Pid)[0];
                Position++;
                SendData[Position] = UIntToByteArray(DscrList.PidList[i].Pid)[1];
                Position++;
                SendData[Position] = (byte)MXDataTypeConvertor.MXDataTypeToInt(DscrList.PidList[i].Type);
                // The second type byte is never written, so it stays at the zero the new array was
                // created with.
                Position += 2; //two byte for the type
            }
            for (int i = 0; i < DscrList.BissCw.SessionWord.Length; i++, Position++)            
                SendData[Position] = DscrList.BissCw.SessionWord[i];
            for (int i = 0; i < DscrList.BissCw.EncSessWord.Length; i++, Position++)
                SendData[Position] = DscrList.BissCw.EncSessWord[i];
            SendData[Position] = (byte)DscrList.BissCw.ActiveIdMode;
            Position++;            
            for (int i = 0; i < DscrList.BissCw.ActiveIdValue.Length; i++, Position++)
                SendData[Position] = DscrList.BissCw.ActiveIdValue[i];
            Position += 2;
            SendData[Position] = DscrList.NumOfEs;
            Position++;
            Position += 31;
        }

		public System.Byte[] SaveToMXMessageString()
		{
			// A new byte array is all zeros, so every reserved or skipped position goes out as
			// zero without being written.
			System.Byte[] SendData = new System.Byte[972];
            SendData[0] = DataPack.ChannelId;
			SendData[1] = DataPack.InputSrc;
            SendData[2] = DataPack.Consumer;
            SendData[3] = (byte)BoolToInt(DataPack.CurrentWorkMode);
            SendData[4] = (byte)DataPack.DscrCapabilities;
            SendData[5] = DataPack.MaxDescramblersNum;
            int Position = 6;
            // Bytes 6 and 7 are reserved, so the first block starts at offset 8.
            Position += 2; // for the reserved
            FillByteArray(ref SendData, ref Position, DataPack.DscrSingleService);
            for(int i=0;i<DataPack.DscrMcdList.Length;i++)
                FillByteArray(ref SendData,ref Position,DataPack.DscrMcdList[i]);
			return GenerateMXMessage(MXMessageType.Command,MXMessageActualMode.MCDBISS,SendData,MXType.MX1_2);
		}

        public void LoadFromMXMessageResponseString(System.Byte[] Str)
		{
            MXType UnitType;
            System.Byte[] Buffer;
            MXMessageType MessageType;
            MXMessageActualMode MessageActualMode;			
            DecodeMXMessage(Str, out MessageType, out MessageActualMode, out Buffer, out UnitType);
			// m_Busy comes from the base class. When it is set, the reply counts as an error and
			// the reply type is not examined.
			if ( m_Busy == true ){
				m_ErrorOccured = true;
				return;
			}
			if(MXMessageType.ReplyOK != MessageType)
				m_ErrorOccured = true;
			return;
		}

        public System.String GetLoadText()
		{
			return "Setting MCD BISS Information For Channel #"+DataPack.ChannelId.ToString();
		}
	}
}
