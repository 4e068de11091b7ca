/*
 * Asks an MX1_2 unit for the state of one hardware input and decodes the reply into DataPack. The
 * request sends the input number and input type as one character each. The reply starts with four
 * header bytes. The input type in the reply, not the one requested, then picks which type-specific
 * block is parsed. Every block parser consumes exactly 28 bytes, so the trailing PSI flag and its
 * three spare bytes are at the same offset for all types, and the payload is 36 bytes.
 */
using System;
using MXFramework;
using MXMessageClassesBase;
using MXMessageClasses.DataPacks;

namespace MXMessageClasses
{
	public class ReceiverMX1_2_RequestMessage: MXMessageBase, IMXMessage, IMXMessageBase
	{
		public MX1_2_ReceiverDataPack DataPack = new MX1_2_ReceiverDataPack();
		
		#region Fill Message Data
		/// <summary>
		/// The block is 4+4+4+1+1+1+4+4+4+1, which is 28 bytes. S2N is stored in tenths, so a raw
		/// 123 gives 12.3. AGC is stored as a positive magnitude and negated by integer division,
		/// so a raw 455 gives -45.
		/// </summary>
		private void FillMX1_2_LNB(ref byte[] MsgData)
		{
			DataPack.Parameters.QpskGetParams.Frequency = ByteArrayToULong(SnapBytesFromByteArray(ref MsgData, 4));
			DataPack.Parameters.QpskGetParams.LnbFrequency = ByteArrayToULong(SnapBytesFromByteArray(ref MsgData, 4));
			DataPack.Parameters.QpskGetParams.SymbolRate = ByteArrayToULong(SnapBytesFromByteArray(ref MsgData, 4));
			DataPack.Parameters.QpskGetParams.Polarization = MXPolarizationTypeConvertor.IntToMXPolarizationType( SnapBytesFromByteArray (ref MsgData, 1)[0]);
			DataPack.Parameters.QpskGetParams.Viterbi = MXViterbiTypeConvertor.IntToMXViterbiType(SnapBytesFromByteArray(ref MsgData, 1)[0]);
			DataPack.Parameters.QpskGetParams.LnbToneState = MX1_2_IntToBool (SnapBytesFromByteArray(ref MsgData, 1)[0]);
			DataPack.Parameters.QpskGetParams.S2N = (float)ByteArrayToULong(SnapBytesFromByteArray(ref MsgData, 4))/10;
			DataPack.Parameters.QpskGetParams.AGC_Level = (long)ByteArrayToULong(SnapBytesFromByteArray(ref MsgData, 4))/-10;
			DataPack.Parameters.QpskGetParams.BER = ByteArrayToULong(SnapBytesFromByteArray(ref MsgData, 4));	
			SnapBytesFromByteArray(ref MsgData, 1);	
			// This depends on FillMX1_2_Receiver having read InputSyncStatus before calling here.
			// Without sync, the signal figures are zeroed rather than shown.
			if (!DataPack.InputSyncStatus)
			{
				DataPack.Parameters.QpskGetParams.S2N = 0;
				DataPack.Parameters.QpskGetParams.AGC_Level = 0;
			}
		}

		/// <summary>
		/// Only the packet length is kept. The other 27 bytes of the 28-byte block are stepped
		/// over.
		/// </summary>
		private void FillMX1_2_ASI(ref byte[] MsgData) 
		{
			DataPack.Parameters.AsiGetParams.PacketLength = SnapBytesFromByteArray(ref MsgData, 1)[0];
			SnapBytesFromByteArray(ref MsgData, 3);
			SnapBytesFromByteArray(ref MsgData, 6*4);
		}

		private void FillMX1_2_OtherInput(ref byte[] MsgData) 
		{
			SnapBytesFromByteArray(ref MsgData, 7*4);
		}

		private void FillMX1_2_IP(ref byte[] MsgData) 
		{
			// The host address is read with the network-order converter and the port with the
			// plain one. The 21 bytes that follow pad the block to 28.
			DataPack.Parameters.IPGetParams.HostAdd = NetworkOrderByteArrayToULong(SnapBytesFromByteArray(ref MsgData, 4));
			DataPack.Parameters.IPGetParams.Port = ByteArrayToUInt(SnapBytesFromByteArray(ref MsgData, 2));
			DataPack.Parameters.IPGetParams.StreamMode = SnapBytesFromByteArray(ref MsgData, 1)[0];
			SnapBytesFromByteArray(ref MsgData, 5*4 + 1);
		}

