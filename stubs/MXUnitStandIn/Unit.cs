// Part of the stand-in for MX units: the state of one unit and its answers.
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Xml;
using MXFramework;
using MXMessageClasses;
using MXMessageClasses.DataPacks;
using MXMessageClassesBase;

namespace MXUnitStandIn
{
    /// <summary>
    /// One unit. A request gets a response of its mode from the state; a command gets ReplyOK and
    /// its values become the state of its mode. Where a mode's command and response share a
    /// layout, the project's own request class reads the command and its command class writes the
    /// response; the other layouts are written here from the data packs.
    /// </summary>
    public class Unit
    {
        /// <summary>
        /// Imitates one MX receiver/decoder unit of a chosen kind, answering the program's UDP
        /// requests and commands from data packs held in memory and serving or storing two XML
        /// files over HTTP. Kinds starting with MX1_2, and MX_Xtream, use the MX1_2 layouts; all
        /// other kinds use the MX4_16 layouts. Callers share one instance between threads and lock
        /// on it around Answer, GetFile and PostFile.
        /// </summary>
        public static readonly string[] Kinds = { "MX1_2", "MX_Xtream", "MX4_16", "MX16", "MX4_16_MCD", "MX1_2_NoMCDBISS" };

        private const int KProgramDownload = 0x14;
        private const int KNewProgramDownload = 0x17;
        private const int KCamSlots = 2;

        private readonly bool m_MX1_2;
        private readonly MXTypeAndVersion m_Version;
        private readonly MX1_2_ConfigDataPack m_Config = new MX1_2_ConfigDataPack();
        private readonly byte[] m_MX4_16_Config;
        private readonly Dictionary<string, object> m_State = new Dictionary<string, object>();
        private readonly MXServiceCollection m_Services = new MXServiceCollection();
        private readonly Dictionary<uint, MXElementCollection> m_Elements = new Dictionary<uint, MXElementCollection>();
        private MX1_2_DownStat m_DownloadStatus = MX1_2_DownStat.GUI_NO_DWNLD;
        private int m_SoftwareBytes;
        private string m_MuxXml;

        /// <summary>
        /// Length in bytes of the last software file the unit received whole, -1 before any.
        /// </summary>
        public int SoftwareLength = -1;

        /// <summary>
        /// Resets the unit was told to do.
        /// </summary>
        public int Resets;

        /// <summary>
        /// Restarts of its CAMs the unit was told to do.
        /// </summary>
        public int CamRestarts;

        public Unit(string Kind)
        {
            if (Array.IndexOf(Kinds, Kind) < 0)
                throw new ArgumentException("Unknown unit kind " + Kind);
            m_MX1_2 = Kind.StartsWith("MX1_2") || Kind == "MX_Xtream";
            m_Version = m_MX1_2 ? MXTypeAndVersion.MX1_2_OLD_BOOT : MXTypeAndVersion.MX4_16;
            string[] Names = { "News", "Sport", "Movies", "Music" };
            for (uint i = 0; i < Names.Length; i++)
            {
                uint Id = 101 + i;
                m_Services.AddService(new MXService(Id, 0x100 + i, Names[i], 8000, "Uplink", 1, 0x200 + 0x10 * i, false));
                MXElementCollection Elements = new MXElementCollection();
                ElementMX1_2_RequestMessage Reader = new ElementMX1_2_RequestMessage();
                Reader.DataPack.DecoderNumber = 7;
                Reader.DataPack.ServiceID = (int)Id;
                uint Pid = 0x200 + 0x10 * i;
                Frame.Read(Reader, MXMessageActualMode.ServicesInfoList, Frame.Join(new byte[] { 7 }, Frame.U16(Id), new byte[] { 3 },
                    Element(Pid, 4000, MXDataType.Mpeg2Video, "", false), Element(Pid + 1, 192, MXDataType.Mpeg2Audio, "eng", false),
                    Element(Pid + 2, 192, MXDataType.Mpeg2Audio, "fre", false)), MXTypeAndVersion.MX1_2_OLD_BOOT);
                m_Elements[Id] = Reader.DataPack.Elements;
            }
            if (m_MX1_2)
                InitMX1_2(Kind == "MX_Xtream");
            else
                m_MX4_16_Config = new byte[] { (byte)(Kind == "MX4_16_MCD" ? 249 : 149), 1, 2, 7, 1, 74, (byte)(Kind == "MX16" ? 60 : 30), 14, 1, 1 };
            if (!m_MX1_2)
                InitMX4_16();
            // An MX1_2 unit without the MCD BISS board has per-decoder BISS instead.
            m_Config.MCDBissCfg &= Kind != "MX1_2_NoMCDBISS";
        }

        private static byte[] Element(uint Pid, uint BitRate, MXDataType Type, string Language, bool Encrypted)
        {
            return Frame.Join(Frame.U16(Pid), Frame.U16(BitRate), new byte[] { (byte)MXDataTypeConvertor.MXDataTypeToInt(Type) }, Frame.Text(Language, 4), new byte[] { Frame.Bool(Encrypted), 0, 0 });
        }

        #region Initial state

