/*
 * Packs DVB-S2 advanced settings from DataPack into a 64-byte MX1_2 Command payload for the
 * DVBS2_ADVANCED mode and checks the unit's reply. The caller fills DataPack and calls
 * SaveToMXMessageString to get the framed command. The reply goes to
 * LoadFromMXMessageResponseString, which sets the inherited m_ErrorOccured flag when m_Busy is set
 * or the reply type is not ReplyOK. GetLoadText supplies the status text shown during the
 * exchange.
 */
using System;
using MXMessageClasses.DataPacks;
using MXMessageClassesBase;
using MXFramework;

namespace MXMessageClasses
{
    /// <summary>
    /// Converts MX1_2_DVBS2AdvancedDataPack packet to MXMessage and vice versa
    /// </summary>
    public class DVBS2AdvancedMX1_2_CommandMessage : MXMessageBase, IMXMessage
    {
        /// <summary>
        /// Holds The DVBS2 Advanced DataPack
        /// </summary>
        public MX1_2_DVBS2AdvancedDataPack DataPack;

        /// <summary>
        /// Constructor initializes the data pack
        /// </summary>
        public DVBS2AdvancedMX1_2_CommandMessage()
            : base ()
        {
            DataPack = new MX1_2_DVBS2AdvancedDataPack();
        }

        /// <summary>
        /// Converts DVBS2AdvancedMX1_2_CommandMessage to MXBinaryMessage info
        /// </summary>
        /// <returns>MXMessage Info</returns>
        public byte[] SaveToMXMessageString()
        {
            byte[] TempData;
            // The payload is fixed at 64 bytes and only bytes 0–15 are written; the rest stay zero
            // as allocated. Layout: Pls1, Pls2 and Pls3 at offsets 0, 4 and 8, then input id,
            // redundancy flag, DVB type code and multicast flag at offsets 12 to 15.
            byte[] ToSendData  = new byte[64];
            TempData = ULongToByteArray(DataPack.Pls1Value);
            // Each PLS value gets a 4-byte slot because the next copy starts 4 bytes later, so the
            // conversion must return at most 4 bytes or the slots would overlap.
            Array.Copy(TempData, 0, ToSendData, 0, TempData.Length);
            TempData = ULongToByteArray(DataPack.Pls2Value);
            Array.Copy(TempData, 0, ToSendData, 4, TempData.Length);
            TempData = ULongToByteArray(DataPack.Pls3Value);
            Array.Copy(TempData, 0, ToSendData, 8, TempData.Length);
            ToSendData[12] = DataPack.InputId;
            if (DataPack.uRedundancy)
            {
                ToSendData[13] = 1;
            }
            else
            {
                ToSendData[13] = 0;
            }

            // The DVB type is reduced to two wire codes: 2 when PrefferedDvbType equals
            // GUI_S2_MODE_MASK, and 0 for any other value.
            if (GUI_DVB_TYPE.GUI_S2_MODE_MASK == DataPack.PrefferedDvbType)
            {
                ToSendData[14] = 2;
            }
            else
            {
                ToSendData[14] = 0;
            }

            if (DataPack.Multicast)
            {
                ToSendData[15] = 1;
            }
            else
            {
                ToSendData[15] = 0;
            }

            return GenerateMXMessage(MXMessageType.Command, MXMessageActualMode.DVBS2_ADVANCED, ToSendData, MXType.MX1_2);
        }

        /// <summary>
        /// Loads the MXMessage info into this command
        /// </summary>
        /// <param name="Str">MX Message Info</param>
        public void LoadFromMXMessageResponseString(byte[] Str)
        {
            MXType CurrMxType;
            byte[] CurrMessageData;
            MXMessageType CurrMessageType;
            MXMessageActualMode CurrDeviceType;

            DecodeMXMessage(Str, out CurrMessageType, out CurrDeviceType, out CurrMessageData, out CurrMxType);

            // The busy test comes after decoding, and a busy unit is reported as an error whatever
            // the reply type.
            if (this.m_Busy)
            {
                m_ErrorOccured = true;
                return;
            }
            else
            {
                // The flag is set here but never cleared, so an error from an earlier exchange on
                // the same object stays set.
                if (CurrMessageType != MXMessageType.ReplyOK)
                    this.m_ErrorOccured = true;
            }
        }

        /// <summary>
        /// Returns The Load Text
        /// </summary>
        /// <returns>LoadText</returns>
        public string GetLoadText()
        {
            return "DVBS2 Advanced Setting";
        }
    }
}
