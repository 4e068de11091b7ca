/*
 * Builds the MX1_2 IP-configuration request for the netId held in the data pack and parses the
 * reply into that pack. The request carries only netId. The reply is checked against that id and
 * then read as address, mask, gateway and physical mode.
 */
using MXMessageClasses.DataPacks;
using MXMessageClassesBase;

namespace MXMessageClasses
{
    public class IPConfigMX1_2_RequestMessage : MXMessageBase, MXFramework.IMXMessage, MXFramework.IMXMessageBase
    {
        public MX1_2_IPConfigDataPack DataPack;

        public IPConfigMX1_2_RequestMessage()
            : base()
        {
            DataPack = new MX1_2_IPConfigDataPack();
        }

        #region IMXMessage Members

        public byte[] SaveToMXMessageString()
        {
            // Four payload bytes: the first is netId, the other three stay zero.
            byte[] msg = new byte[4];
            msg[0] = DataPack.netId;
            return GenerateMXMessage(MXMessageType.Request, MXMessageActualMode.IPConfig, msg, MXFramework.MXType.MX1_2);
        }

        public void LoadFromMXMessageResponseString(byte[] Buf)
        {
            try
            {
                MXFramework.MXType MXType;
                MXMessageType MsgType;
                MXMessageActualMode M;
                byte[] TmpBuf;
                DecodeMXMessage(Buf, out MsgType, out M, out TmpBuf, out MXType);
                // When m_Busy is set after decoding, the message is flagged as failed and nothing
                // is parsed.
                if (m_Busy)
                {
                    m_ErrorOccured = true;
                    return;
                }
                // A mismatched id sets the error flag, but parsing continues, so the pack still
                // takes the reply's values.
                if (DataPack.netId != SnapBytesFromByteArray(ref TmpBuf, 1)[0]) m_ErrorOccured = true;
                
                // After the id byte the reply is read in this order: 4-byte IPv4 address, 4-byte
                // mask, 4-byte gateway and 1-byte mode, 14 bytes in all.
                DataPack.UnitIPAddress = new System.Net.IPAddress(SnapBytesFromByteArray(ref TmpBuf, 4));
                DataPack.SubnetMask = new System.Net.IPAddress(SnapBytesFromByteArray(ref TmpBuf, 4));
                DataPack.Gateway = new System.Net.IPAddress(SnapBytesFromByteArray(ref TmpBuf, 4));
                DataPack.PhyMode = (MXFramework.MX1_2_IPPhyMode)SnapBytesFromByteArray(ref TmpBuf, 1)[0];
            }
            catch
            {
                // A short buffer or any other exception while decoding or parsing sets the error
                // flag instead of propagating.
                m_ErrorOccured = true;
            }
        }

        public string GetLoadText()
        {
            return "Getting IP Configuration #" + DataPack.netId.ToString();
        }

        #endregion

    }
}
