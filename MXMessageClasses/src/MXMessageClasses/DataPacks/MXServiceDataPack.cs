/*
 * Holds a decoder's service list block and its mosaic PID entries. MXMosaicPids saves its four
 * fields as string items in a folder named "Pid" and reads them back from such a folder.
 */
using System;
using BasicDataNode;

namespace MXMessageClasses.DataPacks
{
	public class MXServiceDataPack
	{
		public uint DecoderID;
		public uint BlockNumber;
		public uint TotalNumOfServices;
		public bool FError;
		/// <summary>
		/// A new collection is created with each instance, so Services is non-null until a caller
		/// replaces it.
		/// </summary>
		public MXServiceCollection Services = new MXServiceCollection();
	}

	public class MXMosaicPids
	{
		const string KPid = "Pid";
		const string KServiceName = "ServiceName";
		const string KServicePID = "ServicePID";
		const string KPID = "PID";
		const string KEncrypted = "Encrypted";
		public string ServiceName;
		public int ServicePID;
		public int PID;
		public bool Encrypted;

		/// <summary>
		/// Every field is written as text with ToString, so Encrypted becomes "True" or "False",
		/// which Convert.ToBoolean can read back.
		/// </summary>
		public DataNodeFolder SaveToDataNode()
		{
			DataNodeFolder RetVal = new DataNodeFolder(KPid, new DataNodeFolderCollection(), new DataNodeItemCollection());

			RetVal.AddSubItem(new DataNodeItem(KServiceName, ServiceName));
			RetVal.AddSubItem(new DataNodeItem(KServicePID, ServicePID.ToString()));
			RetVal.AddSubItem(new DataNodeItem(KPID, PID.ToString()));
			RetVal.AddSubItem(new DataNodeItem(KEncrypted, Encrypted.ToString()));
			return RetVal;
		}

		public void LoadFromDataNode(DataNodeFolder DataNode)
		{
			ServiceName = DataNode.GetValueOfSubItem(KServiceName);
			// Convert.ToInt32 and Convert.ToBoolean throw FormatException when the stored text is
			// not a number or a boolean.
			ServicePID = Convert.ToInt32(DataNode.GetValueOfSubItem(KServicePID));
			PID = Convert.ToInt32(DataNode.GetValueOfSubItem(KPID));
			Encrypted = Convert.ToBoolean(DataNode.GetValueOfSubItem(KEncrypted));
		}
	}
}
