/*
 * Decodes a unit's reply to a configuration request into a configuration data pack.
 * SaveToMXMessageString builds the request, which has no payload. LoadFromMXMessageResponseString
 * checks the reply and uses its MX type to pick a parser. For MX1_2 the card type read from the
 * first payload byte sets how many inputs, channels, audio slots, CAM slots and serial ports
 * follow. The parser result replaces DataPack, and any failure is reported only through
 * m_ErrorOccured.
 */
using System;
using MXMessageClassesBase;
using MXMessageClasses.DataPacks;
using MXFramework;

namespace MXMessageClasses
{
	public class ConfigMXRequestMessage: MXMessageBase ,IMXMessage, IMXMessageBase
	{
		/// <summary>
		/// Holds an MX1_2_ConfigDataPack or an MX4_16_ConfigDataPack, depending on the MX type of
		/// the last reply that was parsed.
		/// </summary>
		public MXConfigDataPack DataPack;

		/// <summary>
		/// Turns a byte into a fraction by dividing by 10 until the value is below 1, so it can be
		/// added after a decimal point. For example, 5 gives 0.5 and 15 gives 0.15. The value 0
		/// stays 0 because the loop never runs.
		/// </summary>
		private float AfterPoint(int num)
		{
			float Retval = (float)num;

			while (Retval>=1)
				Retval/=10;

			return Retval;
		}

		/// <summary>
		/// Returns true only for the six listed card types. Every other card type, including
		/// unrecognised ones, uses the smaller field counts in FillMX12Config.
		/// </summary>
		private bool IsNewBoot(MXCardType CardType)
		{
			bool RetVal = false;

			switch(CardType)
			{
				case (MXCardType.MFU_NEW):				
				case (MXCardType.MX1_420_NEW):			
				case (MXCardType.MX1_422_NEW):			
				case (MXCardType.MX2_420_NEW):			
				case (MXCardType.MX2_422_NEW):		
				case (MXCardType.MX4_422_NEW):
				{
					RetVal = true;
					break;
				}
			}
			return RetVal;
		}