        private void InitMX1_2(bool Xtream)
        {
            m_Config.CardType = Xtream ? MXCardType.MX1_2_8_BB_ASI : MXCardType.MX1_2_8QPSK;
            m_Config.SwVersion = new byte[] { 3, 4, 25 };
            MX1_2_InputType[] Inputs = Xtream
                ? new MX1_2_InputType[] { MX1_2_InputType.HW_INPUT_ASI, MX1_2_InputType.HW_INPUT_ASI, MX1_2_InputType.HW_INPUT_QPSK, MX1_2_InputType.HW_INPUT_DVB_S2, MX1_2_InputType.HW_INPUT_IP, MX1_2_InputType.HW_INPUT_NONE }
                : new MX1_2_InputType[] { MX1_2_InputType.HW_INPUT_QPSK, MX1_2_InputType.HW_INPUT_DVB_S2, MX1_2_InputType.HW_INPUT_QAM, MX1_2_InputType.HW_INPUT_DVBT, MX1_2_InputType.HW_INPUT_IP, MX1_2_InputType.HW_INPUT_ASI };
            Array.Copy(Inputs, m_Config.HwInputType, Inputs.Length);
            m_Config.SerialType[0] = MX1_2_SerialTypes.GUI_RS_232_DATA;
            m_Config.SerialType[1] = MX1_2_SerialTypes.GUI_RS_422_DATA;
            for (int i = 0; i < 2; i++)
            {
                m_Config.ChannelCfg[i].ChannelExist = true;
                m_Config.ChannelCfg[i].D2AType = GUI_D2A_Type.Internal_D2A;
                for (int j = 0; j < 2; j++)
                {
                    m_Config.ChannelCfg[i].ChannAudio[j].AudioExist = true;
                    m_Config.ChannelCfg[i].ChannAudio[j].AudioType = MXAudioType.GUI_STEREO_AUDIO;
                }
            }
            m_Config.HwSerialNumber = 0x1234;
            m_Config.HwVer = 2.1f;
            m_Config.BootVer = 1.5f;
            m_Config.Genlock = true;
            m_Config.CAMCfg[0] = m_Config.CAMCfg[1] = true;
            m_Config.MCDBissCfg = m_Config.SmCrCfg = m_Config.SecondNIC = true;
            m_Config.MUXEnabled = Xtream;
            m_Config.IpOutEnabled = 2;
            m_Config.McdEnabled = true;
            m_Config.VendorName = "Stand-in";
            if (Xtream)
                m_MuxXml = "<adiMux><routing><module id=\"mux.1\"><ctrl name=\"mux-input\" type=\"input-id\" id=\"1\" value=\"asi.1\" pcr=\"local\" />" +
                    "<ctrl name=\"mux-input\" type=\"input-id\" id=\"2\" value=\"asi.2\" /></module></routing>" +
                    "<output id=\"1\" rate=\"8000\"><service input=\"0\" old=\"101\" new=\"201\" pids=\"1\"><pid old=\"512\" new=\"612\" outputs=\"1\" info=\"0\" /></service></output>" +
                    "<output id=\"2\" rate=\"6000\" /><output id=\"3\" rate=\"6000\" /><output id=\"4\" rate=\"6000\" /></adiMux>";

            for (int i = 0; i < Inputs.Length; i++)
            {
                MX1_2_ReceiverDataPack Receiver = new MX1_2_ReceiverDataPack();
                Receiver.HwInputNumber = i;
                Receiver.InputType = Inputs[i];
                Receiver.Parameters.QpskGetParams.Frequency = 1150;
                Receiver.Parameters.QpskGetParams.LnbFrequency = 9750;
                Receiver.Parameters.QpskGetParams.SymbolRate = 27500;
                Receiver.Parameters.QpskGetParams.Polarization = MXPolarizationType.Horizontal;
                Receiver.Parameters.QpskGetParams.S2N = 12.5f;
                Receiver.Parameters.QpskGetParams.AGC_Level = -35;
                Receiver.Parameters.QpskGetParams.BER = 2;
                Receiver.Parameters.DVBGetParams.uFrequency = 1200;
                Receiver.Parameters.DVBGetParams.uLnbFrequency = 9750;
                Receiver.Parameters.DVBGetParams.uSymbolRate = 30000;
                Receiver.Parameters.DVBGetParams.DvbType = GUI_DVB_TYPE.GUI_S2_MODE_MASK;
                Receiver.Parameters.DVBGetParams.SigEbN0 = 1420;
                Receiver.Parameters.DVBGetParams.SignalLevel = -4000;
                Receiver.Parameters.QAMGetParams.Frequency = 474;
                Receiver.Parameters.QAMGetParams.SymbolRate = 6900;
                Receiver.Parameters.QAMGetParams.QAMType = MXQAMType.QAM64;
                Receiver.Parameters.QAMGetParams.S2N = 31.5f;
                Receiver.Parameters.DVBTGetParams.Frequency = 610;
                Receiver.Parameters.DVBTGetParams.S2N = 22.0f;
                Receiver.Parameters.DVBTGetParams.Mode = MXDVBTMode._8K;
                Receiver.Parameters.DVBTGetParams.Guard = MXDVBTGuard.DVBT14;
                Receiver.Parameters.IPGetParams.HostAdd = 0xEF010101;
                Receiver.Parameters.IPGetParams.Port = 1234;
                Receiver.Parameters.IPGetParams.StreamMode = 2;
                Receiver.Parameters.AsiGetParams.PacketLength = 188;
                m_State["rx" + i] = Receiver;
                MX1_2_DVBS2AdvancedDataPack Advanced = new MX1_2_DVBS2AdvancedDataPack();
                Advanced.InputId = (byte)i;
                m_State["adv" + i] = Advanced;
            }
            for (byte i = 0; i < 2; i++)
            {
                MX1_2_DecoderInfoDataPack Decoder = new MX1_2_DecoderInfoDataPack();
                Decoder.DecoderId = i;
                Decoder.InputSrc = i;
                Decoder.ServiceId = 101 + (uint)i;
                Decoder.VideoPid = 0x200 + 0x10 * (uint)i;
                Decoder.AudioPid_1 = Decoder.VideoPid + 1;
                Decoder.AudioPid_2 = Decoder.VideoPid + 2;
                Decoder.PcrPid = Decoder.VideoPid;
                m_State["dec" + i] = Decoder;
                MX1_2_VideoDataPack Video = new MX1_2_VideoDataPack();
                Video.DecoderId = i;
                Video.PreferedPid = Decoder.VideoPid;
                Video.Width = 720;
                Video.Height = 576;
                Video.FrameRate = 25;
                Video.AspectRatio = MX1_2_AspectRatio.GUI_ASPECT_RATIO_4TO3;
                m_State["video" + i] = Video;
                for (byte j = 0; j < 2; j++)
                {
                    MX1_2_AudioDataPack Audio = new MX1_2_AudioDataPack();
                    Audio.DecoderId = i;
                    Audio.AudioId = j;
                    Audio.PrefferedPid = Decoder.VideoPid + 1 + j;
                    Audio.LanguagePrio = new string[] { "eng", "fre", "ger" };
                    Audio.StreamContent = MXAudioStreamContent.GUI_AUD_STREAM_CONTENT_MPEG1;
                    Audio.DataRate = 192000;
                    Audio.SamplingFrequency = 48000;
                    Audio.NumberOfChannels = 2;
                    Audio.NumberOfFrontChannels = 2;
                    m_State["audio" + i + "_" + j] = Audio;
                }
            }
            MX1_2_MCDDataPack MCD = new MX1_2_MCDDataPack();
            MCD.MCDMode = true;
            for (int i = 0; i < MCD.Cam.Length; i++)
            {
                MCD.Cam[i].MaxServInSlot = 8;
                MCD.Cam[i].MCDDecMode = MX1_2_MCDDecMode.MCD_PRO;
                MCD.Cam[i].MCDEsFilter = MX1_2_MCDEsFilterMode.ES_AUTO_FILTER_MODE_OFF;
            }
            m_State["mcd"] = MCD;
            MX1_2_IPConfigDataPack Net = new MX1_2_IPConfigDataPack();
            Net.UnitIPAddress = IPAddress.Parse("10.0.0.20");
            Net.SubnetMask = IPAddress.Parse("255.255.255.0");
            Net.Gateway = IPAddress.Parse("10.0.0.1");
            m_State["net0"] = Net;
            for (byte i = 0; i < 3; i++)
            {
                MX1_2_MCDBISSDataPack MCDBISS = new MX1_2_MCDBISSDataPack();
                MCDBISS.ChannelId = i;
                MCDBISS.DscrCapabilities = MX1_2_DscrCapabilities.GUI_DSCR_SINGLE_AND_MCD;
                MCDBISS.MaxDescramblersNum = 3;
                MCDBISS.DscrSingleService.SrvId = 101;
                m_State["mcdbiss" + i] = MCDBISS;
            }
        }

