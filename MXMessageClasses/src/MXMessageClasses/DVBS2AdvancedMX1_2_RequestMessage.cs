/*
 * Builds the request for the advanced DVB-S2 settings of one input on an MX1_2 unit and decodes
 * the reply into MX1_2_DVBS2AdvancedDataPack. The caller sets DataPack.InputId, sends
 * SaveToMXMessageString, then passes the reply to LoadFromMXMessageResponseString. That method
 * reads fixed-width fields in order. It sets m_ErrorOccured on a wrong mode, a mismatched input id
 * or any exception.
 */
using MXFramework;
using MXMessageClassesBase;
using MXMessageClasses.DataPacks;

namespace MXMessageClasses
{
    public class DVBS2AdvancedMX1_2_RequestMessage : MXMessageBase, IMXMessage
    {
        public MX1_2_DVBS2AdvancedDataPack DataPack;
        //ctor
        public DVBS2AdvancedMX1_2_RequestMessage()
        {
            this.DataPack = new MX1_2_DVBS2AdvancedDataPack();
        }
        
        
        public byte[] SaveToMXMessageString()
        {
            // The request payload is four bytes: byte 0 carries the input id and the other three
            // stay zero.
            byte[] MsgData = new byte[4];
            MsgData[0] = DataPack.InputId;
            return GenerateMXMessage(MXMessageType.Request,
                                     MXMessageActualMode.DVBS2_ADVANCED, MsgData, MXType.MX1_2);
        }

        public void LoadFromMXMessageResponseString(byte[] Str)
        {
            try
            {
                //Parse return message fields
                MXType MxType;
                MXMessageType MessageType;
                MXMessageActualMode ActualMode;
                byte[] MessageData;
		        DecodeMXMessage(Str, out MessageType, out ActualMode,out MessageData, out MxType);

                //Test Actual mode
                if (ActualMode != MXMessageActualMode.DVBS2_ADVANCED)
                {
                    System.Diagnostics.Debug.WriteLine("Received wrong response");
                    m_ErrorOccured = true;
                    return;
                }
                
		        byte[] ApRet = new byte[4];
		        // Each SnapBytesFromByteArray call takes MessageData by ref, and successive calls
		        // read successive fields, so the order of these reads must match the reply layout
		        // byte for byte.
		        ApRet=SnapBytesFromByteArray(ref MessageData, 4);
		        DataPack.Pls1Value=ByteArrayToULong(ApRet);

		        ApRet=SnapBytesFromByteArray(ref MessageData, 4);
		        DataPack.Pls2Value=ByteArrayToULong(ApRet);

		        ApRet=SnapBytesFromByteArray(ref MessageData, 4);
                DataPack.Pls3Value = ByteArrayToULong(ApRet);

                // The input id comes after the three PLS values, so on a mismatch the PLS fields
                // have already been written into DataPack while the later fields keep their old
                // values.
                byte[] BRet = SnapBytesFromByteArray(ref MessageData, 1);
                if (DataPack.InputId != BRet[0])
                {
                    System.Diagnostics.Debug.WriteLine("Asked info about Input Id " + DataPack.InputId + ", but received about " + BRet[0]);
                    m_ErrorOccured = true;
                    return;
                }

                byte TempVal;
                // One byte packs two fields: bit 0x80 picks S2 over DSNG and the low seven bits
                // are the FEC rate, so 0x85 gives S2 with FEC value 5.
                TempVal = SnapBytesFromByteArray(ref MessageData, 1)[0];

                if ((TempVal & 0x80) == 0x80)
                {
                    DataPack.DvbType = GUI_DVB_TYPE.GUI_S2_MODE_MASK;
                }
                else
                {
                    DataPack.DvbType = GUI_DVB_TYPE.GUI_DSNG_MODE_MASK;
                }

                DataPack.FECCoding = (GUI_DVB_TUNER_FECRate_e)(TempVal & 0x7F);

                // The LNB frequency is two bytes, while the frequency and symbol rate that follow
                // are four bytes each.
                DataPack.uLnbFrequency = ByteArrayToUInt(SnapBytesFromByteArray(ref MessageData, 2));

                DataPack.uFrequency = ByteArrayToULong(SnapBytesFromByteArray(ref MessageData, 4));

                DataPack.uSymbolRate = ByteArrayToULong(SnapBytesFromByteArray(ref MessageData, 4));


                // Vertical (0x80) wins over horizontal (0x40) when both bits are set, and bit 0x04
                // switches 22 kHz on its own, so 0xC4 gives vertical with 22 kHz on.
                TempVal = SnapBytesFromByteArray(ref MessageData, 1)[0];

                if ((TempVal & 0x80) == 0x80)
                    DataPack.Polarization = GUI_DVB_LNB_POLAR.GUI_POLAR_VERT;
                else if ((TempVal & 0x40) == 0x40)
                    DataPack.Polarization = GUI_DVB_LNB_POLAR.GUI_POLAR_HORIZ;
                else
                    DataPack.Polarization = GUI_DVB_LNB_POLAR.GUI_POLAR_NONE;

                if ((TempVal & 0x4) == 0x4)
                    DataPack._22KhzControl = GUI_DVB_LNB_22K.GUI_LNB_22K_ON;
                else
                    DataPack._22KhzControl = GUI_DVB_LNB_22K.GUI_LNB_22K_OFF;


                // Only a byte of exactly 1 means redundancy; 2 or 0xFF read as false.
                DataPack.uRedundancy = (SnapBytesFromByteArray(ref MessageData, 1)[0] == 1);

                TempVal = SnapBytesFromByteArray(ref MessageData, 1)[0];
                // A zero byte leaves PrefferedDvbType as it was, so a value from an earlier reply
                // or the default survives.
                if (TempVal > 0)
                {
                    DataPack.PrefferedDvbType = GUI_DVB_TYPE.GUI_S2_MODE_MASK;
                }

                // Discards a 45-byte trailing block that this message does not interpret.
                SnapBytesFromByteArray(ref MessageData, 45);
            }

            catch
            {
                // Any exception while decoding or reading fields is swallowed and reported only
                // through the error flag.
                m_ErrorOccured = true;
            }
            
        }

        public string GetLoadText()
        {
            return "Getting DVBS2 Advanced Settings";
        }
    }
}
