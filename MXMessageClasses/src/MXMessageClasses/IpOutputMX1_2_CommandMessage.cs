/*
 * Serializes IP output settings into a 392-byte MX1_2 Command payload for the IPOutput mode and
 * checks the unit's reply. SaveToMXMessageString writes a 4-byte header (enabled flag, linked
 * decoder, input source, instance id). It then writes one record per entry of IPOutputInstances
 * and finally the accumulated bitrate, with a running index tracking the write position.
 * LoadFromMXMessageResponseString decodes the reply and sets m_ErrorOccured when the unit is busy
 * or decoding throws.
 */
using MXMessageClasses.DataPacks;
using MXMessageClassesBase;
using MXFramework;

namespace MXMessageClasses
{
    /// <summary>
    /// Converts Between IpOutoutDataPack. and MXMessage Info
    /// </summary>
    public class IpOutputMX1_2_CommandMessage : MXMessageBase, IMXMessage
    {
        /// <summary>
        /// Holds the Ip Output Information
        /// </summary>
        public MX1_2_IPOutputDataPack DataPack;

        /// <summary>
        /// Constructor
        /// </summary>
        public IpOutputMX1_2_CommandMessage()
            : base ()
        {
            DataPack = new MX1_2_IPOutputDataPack();
        }

        /// <summary>
        /// Converts The IPOutputDataPack Setting To MXMessage Info
        /// </summary>
        /// <returns>The MXMessage Info</returns>
        public byte[] SaveToMXMessageString()
        {
            // Everything written has to fit in these 392 bytes. The total depends on the number of
            // instances and on the length of each instance's filtering service list.
            byte[] ToSendData = new byte[392];
            ToSendData[0] = (byte)this.BoolToInt(this.DataPack.IpOutputEnabled);
            ToSendData[1] = (byte)this.DataPack.LinkedDecoder;
            ToSendData[2] = (byte)this.DataPack.InputSrc;
            ToSendData[3] = this.DataPack.InstanceId;
            
            int CurrIdx = 4; //First instance starts at idx 4
            // Each instance record is a 4-byte IP address in network order, a 2-byte port, a
            // filtering mode byte, a UDP checksum byte, 2 bytes per filtering service entry and a
            // 4-byte bitrate. For example, with a 10-entry filter list a record is 4+2+1+1+20+4 =
            // 32 bytes, so the first record fills bytes 4–35.
            for (int i = 0; i < this.DataPack.IPOutputInstances.Length; i++)
            {
                 this.ByteArrayMemCpy(MXMessageBase.HostToNetworkOrder(this.DataPack.IPOutputInstances[i].IpAddr), ToSendData, CurrIdx);
                 CurrIdx += 4;
                 this.ByteArrayMemCpy(this.UIntToByteArray(this.DataPack.IPOutputInstances[i].PortNumber), ToSendData, CurrIdx);
                 CurrIdx += 2;
                 ToSendData[CurrIdx] = (byte)this.DataPack.IPOutputInstances[i].FilteringMode;
                 CurrIdx++;
                 ToSendData[CurrIdx] = (byte)this.BoolToInt(this.DataPack.IPOutputInstances[i].UDPChecksum);
                 CurrIdx++;

                 for (int j = 0; j < this.DataPack.IPOutputInstances[i].FilteringSrvList.Length; j++)
                 {
                     this.ByteArrayMemCpy(this.UIntToByteArray(this.DataPack.IPOutputInstances[i].FilteringSrvList[j]), ToSendData, CurrIdx);
                     CurrIdx += 2;
                 }
                 this.ByteArrayMemCpy(this.ULongToByteArray(this.DataPack.IPOutputInstances[i].Bitrate), ToSendData, CurrIdx);
                 CurrIdx += 4;
            }
            // The accumulated bitrate follows directly after the last instance record. CurrIdx is
            // not advanced past it because nothing else is written.
            this.ByteArrayMemCpy(this.ULongToByteArray(this.DataPack.AccumulatedBitRate), ToSendData, CurrIdx);

            return GenerateMXMessage(MXMessageType.Command, MXMessageActualMode.IPOutput, ToSendData, MXType.MX1_2);
        }

        /// <summary>
        /// Loads the MXResponseMessage
        /// </summary>
        /// <param name="Buf"></param>
        public void LoadFromMXMessageResponseString(byte[] Buf)
        {
            // Any exception from decoding is caught and turned into the error flag instead of
            // propagating to the caller.
            try
            {
                MXType CurrMxType;
                byte[] CurrMessageData;
                MXMessageType CurrMessageType;
                MXMessageActualMode CurrDeviceType;

                DecodeMXMessage(Buf, out CurrMessageType, out CurrDeviceType, out CurrMessageData, out CurrMxType);

                // Apart from a decode failure, a busy unit is the one condition that sets the
                // error flag in this method.
                if (this.m_Busy)
                {
                    m_ErrorOccured = true;
                    return;
                }
            }
            catch
            {
                m_ErrorOccured = true;
            }
        }

        /// <summary>
        /// Returns the Load Text
        /// </summary>
        /// <returns>The Load Text</returns>
        public string GetLoadText()
        {
            return "Setting IP Output...";
        }
    }
}