        /// <summary>
        /// The address of the unit's control NIC, null on units that have none.
        /// </summary>
        public IPAddress ControlAddress
        {
            get
            {
                lock (this)
                    return m_MX1_2 ? State<MX1_2_IPConfigDataPack>("net0").UnitIPAddress : null;
            }
        }

        private void InitMX4_16()
        {
            MX4_16_ReceiverDataPack Receiver = new MX4_16_ReceiverDataPack();
            Receiver.InpFreq = 1150;
            Receiver.LNBFreq = 9750;
            Receiver.SymbRate = 27500;
            Receiver.Viterbi = MXViterbiType.Viterbi3Per4;
            Receiver.Polarization = MXPolarizationType.Horizontal;
            m_State["rx"] = Receiver;
            MXDecoderDataPack Decoders = new MXDecoderDataPack();
            MXOutputDataPack Output = new MXOutputDataPack();
            for (int i = 0; i < 4; i++)
            {
                MX4_16_DecoderInfoDataPack Decoder = new MX4_16_DecoderInfoDataPack();
                Decoder.ServiceOrManual = MXServiceOrManualType.Service;
                Decoder.ServiceIdOrVideoPid = 101 + (uint)i;
                Decoder.AudioPid = 0x201 + 0x10 * (uint)i;
                Decoder.PcrPid = 0x200 + 0x10 * (uint)i;
                Decoders.Decoders.AddDecoderInfo(Decoder);
                MXDecoderOutput DecoderOutput = new MXDecoderOutput();
                DecoderOutput.Volume = 50;
                Output.DecoderOutput.AddDecoderOutput(DecoderOutput);
            }
            Decoders.CAMInput[0] = Decoders.CAMInput[1] = MXInputType.ASI1BoardSrc;
            for (int i = 0; i < 4; i++)
            {
                Output.QuadPids[i].ServiceName = "";
                for (int j = 0; j < 4; j++)
                    Output.MosaicPids[i, j].ServiceName = "";
            }
            m_State["dec"] = Decoders;
            m_State["out"] = Output;
            MX4_16_MCDDataPack MCD = new MX4_16_MCDDataPack();
            MCD.MCDMode = true;
            MCD.MCDInput = MXInputType.ASI1BoardSrc;
            foreach (MX4_16_CamClass Cam in MCD.Cam)
                Cam.MaxServInSlot = 8;
            m_State["mcd"] = MCD;
        }

        #endregion

        #region UDP

        /// <summary>
        /// The answer to one datagram, or null for one it does not take.
        /// </summary>
        public byte[] Answer(byte[] Datagram)
        {
            if (Datagram.Length > 0 && (Datagram[0] == KProgramDownload || Datagram[0] == KNewProgramDownload))
                return Download(Datagram);
            MXMessageType Type;
            MXMessageActualMode Mode;
            MXType Sender;
            byte[] Body;
            try
            {
                Body = Frame.Body(Datagram, out Type, out Mode, out Sender);
            }
            catch (Exception)
            {
                return null;
            }
            if (Type == MXMessageType.Request)
            {
                byte[] Response = Respond(Mode, Body);
                return Response == null ? Reply(MXMessageType.ReplyNOK, Mode, new byte[0]) : Reply(MXMessageType.Response, Mode, Response);
            }
            if (Type == MXMessageType.Command)
                return Reply(Take(Mode, Body) ? MXMessageType.ReplyOK : MXMessageType.ReplyNOK, Mode, new byte[0]);
            return null;
        }

        private byte[] Reply(MXMessageType Type, MXMessageActualMode Mode, byte[] Body)
        {
            return Frame.Make(Type, Mode, Body, m_Version);
        }

        /// <summary>
        /// Software packets: each is answered with its first four bytes, and the last one ends the
        /// download.
        /// </summary>
        private byte[] Download(byte[] Packet)
        {
            // Only a running byte count is kept, and the packet contents are dropped; a real unit
            // takes in the software itself, while this one only records its length in
            // SoftwareLength and moves its download status to completed.
            int Counter = Packet[2] + 256 * Packet[3];
            if (Counter == 0)
                m_SoftwareBytes = 0;
            m_DownloadStatus = MX1_2_DownStat.GUI_DWNLD_IN_PROGRESS;
            bool Last;
            if (Packet[0] == KNewProgramDownload)
            {
                m_SoftwareBytes += Packet[4] + 256 * Packet[5];
                Last = Packet[1] == 1;
            }
            else
            {
                // Lines of 36 bytes: 7 in the first packet, 39 in the others, and the count given
                // in the last one.
                m_SoftwareBytes += 36 * (Packet[1] != 0 ? Packet[1] : Counter == 0 ? 7 : 39);
                Last = Packet[1] != 0;
            }
            if (Last)
            {
                SoftwareLength = m_SoftwareBytes;
                m_DownloadStatus = MX1_2_DownStat.GUI_DWNLD_COMPLETED;
                Console.WriteLine("Software received: " + SoftwareLength + " bytes");
            }
            return new byte[] { Packet[0], Packet[1], Packet[2], Packet[3] };
        }

        private T State<T>(string Key) where T : new()
        {
            object Value;
            if (!m_State.TryGetValue(Key, out Value))
                m_State[Key] = Value = new T();
            return (T)Value;
        }