		/// <summary>
		/// The block is 4+2+2+4, then three bitmap bytes, then 4+4+4+1, which is 28 bytes.
		/// </summary>
		private void FillMX1_2_DVB(ref byte[] MsgData) 
		{
			DataPack.Parameters.DVBGetParams.uFrequency = ByteArrayToULong(SnapBytesFromByteArray(ref MsgData, 4));
			DataPack.Parameters.DVBGetParams.uLnbFrequency = ByteArrayToUInt(SnapBytesFromByteArray(ref MsgData, 2));
			DataPack.Parameters.DVBGetParams.AcqRange = ByteArrayToUInt(SnapBytesFromByteArray(ref MsgData, 2));
			DataPack.Parameters.DVBGetParams.uSymbolRate = ByteArrayToULong(SnapBytesFromByteArray(ref MsgData, 4));
			byte b = SnapBytesFromByteArray(ref MsgData, 1)[0];
			// In the first bitmap, bit 7 means vertical polarisation and takes priority over bit
			// 6, horizontal. Bit 5 selects LNB input B, bit 3 LNB power and bit 2 the 22 kHz tone,
			// and bits 0 and 1 give the version. For example, 0xA9 gives vertical, input B, power
			// on, tone off and version 1.
			if ((b & 0x80) == 0x80)
				DataPack.Parameters.DVBGetParams.Polarization = GUI_DVB_LNB_POLAR.GUI_POLAR_VERT;
			else if ((b & 0x40) == 0x40)
				DataPack.Parameters.DVBGetParams.Polarization = GUI_DVB_LNB_POLAR.GUI_POLAR_HORIZ;
			else
				DataPack.Parameters.DVBGetParams.Polarization = GUI_DVB_LNB_POLAR.GUI_POLAR_NONE;

			if ((b & 0x20) == 0x20)
				DataPack.Parameters.DVBGetParams.LnbInput = GUI_DVB_LNB_INPUT.GUI_LNB_INPUT_B;
			else 
				DataPack.Parameters.DVBGetParams.LnbInput = GUI_DVB_LNB_INPUT.GUI_LNB_INPUT_A;

			if ((b & 0x08) == 0x08)
				DataPack.Parameters.DVBGetParams.LnbPower = GUI_DVB_LNB_POWER.GUI_LNB_POWER_ON;
			else 
				DataPack.Parameters.DVBGetParams.LnbPower = GUI_DVB_LNB_POWER.GUI_LNB_POWER_OFF;
			
			if ((b & 0x04) == 0x04)
				DataPack.Parameters.DVBGetParams._22KhzControl = GUI_DVB_LNB_22K.GUI_LNB_22K_ON;
			else 
				DataPack.Parameters.DVBGetParams._22KhzControl = GUI_DVB_LNB_22K.GUI_LNB_22K_OFF;

			DataPack.Parameters.DVBGetParams.Version = (byte)(b & 0x03);

			b = SnapBytesFromByteArray(ref MsgData, 1)[0];
			// In the second bitmap, bit 7 picks S2 over DSNG and the low seven bits are the FEC
			// rate, so 0x85 gives S2 with FEC value 5.
			if ((b & 0x80) == 0x80)
			{
				DataPack.Parameters.DVBGetParams.DvbType = GUI_DVB_TYPE.GUI_S2_MODE_MASK;
			}
			else
			{
				DataPack.Parameters.DVBGetParams.DvbType = GUI_DVB_TYPE.GUI_DSNG_MODE_MASK;
			}

			DataPack.Parameters.DVBGetParams.FECCoding = (GUI_DVB_TUNER_FECRate_e)(b & ~0x80);
			
			b = SnapBytesFromByteArray(ref MsgData, 1)[0];
			// In the third bitmap, bit 7 is pilot detection. Bit 6 means inverted, else bit 5
			// means not inverted, else auto. Bit 4 means roll-off 0.35, else bit 3 means 0.25,
			// else auto. Bits 1 and 2 are the modulation and bit 0 is ISI. For example, 0x56 gives
			// pilot off, inverted, 0.35, modulation 6 and ISI off.
			if ((b & 0x80) == 0x80)
				DataPack.Parameters.DVBGetParams.PilotDetection = GUI_DVB_PILOT_TYPE.GUI_PILOT_DET_ON;
			else 
				DataPack.Parameters.DVBGetParams.PilotDetection = GUI_DVB_PILOT_TYPE.GUI_PILOT_DET_OFF;

			if ((b & 0x40) == 0x40)
				DataPack.Parameters.DVBGetParams.SpectralInversion = GUI_DVB_SPEC_TYPE.GUI_SPEC_INVERT;
			else if ((b & 0x20) == 0x20)
				DataPack.Parameters.DVBGetParams.SpectralInversion = GUI_DVB_SPEC_TYPE.GUI_SPEC_NO_INV;
			else 
				DataPack.Parameters.DVBGetParams.SpectralInversion = GUI_DVB_SPEC_TYPE.GUI_SPEC_INV_AUTO;

			if ((b & 0x10) == 0x10)
				DataPack.Parameters.DVBGetParams.RollOff = GUI_DVB_ROLL_TYPE.GUI_ROLL_OFF_035;
			else if ((b & 0x08) == 0x08)
				DataPack.Parameters.DVBGetParams.RollOff = GUI_DVB_ROLL_TYPE.GUI_ROLL_OFF_025;
			else 
				DataPack.Parameters.DVBGetParams.RollOff = GUI_DVB_ROLL_TYPE.GUI_ROLL_OFF_AUTO;

			DataPack.Parameters.DVBGetParams.ModulationType = GetModulation(b);
			DataPack.Parameters.DVBGetParams.ISIEnabled = IsISIEnabled(b);
			DataPack.Parameters.DVBGetParams.SignalLevel = ByteArrayToLong(SnapBytesFromByteArray(ref MsgData, 4));
			DataPack.Parameters.DVBGetParams.SigEbN0 = ByteArrayToULong(SnapBytesFromByteArray(ref MsgData, 4));
			DataPack.Parameters.DVBGetParams.SigBerAfterViterbi = ByteArrayToULong(SnapBytesFromByteArray(ref MsgData, 4));
			DataPack.Parameters.DVBGetParams.ISIByte = SnapBytesFromByteArray(ref MsgData, 1)[0];
		}

