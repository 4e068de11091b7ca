/*
 * Requests unit status and decodes the reply into DataPack according to the unit type reported in
 * that reply. MX1_2 variants and the streamer go through FillMX1_2_Status, and MX4_16 goes through
 * FillMX4_16_Status. Both read MsgData from the front, field by field, with
 * SnapBytesFromByteArray, so the order of reads is the wire layout. Active alarms become text
 * lines, sorted into a general list and per-decoder lists. Each successful load replaces DataPack
 * with a new object.
 */
using System.Text;
using System;
using System.Collections.Specialized;
using MXFramework;
using MXMessageClassesBase;
using MXMessageClasses.DataPacks;

namespace MXMessageClasses
{
    public class StatusMXRequestMessage : MXMessageClassesBase.MXMessageBase, MXFramework.IMXMessage
    {
        private const int ReservedBytesLength = 2;
        public MXStatusDataPack DataPack;

        /// <summary>
        /// One translator exists for each unit variant, shared by all instances because the fields
        /// are static. The new-boot and streamer translators are built with the same arguments.
        /// </summary>
        private static AlarmsTranslation OldBootAlarms = new AlarmsTranslation(2, 8, 6);
        private static AlarmsTranslation NewBootAlarms = new AlarmsTranslation(4, 8, 16);
        private static AlarmsTranslation MXStreamerAlarms = new AlarmsTranslation(4, 8, 16);

        /// <summary>
        /// Creates string which represents alarm type
        /// </summary>
        /// <param name="AlarmType">alarm type</param>
        /// <returns>string that represents the alarm</returns>
        private string GetAlarmStringFromType(MX1_2_AlarmType AlarmType)
        {
            switch (AlarmType)
            {
                case MX1_2_AlarmType.SYNC_LOSS_ALARM:
                    return "Sync Loss";
                case MX1_2_AlarmType.PSI_LOSS_ALARM:
                    return "PSI Loss";
                case MX1_2_AlarmType.PID_MISS_ALARM:
                    return "Pid Missing";
                case MX1_2_AlarmType.PID_ENCRYPT_ALARM:
                    return "Pid Encryption Error";
                case MX1_2_AlarmType.CHROMA_FORMAT_ALARM:
                    return "4:2:2 CHROMA format";
                case MX1_2_AlarmType.HW_CONFIG_WRONG:
                    return "HW Configuration Is Wrong";
                case MX1_2_AlarmType.HW_TEST_FAILED:
                    return "HW Test Failed";

            }
            // Alarm types not listed in the switch give an empty string, so the stored line ends
            // with the separator only.
            return "";
        }

        /// <summary>
        /// Creates a string based on CompType and Type of Unit that shows the alarm and fills the Decoder parameter with decoder number 
        /// if applicable (if its video audio or cam)
        /// </summary>
        /// <param name="CompAlarmType">alarm component</param>
        /// <param name="UnitType">unit type</param>
        /// <param name="Decoder">
        /// the parameter inside the function is the one affected in runtime
        /// if there is no decoder the parameter will hold -1</param>
        /// <returns>
        /// a string that represents the alarm
        /// </returns>
        private string GetAlarmStringFromCompTypeAndUnitType(int CompAlarmType, MXTypeAndVersion UnitType, ref int Decoder)
        {
            // GetAlarm assigns Decoder through its out parameter, which replaces the value the
            // caller passed in. Unit types without a translator throw.
            switch (UnitType)
            {
                case MXTypeAndVersion.MX1_2_OLD_BOOT:
                    return OldBootAlarms.GetAlarm(CompAlarmType, out Decoder);
                case MXTypeAndVersion.MX1_2_NEW_BOOT:
                    return NewBootAlarms.GetAlarm(CompAlarmType, out Decoder);
                case MXTypeAndVersion.MXStreamer:
                    return MXStreamerAlarms.GetAlarm(CompAlarmType, out Decoder);
                default:
                    throw new System.Exception("Unknown Type of the Unit" + UnitType);
            }
        }