        /// <summary>
        /// The response body of a request, or null when there is none.
        /// </summary>
        private byte[] Respond(MXMessageActualMode Mode, byte[] Body)
        {
            byte Id = Body.Length > 0 ? Body[0] : (byte)0;
            switch (Mode)
            {
                case MXMessageActualMode.Configuration:
                    return m_MX1_2 ? MX1_2_Config() : m_MX4_16_Config;
                case MXMessageActualMode.Status:
                    return m_MX1_2 ? MX1_2_Status() : MX4_16_Status();
                case MXMessageActualMode.AlarmContrast:
                    return Alarms();
                case MXMessageActualMode.ServicesIdList:
                    return m_MX1_2 ? MX1_2_Services(Body) : MX4_16_Services(Body);
                case MXMessageActualMode.ServicesInfoList:
                    return m_MX1_2 ? MX1_2_Elements(Body) : MX4_16_Elements(Body);
                case MXMessageActualMode.RestartChannel:
                    return new byte[0];
            }
            if (!m_MX1_2)
            {
                switch (Mode)
                {
                    case MXMessageActualMode.Receiver:
                        return Write(new ReceiverMX4_16_CommandMessage(), m_State["rx"]);
                    case MXMessageActualMode.Decoder:
                        return Write(new DecoderMX4_16_CommandMessage(), m_State["dec"]);
                    case MXMessageActualMode.Output:
                        return Write(new OutputMXCommandMessage(), m_State["out"]);
                    case MXMessageActualMode.MCD:
                        MX4_16_MCDDataPack MCD = (MX4_16_MCDDataPack)m_State["mcd"];
                        MCD.SlotID = Id;
                        return Write(new MCDMX4_16_CommandMessage(), MCD);
                }
                return null;
            }
            switch (Mode)
            {
                case MXMessageActualMode.Receiver:
                    return ReceiverResponse(State<MX1_2_ReceiverDataPack>("rx" + Id));
                case MXMessageActualMode.Decoder:
                    return Write(new DecoderMX1_2_CommandMessage(), State<MX1_2_DecoderInfoDataPack>("dec" + Id));
                case MXMessageActualMode.Output:
                    MX1_2_TSOutDataPack TSOut = State<MX1_2_TSOutDataPack>("ts" + Id);
                    TSOut.TSoutId = Id;
                    return Write(new TSOutMX1_2_CommandMessage(), TSOut);
                case MXMessageActualMode.MCD:
                    MX1_2_MCDDataPack MCD = (MX1_2_MCDDataPack)m_State["mcd"];
                    MCD.SlotID = Id;
                    return Write(new MCDMX1_2_CommandMessage(), MCD);
                case MXMessageActualMode.Cam:
                    return CamResponse(State<MX1_2_CamDataPack>("cam" + Id), Id);
                case MXMessageActualMode.Video:
                    return VideoResponse(State<MX1_2_VideoDataPack>("video" + Id));
                case MXMessageActualMode.Audio:
                    return AudioResponse(State<MX1_2_AudioDataPack>("audio" + Id + "_" + Body[1]));
                case MXMessageActualMode.Display:
                    MX1_2_DisplayDataPack Display = State<MX1_2_DisplayDataPack>("display" + Id + "_" + Body[1]);
                    Display.DecoderId = Id;
                    Display.DisplayId = Body[1];
                    return Write(new DisplayMX1_2_CommandMessage(), Display);
                case MXMessageActualMode.BISS:
                    MX1_2_BISSDataPack BISS = State<MX1_2_BISSDataPack>("biss" + Id);
                    BISS.DecoderId = Id;
                    return Write(new BISSMX1_2_CommandMessage(), BISS);
                case MXMessageActualMode.PrvData:
                    MX1_2_PrivateDataDataPack Private = State<MX1_2_PrivateDataDataPack>("prv" + Id);
                    Private.DataChannelId = Id;
                    return Write(new PrivateDataMX1_2_CommandMessage(), Private);
                case MXMessageActualMode.IPOutput:
                    MX1_2_IPOutputDataPack IPOut = State<MX1_2_IPOutputDataPack>("ipout" + Id);
                    IPOut.InstanceId = Id;
                    return Write(new IpOutputMX1_2_CommandMessage(), IPOut);
                case MXMessageActualMode.IPConfig:
                    MX1_2_IPConfigDataPack Net = State<MX1_2_IPConfigDataPack>("net" + Id);
                    Net.netId = Id;
                    return Write(new IPConfigMX1_2_CommandMessage(), Net);
                case MXMessageActualMode.MCDBISS:
                    MX1_2_MCDBISSDataPack MCDBISS = State<MX1_2_MCDBISSDataPack>("mcdbiss" + Id);
                    MCDBISS.ChannelId = Id;
                    return Write(new MCDBISSMX1_2_CommandMessage(), MCDBISS);
                case MXMessageActualMode.DVBS2_ADVANCED:
                    return AdvancedResponse(State<MX1_2_DVBS2AdvancedDataPack>("adv" + Id), Id);
                case MXMessageActualMode.Genlock:
                    return Write(new GenlockMX1_2_CommandMessage(), State<MX1_2_GenlockDataPack>("genlock"));
                case MXMessageActualMode.MUX:
                    return MuxResponse(State<MX_Xtream_MUXDataPack>("mux" + Id + "_" + (Body[1] * 256 + Body[2])), Id, (ushort)(Body[1] * 256 + Body[2]));
            }
            return null;
        }

        /// <summary>
        /// The body that the project's command class writes for a data pack.
        /// </summary>
        private static byte[] Write(IMXMessage Command, object DataPack)
        {
            Frame.SetDataPack(Command, DataPack);
            return Frame.BodyOf(Command);
        }

        /// <summary>
        /// Has the project's request class read a command body into the data pack of Key.
        /// </summary>
        private bool Read(IMXMessage Request, MXMessageActualMode Mode, byte[] Body, string Key)
        {
            if (!Frame.Read(Request, Mode, Body, m_Version))
                return false;
            m_State[Key] = Frame.DataPackOf(Request);
            return true;
        }

        /// <summary>
        /// Takes a command into the state; false when it cannot be read.
        /// </summary>
        private bool Take(MXMessageActualMode Mode, byte[] Body)
        {
            if (Mode == MXMessageActualMode.RestartChannel)
            {
                // A reset only increments Resets and prints a line; no state is cleared, whereas a
                // real unit restarts.
                Resets++;
                Console.WriteLine("Reset");
                return true;
            }
            try
            {
                if (!m_MX1_2)
                    return TakeMX4_16(Mode, Body);
                return TakeMX1_2(Mode, Body);
            }
            catch (Exception e)
            {
                Console.WriteLine("Command " + Mode + " not taken: " + e.Message);
                return false;
            }
        }

        private bool TakeMX4_16(MXMessageActualMode Mode, byte[] Body)
        {
            switch (Mode)
            {
                case MXMessageActualMode.Receiver:
                    return Read(new ReceiverMX4_16_RequestMessage(), Mode, Body, "rx");
                case MXMessageActualMode.Decoder:
                    return Read(new DecoderMX4_16_RequestMessage(), Mode, Body, "dec");
                case MXMessageActualMode.Output:
                    return Read(new OutputMXRequestMessage(), Mode, Body, "out");
                case MXMessageActualMode.MCD:
                    MCDMX4_16_RequestMessage MCD = new MCDMX4_16_RequestMessage();
                    MCD.DataPack = (MX4_16_MCDDataPack)m_State["mcd"];
                    return Read(MCD, Mode, Body, "mcd");
            }
            return false;
        }

