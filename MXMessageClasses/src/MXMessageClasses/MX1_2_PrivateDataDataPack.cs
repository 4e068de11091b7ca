/*
 * Holds one private data channel's id, type, input source, flow control, output rate, PID, format
 * and filter.
 */
using MXFramework;

namespace MXMessageClasses
{
	public class MX1_2_PrivateDataDataPack
	{
		public byte DataChannelId;
		public MX1_2_PrivateDataType   DataType;
		public byte DataInputSrc;
		public MX1_2_FlowControl FlowControl;
		public ulong OutRate;
		public uint DataPid;
		public MX1_2_PrivateDataFormat DataFormat;
		public MX1_2_PrivateDataFilter DataFilter;

	}
}
