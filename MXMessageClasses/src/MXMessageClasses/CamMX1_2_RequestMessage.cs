/*
 * Builds the request for one CAM slot's information and parses the card's reply into DataPack. The
 * request carries only the slot ID. The reply's fields are read one after another through repeated
 * SnapBytesFromByteArray calls, so the order of those calls is the field layout. The slot ID must
 * stay unchanged until the reply is loaded, because the reply's first byte is checked against it.
 */
using System;
using MXFramework;
using MXMessageClasses.DataPacks;
using MXMessageClassesBase;


namespace MXMessageClasses
{
    public class CamMX1_2_RequestMessage : MXMessageBase, IMXMessage 
    {
        /// <summary>
        /// Filed representing the CAM info 1.2 data package
        /// </summary>
        public MXMessageClasses.DataPacks.MX1_2_CamDataPack DataPack = new MXMessageClasses.DataPacks.MX1_2_CamDataPack();

        /// <summary>
        /// Constructoe for <see cref="CamMX1_2_RequestMessage"/> Class
        /// </summary>
        public CamMX1_2_RequestMessage():base(){}

        public CamMX1_2_RequestMessage(byte SlotID) : base()
        {
            DataPack.SlotId = SlotID;
        }

        #region IMXMessage Members

        public byte[] SaveToMXMessageString()
        {
            // The payload is four bytes; only byte 0 carries the slot ID and the other three stay
            // zero.
            byte[] Mex = new byte[4];
            Mex[0] = DataPack.SlotId;

            return GenerateMXMessage(MXMessageType.Request, MXMessageActualMode.Cam, Mex, MXType.MX1_2);
        }

        public void LoadFromMXMessageResponseString(byte[] Str)
        {
            MXMessageType MsgType;
            MXMessageActualMode CurMode;
            MXType MXType;
            byte[] ByteToConvert;
            DecodeMXMessage(Str, out MsgType, out CurMode, out ByteToConvert, out MXType);
            // When m_Busy is set, nothing is parsed and DataPack keeps its previous values. A slot
            // ID mismatch below only sets the error flag, and parsing still continues.
            if (m_Busy) return;

            /* Verify received Cam Slot ID*/
            if (SnapBytesFromByteArray( ref ByteToConvert,1)[0] != DataPack.SlotId)
                m_ErrorOccured = true;

            /* Get CAm Information*/
            DataPack.CamState = (MX1_2_CamState)SnapBytesFromByteArray(ref ByteToConvert, 1)[0];
            DataPack.InputSrc = (MX1_2_CamInput)SnapBytesFromByteArray(ref ByteToConvert, 1)[0];
            DataPack.ApplicType = SnapBytesFromByteArray(ref ByteToConvert, 1)[0];
            DataPack.ApplicManufacturer = ByteArrayToUInt(SnapBytesFromByteArray(ref ByteToConvert, 2));
            DataPack.MenuStringLen = SnapBytesFromByteArray(ref ByteToConvert, 1)[0];
            // The menu text sits in a fixed 32-byte field. A length above 32 sets the error flag
            // and stops before the string, the padding and the CAS IDs are read.
            if (DataPack.MenuStringLen > 32)
            {
                m_ErrorOccured = true;
                return;
            }
            DataPack.MenuString = ByteArrayToString(SnapBytesFromByteArray(ref ByteToConvert, DataPack.MenuStringLen));
            /* Snap Menu String Padding*/
            SnapBytesFromByteArray( ref ByteToConvert,32 -  DataPack.MenuStringLen);
            DataPack.NumOfCasIds = SnapBytesFromByteArray(ref ByteToConvert, 1)[0];
            // Reads at most CasId.Length entries of 2 bytes each, even when NumOfCasIds is larger.
            for(int i = 0; i < DataPack.NumOfCasIds && i < DataPack.CasId.Length; i++)
                DataPack.CasId[i] = ByteArrayToUInt(SnapBytesFromByteArray(ref ByteToConvert,2));

        }
        public string GetLoadText()
        {
            return "Getting Cam #" + DataPack.SlotId.ToString() +" Information...";
        }
        
        #endregion

    }
}