        private bool TakeMX1_2(MXMessageActualMode Mode, byte[] Body)
        {
            byte Id = Body[0];
            switch (Mode)
            {
                case MXMessageActualMode.Receiver:
                    return TakeReceiver(State<MX1_2_ReceiverDataPack>("rx" + Id), Body);
                case MXMessageActualMode.Decoder:
                    DecoderMX1_2_RequestMessage Decoder = new DecoderMX1_2_RequestMessage();
                    Decoder.DataPack.DecoderId = Id;
                    return Read(Decoder, Mode, Body, "dec" + Id);
                case MXMessageActualMode.Output:
                    TSOutMX1_2_RequestMessage TSOut = new TSOutMX1_2_RequestMessage();
                    TSOut.DataPack.TSoutId = Id;
                    return Read(TSOut, Mode, Body, "ts" + Id);
                case MXMessageActualMode.MCD:
                    MCDMX1_2_RequestMessage MCD = new MCDMX1_2_RequestMessage();
                    MCD.DataPack = (MX1_2_MCDDataPack)m_State["mcd"];
                    return Read(MCD, Mode, Body, "mcd");
                case MXMessageActualMode.Cam:
                    MX1_2_CamDataPack Cam = State<MX1_2_CamDataPack>("cam" + Id);
                    Cam.InputSrc = (MX1_2_CamInput)Body[1];
                    if (Body[2] == 85)
                        CamRestarts++;
                    return true;
                case MXMessageActualMode.Video:
                    State<MX1_2_VideoDataPack>("video" + Id).PreferedPid = Frame.ToU16(Body, 2);
                    return true;
                case MXMessageActualMode.Audio:
                    AudioMX1_2_RequestMessage AudioReader = new AudioMX1_2_RequestMessage();
                    AudioReader.DataPack.DecoderId = Id;
                    AudioReader.DataPack.AudioId = Body[1];
                    if (!Frame.Read(AudioReader, Mode, Body, m_Version))
                        return false;
                    MX1_2_AudioDataPack Audio = State<MX1_2_AudioDataPack>("audio" + Id + "_" + Body[1]);
                    MX1_2_AudioDataPack Sent = AudioReader.DataPack;
                    Audio.Mute = Sent.Mute;
                    Audio.AudioAttenuation = Sent.AudioAttenuation;
                    Audio.PrefferedPid = Sent.PrefferedPid;
                    Audio.AudioClipping = Sent.AudioClipping;
                    Audio.AudDigOut = Sent.AudDigOut;
                    Audio.LanguagePrio = Sent.LanguagePrio;
                    Audio.StcOffset = Sent.StcOffset;
                    return true;
                case MXMessageActualMode.Display:
                    DisplayMX1_2_RequestMessage Display = new DisplayMX1_2_RequestMessage();
                    Display.DataPack.DecoderId = Id;
                    Display.DataPack.DisplayId = Body[1];
                    return Read(Display, Mode, Body, "display" + Id + "_" + Body[1]);
                case MXMessageActualMode.BISS:
                    BISSMX1_2_RequestMessage BISS = new BISSMX1_2_RequestMessage();
                    BISS.DataPack.DecoderId = Id;
                    return Read(BISS, Mode, Body, "biss" + Id);
                case MXMessageActualMode.PrvData:
                    PrivateDataMX1_2_RequestMessage Private = new PrivateDataMX1_2_RequestMessage();
                    Private.DataPack.DataChannelId = Id;
                    return Read(Private, Mode, Body, "prv" + Id);
                case MXMessageActualMode.IPOutput:
                    return Read(new IpOutputMX1_2_RequestMessage(), Mode, Body, "ipout" + Body[3]);
                case MXMessageActualMode.IPConfig:
                    IPConfigMX1_2_RequestMessage Net = new IPConfigMX1_2_RequestMessage();
                    Net.DataPack.netId = Id;
                    return Read(Net, Mode, Body, "net" + Id);
                case MXMessageActualMode.MCDBISS:
                    MCDBISSMX1_2_RequestMessage MCDBISS = new MCDBISSMX1_2_RequestMessage();
                    MCDBISS.DataPack.ChannelId = Id;
                    return Read(MCDBISS, Mode, Body, "mcdbiss" + Id);
                case MXMessageActualMode.DVBS2_ADVANCED:
                    MX1_2_DVBS2AdvancedDataPack Advanced = State<MX1_2_DVBS2AdvancedDataPack>("adv" + Body[12]);
                    Advanced.Pls1Value = Frame.ToU32(Body, 0);
                    Advanced.Pls2Value = Frame.ToU32(Body, 4);
                    Advanced.Pls3Value = Frame.ToU32(Body, 8);
                    Advanced.uRedundancy = Body[13] == 1;
                    Advanced.PrefferedDvbType = Body[14] == 2 ? GUI_DVB_TYPE.GUI_S2_MODE_MASK : GUI_DVB_TYPE.GUI_DSNG_MODE_MASK;
                    return true;
                case MXMessageActualMode.Genlock:
                    return Read(new GenlockMX1_2_RequestMessage(), Mode, Body, "genlock");
                case MXMessageActualMode.MUX:
                    return TakeMux(Body);
            }
            return false;
        }

        #endregion

        #region MX1_2 layouts

        private static byte[] Float(float Value, int Scale)
        {
            return Frame.U32((ulong)(long)Math.Round(Value * Scale));
        }

        /// <summary>
        /// An input is in sync while it is tuned to a frequency.
        /// </summary>
        private static bool InSync(MX1_2_ReceiverDataPack Receiver)
        {
            // Sync here rests on no signal: an input counts as in sync when its stored frequency
            // is nonzero. A command that sets the frequency to 0 is therefore the way to raise a
            // sync-loss alarm in Status, AlarmContrast and alarms.xml. ASI and IP inputs are
            // always in sync.
            GuiParameters P = Receiver.Parameters;
            switch (Receiver.InputType)
            {
                case MX1_2_InputType.HW_INPUT_QPSK: return P.QpskGetParams.Frequency != 0;
                case MX1_2_InputType.HW_INPUT_DVB_S2: return P.DVBGetParams.uFrequency != 0;
                case MX1_2_InputType.HW_INPUT_QAM: return P.QAMGetParams.Frequency != 0;
                case MX1_2_InputType.HW_INPUT_DVBT: return P.DVBTGetParams.Frequency != 0;
                default: return true;
            }
        }

        private byte[] ReceiverResponse(MX1_2_ReceiverDataPack Receiver)
        {
            GuiParameters P = Receiver.Parameters;
            byte[] Block = new byte[28];
            switch (Receiver.InputType)
            {
                case MX1_2_InputType.HW_INPUT_QPSK:
                    Block = Frame.Join(Frame.U32(P.QpskGetParams.Frequency), Frame.U32(P.QpskGetParams.LnbFrequency), Frame.U32(P.QpskGetParams.SymbolRate),
                        new byte[] { (byte)MXPolarizationTypeConvertor.MXPolarizationTypeToInt(P.QpskGetParams.Polarization), (byte)MXViterbiTypeConvertor.MXViterbiTypeToInt(P.QpskGetParams.Viterbi), Frame.Bool(P.QpskGetParams.LnbToneState) },
                        Float(P.QpskGetParams.S2N, 10), Frame.U32((ulong)(-P.QpskGetParams.AGC_Level * 10)), Frame.U32(P.QpskGetParams.BER), new byte[1]);
                    break;
                case MX1_2_InputType.HW_INPUT_ASI:
                    Block[0] = (byte)P.AsiGetParams.PacketLength;
                    break;
                case MX1_2_InputType.HW_INPUT_IP:
                    Block = Frame.Join(MXMessageBase.HostToNetworkOrder(Frame.U32(P.IPGetParams.HostAdd)), Frame.U16(P.IPGetParams.Port), new byte[] { P.IPGetParams.StreamMode }, new byte[21]);
                    break;
                case MX1_2_InputType.HW_INPUT_DVB_S2:
                    GuiDVBGet D = P.DVBGetParams;
                    Block = Frame.Join(Frame.U32(D.uFrequency), Frame.U16(D.uLnbFrequency), Frame.U16(D.AcqRange), Frame.U32(D.uSymbolRate),
                        new byte[] { (byte)((byte)D.Polarization | (byte)D.LnbInput | (byte)D.LnbPower | (byte)D._22KhzControl | D.Version),
                            (byte)((byte)D.DvbType | (byte)D.FECCoding),
                            (byte)((byte)D.PilotDetection | (byte)D.SpectralInversion | (byte)D.RollOff | (byte)D.ModulationType | (D.ISIEnabled ? 1 : 0)) },
                        Frame.U32((ulong)D.SignalLevel), Frame.U32(D.SigEbN0), Frame.U32(D.SigBerAfterViterbi), new byte[] { D.ISIByte });
                    break;
                case MX1_2_InputType.HW_INPUT_QAM:
                    Block = Frame.Join(Frame.U32(P.QAMGetParams.Frequency), Frame.U32(P.QAMGetParams.SymbolRate), Float(P.QAMGetParams.S2N, 10),
                        Frame.U32((ulong)(-P.QAMGetParams.AGC_Level * 10)), Frame.U32(P.QAMGetParams.BER), new byte[] { (byte)MXQAMTypeConvertor.MXQAMTypeToMX1_2_Int(P.QAMGetParams.QAMType) }, new byte[7]);
                    break;
                case MX1_2_InputType.HW_INPUT_DVBT:
                    Block = Frame.Join(Frame.U32(P.DVBTGetParams.Frequency), Float(P.DVBTGetParams.S2N, 10), Frame.U32((ulong)(-P.DVBTGetParams.AGC_Level * 10)),
                        Frame.U32(P.DVBTGetParams.BER), new byte[] { (byte)P.DVBTGetParams.Mode, (byte)P.DVBTGetParams.Guard }, new byte[10]);
                    break;
            }
            return Frame.Join(new byte[] { (byte)Receiver.HwInputNumber, (byte)Receiver.InputType, 0, Frame.Bool(InSync(Receiver)) }, Block, new byte[] { Frame.Bool(true), 0, 0, 0 });
        }