		private bool IsISIEnabled(byte BitmapByte)
		{
			return (bool)(((BitmapByte & 0x01) == 0x01)?(true):(false));
		}

		/// <summary>
		/// The modulation bits are masked but not shifted, so the enum values are 0, 2, 4 or 6.
		/// </summary>
		private GUI_DVB_MODULATION_TYPE GetModulation(byte bitmap)
		{
			return (GUI_DVB_MODULATION_TYPE)(bitmap & 0x06);
		}

		/// <summary>
		/// The block is 5×4 bytes of values, one QAM type byte and 7 spare bytes, which is 28. S2N
		/// and AGC are scaled the same way as in FillMX1_2_LNB.
		/// </summary>
		private void FillMX1_2_QAM(ref byte[] MsgData) 
		{
			DataPack.Parameters.QAMGetParams.Frequency = ByteArrayToULong(SnapBytesFromByteArray(ref MsgData, 4));
			DataPack.Parameters.QAMGetParams.SymbolRate = ByteArrayToULong(SnapBytesFromByteArray(ref MsgData, 4));
			DataPack.Parameters.QAMGetParams.S2N = (float)ByteArrayToULong(SnapBytesFromByteArray(ref MsgData, 4))/10;
			DataPack.Parameters.QAMGetParams.AGC_Level = (long)ByteArrayToULong(SnapBytesFromByteArray(ref MsgData, 4))/-10;
			DataPack.Parameters.QAMGetParams.BER = ByteArrayToULong(SnapBytesFromByteArray(ref MsgData, 4));
			DataPack.Parameters.QAMGetParams.QAMType = MXQAMTypeConvertor.MX1_2_IntToMXQAMType( SnapBytesFromByteArray(ref MsgData, 1)[0]);
			SnapBytesFromByteArray(ref MsgData, 1+2+4);	
		}
		/// <summary>
		/// The block is 4×4 bytes of values, then mode and guard, then 10 spare bytes, which is 28.
		/// </summary>
		private void FillMX1_2_DVBT(ref byte[] MsgData) 
		{
			DataPack.Parameters.DVBTGetParams.Frequency = ByteArrayToULong(SnapBytesFromByteArray(ref MsgData, 4));
			DataPack.Parameters.DVBTGetParams.S2N = (float)ByteArrayToULong(SnapBytesFromByteArray(ref MsgData, 4))/10;
			DataPack.Parameters.DVBTGetParams.AGC_Level = (long)ByteArrayToULong(SnapBytesFromByteArray(ref MsgData, 4))/-10;
			DataPack.Parameters.DVBTGetParams.BER = ByteArrayToULong(SnapBytesFromByteArray(ref MsgData, 4));
			DataPack.Parameters.DVBTGetParams.Mode = (MXDVBTMode)SnapBytesFromByteArray(ref MsgData, 1)[0];
			DataPack.Parameters.DVBTGetParams.Guard = (MXDVBTGuard)SnapBytesFromByteArray(ref MsgData, 1)[0];
			SnapBytesFromByteArray(ref MsgData, 1+1+2*4);	
		}
		private void FillMX1_2_Receiver(ref byte[] MsgData)
		{
			// The four header bytes are input number, input type, mismatch flag and sync flag.
			// They must be read before the switch, because the switch and FillMX1_2_LNB depend on
			// them.
			DataPack.HwInputNumber = SnapBytesFromByteArray(ref MsgData, 1)[0];
			DataPack.InputType = (MX1_2_InputType)SnapBytesFromByteArray(ref MsgData, 1)[0];
			DataPack.HwNotMatch = MX1_2_IntToBool (SnapBytesFromByteArray(ref MsgData, 1)[0]);
			DataPack.InputSyncStatus = MX1_2_IntToBool (SnapBytesFromByteArray(ref MsgData, 1)[0]);

			switch(DataPack.InputType)
			{
				case (MX1_2_InputType.HW_INPUT_QPSK):
				{
					FillMX1_2_LNB(ref MsgData);
					break;
				}
				case (MX1_2_InputType.HW_INPUT_ASI):
				{
					FillMX1_2_ASI(ref MsgData);
					break;
				}
				case (MX1_2_InputType.HW_INPUT_IP):
				{
					FillMX1_2_IP(ref MsgData);
					break;
				}
				case (MX1_2_InputType.HW_INPUT_DVB_S2):
				{
					FillMX1_2_DVB(ref MsgData);
					break;
				}
				case (MX1_2_InputType.HW_INPUT_QAM):
				{
					FillMX1_2_QAM(ref MsgData);
					break;
				}
				case (MX1_2_InputType.HW_INPUT_DVBT):
				{
					FillMX1_2_DVBT(ref MsgData);
					break;
				}
				// Unlisted input types have no parsed fields, but their 28 bytes are still skipped
				// to keep the trailing fields aligned.
				default:
				{
					FillMX1_2_OtherInput(ref MsgData);
					break;
				}
			}

			DataPack.InputPsiInfoAvaliable = MX1_2_IntToBool (SnapBytesFromByteArray(ref MsgData, 1)[0]);
			SnapBytesFromByteArray(ref MsgData, 3);
		}
		#endregion

