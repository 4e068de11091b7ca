/*
 * Sends an IP configuration command for one network interface of an MX1_2 unit and checks the
 * reply only for a busy state.
 */
using MXFramework;
using MXMessageClasses.DataPacks;
using MXMessageClassesBase;

namespace MXMessageClasses
{
    public class IPConfigMX1_2_CommandMessage : MXMessageBase, IMXMessage
    {
        public MX1_2_IPConfigDataPack DataPack;

        public IPConfigMX1_2_CommandMessage()
        {
            this.DataPack = new MX1_2_IPConfigDataPack();
        }
        
        public byte[] SaveToMXMessageString()
        {
            // Payload layout: byte 0 is the net id, bytes 1-4 the unit address, 5-8 the subnet
            // mask, 9-12 the gateway and 13 the physical mode; the remaining bytes up to 82 stay
            // zero. These offsets assume four-byte IPv4 addresses.
            byte[] MsgData = new byte[82];

            MsgData[0] = DataPack.netId;
            this.ByteArrayMemCpy(DataPack.UnitIPAddress.GetAddressBytes(), MsgData, 1);
            this.ByteArrayMemCpy(DataPack.SubnetMask.GetAddressBytes(), MsgData, 5);
            this.ByteArrayMemCpy(DataPack.Gateway.GetAddressBytes(), MsgData, 9);
            MsgData[13] = (byte)DataPack.PhyMode;
            
            return GenerateMXMessage(MXMessageType.Command, MXMessageActualMode.IPConfig, MsgData, MXType.MX1_2);
        }

        public void LoadFromMXMessageResponseString(byte[] Buf)
        {
            try
            {
                MXType MxType;
                MXMessageType MessageType;
                MXMessageActualMode ActualMode;
                byte[] MessageData;
                // The reply's data is never read; only the busy flag as it stands after decoding,
                // or an exception, marks an error.
                DecodeMXMessage(Buf, out MessageType, out ActualMode, out MessageData, out MxType);

                // In case the MX is busy, set the state and return
                if (m_Busy)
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

        public string GetLoadText()
        {
            // The label shows the raw net id, so netId 0 gives "Setting IP Configuration #0".
            return "Setting IP Configuration #" + DataPack.netId.ToString();
        }
    }
}