        /// <summary>
        /// The command carries the header and a 16-byte block of the settings of its input type.
        /// </summary>
        private static bool TakeReceiver(MX1_2_ReceiverDataPack Receiver, byte[] Body)
        {
            GuiParameters P = Receiver.Parameters;
            switch (Receiver.InputType)
            {
                case MX1_2_InputType.HW_INPUT_QPSK:
                    P.QpskGetParams.Frequency = Frame.ToU32(Body, 4);
                    P.QpskGetParams.LnbFrequency = Frame.ToU32(Body, 8);
                    P.QpskGetParams.SymbolRate = Frame.ToU32(Body, 12);
                    P.QpskGetParams.Polarization = MXPolarizationTypeConvertor.IntToMXPolarizationType(Body[16]);
                    P.QpskGetParams.Viterbi = MXViterbiTypeConvertor.IntToMXViterbiType(Body[17]);
                    P.QpskGetParams.LnbToneState = Body[18] != 0;
                    break;
                case MX1_2_InputType.HW_INPUT_IP:
                    P.IPGetParams.HostAdd = Frame.ToU32(MXMessageBase.NetworkToHostOrder(new byte[] { Body[4], Body[5], Body[6], Body[7] }), 0);
                    P.IPGetParams.Port = Frame.ToU16(Body, 8);
                    P.IPGetParams.StreamMode = Body[10];
                    break;
                case MX1_2_InputType.HW_INPUT_DVB_S2:
                    GuiDVBGet D = P.DVBGetParams;
                    D.uFrequency = Frame.ToU32(Body, 4);
                    D.uLnbFrequency = Frame.ToU16(Body, 8);
                    D.AcqRange = Frame.ToU16(Body, 10);
                    D.uSymbolRate = Frame.ToU32(Body, 12);
                    D.Polarization = (GUI_DVB_LNB_POLAR)(Body[16] & 0xC0);
                    D.LnbInput = (GUI_DVB_LNB_INPUT)(Body[16] & 0x30);
                    D.LnbPower = (GUI_DVB_LNB_POWER)(Body[16] & 0x08);
                    D._22KhzControl = (GUI_DVB_LNB_22K)(Body[16] & 0x04);
                    D.DvbType = (GUI_DVB_TYPE)(Body[17] & 0x80);
                    D.FECCoding = (GUI_DVB_TUNER_FECRate_e)(Body[17] & 0x7F);
                    D.ISIEnabled = (Body[18] & 0x01) != 0;
                    D.ISIByte = Body[19];
                    break;
                case MX1_2_InputType.HW_INPUT_QAM:
                    P.QAMGetParams.Frequency = Frame.ToU32(Body, 4);
                    P.QAMGetParams.SymbolRate = Frame.ToU32(Body, 8);
                    P.QAMGetParams.QAMType = MXQAMTypeConvertor.MX1_2_IntToMXQAMType(Body[12]);
                    break;
                case MX1_2_InputType.HW_INPUT_DVBT:
                    P.DVBTGetParams.Frequency = Frame.ToU32(Body, 4);
                    P.DVBTGetParams.Mode = (MXDVBTMode)Body[8];
                    P.DVBTGetParams.Guard = (MXDVBTGuard)Body[9];
                    break;
            }
            return true;
        }

        private static byte[] CamResponse(MX1_2_CamDataPack Cam, byte Slot)
        {
            string Menu = "CAM " + (Slot + 1);
            // Every slot reports GUI_CAM_READY with the fixed menu text "CAM n" (slot 0 gives "CAM
            // 1"), whatever commands were sent; only InputSrc follows the last Cam command.
            return Frame.Join(new byte[] { Slot, (byte)MX1_2_CamState.GUI_CAM_READY, (byte)Cam.InputSrc, 1 }, Frame.U16(0x0B00),
                new byte[] { (byte)Menu.Length }, Frame.Text(Menu, 32), new byte[] { 1 }, Frame.U16(0x0500));
        }

        private static byte[] VideoResponse(MX1_2_VideoDataPack Video)
        {
            return Frame.Join(new byte[] { Video.DecoderId, Video.VideoId }, Frame.U16(Video.PreferedPid), Frame.U32(Video.Height), Frame.U32(Video.Width),
                new byte[] { (byte)Video.AspectRatio }, Frame.U32(Video.FrameRate),
                new byte[] { (byte)Video.MPEGStandard, (byte)Video.Profile, (byte)Video.Level, (byte)Video.VideoFormat, (byte)Video.ChromaFormat, 0, 0 });
        }

        private static byte[] AudioResponse(MX1_2_AudioDataPack Audio)
        {
            byte[] Languages = new byte[12];
            for (int i = 0; i < 3; i++)
                Array.Copy(Frame.Text(Audio.LanguagePrio[i], 4), 0, Languages, 4 * i, 4);
            return Frame.Join(new byte[] { Audio.DecoderId, Audio.AudioId, Frame.Bool(Audio.Mute), Audio.AudioAttenuation }, Frame.U16(Audio.PrefferedPid),
                new byte[] { Audio.AudioClipping, (byte)Audio.AudDigOut }, Languages, new byte[] { Audio.StcOffset, 0, 0, 0, (byte)Audio.StreamContent },
                Frame.U32(Audio.DataRate), Frame.U32(Audio.SamplingFrequency),
                new byte[] { Audio.NumberOfChannels, Audio.NumberOfFrontChannels, Audio.NumberOfRearChannels, Audio.NumberOfLFEChannels, 0, 0, 0 });
        }