		/// <summary>
		/// These two values are the whole request payload sent by SaveToMXMessageString.
		/// </summary>
		public ReceiverMX1_2_RequestMessage(int HwNumber, MX1_2_InputType InputType)
		{
			DataPack.HwInputNumber = HwNumber;
			DataPack.InputType = InputType;
		}
		public ReceiverMX1_2_RequestMessage()
		{
		}

		#region IMXMessageBase Members
		public byte[] SaveToMXMessageString()
		{			
			// Each value is cast to a char, so each is meant to become one payload byte.
			return GenerateMXMessage(MXMessageType.Request, MXMessageActualMode.Receiver, StringToByteArray(((char)DataPack.HwInputNumber).ToString() + ((char)DataPack.InputType).ToString()), MXType.MX1_2);
		}

		public void LoadFromMXMessageResponseString(byte [] Str)
		{
			byte [] MsgData;
			MXMessageActualMode ActualMode;
			MXMessageType MsgType;
			MXType MxType;

			// This method does not check busy state, message type or mode, and it catches no
			// exception. The payload is parsed as a receiver block directly.
			DecodeMXMessage(Str, out MsgType, out ActualMode, out MsgData, out MxType);
			
			FillMX1_2_Receiver(ref MsgData);				
		}

		public string GetLoadText()
		{
			// The input number is zero-based, so HwInputNumber 0 shows as "Input #1".
			return "Getting Unit Input #"+(DataPack.HwInputNumber+1).ToString()+" Information...";
		}
		#endregion
	}
}
