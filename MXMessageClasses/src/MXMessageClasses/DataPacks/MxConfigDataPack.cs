/*
 * Holds plain configuration records for a unit. MXConfigDataPack carries only the card type.
 * MX1_2_ConfigDataPack adds fixed-size tables of input types, channel settings, CAM flags and
 * serial types, plus version and feature fields. The constructors fill the nested arrays with
 * instances, so callers can write into any channel and audio slot without null checks.
 */
using System;
using MXFramework;
using MXMessageClassesBase;

namespace MXMessageClasses.DataPacks
{
    public class GuiHwAudio_t
    {
        public bool AudioExist;
        public MXAudioType AudioType;
    }

    public class GuiHwChannel_t
    {
        public bool ChannelExist;
        public MXCompressionFormat Type;
        public GUI_D2A_Type D2AType;
        public GuiHwAudio_t[] ChannAudio;

        /// <summary>
        /// Every channel has exactly four audio entries, each created here so that indexes 0 to 3
        /// are never null.
        /// </summary>
        public GuiHwChannel_t()
        {
            ChannAudio = new GuiHwAudio_t[4];
            for (int i = 0; i < 4; i++)
                ChannAudio[i] = new GuiHwAudio_t();
        }
    }

    public class MXConfigDataPack
    {
        public MXCardType CardType;
        public MXConfigDataPack()
        {
        }
    }

    public class MX1_2_ConfigDataPack : MXConfigDataPack
    {
        /// <summary>
        /// Array sizes are fixed by these initializers: 32 input types, 16 channels, 8 CAM flags, 3
        /// version bytes and 8 serial types. Enum and bool entries start at their default values.
        /// </summary>
        public MX1_2_InputType[] HwInputType = new MX1_2_InputType[32];
        public GuiHwChannel_t[] ChannelCfg = new GuiHwChannel_t[16];
        public int HwSerialNumber;
        public float HwVer;
        public float BootVer;
        public bool Genlock = false;
        public bool QuadCfg = false;
        public bool[] CAMCfg = new bool[8];
        public bool SmCrCfg;
        public bool MCDBissCfg = false;
        public bool SecondNIC = false;
        public byte IpOutEnabled = 0;
        public bool McdEnabled = false;
        public bool MUXEnabled = false;
        public bool AdvancedIpOut = false;

        public string VendorName;
        public byte[] SwVersion = new byte[3];
        public MX1_2_SerialTypes[] SerialType = new MX1_2_SerialTypes[8];
        public int NumberOfDecoders;

        /// <summary>
        /// Field initializers run before this body, so ChannelCfg already has length 16 and each
        /// slot gets its own channel object.
        /// </summary>
        public MX1_2_ConfigDataPack()
        {
            for (int i = 0; i < 16; i++)
                ChannelCfg[i] = new GuiHwChannel_t();
        }
    }
}