        private static byte[] AdvancedResponse(MX1_2_DVBS2AdvancedDataPack Advanced, byte InputId)
        {
            return Frame.Join(Frame.U32(Advanced.Pls1Value), Frame.U32(Advanced.Pls2Value), Frame.U32(Advanced.Pls3Value),
                new byte[] { InputId, (byte)((byte)Advanced.DvbType | (byte)Advanced.FECCoding) }, Frame.U16(Advanced.uLnbFrequency),
                Frame.U32(Advanced.uFrequency), Frame.U32(Advanced.uSymbolRate),
                new byte[] { (byte)((byte)Advanced.Polarization | (byte)Advanced._22KhzControl), (byte)(Advanced.uRedundancy ? 1 : 0),
                    (byte)(Advanced.PrefferedDvbType == GUI_DVB_TYPE.GUI_S2_MODE_MASK ? 2 : 0) }, new byte[45]);
        }

        private static byte[] MuxResponse(MX_Xtream_MUXDataPack Mux, byte Input, ushort Service)
        {
            Mux.MuxInputId = Input;
            Mux.OldServiceID = Service;
            byte[] Entries = new byte[8 * Mux.PIDsNumber];
            for (int i = 0; i < Mux.PIDsNumber; i++)
            {
                MUXPidsListEntry Entry = Mux.PIDsList[i];
                new byte[] { (byte)(Entry.OldPID >> 8), (byte)Entry.OldPID, (byte)(Entry.NewPID >> 8), (byte)Entry.NewPID, Entry.Outputs, Entry.Info, 0, 0 }.CopyTo(Entries, 8 * i);
            }
            return Frame.Join(new byte[] { Input, Mux.PIDsNumber, (byte)(Service >> 8), (byte)Service, (byte)(Mux.NewServiceID >> 8), (byte)Mux.NewServiceID }, Entries);
        }

        /// <summary>
        /// Input, PID count, two pad chars, old and new service (high byte first), then 20 PID
        /// entries of 8 bytes.
        /// </summary>
        private bool TakeMux(byte[] Body)
        {
            ushort Old = (ushort)(Body[4] * 256 + Body[5]);
            MX_Xtream_MUXDataPack Mux = State<MX_Xtream_MUXDataPack>("mux" + Body[0] + "_" + Old);
            Mux.PIDsNumber = Body[1];
            Mux.NewServiceID = (ushort)(Body[6] * 256 + Body[7]);
            for (int i = 0; i < Mux.PIDsList.Length; i++)
            {
                int At = 8 + 8 * i;
                Mux.PIDsList[i].OldPID = (ushort)(Body[At] * 256 + Body[At + 1]);
                Mux.PIDsList[i].NewPID = (ushort)(Body[At + 2] * 256 + Body[At + 3]);
                Mux.PIDsList[i].Outputs = Body[At + 4];
                Mux.PIDsList[i].Info = Body[At + 5];
            }
            return true;
        }

        private byte[] MX1_2_Config()
        {
            MX1_2_ConfigDataPack C = m_Config;
            List<byte> Body = new List<byte>();
            Body.Add((byte)MXCardTypeConvertor.MXCardTypeToInt(C.CardType));
            Body.AddRange(C.SwVersion);
            for (int i = 0; i < 6; i++)
                Body.Add((byte)C.HwInputType[i]);
            for (int i = 0; i < 2; i++)
                Body.Add((byte)C.SerialType[i]);
            for (int i = 0; i < 8; i++)
            {
                GuiHwChannel_t Channel = C.ChannelCfg[i];
                Body.AddRange(new byte[] { Frame.Bool(Channel.ChannelExist), (byte)Channel.Type, (byte)Channel.D2AType, 0 });
                for (int j = 0; j < 2; j++)
                    Body.AddRange(new byte[] { Frame.Bool(Channel.ChannAudio[j].AudioExist), (byte)Channel.ChannAudio[j].AudioType, 0, 0 });
            }
            Body.AddRange(Frame.U16((uint)C.HwSerialNumber));
            Body.AddRange(new byte[] { (byte)C.HwVer, (byte)Math.Round((C.HwVer - (int)C.HwVer) * 10), (byte)C.BootVer, (byte)Math.Round((C.BootVer - (int)C.BootVer) * 10), Frame.Bool(C.Genlock) });
            for (int i = 0; i < KCamSlots; i++)
                Body.Add(Frame.Bool(C.CAMCfg[i]));
            Body.Add((byte)((C.QuadCfg ? 1 : 0) | (C.MCDBissCfg ? 2 : 0) | (C.SmCrCfg ? 4 : 0) | (C.SecondNIC ? 8 : 0) | (C.MUXEnabled ? 16 : 0)));
            Body.Add((byte)(C.IpOutEnabled == 0 ? 0 : 0x55 + C.IpOutEnabled - 1));
            Body.Add(Frame.Bool(C.McdEnabled));
            Body.AddRange(Frame.Text(C.VendorName, 32));
            return Body.ToArray();
        }

        /// <summary>
        /// The alarms of the inputs that are out of sync, as the status table codes them: the
        /// component code of an input is 26, then 7 per input type, then its place among the
        /// inputs of its type.
        /// </summary>
        private List<byte[]> MX1_2_Alarms()
        {
            MX1_2_InputType[] Order = { MX1_2_InputType.HW_INPUT_ASI, MX1_2_InputType.HW_INPUT_FASI, MX1_2_InputType.HW_INPUT_QPSK, MX1_2_InputType.HW_INPUT_8PSK,
                MX1_2_InputType.HW_INPUT_QAM, MX1_2_InputType.HW_INPUT_DS3, MX1_2_InputType.HW_INPUT_E3, MX1_2_InputType.HW_INPUT_IP, MX1_2_InputType.HW_INPUT_HDD,
                MX1_2_InputType.HW_INPUT_DVBT, MX1_2_InputType.HW_INPUT_DVB_S2 };
            List<byte[]> Alarms = new List<byte[]>();
            for (int i = 0; i < 6; i++)
            {
                MX1_2_ReceiverDataPack Receiver = State<MX1_2_ReceiverDataPack>("rx" + i);
                if (InSync(Receiver))
                    continue;
                int Place = 0;
                for (int j = 0; j < i; j++)
                    if (m_Config.HwInputType[j] == Receiver.InputType)
                        Place++;
                Alarms.Add(new byte[] { (byte)MX1_2_AlarmType.SYNC_LOSS_ALARM, (byte)(26 + 7 * Array.IndexOf(Order, Receiver.InputType) + Place), 1, 0 });
            }
            return Alarms;
        }