        /// <summary>
        /// The translator's decoder output chooses the list. A value of -1 adds "component : type"
        /// to GenAlarms. Any other value indexes DecAlarms and adds "component type", so that value
        /// must be a valid index there.
        /// </summary>
        private void AddAlarmToList(MX1_2_AlarmType AlarmType, MX1_2_CompAlarmType CompAlarmType, MXTypeAndVersion UnitType)
        {
            string TmpAlarmType;
            int Decoder = -1;
            switch (UnitType)
            {
                case MXTypeAndVersion.MX1_2_OLD_BOOT:
                case MXTypeAndVersion.MX1_2_NEW_BOOT:
                case MXTypeAndVersion.MXStreamer:
                    TmpAlarmType = GetAlarmStringFromCompTypeAndUnitType((int)CompAlarmType, UnitType, ref Decoder);
                    break;
                default:
                    throw new System.Exception("Unknown type of the unit " + UnitType);
            }
            if (Decoder == -1)
                DataPack.GenAlarms.Add(TmpAlarmType + " : " + GetAlarmStringFromType(AlarmType));
            else
                DataPack.DecAlarms[Decoder].Add(TmpAlarmType + " " + GetAlarmStringFromType(AlarmType));
        }

        /// <summary>
        /// Expects 283 bytes in this order: selectable, online, 2 reserved, 4 handshake flags,
        /// handshake status, 80 two-byte alarm records (160), receiver status (54), two CAM records
        /// of 22 bytes, and 16 reserved. The parsed values are passed to a new
        /// MX4_16_StatusDataPack.
        /// </summary>
        private void FillMX4_16_Status(ref System.Byte[] MsgData)
        {
            bool MXIsSelectable;
            bool IsOnLine;
            bool[] HandShakeStatusBool;
            MXMosaicHandShakeStatus HandShakeStatus;
            StringCollection GenAlarms;
            StringCollection[] DecAlarms;
            MXReceiverStatus RxStatus;
            // Both CAM entries are created first because the loop below only assigns their fields.
            MXCamStatus[] CamStatus = new MXCamStatus[2];
            string ReservedBytesForFuture;

            for (int i = 0; i < 2; i++)
                CamStatus[i] = new MXCamStatus();

            // Only the exact value 0x01 counts as true; any other byte reads as false. The
            // handshake flags use the same rule.
            if (SnapBytesFromByteArray(ref MsgData, 1)[0] == 0x01)
                MXIsSelectable = true;
            else
                MXIsSelectable = false;
            if (SnapBytesFromByteArray(ref MsgData, 1)[0] == 0x01)
                IsOnLine = true;
            else
                IsOnLine = false;
            // Read only to move past the two reserved bytes.
            byte[] ReservedBytes = SnapBytesFromByteArray(ref MsgData, 2);

            int HandshakeBoolArrLen = 4;
            HandShakeStatusBool = new bool[HandshakeBoolArrLen];
            for (int i = 0; i < HandshakeBoolArrLen; i++)
            {
                if (SnapBytesFromByteArray(ref MsgData, 1)[0] == 0x01)
                    HandShakeStatusBool[i] = true;
                else
                    HandShakeStatusBool[i] = false;
            }
            HandShakeStatus = MXMosaicHandShakeStatusConvertor.IntToMXMosaicHandShakeStatus(SnapBytesFromByteArray(ref MsgData, 1)[0]);
            FillAllAlarms(ref MsgData, out DecAlarms, out GenAlarms);
            RxStatus = FillReceicerStatus(ref MsgData);
            for (int i = 0; i < 2; i++)
            {
                CamStatus[i].IsReady = IntToBool(SnapBytesFromByteArray(ref MsgData, 1)[0]);
                CamStatus[i].MsgLen = SnapBytesFromByteArray(ref MsgData, 1)[0];
                // Each CAM record is a ready byte, a length byte and a 20-byte message. All 20
                // bytes are always consumed, whatever MsgLen says.
                CamStatus[i].Msg = ByteArrayToString(SnapBytesFromByteArray(ref MsgData, 20));

            }
            // These 16 bytes are consumed to reach the end of the layout, but they are not stored
            // in the data pack.
            ReservedBytesForFuture = ByteArrayToString(SnapBytesFromByteArray(ref MsgData, 16));

            DataPack = new MX4_16_StatusDataPack(MXIsSelectable, IsOnLine, HandShakeStatusBool, GenAlarms, DecAlarms, RxStatus, CamStatus);
        }

