/*
 * Requests the MCD-BISS descrambler state of one channel and parses the reply into DataPack. The
 * request carries only the channel ID. The reply is parsed only when its first byte echoes that
 * ID. After that byte come a short header, one single-service block and one block for each
 * DscrMcdList entry, read in sequence from the payload.
 */
using System;
using MXFramework;
using MXMessageClasses.DataPacks;
using MXMessageClassesBase;


namespace MXMessageClasses
{
    public class MCDBISSMX1_2_RequestMessage : MXMessageBase, IMXMessage 
    {
        /// <summary>
        /// Filed representing the MCD-BISS 1.2 data package
        /// </summary>
        public MXMessageClasses.DataPacks.MX1_2_MCDBISSDataPack DataPack = new MXMessageClasses.DataPacks.MX1_2_MCDBISSDataPack();

        /// <summary>
        /// Constructoe for <see cref="MCDBISSMX1_2_RequestMessage"/> Class
        /// </summary>
        public MCDBISSMX1_2_RequestMessage():base(){}

        #region IMXMessage Members

        public byte[] SaveToMXMessageString()
        {
            // Four-byte payload with the channel ID in byte 0 and the rest zero.
            byte[] Mex = new byte[4];
            Mex[0] = DataPack.ChannelId;

            return GenerateMXMessage(MXMessageType.Request, MXMessageActualMode.MCDBISS, Mex, MXType.MX1_2);
        }

        /// <summary>
        /// Reads one fixed 100-byte service block. Its fields are 1 byte status, 1 byte encryption
        /// type, 2 bytes service ID, and 10 PID entries of 4 bytes each. Then come 6 bytes session
        /// word, 8 bytes encrypted session word, 1 byte active ID mode, 7 bytes active ID value, 2
        /// bytes padding, 1 byte ES count and 31 bytes padding. DscrServ is passed by ref, so the
        /// values land in the caller's element.
        /// </summary>
        private void FillDscrService(ref MXMessageClasses.DataPacks.MX1_2_MCDBISSDataPack.GuiDscrList DscrServ, ref byte[] MsgData)
        {
            DscrServ.Status = SnapBytesFromByteArray(ref MsgData, 1)[0];
            DscrServ.EcnrType = (MX1_2_BISSMode)SnapBytesFromByteArray(ref MsgData, 1)[0];
            DscrServ.SrvId = ByteArrayToUInt(SnapBytesFromByteArray(ref MsgData, 2));
            // Reads all ten PID slots whatever NumOfEs says; each slot is a 2-byte PID, a 1-byte
            // type and 1 byte of padding.
            for (int i = 0; i < 10; i++)
            {
                DscrServ.PidList[i].Pid = ByteArrayToUInt(SnapBytesFromByteArray(ref MsgData, 2));
                DscrServ.PidList[i].Type = MXDataTypeConvertor.IntToMXDataType(SnapBytesFromByteArray(ref MsgData, 1)[0]);
                /* padding */SnapBytesFromByteArray(ref MsgData, 1);
            }
            DscrServ.BissCw.SessionWord = SnapBytesFromByteArray(ref MsgData, 6);
            DscrServ.BissCw.EncSessWord = SnapBytesFromByteArray(ref MsgData, 8);
            DscrServ.BissCw.ActiveIdMode = (MX1_2_ActiveId)SnapBytesFromByteArray(ref MsgData, 1)[0];
            DscrServ.BissCw.ActiveIdValue = SnapBytesFromByteArray(ref MsgData, 7);
            /*padding*/ SnapBytesFromByteArray(ref MsgData, 2);

            DscrServ.NumOfEs = SnapBytesFromByteArray(ref MsgData, 1)[0];

            /*padding*/SnapBytesFromByteArray(ref MsgData, 31);
        }

        public void LoadFromMXMessageResponseString(byte[] Str)
        {
            MXType RespType;
            byte[] ByteToConvert;
            MXMessageType MessageType;
            MXMessageActualMode MessageActualMode;
            DecodeMXMessage(Str, out MessageType, out MessageActualMode, out ByteToConvert, out RespType);

            // Unlike the CAM request, a busy state here is reported as an error before anything is
            // read.
            if (m_Busy)
            {
                m_ErrorOccured = true;
                return;
            }

            /* Get Channel Id and Verify received Cam SlotId*/
            int ResponseSlotId = (int)SnapBytesFromByteArray(ref ByteToConvert,1)[0];

            // Slot 255 marks an invalid slot and is reported as an error; the data pack is kept.
            if (ResponseSlotId == 255)
            {
                m_ErrorOccured = true;
            }//INValid Slot ID
            else if(ResponseSlotId != DataPack.ChannelId)
                m_ErrorOccured = true;
            else
            {
                /* Get CAm Information*/
                DataPack.InputSrc = SnapBytesFromByteArray(ref ByteToConvert, 1)[0];
                DataPack.Consumer = SnapBytesFromByteArray(ref ByteToConvert, 1)[0];
                DataPack.CurrentWorkMode = IntToBool(SnapBytesFromByteArray(ref ByteToConvert, 1)[0]);
                DataPack.DscrCapabilities = (MX1_2_DscrCapabilities)SnapBytesFromByteArray(ref ByteToConvert, 1)[0];
                DataPack.MaxDescramblersNum = SnapBytesFromByteArray(ref ByteToConvert, 1)[0];
                /*padding*/ SnapBytesFromByteArray(ref ByteToConvert, 2);
                // After the slot byte, the 5 header bytes and 2 padding bytes, the single service
                // takes the next 100 bytes and each DscrMcdList entry takes 100 more. For example,
                // with 4 list entries the payload must hold 1 + 7 + 5 * 100 = 508 bytes.
                FillDscrService(ref DataPack.DscrSingleService, ref ByteToConvert);
                for (int i = 0; i < DataPack.DscrMcdList.Length; i++)
                    FillDscrService(ref DataPack.DscrMcdList[i], ref ByteToConvert);
            }
        }

        public string GetLoadText()
        {
            return "Getting MCD BISS Information For Channel #"+(DataPack.ChannelId).ToString();
        }

        #endregion

    }

}
