/*
 * Holds the IP output settings in memory. These are a fixed array of ten output instances, each
 * with an address, port, bitrate, checksum flag, filtering mode and a list of filtered services,
 * plus pack-wide fields such as the enabled flag, the linked decoder and the accumulated bitrate.
 */
using MXMessageClasses;
using MXFramework;
using BasicDataNode;
using System.Windows.Forms;

namespace MXMessageClasses.DataPacks
{
    public class MX1_2_IPOutInstance
    {
        /// <summary>
        /// Length of FilteringSrvList in each instance that the constructor creates.
        /// </summary>
        public const int SrvNum = 10;
        
        /* filtered by host IP*/
        public byte[] IpAddr;
        public uint PortNumber;
        public ulong Bitrate;
        public bool UDPChecksum;
        public MX1_2_IpOutputFilteringMode FilteringMode;
        public uint[] FilteringSrvList;

        /// <summary>
        /// Only FilteringSrvList is allocated, with SrvNum zeroed entries; IpAddr stays null until
        /// it is assigned.
        /// </summary>
        public MX1_2_IPOutInstance()
        {
            FilteringSrvList=new uint[SrvNum];
        }
    }

    public class MX1_2_IPOutputDataPack
    {
        public const string KIPOutputDataPack = "IPOutputDataPack";

        private const string KIPOutputEnabled = "Enabled";
        private const string KIPOutputFilteringMode = "FilteringMode";
        private const string KIPOutputFilteringService = "FilteringService";
        private const string KIPOutputFilteringServiceList = "FilteringServiceList";
        private const string KIPOutputInstanceId = "InstanceId";
        private const string KIPOutputIPAddress = "IPAddress";
        private const string KIPOutputPortNumber = "PortNumber";

        /* filtered by host IPadd/port number*/
        public const int KNumOfInstances = 10;
        public MX1_2_IPOutInstance[] IPOutputInstances;

        public ulong AccumulatedBitRate;
        public MX1_2_IpOutputLinkedDecoder InputSrc;
        public bool IpOutputEnabled;
        public byte InstanceId;
        public MX1_2_IpOutputLinkedDecoder LinkedDecoder;


        public MX1_2_IPOutputDataPack()
        {
            // Every one of the KNumOfInstances slots gets its own instance, so callers can index 0
            // to 9 without null checks.
            IPOutputInstances = new MX1_2_IPOutInstance[KNumOfInstances];
            for (int i = 0; i < IPOutputInstances.Length; i++)
            {
                IPOutputInstances[i] = new MX1_2_IPOutInstance();
            }
        }

        public DataNodeFolder SaveToDataNode()
        {
            DataNodeFolder DataNode = new DataNodeFolder(KIPOutputDataPack, new DataNodeFolderCollection(), new DataNodeItemCollection());
            return DataNode;
        }

        public void LoadFromDataNode(DataNodeFolder DataNode)
        {
        }
    }
}