        /// <summary>
        /// Reads the alarm counter, the download status, two refresh bitmask bytes, and then, when
        /// AlarmPresent is true, 40 alarm records of 4 bytes each. DataPack is assigned before
        /// parsing because AddAlarmToList appends to this object's GenAlarms and DecAlarms.
        /// </summary>
        private void FillMX1_2_Status(ref System.Byte[] MsgData, MXTypeAndVersion UnitType)
        {
            DataPack = new MX1_2_StatusDataPack();
            MX1_2_StatusDataPack Status = DataPack as MX1_2_StatusDataPack;
            Status.AlarmsCounter = SnapBytesFromByteArray(ref MsgData, 1)[0];
            Status.AlarmPresent = IntToBool(Status.AlarmsCounter);
            Status.DownloadStatus = (MX1_2_DownStat)SnapBytesFromByteArray(ref MsgData, 1)[0];

            // fix order of bits
            System.Byte TmpRefrash = SnapBytesFromByteArray(ref MsgData, 1)[0];
            // Bits are taken lowest first: %2 reads the current bit and /=2 shifts the next one
            // down. For example, 0x05 sets InputRefresh and DecoderRefresh and clears the other
            // six flags.
            Status.InputRefresh = IntToBool(TmpRefrash % 2);
            TmpRefrash /= 2;
            Status.CAMRefresh = IntToBool(TmpRefrash % 2);
            TmpRefrash /= 2;
            Status.DecoderRefresh = IntToBool(TmpRefrash % 2);
            TmpRefrash /= 2;
            Status.VideoRefresh = IntToBool(TmpRefrash % 2);
            TmpRefrash /= 2;
            Status.AudioRefresh = IntToBool(TmpRefrash % 2);
            TmpRefrash /= 2;
            Status.DisplayRefresh = IntToBool(TmpRefrash % 2);
            TmpRefrash /= 2;
            Status.MCDRefresh = IntToBool(TmpRefrash % 2);
            TmpRefrash /= 2;
            Status.TSOutRefresh = IntToBool(TmpRefrash % 2);
            TmpRefrash /= 2;

            // Only the low six bits of this second byte are used. Bits 6 and 7 are ignored.
            TmpRefrash = SnapBytesFromByteArray(ref MsgData, 1)[0];
            Status.BISSRefresh = IntToBool(TmpRefrash % 2);
            TmpRefrash /= 2;
            Status.PIDFilteringRefresh = IntToBool(TmpRefrash % 2);
            TmpRefrash /= 2;
            Status.BoardRefresh = IntToBool(TmpRefrash % 2);
            TmpRefrash /= 2;
            Status.PrivateDataRefresh = IntToBool(TmpRefrash % 2);
            TmpRefrash /= 2;
            Status.ModulatorRefresh = IntToBool(TmpRefrash % 2);
            TmpRefrash /= 2;
            Status.IPOutputRefresh = IntToBool(TmpRefrash % 2);
            TmpRefrash /= 2;
            // end bits order

            if (Status.AlarmPresent)
            {
                // Each record is alarm type, component, status and one reserved byte. Only status
                // 0x01 marks the record active and adds a text line. Inactive records are still
                // stored in AlarmsTable.
                for (int i = 0; i < 40; i++)
                {
                    Status.AlarmsTable[i].alarmType = (MX1_2_AlarmType)SnapBytesFromByteArray(ref MsgData, 1)[0];
                    Status.AlarmsTable[i].CompAlarmType = (MX1_2_CompAlarmType)SnapBytesFromByteArray(ref MsgData, 1)[0];
                    int Alarm = SnapBytesFromByteArray(ref MsgData, 1)[0];
                    if (Alarm == 0x01)
                        Status.AlarmsTable[i].alarmStatus = true;
                    else
                        Status.AlarmsTable[i].alarmStatus = false;
                    if (Status.AlarmsTable[i].alarmStatus)
                        AddAlarmToList(Status.AlarmsTable[i].alarmType,
                                       Status.AlarmsTable[i].CompAlarmType,
                                       UnitType);

                    // Reserved Bytes
                    SnapBytesFromByteArray(ref MsgData, 1);
                }
            }
        }

