/*
 * Plain holder for one private data channel's settings. It stores the channel and input IDs, PID,
 * data type, format, filter, flow control, output rate, and the error and lost counters, with
 * Section as the default data type.
 */
using System;
using MXMessageClasses;
using MXFramework;

namespace MXMessageClasses
{
    public class MX1_2_PrivateDataDataPack
    {
        public const byte KMX1_2_PrivateDataChannelMaxId = 4;

        public MX1_2_DataCmStatus DataCmStatus;
        public MX1_2_PrivateDataFormat DataFormat;
        public MX1_2_PrivateDataFilter DataFilter;
        public byte DataInputSrc;
        public byte DataChannelId;
        public uint DataPid;
        public MX1_2_FlowControlMode FlowControl;
        public byte DataErrCount;
        public byte DataLostCount;
        public UInt64 OutRate;
        public MXDataType DataType;
        // Private data stream type: Section type is chosen by default
        public readonly MXDataType DefDataType = MXDataType.Section;
    

        public MX1_2_PrivateDataDataPack() { }
        public MX1_2_PrivateDataDataPack(byte Mask):base() { }
    }
}
