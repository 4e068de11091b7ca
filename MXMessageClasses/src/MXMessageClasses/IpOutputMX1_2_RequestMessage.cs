/*
 * Requests the settings of one IP output instance from an MX1_2 unit and decodes the reply into
 * MX1_2_IPOutputDataPack. The reply is read strictly in order: four header bytes, then one block
 * per element of DataPack.IPOutputInstances, then a four-byte accumulated bitrate. The pack's
 * array lengths must therefore match the unit's layout.
 */
using MXFramework;
using MXMessageClassesBase;
using MXMessageClasses.DataPacks;

namespace MXMessageClasses
{
    public class IpOutputMX1_2_RequestMessage : MXMessageBase, IMXMessage
    {
        public MX1_2_IPOutputDataPack DataPack;
        
        // ctor
        public IpOutputMX1_2_RequestMessage()
        {
            this.DataPack = new MX1_2_IPOutputDataPack();
        }
        
        public byte[] SaveToMXMessageString()
        {
            // The payload is four bytes, with the instance id in byte 0 and zeros after it.
            byte[] MsgData = new byte[4];
            MsgData[0] = DataPack.InstanceId;
            return GenerateMXMessage(MXMessageType.Request,
                                     MXMessageActualMode.IPOutput, MsgData,
                                     MXType.MX1_2);
        }
        
        public void LoadFromMXMessageResponseString(byte[] Buf)
        {   
            try
            {
                MXType MxType;
                MXMessageType MessageType;
                MXMessageActualMode ActualMode;
                byte[] MessageData;
                DecodeMXMessage(Buf, out MessageType, out ActualMode, out MessageData, out MxType);

                // In case the MX is busy, set the state and return
                if (m_Busy)
                {
                    m_ErrorOccured = true;
                    return;
                }

                DataPack.IpOutputEnabled = IntToBool(SnapBytesFromByteArray(ref MessageData, 1)[0]);
                DataPack.LinkedDecoder = (MX1_2_IpOutputLinkedDecoder)SnapBytesFromByteArray(ref MessageData, 1)[0];
                // InputSrc is cast to the same MX1_2_IpOutputLinkedDecoder enum type as
                // LinkedDecoder.
                DataPack.InputSrc = (MX1_2_IpOutputLinkedDecoder)SnapBytesFromByteArray(ref MessageData, 1)[0];
                // The instance id from the reply replaces the requested one.
                DataPack.InstanceId = SnapBytesFromByteArray(ref MessageData, 1)[0];
                for (int i = 0; i < DataPack.IPOutputInstances.Length; i++)
                {
                    // The address goes through NetworkToHostOrder, while the port, filter list
                    // entries and bitrate use ByteArrayToUInt and ByteArrayToULong directly.
                    DataPack.IPOutputInstances[i].IpAddr = NetworkToHostOrder(SnapBytesFromByteArray(ref MessageData, 4));

                    DataPack.IPOutputInstances[i].PortNumber = ByteArrayToUInt(SnapBytesFromByteArray(ref MessageData, 2));

                    DataPack.IPOutputInstances[i].FilteringMode = (MX1_2_IpOutputFilteringMode)SnapBytesFromByteArray(ref MessageData, 1)[0];
                    DataPack.IPOutputInstances[i].UDPChecksum = IntToBool(SnapBytesFromByteArray(ref MessageData, 1)[0]);

                    // Each instance block is 12 bytes plus 2 per filter list entry, so with 8
                    // entries it is 28 bytes; the loop count comes from FilteringSrvList.Length,
                    // not from the reply.
                    for (int j = 0; j < DataPack.IPOutputInstances[i].FilteringSrvList.Length; j++)
                        DataPack.IPOutputInstances[i].FilteringSrvList[j] = ByteArrayToUInt(SnapBytesFromByteArray(ref MessageData, 2));
                    DataPack.IPOutputInstances[i].Bitrate = ByteArrayToULong(SnapBytesFromByteArray(ref MessageData, 4));
                }

                DataPack.AccumulatedBitRate = ByteArrayToULong(SnapBytesFromByteArray(ref MessageData, 4));
            }

            catch
            {
                // A busy reply or any exception sets the error flag and leaves the fields read so
                // far in DataPack.
                m_ErrorOccured = true;
            }
        }

        public string GetLoadText()
        {
            return "Getting IP Output...";
        }
    }
}