        /// <summary>
        /// Six 1-byte flags are followed by six 8-byte text fields, 54 bytes in all. A text field
        /// whose first character is NUL is replaced with "0", so an empty reading shows as zero.
        /// </summary>
        private MXReceiverStatus FillReceicerStatus(ref System.Byte[] MsgData)
        {
            MXReceiverStatus RxStatus = new MXReceiverStatus();
            RxStatus.RXSignal = IntToBool((int)GetNumberFromDecCharByteArray(SnapBytesFromByteArray(ref MsgData, 1)));
            RxStatus.CarLock = IntToBool((int)GetNumberFromDecCharByteArray(SnapBytesFromByteArray(ref MsgData, 1)));
            RxStatus.Fsync = IntToBool((int)GetNumberFromDecCharByteArray(SnapBytesFromByteArray(ref MsgData, 1)));
            RxStatus.Fel = IntToBool((int)GetNumberFromDecCharByteArray(SnapBytesFromByteArray(ref MsgData, 1)));
            RxStatus.NODvb = IntToBool((int)GetNumberFromDecCharByteArray(SnapBytesFromByteArray(ref MsgData, 1)));
            RxStatus.UnCorr = IntToBool((int)GetNumberFromDecCharByteArray(SnapBytesFromByteArray(ref MsgData, 1)));
            RxStatus.BerDepth = ByteArrayToString(SnapBytesFromByteArray(ref MsgData, 8));
            if (RxStatus.BerDepth[0] == 0)
                RxStatus.BerDepth = "0";
            RxStatus.Gain = ByteArrayToString(SnapBytesFromByteArray(ref MsgData, 8));
            if (RxStatus.Gain[0] == 0)
                RxStatus.Gain = "0";
            RxStatus.AFC = ByteArrayToString(SnapBytesFromByteArray(ref MsgData, 8));
            if (RxStatus.AFC[0] == 0)
                RxStatus.AFC = "0";
            RxStatus.BER = ByteArrayToString(SnapBytesFromByteArray(ref MsgData, 8));
            if (RxStatus.BER[0] == 0)
                RxStatus.BER = "0";
            RxStatus.AGCLevel = ByteArrayToString(SnapBytesFromByteArray(ref MsgData, 8));
            if (RxStatus.AGCLevel[0] == 0)
                RxStatus.AGCLevel = "0";
            RxStatus.S2NMeanSqrErr = ByteArrayToString(SnapBytesFromByteArray(ref MsgData, 8));
            if (RxStatus.S2NMeanSqrErr[0] == 0)
                RxStatus.S2NMeanSqrErr = "0";
            return RxStatus;
        }

