using System;
using System.IO;
using System.Threading;

namespace MXFramework
{
	/// <summary>
	/// Sends an .mxn software file to a unit of the new boot loader, over UDP to port 2901 as
	/// MXSoftwareLoader does for .bin files. Each packet is NEW_PROGRAM_DOWNLOAD_TYPE, a last
	/// packet flag, a two-byte little-endian counter, a two-byte little-endian data length and up
	/// to 1400 bytes of the file; the unit answers each packet with its first four bytes.
	/// </summary>
	public class NewSWLoader
	{
		const int KTimeOutInMilli = 3000;
		private const int KCheckTimeUnitsInMilliSecs = 30;
		private const int KDataInPacket = 1400;
		private const int KNumOfSendRetries = 20;
		private const int NEW_PROGRAM_DOWNLOAD_TYPE = 0x17;

		public string NFilePath;
		public string NRemoteIP;

		public NewSWLoader()
		{
		}

		/// <summary>
		/// Sends the file at NFilePath to the unit at NRemoteIP; a failure is shown in a message box.
		/// </summary>
		public void SendSW()
		{
			try
			{
				byte[] File = System.IO.File.ReadAllBytes(NFilePath);
				int Counter = 0;
				for (int Offset = 0; Offset == 0 || Offset < File.Length; Offset += KDataInPacket, Counter++)
				{
					int Length = Math.Min(KDataInPacket, File.Length - Offset);
					byte[] Packet = new byte[6 + Length];
					Packet[0] = NEW_PROGRAM_DOWNLOAD_TYPE;
					Packet[1] = (byte)(Offset + Length >= File.Length ? 1 : 0);
					Packet[2] = (byte)(Counter % 256);
					Packet[3] = (byte)(Counter / 256);
					Packet[4] = (byte)(Length % 256);
					Packet[5] = (byte)(Length / 256);
					Array.Copy(File, Offset, Packet, 6, Length);
					if (!SendPacket(Packet))
					{
						System.Windows.Forms.MessageBox.Show("No Response Received or Received Response is Corrupted", "Error");
						return;
					}
				}
			}
			catch
			{
				System.Windows.Forms.MessageBox.Show("The file was NOT sent successfully", "Error");
			}
		}

		private bool SendPacket(byte[] Packet)
		{
			for (int i = 0; i < KNumOfSendRetries; i++)
			{
				UdpStringConnector Connector = new UdpStringConnector(NRemoteIP, 2901, Packet);
				Thread ConnectionThread = new Thread(new ThreadStart(Connector.SendAndRecieveString));
				ConnectionThread.Start();
				for (int Slept = 0; Slept < KTimeOutInMilli && !Connector.RecievedResponse; Slept += KCheckTimeUnitsInMilliSecs)
					Thread.Sleep(KCheckTimeUnitsInMilliSecs);
				try
				{
					Connector.CloseSocket();
				}
				catch
				{
				}
				ConnectionThread.Join();
				if (Connector.RecievedResponse)
				{
					byte[] Answer = Connector.RecievedString;
					return Answer.Length >= 4 && Answer[0] == Packet[0] && Answer[1] == Packet[1] && Answer[2] == Packet[2] && Answer[3] == Packet[3];
				}
			}
			return false;
		}
	}
}