        private byte[] MX1_2_Status()
        {
            List<byte[]> Alarms = MX1_2_Alarms();
            byte[] Table = new byte[Alarms.Count == 0 ? 0 : 160];
            for (int i = 0; i < Alarms.Count; i++)
                Alarms[i].CopyTo(Table, 4 * i);
            return Frame.Join(new byte[] { (byte)Alarms.Count, (byte)m_DownloadStatus, 0, 0 }, Table);
        }

        private byte[] MX1_2_Services(byte[] Body)
        {
            const int KInBlock = 8;
            int Block = Body[1];
            List<byte> Answer = new List<byte>(new byte[] { Body[0], 0, (byte)m_Services.Count, (byte)Block });
            for (int i = Block * KInBlock; i < m_Services.Count && i < (Block + 1) * KInBlock; i++)
            {
                MXService S = m_Services[i];
                Answer.AddRange(Frame.Join(Frame.U16(S.ServicePMTPID), Frame.U16(S.ServicePCRPID), Frame.U16(S.ServiceID), Frame.U16(S.ServiceBitRate),
                    new byte[] { (byte)S.ServiceType, 0, 0, 0 }, Frame.Text(S.ServiceProviderName, 32), Frame.Text(S.ServiceName, 32)));
            }
            return Answer.ToArray();
        }

        private byte[] MX1_2_Elements(byte[] Body)
        {
            uint Service = Frame.ToU16(Body, 1);
            MXElementCollection Elements;
            if (!m_Elements.TryGetValue(Service, out Elements))
                Elements = new MXElementCollection();
            List<byte> Answer = new List<byte>(new byte[] { Body[0], Body[1], Body[2], (byte)Elements.Count });
            foreach (MXElement E in Elements)
                Answer.AddRange(Element(E.PID, E.BitRate, E.StreamType, E.Language, E.Encrypted));
            return Answer.ToArray();
        }

        #endregion

        #region MX4_16 layouts

        private bool RfLocked
        {
            get { return ((MX4_16_ReceiverDataPack)m_State["rx"]).InpFreq != 0; }
        }

        private byte[] MX4_16_Status()
        {
            byte[] Alarms = new byte[160];
            if (!RfLocked)
            {
                Alarms[0] = (byte)MXMosaicAlarms.AlarmId.Rf_Not_Locked;
                Alarms[1] = 1;
            }
            // The measurement texts are fixed values; only the leading lock flags follow RfLocked,
            // unlike a real unit, whose measurements come from its tuner.
            string Measures = (RfLocked ? "111000" : "000000") + Pad("1E-7") + Pad("45") + Pad("0") + Pad("2E-7") + Pad("-35") + Pad("12.5");
            byte[] Cams = Frame.Join(new byte[] { 1, 5 }, Frame.Text("Ready", 20), new byte[] { 0, 0 }, new byte[20]);
            // The status opens with the alarm-present flag and the alarm refresh flag.
            return Frame.Join(new byte[] { (byte)(RfLocked ? 0 : 1), 1, 0, 0, 1, 1, 1, 1, 1 }, Alarms, Encoding.ASCII.GetBytes(Measures), Cams, new byte[16]);
        }

        private static string Pad(string Value)
        {
            return Value.PadRight(8, ' ');
        }

        private byte[] MX4_16_Services(byte[] Body)
        {
            const int KInBlock = 8;
            string Request = Encoding.ASCII.GetString(Body);
            int Block = Request[Request.Length - 1] - '0';
            string Answer = Request.Substring(0, 1) + Frame.Digits((ulong)m_Services.Count, 2) + Block;
            for (int i = Block * KInBlock; i < m_Services.Count && i < (Block + 1) * KInBlock; i++)
            {
                MXService S = m_Services[i];
                Answer += "0" + Frame.Hex(S.ServicePMTPID, 4) + Frame.Hex(S.ServicePCRPID, 4) + Frame.Hex(S.ServiceID, 4) + Frame.Hex(S.ServiceBitRate % 256, 2) +
                    Frame.Hex(S.ServiceType, 2) + S.ServiceProviderName.PadRight(32) + S.ServiceName.PadRight(32);
            }
            return MXMessageBase.StringToByteArray(Answer);
        }

        private byte[] MX4_16_Elements(byte[] Body)
        {
            string Request = Encoding.ASCII.GetString(Body);
            uint Service = Convert.ToUInt32(Request.Substring(Request.Length - 4), 16);
            MXElementCollection Elements;
            if (!m_Elements.TryGetValue(Service, out Elements))
                Elements = new MXElementCollection();
            string Answer = Frame.Hex(Convert.ToUInt32(Request.Substring(0, Request.Length - 4), 16), 1) + Frame.Digits((ulong)Elements.Count, 2);
            foreach (MXElement E in Elements)
                Answer += Frame.Hex(E.PID, 4) + Frame.Hex(E.BitRate % 256, 2) + Frame.Hex((ulong)MXDataTypeConvertor.MXDataTypeToInt(E.StreamType), 2) + E.Language.PadRight(3).Substring(0, 3) + (E.Encrypted ? "1" : "0");
            return MXMessageBase.StringToByteArray(Answer);
        }

        #endregion

        /// <summary>
        /// The alarm texts, each a 3-byte identifier (a zero byte for the unit), a space and the
        /// text ending in a zero byte.
        /// </summary>
        private byte[] Alarms()
        {
            List<byte> Answer = new List<byte>();
            bool Alarm = m_MX1_2 ? MX1_2_Alarms().Count > 0 : !RfLocked;
            if (Alarm)
            {
                Answer.AddRange(new byte[] { 0, 0, 0, (byte)MXMessageCharCode.Space });
                Answer.AddRange(Encoding.ASCII.GetBytes(m_MX1_2 ? "Input not in sync" : "RF not locked"));
                Answer.Add(0);
            }
            return Answer.ToArray();
        }

        #region HTTP

        /// <summary>
        /// The text of a file the unit holds, or null.
        /// </summary>
        public string GetFile(string Path)
        {
            if (Path == "mux.xml")
                return m_MuxXml;
            if (Path == "alarms.xml")
            {
                string Xml = "<adiAlarms>";
                if (Alarms().Length > 0)
                    Xml += "<alarm type=\"error\" source=\"unit\" msg=\"" + (m_MX1_2 ? "Input not in sync" : "RF not locked") + "\" />";
                return Xml + "</adiAlarms>";
            }
            return null;
        }

        /// <summary>
        /// Stores a posted MUX document as mux.xml; false for any other document.
        /// </summary>
        public bool PostFile(string Content)
        {
            int Start = Content.IndexOf('<');
            int End = Content.LastIndexOf('>');
            if (Start < 0 || End < Start)
                return false;
            XmlDocument Document = new XmlDocument();
            try
            {
                Document.LoadXml(Content.Substring(Start, End - Start + 1));
            }
            catch (XmlException)
            {
                return false;
            }
            if (Document.DocumentElement.Name != "adiMux")
                return false;
            // A posted MUX document is only kept as text for GetFile to return; it changes no
            // other state of the unit, such as the MUX data packs that UDP MUX commands read and
            // write.
            m_MuxXml = Document.OuterXml;
            return true;
        }

        #endregion
    }
}