        /// <summary>
        /// Maps an alarm id to a 1-based decoder number. Ids 1 to 4 give decoders 1 to 4. Each
        /// following run of four ids (6-9, 10-13, up to 38-41) again gives decoders 1 to 4 in
        /// order. Ids 47 to 62 give decoders 1 to 16. For example, 23 gives 2 and 55 gives 9. All
        /// other ids, including 5 and 42 to 46, give -1.
        /// </summary>
        private int GetAlarmNumString(System.Byte AlarmId)
        {
            switch (AlarmId)
            {
                case 1:
                case 6:
                case 10:
                case 14:
                case 18:
                case 22:
                case 26:
                case 30:
                case 34:
                case 38:
                case 47:
                    {
                        return 1;
                    }
                case 2:
                case 7:
                case 11:
                case 15:
                case 19:
                case 23:
                case 27:
                case 31:
                case 35:
                case 39:
                case 48:
                    {
                        return 2;
                    }
                case 3:
                case 8:
                case 12:
                case 16:
                case 20:
                case 24:
                case 28:
                case 32:
                case 36:
                case 40:
                case 49:
                    {
                        return 3;
                    }
                case 4:
                case 9:
                case 13:
                case 17:
                case 21:
                case 25:
                case 29:
                case 33:
                case 37:
                case 41:
                case 50:
                    {
                        return 4;
                    }
                case 51:
                    {
                        return 5;
                    }
                case 52:
                    {
                        return 6;
                    }
                case 53:
                    {
                        return 7;
                    }
                case 54:
                    {
                        return 8;
                    }
                case 55:
                    {
                        return 9;
                    }
                case 56:
                    {
                        return 10;
                    }
                case 57:
                    {
                        return 11;
                    }
                case 58:
                    {
                        return 12;
                    }
                case 59:
                    {
                        return 13;
                    }
                case 60:
                    {
                        return 14;
                    }
                case 61:
                    {
                        return 15;
                    }
                case 62:
                    {
                        return 16;
                    }
                default:
                    {
                        return -1;
                    }
            }
        }