		/// <summary>
		/// The order of the reads is the wire layout, and reads whose result is discarded step over
		/// spare bytes. Moving or removing any line shifts every field after it. The counts chosen
		/// here must fit the arrays in MX1_2_ConfigDataPack.
		/// </summary>
		private void FillMX12Config(ref byte[] MsgData) 
		{
			DataPack = new MX1_2_ConfigDataPack();
		
			int i, j, HwInputCount, ChlCount, ChlAudioCount, CamCount, SerialCount;
			#region Init
			MX1_2_ConfigDataPack Data = DataPack as MX1_2_ConfigDataPack;
			Data.NumberOfDecoders = 0;
			Data.CardType = MXCardTypeConvertor.IntToMXCardType(SnapBytesFromByteArray(ref MsgData, 1)[0]);
			if (IsNewBoot(Data.CardType))
			{
				HwInputCount = 32;
				ChlCount = 16;
				ChlAudioCount = 4;
				CamCount = 8;
				SerialCount = 8;
			}
			else
			{
				HwInputCount = 6;
				ChlCount = 8;
				ChlAudioCount = 2;
				CamCount = 2;
				SerialCount = 2;
			}
			#endregion

			Data.SwVersion = SnapBytesFromByteArray (ref MsgData, 3);

			#region Channels Inputs
			for (i=0 ; i<HwInputCount ; i++)
				Data.HwInputType[i] = (MX1_2_InputType)SnapBytesFromByteArray(ref MsgData, 1)[0];	
			#endregion

			#region Serial channels
			for (i=0 ; i<SerialCount ; i++)
				Data.SerialType[i] = (MX1_2_SerialTypes)SnapBytesFromByteArray(ref MsgData, 1)[0];	
			#endregion

			#region Channels Decoder
			// Each channel record is 4 bytes plus 4 bytes per audio slot. That makes 12 bytes per
			// channel on older cards and 20 on newer ones. NumberOfDecoders counts the channels
			// whose exist flag is set.
			for (i=0 ; i<ChlCount ; i++)
			{
				Data.ChannelCfg[i].ChannelExist = IntToBool(SnapBytesFromByteArray(ref MsgData, 1)[0]);
				if (Data.ChannelCfg[i].ChannelExist == true)
					Data.NumberOfDecoders++;
				Data.ChannelCfg[i].Type = (MXCompressionFormat)SnapBytesFromByteArray(ref MsgData, 1)[0];	
				Data.ChannelCfg[i].D2AType = (GUI_D2A_Type)SnapBytesFromByteArray(ref MsgData, 1)[0];	
				SnapBytesFromByteArray(ref MsgData, 1);

				for (j=0 ; j<ChlAudioCount ; j++)
				{
					Data.ChannelCfg[i].ChannAudio[j].AudioExist = IntToBool(SnapBytesFromByteArray(ref MsgData, 1)[0]);
					Data.ChannelCfg[i].ChannAudio[j].AudioType = (MXAudioType)SnapBytesFromByteArray(ref MsgData, 1)[0];	
					SnapBytesFromByteArray(ref MsgData, 2);
				}
			}
			#endregion

			#region Card Information
			// The serial number is little-endian: the bytes 0x34 then 0x12 give 0x1234, which is
			// 4660. The version fields are the major byte plus AfterPoint of the minor byte, so 2
			// and 15 give 2.15.
			Data.HwSerialNumber = SnapBytesFromByteArray(ref MsgData, 1)[0];
			Data.HwSerialNumber += SnapBytesFromByteArray(ref MsgData, 1)[0]*256;
			Data.HwVer = SnapBytesFromByteArray(ref MsgData, 1)[0];
			Data.HwVer += (AfterPoint(SnapBytesFromByteArray(ref MsgData, 1)[0]));
			Data.BootVer = SnapBytesFromByteArray(ref MsgData, 1)[0];
			Data.BootVer += (AfterPoint(SnapBytesFromByteArray(ref MsgData, 1)[0]));
			if (SnapBytesFromByteArray(ref MsgData, 1)[0] == 0x55)
				Data.Genlock = true;
			else
				Data.Genlock = false;
			#endregion

			#region CAM
			for (i=0 ; i<CamCount ; i++)
				Data.CAMCfg[i] = IntToBool(SnapBytesFromByteArray(ref MsgData, 1)[0]);
			#endregion	

			#region System
			// This flag byte is read from bit 0 upward by testing the low bit and then halving.
			// Bit 0 is quad, bit 1 is MCD BISS, bit 2 is SmCr, bit 3 is second NIC and bit 4 is
			// MUX. For example, 0x0A sets MCDBissCfg and SecondNIC. Only MCDBissCfg is also
			// written when its bit is off.
			byte b = SnapBytesFromByteArray(ref MsgData, 1)[0];
			if (b%2 == 1)
				Data.QuadCfg = true;
				
			b/=2;
			if (b%2 == 1)
				Data.MCDBissCfg = true;
			else
				Data.MCDBissCfg = false;
				
			b/=2;
			if (b%2 == 1)
				Data.SmCrCfg = true;
			b/=2;
			if (b%2 == 1)
			{
				Data.SecondNIC = true;
			}
			b/=2;
			if (b%2 == 1)
			{
				Data.MUXEnabled = true;
			}                    
			#endregion
			
			b = SnapBytesFromByteArray(ref MsgData, 1)[0];
			#region IP out Enabled
			// Zero means disabled. The values 0x55 and 0x56 give 1 and 2. A higher value such as
			// 0x65 first gives 17, which is over 2, so it is recomputed from 0x65 to give 1 and
			// AdvancedIpOut is set.
			if (b == 0)
			{
				Data.IpOutEnabled = 0;
			}
			else
			{
				Data.IpOutEnabled = (byte)(b - 0x55 + 1);
				if (Data.IpOutEnabled > 2)
				{
					Data.IpOutEnabled = (byte)(b - 0x65 + 1);
					Data.AdvancedIpOut = true;
				}
			}
			#endregion
			Data.McdEnabled = IntToBool(SnapBytesFromByteArray(ref MsgData, 1)[0]);

			// The last field is a fixed 32-byte vendor name.
			Data.VendorName = ByteArrayToString(SnapBytesFromByteArray(ref MsgData, 32));
		}

