/*
 * Requests one block of a decoder's service list and parses the reply into MXServiceDataPack. The
 * request carries DecoderID and BlockNumber. The reply has a decoder id byte, an error byte and a
 * total-count byte. When the error byte is clear, a block number byte follows, then 76-byte
 * service records. Records are appended to DataPack.Services, and nothing here clears that list.
 */
using System;
using MXMessageClassesBase;
using MXFramework;
using MXMessageClasses.DataPacks;

namespace MXMessageClasses
{
	public class ServicesMX1_2_RequestMessage : MXMessageBase, IMXMessage
	{
		public MXServiceDataPack DataPack = new MXServiceDataPack();

		#region Private Functions for LoadFromMXMessageResponseString
		private void FillMX1_2_Services(ref byte[] DecodedMsg)
		{
			// Counted from the full length before any header byte is removed.
			int NumOfServices = GetNumOfMX1_2_Services(DecodedMsg.Length);

			// A decoder id mismatch flags the error, but parsing continues.
			if (SnapBytesFromByteArray(ref DecodedMsg, 1)[0]!=DataPack.DecoderID)
				m_ErrorOccured = true;

			DataPack.FError = IntToBool(SnapBytesFromByteArray(ref	DecodedMsg,1)[0]);
			
			DataPack.TotalNumOfServices = (uint)SnapBytesFromByteArray(ref	DecodedMsg,1)[0];
		
			// When the reply reports an error, the total becomes 0 and one placeholder service
			// with its error flag set is added.
			if (DataPack.FError)
			{
				DataPack.TotalNumOfServices = 0;
				DataPack.Services.AddService(new MXService(0,0,"",0,"",0,0,true));
			}
			else
			{
				if (SnapBytesFromByteArray(ref	DecodedMsg,1)[0] != DataPack.BlockNumber)
					m_ErrorOccured = true;
				
				for (int i=0;i<NumOfServices;i++)
				{
					// Stops adding once the list reaches the reported total. With a total of 3 and
					// 2 services already stored, only one record from this block is read.
					if (DataPack.Services.Count<DataPack.TotalNumOfServices) 
					{
						MXService CurrMXService;
						FillMX1_2_Service(ref DecodedMsg, out CurrMXService);
						DataPack.Services.AddService(CurrMXService);
					}
				}
			}
		}
		/// <summary>
		/// Each record is 76 bytes: four 2-byte fields, type, 3 skipped bytes and two 32-byte
		/// names.
		/// </summary>
		private void FillMX1_2_Service(ref byte[] DecodedMsg, out MXService CurrMXService)
		{
			uint PmtPid = ByteArrayToUInt(SnapBytesFromByteArray(ref DecodedMsg, 2));	
			uint NetworkId = ByteArrayToUInt(SnapBytesFromByteArray(ref DecodedMsg, 2));	
			uint Transport_Stream_ID = ByteArrayToUInt(SnapBytesFromByteArray(ref DecodedMsg, 2));	
			uint Multilanguage = ByteArrayToUInt(SnapBytesFromByteArray(ref DecodedMsg, 2));	
			uint ServiceType = (uint)SnapBytesFromByteArray(ref DecodedMsg, 1)[0]; 
			// 3 bytes after the service type are skipped.
			SnapBytesFromByteArray(ref DecodedMsg, 3); 
			
			// Provider and service names are 32 bytes each.
			string ProviderName = ByteArrayToMultilanguageString(SnapBytesFromByteArray(ref DecodedMsg, 32));
			string ServiceName = ByteArrayToMultilanguageString(SnapBytesFromByteArray(ref DecodedMsg, 32));

			bool Error = false;
 
			// Constructor argument order differs from the wire order: stream id, PMT PID, service
			// name, multilanguage, provider, type, network, error.
			CurrMXService = new MXService(Transport_Stream_ID,
				PmtPid,ServiceName,Multilanguage,ProviderName,ServiceType,NetworkId,Error);
		}
		private int GetNumOfMX1_2_Services(int Size)
		{
			// Four header bytes precede the records; e.g. 156 bytes gives (156-4)/76 = 2 services,
			// and a partial record is dropped.
			double TempSize = (double)(Size-4)/76;
			// The cast drops any fraction, so a trailing partial record is not counted.
			int NumOfServices = (int)TempSize;
			return NumOfServices;
		}
		#endregion

		public ServicesMX1_2_RequestMessage()
		{
		}

		public byte[] SaveToMXMessageString()
		{
			byte[] MessageData = new byte[4];
			MessageData[0] = (byte)DataPack.DecoderID;
			MessageData[1] = (byte)DataPack.BlockNumber;

			return GenerateMXMessage(MXMessageType.Request, MXMessageActualMode.ServicesIdList, MessageData, MXType.MX1_2);
		}

		public void LoadFromMXMessageResponseString(byte[] Str)
		{
			MXType Type;
			MXMessageActualMode SubMode;
			MXMessageType MessageType;
			byte[] ActualMessage;
			DecodeMXMessage(Str, out MessageType, out SubMode, out ActualMessage, out Type);
			// Mode and type are not checked, and there is no try, so parse exceptions reach the
			// caller.
			FillMX1_2_Services(ref ActualMessage);
		}

		public string GetLoadText()
		{
			// DecoderID is cast to MXServiceConsumers only to get its display text.
			return "Getting Services For " + MXServiceConsumersConvertor.MXServiceConsumerToString((MXServiceConsumers)DataPack.DecoderID)+
				" Block #"+DataPack.BlockNumber;
		}
}
}