        /// <summary>
        /// Uses the same grouping as GetAlarmNumString, so every id in a run of four shares one
        /// text. Ids 47 to 62 all read "No Video Sync", with the decoder told apart only by the
        /// list the line is placed in. Ids not listed give "Unknown Error".
        /// </summary>
        private string GetAlarmString(System.Byte AlarmId)
        {
            switch ((int)AlarmId)
            {
                case 1:
                case 2:
                case 3:
                case 4:
                    {
                        return "Decoder H/W failure";
                    }
                case 5:
                    {
                        return "No Genlock";
                    }
                case 6:
                case 7:
                case 8:
                case 9:
                    {
                        return "Video PID missing";
                    }
                case 10:
                case 11:
                case 12:
                case 13:
                    {
                        return "Video General Error";
                    }
                case 14:
                case 15:
                case 16:
                case 17:
                    {
                        return "No PSI info";
                    }
                case 18:
                case 19:
                case 20:
                case 21:
                    {
                        return "Service missing";
                    }
                case 22:
                case 23:
                case 24:
                case 25:
                    {
                        return "Pmt missing";
                    }
                case 26:
                case 27:
                case 28:
                case 29:
                    {
                        return "Sync Lost";
                    }
                case 30:
                case 31:
                case 32:
                case 33:
                    {
                        return "Audio PID Missing";
                    }
                case 34:
                case 35:
                case 36:
                case 37:
                    {
                        return "Audio general error";
                    }
                case 38:
                case 39:
                case 40:
                case 41:
                    {
                        return "Teletex PID missing";
                    }
                case 42:
                    {
                        return "CAM 1 H/W failure";
                    }
                case 43:
                    {
                        return "CAM 2 H/W failure";
                    }
                case 44:
                    {
                        return "CAM 1 descryption failure";
                    }
                case 45:
                    {
                        return "CAM 2 descryption failure";
                    }
                case 46:
                    {
                        return "RF not Locked";
                    }
                case 47:
                case 48:
                case 49:
                case 50:
                case 51:
                case 52:
                case 53:
                case 54:
                case 55:
                case 56:
                case 57:
                case 58:
                case 59:
                case 60:
                case 61:
                case 62:
                    {
                        return "No Video Sync";
                    }
                default:
                    {
                        return "Unknown Error";
                    }
            }
        }
        /// <summary>
        /// Reads 80 two-byte records (id, status) into 16 per-decoder collections and one general
        /// collection. Only records with status 0x01 are kept. Genlock, RF-lock and CAM alarm ids
        /// always go to the general list. For example, the record (30, 1) adds "Audio PID Missing"
        /// to decoder 1's list, at index 0.
        /// </summary>
        private void FillAllAlarms(ref System.Byte[] MsgData, out StringCollection[] DecAlarms, out StringCollection GenAlarms)
        {
            StringCollection[] Decoders = new StringCollection[16];
            StringCollection Generals = new StringCollection();
            for (int i = 0; i < 16; i++)
                Decoders[i] = new StringCollection();
            for (int i = 0; i < 80; i++)
            {
                System.Byte[] Alarm = SnapBytesFromByteArray(ref MsgData, 2);
                if (Alarm[0] == (System.Byte)MXMosaicAlarms.AlarmId.No_Genlock ||
                    Alarm[0] == (System.Byte)MXMosaicAlarms.AlarmId.Rf_Not_Locked ||
                    (Alarm[0] >= (System.Byte)MXMosaicAlarms.AlarmId.Cam1_HwFailure &&
                     Alarm[0] <= (System.Byte)MXMosaicAlarms.AlarmId.Cam2_DescrFailure))
                {
                    if (Alarm[1] == 0x01)
                    {
                        string AlarmMessage = GetAlarmString(Alarm[0]);
                        Generals.Add(AlarmMessage);
                        
                    }
                }
                else
                {
                    if (Alarm[1] == 0x01)
                    {
                        // An id outside the mapped decoder ranges gives -1 and is listed with the
                        // general alarms.
                        int DecoderNum = GetAlarmNumString(Alarm[0]);
                        if (DecoderNum == -1)
                            Generals.Add(GetAlarmString(Alarm[0]));
                        else
                            Decoders[DecoderNum - 1].Add(GetAlarmString(Alarm[0]));
                    }
                }
            }
            DecAlarms = Decoders;
            GenAlarms = Generals;
        }

        public StatusMXRequestMessage()
		{
		}

		/// <summary>
		/// The payload is empty, and the header names MX4_16 whatever the unit is. The reply's own
		/// unit type decides how it is parsed.
		/// </summary>
		public System.Byte[] SaveToMXMessageString()
		{
			return GenerateMXMessage(MXMessageType.Request,MXMessageActualMode.Status,new byte[]{},MXType.MX4_16);
		}
		
		public void LoadFromMXMessageResponseString(System.Byte[] Str)
        {
            MXTypeAndVersion UnitType;
            MXMessageType MessageType;
            MXMessageActualMode MessageActualMode;
            System.Byte[] MsgData;
            DecodeMXMessage(Str, out MessageType, out MessageActualMode, out MsgData, out UnitType);
            // When the base class reports busy, DataPack is left as it was, which is null if no
            // earlier load succeeded.
            if (m_Busy)
                return;

            switch (UnitType)
            {
               case MXTypeAndVersion.MX1_2_OLD_BOOT:
               case MXTypeAndVersion.MX1_2_NEW_BOOT:
               case MXTypeAndVersion.MXStreamer:
                   FillMX1_2_Status(ref MsgData, UnitType);
                   break;
               case MXTypeAndVersion.MX4_16:
                   FillMX4_16_Status(ref MsgData);
                   break;
               default:
                   // Unlike the other failure paths, an unknown unit type throws instead of
                   // setting m_ErrorOccured.
                   throw new System.Exception("This Unit Isnt MX1/2/4/16");
            }

        }

		public System.String GetLoadText()
		{
			return "Getting Unit Status...";
		}
	}
}