		/// <summary>
		/// Reads ten single bytes in a fixed order and hands them to the MX4_16_ConfigDataPack
		/// constructor.
		/// </summary>
		private void FillMX4Config(ref byte[] MsgData) 
		{
			MXCardType CType = MXCardTypeConvertor.IntToMXCardType(SnapBytesFromByteArray(ref MsgData, 1)[0]);
			int ConnectionState = SnapBytesFromByteArray(ref MsgData, 1)[0];
			int HwVersion = SnapBytesFromByteArray(ref MsgData, 1)[0];
			int HwSerialNum = SnapBytesFromByteArray(ref MsgData, 1)[0];
			int Tuner = SnapBytesFromByteArray(ref MsgData, 1)[0];
			MXOutDbType OutputFec = MXOutDbTypeConvertor.IntToMXOutDbType(SnapBytesFromByteArray(ref MsgData, 1)[0]);
			MXOutputType OutputSpeedAbility = MXOutputTypeConvertor.IntToMXOutputType(SnapBytesFromByteArray(ref MsgData, 1)[0]);
			MXInDbType InputFec = MXInDbTypeConvertor.IntToMXInDbType(SnapBytesFromByteArray(ref MsgData, 1)[0]);
			MXDecryptionType DecryptionType = MXDecryptionTypeConvertor.IntToMXDecryptionType(SnapBytesFromByteArray(ref MsgData, 1)[0]);
			MXRfType RfType = MXRfTypeConvertor.IntToMXRfType(SnapBytesFromByteArray(ref MsgData, 1)[0]);

			DataPack = new MX4_16_ConfigDataPack(CType, ConnectionState, HwVersion, HwSerialNum, 
				Tuner, OutputFec, OutputSpeedAbility, 
				InputFec, DecryptionType, RfType);
		}

		#region IMXMessageBase Members
		public byte[] SaveToMXMessageString()
		{
			// The request is always tagged MX4_16, whichever MX type the reply turns out to have.
			return GenerateMXMessage(MXMessageType.Request, MXMessageActualMode.Configuration, new byte[0], MXFramework.MXType.MX4_16);
		}

		public void LoadFromMXMessageResponseString(byte [] Str)
		{
			// The two throws below, and any exception from parsing a short payload, end in the
			// catch, which only sets m_ErrorOccured. DataPack may then be left partly filled.
			try 
			{
				MXType MxType;
				MXMessageType MsgType;
				MXMessageActualMode ActualMode;
				byte [] MsgData;

				DecodeMXMessage(Str, out MsgType, out ActualMode, out MsgData, out MxType);

				// When the base is busy, the reply is marked as an error and is not parsed.
				if (m_Busy)
				{
					m_ErrorOccured = true;
					return;
				}

				if (MsgType != MXMessageType.Response)
				{
					m_ErrorOccured = true;
					throw new Exception("The Recieved Data isnt a Response");
				}

				if (ActualMode != MXMessageActualMode.Configuration)
				{
					m_ErrorOccured = true;
					throw new Exception("The Recieved Data isnt Configuration Data");
				}
			
				// MX1_2 replies get the full parser, and every other MX type is read as the
				// ten-byte MX4_16 layout.
				if (MxType == MXFramework.MXType.MX1_2)
					FillMX12Config(ref MsgData);
				else
					FillMX4Config(ref MsgData);
			}
			catch (Exception e)
			{
				e.ToString();
				m_ErrorOccured = true;
			}
		}

		public string GetLoadText()
		{
			return "Getting Unit Configuration...";
		}
		#endregion
	}
}
