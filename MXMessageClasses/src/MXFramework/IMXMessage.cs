/*
 * Gives names to the numeric codes that MX units and their message classes exchange, and declares
 * the contract every message class follows. IMXMessage builds on IMXMessageBase: the base reports
 * error, busy and wait state, and the derived interface turns a message into a byte buffer and
 * loads a reply buffer back. Most enums are plain codes. The DVB LNB and tuner enums instead pack
 * several bit fields into one byte, with masks and values that are combined and tested with AND
 * and OR. Several families reuse the same names with different numbers, so a value means something
 * only together with the enum that reads it.
 */
namespace MXFramework
{
    /// <summary>
    /// Status that a message exposes alongside its payload: whether an error was seen, whether the
    /// unit was busy, and an integer wait time. All three are get-only, so callers that hold only
    /// this interface cannot change them.
    /// </summary>
    public interface IMXMessageBase
    {
        bool ErrorOccured
        {
            get;
        }

        bool UnitBusy
        {
            get;
        }

        int WaitLoadTimeInMilli
        {
            get;
        }
    }

    /// <summary>
    /// SaveToMXMessageString returns the outgoing buffer and LoadFromMXMessageResponseString takes
    /// a reply buffer; despite the names, both are byte arrays. The interface fixes no call order
    /// and no buffer layout, so each implementer defines what the bytes hold and how a null or
    /// short buffer is handled.
    /// </summary>
    public interface IMXMessage : IMXMessageBase
    {
        byte[] SaveToMXMessageString();
        void LoadFromMXMessageResponseString(byte[] Buf);
        string GetLoadText();
    }

    #region Generic Enumarations

    /// <summary>
    /// Codes run from 0x00 to 0x0F with no gaps. The single MX4_16 entry owns 0x00, so a
    /// default-initialised field of this type reads as MX4_16_MCDFormType, not as the unknown entry
    /// at 0x01.
    /// </summary>
    public enum MX1_2_FormType
    {
        MX4_16_MCDFormType = 0x00,
        MX1_2_UnknownFormType = 0x01,
        MX1_2_DecoderFormType = 0x02,
        MX1_2_CAMFormType = 0x03,
        MX1_2_QPSKFormType = 0x04,
        MX1_2_DVBFormType = 0x05,
        MX1_2_MCDFormType = 0x06,
        MX1_2_StreamingFormType = 0x07,
        MX1_2_MaintenanceFormType = 0x08,
        MX1_2_GeneralDecodingFormType = 0x09,
        MX1_2_IpOutputFormType = 0x0A,
        MX1_2_MCDBISSFormType = 0x0B,
        MX_Xtream_MUXFormType = 0x0C,
        MX1_2_ASIFormType = 0x0D,
        MX1_2_DVBTFormType = 0x0E,
        MX1_2_QAMFormType = 0x0F
    }

    /// <summary>
    /// The four modes use scattered codes (0x00, 0x01, 0x0E, 0xD5). Casting any other byte still
    /// compiles and gives an unnamed value, so a byte read from a reply needs Enum.IsDefined or a
    /// switch before it is treated as a mode.
    /// </summary>
    public enum MX1_2_BISSMode
    {
        BISS_OFF          =    0x00,
        BISS_1            =    0x01,
        BISS_E            =    0x0E,
        DIRECTOR_5        =    0xD5
    }

    /// <summary>
    /// No explicit values are given, so the members take 0, 1 and 2 in declared order; reordering
    /// them changes every stored or compared number.
    /// </summary>
    public enum MX1_2_BISSOpenType
    {
        BISS_NORMAL,
        BISS_DECODER,
        BISS_DESCRAMBLER
    }

    /// <summary>
    /// Codes 3 and 4 have no name, so GUI_IP_LINKED_TS_OUT_2 jumps to 5; a byte holding 3 or 4
    /// casts to an unnamed value.
    /// </summary>
    public enum MX1_2_IpOutputLinkedDecoder
    {
        GUI_IP_LINKED_DECODER_NONE      =   0, 
        GUI_IP_LINKED_DECODER_1         =   1, 
        GUI_IP_LINKED_DECODER_2         =   2,
        GUI_IP_LINKED_TS_OUT_2          =   5
    }

    /// <summary>
    /// The codes start at 1, so the zero default of a new field is none of the three modes.
    /// </summary>
    public enum MX1_2_IpOutputFilteringMode
    {
        GUI_IP_OUT_BYPASS_ALL         = 1,
		GUI_IP_OUT_BLOCK_ALL          = 2,
		GUI_IP_OUT_SERVICE_FLT        = 3
    }

    /// <summary>
    /// Each HD code is its FD code plus one (10 becomes 11, 100 becomes 101) and AUTO is 0, so the
    /// numbers do not form a sequence.
    /// </summary>
    public enum MX1_2_IPPhyMode
    {
        GUI_PHY_MODE_AUTO       =   0,
	    GUI_PHY_MODE_FD10	    =   10,
	    GUI_PHY_MODE_FD100      =   100,
	    GUI_PHY_MODE_HD10       =   11,
	    GUI_PHY_MODE_HD100      =   101
    }

    /// <summary>
    /// The levels use the scattered codes 3, 6, 8 and 10 and none of them is 0, so an unset field
    /// holds no named level.
    /// </summary>
    public enum MX1_2_VideoLevel
    {
	    GUI_VID_HIGH_LEVEL      =   3,
	    GUI_VID_HIGH_1440_LEVEL =   6,
	    GUI_VID_MAIN_LEVEL      =   8,
	    GUI_VID_LOW_LEVEL       =   10
    }

    public enum MX1_2_VideoProfile
    {
	    GUI_VID_HIGH_PROFILE        =   1,
	    GUI_VID_SPATIALLY_SCALABLE  =   2,
	    GUI_VID_SNR_SCALABLE_PROFILE=   3,
	    GUI_VID_MAIN_PROFILE        =   4,
	    GUI_VID_SIMPLE_PROFILE      =   5,
	    GUI_VID_422_PROFILE         =   6
    }

    /// <summary>
    /// UNDEF is the last code, 5, not 0, so the zero default of a field is not UNDEF.
    /// </summary>
    public enum MX1_2_VideoFormat
    {
	    GUI_VID_STANDARD_FORMAT_PAL     =   1,
	    GUI_VID_STANDARD_FORMAT_NTSC    =   2,
	    GUI_VID_STANDARD_FORMAT_SECAM   =   3,
	    GUI_VID_STANDARD_FORMAT_MAC     =   4,
	    GUI_VID_STANDARD_FORMAT_UNDEF   =   5
    }

    public enum MX1_2_ChromaFormat
    {
        GUI_CROMA_FORMAT_4_2_0      =   1,
        GUI_CROMA_FORMAT_4_2_2      =   2,
        GUI_CROMA_FORMAT_4_4_4      =   3
    }

    public enum MX1_2_AspectRatio
    {
	    GUI_ASPECT_RATIO_AUTO   =   0,
	    GUI_ASPECT_RATIO_16TO9  =   1,
	    GUI_ASPECT_RATIO_4TO3   =   2,
	    GUI_ASPECT_RATIO_221TO1 =   3,
	    GUI_ASPECT_RATIO_SQUARE =   4
    }

    public enum MX1_2_DefaultPicture
    {
	    GUI_DISP_NO_SYNC        =   0,
	    GUI_DISP_BLACK_SCREEN   =   1,
	    GUI_DISP_FREEZE_PICTURE =   2,
	    GUI_DISP_COLOR_BAR      =   3
    }

    /// <summary>
    /// This enum shares codes 1 to 3 for PAL, NTSC and SECAM with MX1_2_VideoFormat, but its code 4
    /// is AUTO where that enum has MAC, so only codes 1 to 3 map across by number.
    /// </summary>
    public enum MX1_2_OutputVideoFormat
    {
        GUI_DISP_FORMAT_PAL     =   1,
	    GUI_DISP_FORMAT_NTSC    =   2,
	    GUI_DISP_FORMAT_SECAM   =   3,
	    GUI_DISP_FORMAT_AUTO    =   4
    }

    public enum MX1_2_ClosedCaption
    {
        GUI_DISP_CC_DIV157      =   1,
        GUI_DISP_CC_ATSC        =   2,
        GUI_DISP_CC_NONE        =   3
    }

    public enum MX1_2_AspectRatioConvertion
    {
	    GUI_ASPECT_CONVERSION_NONE      =   0,
	    GUI_ASPECT_CONVERSION_LETTERBOX =   1,
	    GUI_ASPECT_CONVERSION_PANSCAN   =   2,
	    GUI_ASPECT_CONVERSION_COMBINE   =   3
    }

    public enum GUI_Wss_Type
    {
        Wss_4_3             =   0x00,
        Wss_16_9            =   0x01,
        Wss_Stream_Info     =   0x02,
        Wss_Video_Info      =   0x03
    }

    public enum GUI_Genlock_Type
    {
        Off          =	0x00,
        External     =   0x01
    }

    /// <summary>
    /// Both inputs already sit inside GUI_LNB_INPUT_MASK (0x30), so they are ORed into the LNB byte
    /// as they are, with no shifting.
    /// </summary>
    public enum GUI_DVB_LNB_INPUT
    {
        GUI_LNB_INPUT_A         =   0x10,
        GUI_LNB_INPUT_B         =   0x20
    }

    /// <summary>
    /// The five masks split one byte into disjoint fields that together cover all eight bits: bits
    /// 0-1 version, bit 2 the 22K flag, bit 3 power, bits 4-5 input, bits 6-7 polarity. For
    /// example, 0x5C is 0x40 | 0x10 | 0x08 | 0x04, which reads back as GUI_POLAR_HORIZ, input A,
    /// power on, 22K on and version 0.
    /// </summary>
    public enum GUI_DVB_LNB_MASK
    {
        GUI_LNB_VERSION_MASK    =   0x03,
        GUI_LNB_22K_MASK        =   0x04,
        GUI_LNB_POWER_MASK      =   0x08,
        GUI_LNB_INPUT_MASK      =   0x30,
        GUI_LNB_POLARITY_MASK   =   0xC0
    }

    /// <summary>
    /// The ON value equals GUI_LNB_22K_MASK itself, so (b &amp; GUI_LNB_22K_MASK) can be compared
    /// directly with these two values.
    /// </summary>
    public enum GUI_DVB_LNB_22K
    {
        GUI_LNB_22K_OFF         =   0x00,
        GUI_LNB_22K_ON          =   0x04
    }

    /// <summary>
    /// Kind of D2A converter of a channel, as the configuration reply gives it.
    /// </summary>
    public enum GUI_D2A_Type
    {
        External_D2A            =   0x00,
        Internal_D2A            =   0x01,
        Zvi                     =   0x02
    }

    /// <summary>
    /// Ids of the MX4_16 status alarms that belong to the whole unit.
    /// </summary>
    public class MXMosaicAlarms
    {
        public enum AlarmId
        {
            No_Genlock          =   5,
            Cam1_HwFailure      =   42,
            Cam2_DescrFailure   =   45,
            Rf_Not_Locked       =   46
        }
    }

    /// <summary>
    /// Both named values lie inside the 0xC0 polarity field; 0xC0 itself, with both bits set, has
    /// no name.
    /// </summary>
    public enum GUI_DVB_LNB_POLAR
    {
        GUI_POLAR_NONE          =   0x00,
        GUI_POLAR_HORIZ         =   0x40,
        GUI_POLAR_VERT          =   0x80
    }

    /// <summary>
    /// As with the 22K flag, ON equals GUI_LNB_POWER_MASK, so the masked bit compares straight
    /// against these values.
    /// </summary>
    public enum GUI_DVB_LNB_POWER
    {
        GUI_LNB_POWER_ON        =   0x08,
        GUI_LNB_POWER_OFF       =   0x00
    }

    /// <summary>
    /// A second packed byte: bit 7 pilot detection, bits 5-6 spectrum inversion, bits 3-4 roll-off,
    /// bits 1-2 modulation and bit 0 ISI. The fields are disjoint and cover the whole byte. For
    /// example, 0xB4 = 0x80 | 0x20 | 0x10 | 0x04 decodes as GUI_PILOT_DET_ON, GUI_SPEC_NO_INV,
    /// GUI_ROLL_OFF_035, GUI_MODULATION_8PSK, with the ISI bit clear.
    /// </summary>
    public enum GUI_DVB_MASK_TYPE
    {
        GUI_PILOT_DET_MASK      =   0x80,
        GUI_SPECT_INV_MASK      =   0x60,
        GUI_ROLL_OFF_MASK       =   0x18,
        GUI_MODULATION_MASK     =   0x06,
        GUI_ISI_ENABLED_MASK    =   0x01
    }

    /// <summary>
    /// The mask and QAM16 share the value 0x06, so ToString on 0x06 may give either name, and the
    /// byte has to be ANDed with the mask before any comparison. AUTO is 0x00, so a masked result
    /// of zero reads as automatic.
    /// </summary>
    public enum GUI_DVB_MODULATION_TYPE
    {
        GUI_MODULATION_MASK     =   0x06,
        GUI_MODULATION_AUTO     =   0x00,
        GUI_MODULATION_QPSK     =   0x02,
        GUI_MODULATION_8PSK     =   0x04,
        GUI_MODULATION_QAM16    =   0x06
    }

    public enum GUI_DVB_PILOT_TYPE
    {
        GUI_PILOT_DET_OFF       =   0x00,
        GUI_PILOT_DET_ON        =   0x80
    }

    /// <summary>
    /// The roll-off values lie within the 0x18 field; 0x18 itself, with both bits set, has no name.
    /// </summary>
    public enum GUI_DVB_ROLL_TYPE
    {
        GUI_ROLL_OFF_AUTO       =   0x00,
        GUI_ROLL_OFF_025        =   0x08,
        GUI_ROLL_OFF_035        =   0x10
    }

    /// <summary>
    /// The spectrum values lie within the 0x60 field; 0x60 itself has no name.
    /// </summary>
    public enum GUI_DVB_SPEC_TYPE
    {
        GUI_SPEC_INV_AUTO       =   0x00,
        GUI_SPEC_NO_INV         =   0x20,
        GUI_SPEC_INVERT         =   0x40
    }

    /// <summary>
    /// Declared order is not numeric order. NONE is 0, TUNER_FEC_1_2 to TUNER_FEC_9_10 take 1 to 9,
    /// TUNER_FEC_1_4 to TUNER_FEC_3_5 follow at 10 to 13, and ALL and AUTO sit at 126 and 127.
    /// Comparing codes with &lt; or &gt; therefore does not rank the rates.
    /// </summary>
    public enum GUI_DVB_TUNER_FECRate_e
    {
        TUNER_FEC_NONE          =   0,
        TUNER_FEC_ALL           =   126,
        TUNER_FEC_AUTO          =   127,
        TUNER_FEC_1_2           =   1,
        TUNER_FEC_2_3           =   2,
        TUNER_FEC_3_4           =   3,
        TUNER_FEC_4_5           =   4,
        TUNER_FEC_5_6           =   5,
        TUNER_FEC_6_7           =   6,
        TUNER_FEC_7_8           =   7,
        TUNER_FEC_8_9           =   8,
        TUNER_FEC_9_10          =   9,
        TUNER_FEC_1_4           =   10,
        TUNER_FEC_1_3           =   11,
        TUNER_FEC_2_5           =   12,
        TUNER_FEC_3_5           =   13
    }

    /// <summary>
    /// S2 is bit 7 alone. GUI_DSNG_MODE_MASK is 0x00, so ANDing with it always gives 0; it stands
    /// for bit 7 being clear rather than acting as a mask.
    /// </summary>
    public enum GUI_DVB_TYPE
    {
        GUI_S2_MODE_MASK        =   0x80,
        GUI_DSNG_MODE_MASK      =   0x00
    }

    /// <summary>
    /// The codes are spaced unevenly: 0x00, then 0x11, then steps of 7 from ASI at 0x1A up to CAM
    /// at 0x59. For example, QPSK is 0x1A + 2 × 7 = 0x28.
    /// </summary>
    public enum MX1_2_CompAlarmType
    {
	    AUDIO_COMP_ALRM_TYPE   =    0x00,
	    VIDEO_COMP_ALRM_TYPE   =    0x11,
	    ASI_INP_ALRM_TYPE      =    0x1A,
	    FASI_INP_ALRM_TYPE     =    0x21,
	    QPSK_INP_ALRM_TYPE     =    0x28,
	    _8PSK_INP_ALRM_TYPE    =    0x2F,
	    QAM_INP_ALRM_TYPE      =    0x36,
	    DS3_INP_ALRM_TYPE      =    0x3D,
	    E3_INP_ALRM_TYPE       =    0x44,
	    IP_INP_ALRM_TYPE       =    0x4B,
	    HDD_INP_ALRM_TYPE      =    0x52,
	    CAM_COMP_ALRM_TYPE     =    0x59
    }

    /// <summary>
    /// Same names as MX1_2_CompAlarmType but different numbers: 0x00, 0x41, then steps of 0x21 from
    /// ASI at 0x52 up to CAM, so QPSK = 0x52 + 2 × 0x21 = 0x94. E3 and later exceed 0xFF and do not
    /// fit in one byte, and neither enum can be cast into the other by value.
    /// </summary>
    public enum MX1_2_CompAlarmType_New
    {
        AUDIO_COMP_ALRM_TYPE      =     0x00,
	    VIDEO_COMP_ALRM_TYPE      =     0x41,
	    ASI_INP_ALRM_TYPE         =     0x52,
        FASI_INP_ALRM_TYPE        =     0x73,
        QPSK_INP_ALRM_TYPE        =     0x94,
        _8PSK_INP_ALRM_TYPE       =     0xB5,
	    QAM_INP_ALRM_TYPE         =     0xD6,
	    DS3_INP_ALRM_TYPE         =     0xF7,
	    E3_INP_ALRM_TYPE          =     0x118,
	    IP_INP_ALRM_TYPE          =     0x139,
	    HDD_INP_ALRM_TYPE         =     0x15A,
	    CAM_COMP_ALRM_TYPE        =     0x17B
    }

    /// <summary>
    /// The codes are sparse (1, 2, 10, 11, 12, 21, 22); the values between them have no name.
    /// </summary>
    public enum MX1_2_AlarmType
    {
	    SYNC_LOSS_ALARM     =   0x01,
	    PSI_LOSS_ALARM      =   0x02,
        PID_MISS_ALARM      =   0x0A,
        PID_ENCRYPT_ALARM   =   0x0B,
	    CHROMA_FORMAT_ALARM =   0x0C,
        HW_CONFIG_WRONG     =   0x15,
        HW_TEST_FAILED      =   0x16,
    }

    /// <summary>
    /// Board inputs take 0x00 to 0x05, and HW_MAX_NUMBER_OF_INPUTS at 0x06 equals their count, so
    /// it can bound a loop over them. Source codes from 0x07 upward fall outside that bound.
    /// </summary>
    public enum MX1_2_BoardInputs
    {
	    BOARD_INPUT_1       =   0x00,
	    BOARD_INPUT_2       =   0x01,
	    BOARD_INPUT_3       =   0x02,
	    BOARD_INPUT_4       =   0x03,
        BOARD_INPUT_IP      =   0x04,
        BOARD_INPUT_HDD     =   0x05,
	    HW_MAX_NUMBER_OF_INPUTS =   0x06,

     	INPUT_SRC_DECODER   =   0x07,
     	INPUT_SRC_CAM_1     =   0x08,
     	INPUT_SRC_CAM_2     =   0x09,
	    INPUT_SRC_CAM_2_1   =   0x0A,
	    INPUT_SRC_CAM_3     =   0x14,
	    INPUT_SRC_CAM_4     =   0x15,
	    INPUT_SRC_DESCRAMBLER   =   0x1F,
	    INPUT_SRC_NOT_EXIST =   0xFF
    }

    /// <summary>
    /// Inputs 1 to 4, sources 0x07 to 0x0A, CAM 3 and 4, and 0x1F keep the values they have in
    /// MX1_2_BoardInputs. Here, though, 0x04 and 0x05 are inputs 5 and 6 instead of IP and HDD, and
    /// 0x06 has no name. Inputs 7 to 15 fill 0x0B to 0x13, and the count marker moves to 0x20, so a
    /// loop up to it also meets the CAM, MUX and source codes.
    /// </summary>
    public enum MX1_2_BoardInputs_NEW
    {
	    BOARD_INPUT_1       =   0x00,
	    BOARD_INPUT_2       =   0x01,
	    BOARD_INPUT_3       =   0x02,
	    BOARD_INPUT_4       =   0x03,
	    BOARD_INPUT_5       =   0x04,
	    BOARD_INPUT_6       =   0x05,

     	INPUT_SRC_DECODER   =   0x07,
     	INPUT_SRC_CAM_1     =   0x08,
     	INPUT_SRC_CAM_2     =   0x09,
	    INPUT_SRC_CAM_2_1   =   0x0A,
        BOARD_INPUT_7       =   0x0B,

        BOARD_INPUT_8       =   0x0C,
        BOARD_INPUT_9       =   0x0D,
        BOARD_INPUT_10      =   0x0E,
	    BOARD_INPUT_11      =   0x0F,
	    BOARD_INPUT_12      =   0x10,
	    BOARD_INPUT_13      =   0x11,

     	BOARD_INPUT_14      =   0x12,
     	BOARD_INPUT_15      =   0x13,
     	
	    INPUT_SRC_CAM_3     =   0x14,
        INPUT_SRC_CAM_4     =   0x15,

        INPUT_SRC_CAM_5     =   0x16,
        INPUT_SRC_CAM_6     =   0x17,
        INPUT_SRC_CAM_7     =   0x18,
        INPUT_SRC_CAM_8     =   0x19,

	    INPUT_SRC_MUX_1     =   0x1A,
        INPUT_SRC_MUX_2     =   0x1B,
        INPUT_SRC_MUX_3     =   0x1C,
        INPUT_SRC_MUX_4     =   0x1D,
        INPUT_SRC_MUX_5     =   0x1E,

        INPUT_SRC_DSCR      =   0x1F,
	    HW_MAX_NUMBER_OF_INPUTS =   0x20,

	    INPUT_SRC_NOT_EXIST =   0xff,

        /// <summary>
        /// Inputs past the count marker; MXBoardInputs hands them on as service consumer codes.
        /// </summary>
        BoardInputs_HSEMV   =   0x21,
        BoardInputs_HSEMA1  =   0x22,
        BoardInputs_HSEMA2  =   0x23,
        BoardInputs_HSEMA3  =   0x24,
        BoardInputs_HSEMA4  =   0x25,
        BoardInputs_COMCPool1   =   0x26,
        BoardInputs_COMCPool2   =   0x27,
        BoardInputs_COMCPool3   =   0x28,
        BoardInputs_COMCPool4   =   0x29,
        BoardInputs_COMCPool5   =   0x2A
    }


    /// <summary>
    /// MAX_NUMBER_OF_OUT_CONSUMERS, at 5, equals the number of outputs before it (codes 0 to 4).
    /// </summary>
    public enum MX1_2_BoardOutputs
    {
	    BOARD_OUT_DECODER_1     =   0x00,
	    BOARD_OUT_DECODER_2     =   0x01,
	    BOARD_OUT_TSOUT_1       =   0x02,
	    BOARD_OUT_TSOUT_2       =   0x03,
	    BOARD_OUT_HDD           =   0x04,
	    MAX_NUMBER_OF_OUT_CONSUMERS =   0x05
    }

    public enum MX1_2_ActiveId
    {
	    GUI_USE_INJECTED_ID     =   0x00,
	    GUI_USE_BURIED_ID       =   0x01
    }


    /// <summary>
    /// HW_INPUT_NONE takes 0, which MX_Xtream_InputType lacks; codes 0x01 to 0x0C match that enum
    /// by both name and value.
    /// </summary>
    public enum MX1_2_InputType
    {
        HW_INPUT_NONE   =   0x00,
	    HW_INPUT_ASI    =   0x01,
	    HW_INPUT_FASI   =   0x02,
	    HW_INPUT_QPSK   =   0x03,
	    HW_INPUT_8PSK   =   0x04,
	    HW_INPUT_QAM    =   0x05,
	    HW_INPUT_DS3    =   0x06,
	    HW_INPUT_E3     =   0x07,
	    HW_INPUT_IP     =   0x08,
	    HW_INPUT_HDD    =   0x09,
        HW_INPUT_GE     =   0x0A,
        HW_INPUT_DVBT   =   0x0B,
        HW_INPUT_DVB_S2 =   0x0C
        
    }
    

    public enum MX1_2_PrivateDataType
    {
	    GUI_RS232_SERIAL    =   0x01,
        GUI_RS422_SERIAL    =   0x02
    }

    public enum MX1_2_SerialTypes
    {
	    GUI_RS_NONE         =   0x00,
	    GUI_RS_232_CONTROL  =   0x01,
	    GUI_RS_232_DATA     =   0x02,
	    GUI_RS_422_DATA     =   0x03
    }

    public enum MX1_2_FlowControl
    {
	    GUI_FLOW_CTRL_NONE      =   0x01,
	    GUI_FLOW_CTRL_XON_XOFF  =   0x02
    }

    public enum MX1_2_PrivateDataFormat
    {
	    GUI_DATA_MSB_FIRST_OUT  =   0x01,
	    GUI_DATA_LSB_FIRST_OUT  =   0x02
    }

    public enum MX1_2_PrivateDataFilter
    {
	    GUI_GET_DATA_RAW        =   0x01,
	    GUI_GET_DATA_PES        =   0x02
    }

    public enum MX1_2_PrvDataAdditionalInfo
    {
	    GUI_DEFAULT_ADDINFO     =   0x00,
	    GUI_SUBTITLES_ELEMENT   =   0x01,
	    GUI_TELETEXT_ELEMENT    =   0x02,
	    GUI_AC3_ELEMENT         =   0x03
    }

    public enum MX1_2_DscrCapabilities
    {
	    GUI_DSCR_DISABLED           =   0x00,
	    GUI_DSCR_SINGLE_SRV_ONLY    =   0x01,
	    GUI_DSCR_SINGLE_AND_MCD     =   0x02,
	    GUI_DSCR_MCD_ONLY           =   0x03
    }

    public enum MX1_2_MCDEsFilterMode
    { 
	    ES_AUTO_FILTER_MODE_NOT_PRESENT =   0x00,
	    ES_AUTO_FILTER_MODE_OFF         =   0x01,
	    ES_AUTO_FILTER_MODE_ON          =   0x02
    }

    public enum MX1_2_MCDDecMode
    {
        MCD_PRO      =   0x01,
        MCD_PLUS     =   0x02
    }

    public enum MX1_2_MpegStandard
    {
	    GUI_MPEG_STANDARD_ISO_IEC_11172 =   0x01,
	    GUI_MPEG_STANDARD_ISO_IEC_13818 =   0x02,
        GUI_MPEG_STANDARD_ISO_IEC_14496 =   0x04
    }
    
    /// <summary>
    /// Inputs 1 to 6 sit one above the matching MX1_2_BoardInputs_NEW values (input 1 is 0x01 here
    /// and 0x00 there). Inputs 7 to 15 and CAM 1 to 8 share their values, and DSCR is 0x1E here
    /// against 0x1F there. A direct cast between the two enums therefore maps only part of the
    /// range.
    /// </summary>
    public enum MX1_2_CamInput
    {
	    GUI_CAM_HW_INPUT_1  =   0x01,
	    GUI_CAM_HW_INPUT_2  =   0x02,
	    GUI_CAM_HW_INPUT_3  =   0x03,
	    GUI_CAM_HW_INPUT_4  =   0x04,
	    GUI_CAM_HW_INPUT_5  =   0x05,
	    GUI_CAM_HW_INPUT_6  =   0x06,
	    GUI_CAM_HW_INPUT_TSOUT  =   0x07,
	    GUI_CAM_HW_CAM_1    =   0x08,
	    GUI_CAM_HW_CAM_2    =   0x09,
	    GUI_CAM_HW_CAM_2_1  =   0x0A,
        
        GUI_CAM_HW_INPUT_7  =   0x0B,
        GUI_CAM_HW_INPUT_8  =   0x0C,
        GUI_CAM_HW_INPUT_9  =   0x0D,
        GUI_CAM_HW_INPUT_10 =   0x0E,
	    GUI_CAM_HW_INPUT_11 =   0x0F,
	    GUI_CAM_HW_INPUT_12 =   0x10,
	    GUI_CAM_HW_INPUT_13 =   0x11,
	    GUI_CAM_HW_INPUT_14 =   0x12,

	    GUI_CAM_HW_INPUT_15 =   0x13,
	    GUI_CAM_HW_CAM_3    =   0x14,
        GUI_CAM_HW_CAM_4    =   0x15,

        GUI_CAM_HW_CAM_5    =   0x16,
        GUI_CAM_HW_CAM_6    =   0x17,
        GUI_CAM_HW_CAM_7    =   0x18,
        GUI_CAM_HW_CAM_8    =   0x19,

        GUI_CAM_HW_INPUT_DSCR	    = 0x1E,
    }

    public enum MX1_2_Digital_Audio_out
    {
	    GUI_AUDIO_DIG_OUT_PCM       =   0x00,
	    GUI_AUDIO_DIG_OUT_PASSTHRU  =   0x01
    }

    public enum MX1_2_SDI_Embedded_Audio
    {
        SDI_EMBEDDED_AUDIO_NONE		=   0x00,
        SDI_EMBEDDED_AUDIO_ONE		=   0x01,
        SDI_EMBEDDED_AUDIO_TWO		=   0x02
    }

    public enum MX1_2_CamState
    { 
        GUI_CAM_IDLE		    =   0x01,
        GUI_CAM_INITIALIZING	=   0x02,
        GUI_CAM_READY           =   0x03
    }

    /// <summary>
    /// The states run from 1 to 6, so no state is 0 and a zeroed field matches none of them.
    /// </summary>
    public enum MX1_2_DownStat
    {
	    GUI_NO_DWNLD			    =   0x01,
	    GUI_DWNLD_IN_PROGRESS       =   0x02,
        GUI_FLASH_ERASE_IN_PROGRESS =   0x03,
        GUI_FLASH_WRITE_IN_PROGRESS =   0x04,
        GUI_DWNLD_COMPLETED         =   0x05,
        GUI_DWNLD_FAILED            =   0x06
    }

    public enum MXType
    {
        MX1_2 = 0,
        MX4_16 = 1
    }
    
    /// <summary>
    /// MX4_16 is 3 here but 1 in MXType, so a value cannot be cast from one of these two enums to
    /// the other.
    /// </summary>
    public enum MXTypeAndVersion
    {
        MX1_2_OLD_BOOT = 0,
        MX1_2_NEW_BOOT = 1,
        MXStreamer = 2,
        MX4_16 = 3
    }
    
    public enum StartupConnectionType
    {
        ConnectAll = 0,
        ConnectEnabled = 1,
        ConnectNon = 2
    }

    public enum MXServiceFormOpenType
    {
        ServicesOnly = 0,
        AllOpen = 1,
        MCDMode = 2,
        ElementsOnly = 3
    }

    public enum MXServiceOrManualType
    {
        Service = 0,
        Manual = 1,
        Unknown = 2
    }

    public enum MXAudioStreamContent
    {
        GUI_AUD_STREAM_CONTENT_AC3	=   0x01,
        GUI_AUD_STREAM_CONTENT_MPEG1    =   0x02,
        GUI_AUD_STREAM_CONTENT_MPEG2    =   0x03,
        GUI_AUD_STREAM_CONTENT_MP3      =   0x04,
        GUI_AUD_STREAM_CONTENT_PCM      =   0x05
    }

    public enum MXAudioType
    {
	    GUI_STEREO_AUDIO    =   0x01,
	    GUI_SURROUND_AUDIO  =   0x02,
	    GUI_S_PDIF_AUDIO    =   0x04
    }

    /// <summary>
    /// Decoder formats and encoder codecs share one numbering. 0 is DECODER_4_2_0, the default of
    /// an unset field, and 0xFF names the no-codec case.
    /// </summary>
    public enum MXCompressionFormat
    {
        DECODER_4_2_0=0,
        MXEncoderCodecMPEG2Video=1,
        DECODER_4_2_2=2,
        MXEncoderCodecNone=0xFF
    }

    /// <summary>
    /// Input codes are one-based here (input 1 is 0x01, while MX1_2_BoardInputs puts it at 0x00).
    /// The numbering skips 0x17, 0x18 and 0x1A, with IP_OUT_2 and MCD slots 3 and 4 placed after
    /// the gaps.
    /// </summary>
    public enum MXServiceConsumers
    {
	    GUI_PSI_CONSUMER_INPUT_1        =   0x01,
	    GUI_PSI_CONSUMER_INPUT_2        =   0x02,
	    GUI_PSI_CONSUMER_INPUT_3        =   0x03,
	    GUI_PSI_CONSUMER_INPUT_4        =   0x04,
        GUI_PSI_CONSUMER_INPUT_IP       =   0x05,
        GUI_PSI_CONSUMER_INPUT_HDD      =   0x06,
	    GUI_PSI_CONSUMER_INPUT_DECODER_1=   0x07,
	    GUI_PSI_CONSUMER_INPUT_DECODER_2=   0x08,
	    GUI_PSI_CONSUMER_INPUT_DECODER_3=   0x09,
	    GUI_PSI_CONSUMER_INPUT_DECODER_4=   0x0A,
        GUI_PSI_CONSUMER_INPUT_DECODER_5=   0x0B,
        GUI_PSI_CONSUMER_INPUT_DECODER_6=   0x0C,
        GUI_PSI_CONSUMER_INPUT_DECODER_7=   0x0D,
        GUI_PSI_CONSUMER_INPUT_DECODER_8=   0x0E,
	    GUI_PSI_CONSUMER_TSOUT_1=   0x0F,
	    GUI_PSI_CONSUMER_TSOUT_2=   0x10,
        GUI_PSI_CONSUMER_MCD_SLOT1      =   0x11,
        GUI_PSI_CONSUMER_MCD_SLOT2      =   0x12,
        GUI_PSI_CONSUMER_IP_OUT         =   0x13,
        GUI_PSI_DESCRAMBLER_1           =   0x14,
        GUI_PSI_DESCRAMBLER_2           =   0x15,
        GUI_PSI_DESCRAMBLER_3           =   0x16,
        GUI_PSI_CONSUMER_IP_OUT_2       =   0x19,
        GUI_PSI_CONSUMER_MCD_SLOT3      =   0x1B,
        GUI_PSI_CONSUMER_MCD_SLOT4      =   0x1C
        
    }
    #endregion //Generic Enumarations

    #region MX4_16 Enumarations

    /// <summary>
    /// Codes run from 0x00 to 0x18 with no gaps, 25 in all.
    /// </summary>
    public enum MXDataType
    {
        Teletext 	= 0x00,
        Mpeg1Audio	= 0x01,
        Mpeg1Video	= 0x02,
        Mpeg2Audio	= 0x03,
        Mpeg2Video  = 0x04,
        Reserved	= 0x05,
        PrivateData	= 0x06,
        AC3DolbyAudio	= 0x07,
        PrivateSections	= 0x08,
        Mpeg2MotoVideo	= 0x09,
        Mpeg4Video	= 0x0A,
        Mpeg4Audio	= 0x0B,
        AudioADTS	= 0x0C,
        H264Video	= 0x0D,
        A52Audio	= 0x0E,
        DvdSpuSubtitles	= 0x0F,
        LPCMAudio	= 0x10,
        SDDSAudio	= 0x11,
        DTSAudio		= 0x12,
        A52VlsAudio  	= 0x13 ,
        DvdSpuVlsSubtitles	= 0x14 ,
        SDDSAudio1	= 0x15,
        MSCodecVlcVideo	= 0x16,
        PESPrivate	= 0x17,
        Mpeg4Generic	= 0x18
    };

    #endregion //MX4_16 Enumarations

    #region MX-SW Enumarations

    /// <summary>
    /// Codes run from 0 to 46 with no gaps. Each _MCD card is its counterpart plus 12
    /// (MX4_4AnalogAsiDualIn 0 becomes 12, and MX4_4DigitalAsiInOut 11 becomes 23). Unknown sits at
    /// 35 in the middle, so values above it are named cards.
    /// </summary>
    public enum MXCardType
    {
        MX4_4AnalogAsiDualIn = 0,  
        MX4_4DigitalAsiDualIn = 1,
        MX4_4AnalogFastIn = 2,
        MX4_4DigitalFastIn = 3,
        MX4_4AnalogE3 = 4,
        MX4_4DigitalE3 = 5,
        MX4_4AnalogDS3=6,
        MX4_4DigitalDS3 = 7,
        MX4_4AnalogQPSK = 8,
        MX4_4DigitalQPSK = 9,
        MX4_4AnalogAsiInOut = 10,
        MX4_4DigitalAsiInOut = 11,
        MX4_4AnalogAsiDualIn_MCD = 12,  
        MX4_4DigitalAsiDualIn_MCD = 13,
        MX4_4AnalogFastIn_MCD = 14,
        MX4_4DigitalFastIn_MCD = 15,
        MX4_4AnalogE3_MCD = 16,
        MX4_4DigitalE3_MCD = 17,
        MX4_4AnalogDS3_MCD = 18,
        MX4_4DigitalDS3_MCD = 19,
        MX4_4AnalogQPSK_MCD = 20,
        MX4_4DigitalQPSK_MCD = 21,
        MX4_4AnalogAsiInOut_MCD = 22,
        MX4_4DigitalAsiInOut_MCD = 23,
        MX1_420 = 24,
        MX1_422 = 25,
        MX2_420 = 26,
        MX2_422 = 27,
        MFU = 28,
        MFU_NEW = 29,
        MX1_420_NEW = 30,
        MX1_422_NEW = 31,
        MX2_420_NEW = 32,
        MX2_422_NEW = 33,
        MX4_422_NEW = 34,
		Unknown = 35,
        // The MX1_2 family of the eight-input line; MX1_2_8_BB_ASI is the MX_Xtream card.
        MX1_2_8IP = 36,
        MX1_2_8ASI = 37,
        MX1_2_8QAM = 38,
        MX1_2_8QPSK = 39,
        MX1_2_8QPSK_4B_CAM = 40,
        MX1_2_8TS_Genlock = 41,
        MX1_2_8DVB_BB_ASI = 42,
        MX1_2_8TS = 43,
        MX1_2_8_ATSC = 44,
        MX1_2_8_BB_ASI = 45,
        MX1_2_8TS_IP = 46
    };

    /// <summary>
    /// There is no NONE entry and codes start at 0x01, so 0 is outside this enum; 0x0D to 0x10 add
    /// CAM, DSCR, MUX and AUX after the range shared with MX1_2_InputType.
    /// </summary>
    public enum MX_Xtream_InputType
    {
        HW_INPUT_ASI    =   0x01,
        HW_INPUT_FASI   =   0x02,
        HW_INPUT_QPSK   =   0x03,
        HW_INPUT_8PSK   =   0x04,
        HW_INPUT_QAM    =   0x05,
        HW_INPUT_DS3    =   0x06,
        HW_INPUT_E3     =   0x07,
        HW_INPUT_IP     =   0x08,
        HW_INPUT_HDD    =   0x09,
        HW_INPUT_GE     =   0x0A,
        HW_INPUT_DVBT   =   0x0B,
        HW_INPUT_DVB_S2 =   0x0C,
        HW_INPUT_CAM    =   0x0D,
        HW_INPUT_DSCR   =   0x0E,
        HW_INPUT_MUX    =   0x0F,
        HW_INPUT_AUX    =   0x10
    }

    #endregion //MX-SW Enumarations

	/// <summary>
	/// The explicit int base on this enum and the ones after it is the C# default anyway, so it
	/// changes no value or size.
	/// </summary>
	public enum MXInDbType:int
	{
		SingleASIInDb = 0,
		SingleASIInOut = 1,
		DualASIInDb = 2,
		E3InDb = 3,
		DS3InDb = 4,
        QPSKInDb = 5,
		FastASIInDb = 6,
		Unknown = 7
	}

	public enum MXInputType:int
	{
		UnUsed = 0,
		ASI1BoardSrc = 1,
		ASI2BoardSrc = 2,
        Cam1Src = 3,
		Cam2Src = 4,
		NIMSrc = 5,
		Unknown = 6
	}


	public enum MXOutDbType:int
	{
		SingleAnalogVidAudOutDb = 0,
		Analog4ChDualVidAudOutDb = 1,
		SingleSDIOutDb = 2,
		FiveCh4AnalogVidAud1QuadDbOut = 3,
		DualSDIDbOut = 4,
		DualSDIDb5Ch = 5,
        Analog4ChVidAudDbOuti2cSelectAsAt5Ch = 6,
		Unknown = 7
	}
	

	/// <summary>
	/// Decoder sources take 1 to 4, so each code equals its decoder number; ASI and NIM follow at 5
	/// and 6.
	/// </summary>
	public enum MXTSOutSrcType:int
	{
		UnUsed=0,
		TSOutDecoder1=1,
		TSOutDecoder2=2,
        TSOutDecoder3 = 3,
        TSOutDecoder4 = 4,
		TSOutASISrc=5,
		TSOutNIMSrc=6,
		Unknown=7
	}
	
	
	/// <summary>
	/// Teletext and closed caption states share one numbering: TTXOFF and TTXON take 0 and 1, while
	/// the caption states take 2 to 4.
	/// </summary>
	public enum MXTTXCCType:int
	{
		TTXOFF=0,
		TTXON=1,
		CCOFF=2,
		ATSC=3,
		DVS157=4,
		Unknown=5
	}


	public enum MXMosaicType:int
	{
		OFF=0,
		Quad=1,
		Mosiac=2,
		Unknown=3
	}

	public enum MXMosaicHandShakeStatus:int
	{
		Off=0,
		OK=1,
		Wait=2,
		Unknown=3
	}


	/// <summary>
	/// Apart from Normal and Unknown, the codes come in PAL/NTSC pairs with PAL odd and NTSC even
	/// (1/2, 3/4, 5/6).
	/// </summary>
	public enum MXScreenType:int
	{
		Normal=0,
		QuadPAL=1,
		QuadNTSC=2,
		Mosaic16ChPAL=3,
		Mosaic16ChNTSC=4,
		Mosaic10ChPAL=5,
		Mosaic10ChNTSC=6,
		Unknown=7
	}
	

	public enum MXQuadType:int
	{
		OFF=0,
		PAL=1,
		NTSC=2,
		Unknown=3
	}


	/// <summary>
	/// Inputs are zero-based here (IN1 is 0), while MXInputType counts its board sources from 1.
	/// </summary>
	public enum MXDecoderInputType:int
	{
		IN1=0,
		IN2=1,
		LNB=2,
        CAM1 = 3,
        CAM2 = 4,
        Unknown = 5
	}

	public enum MXDecoderType:int
	{
		Not_Assembled=0,
		ST5514_DECODER_TYPE=1,
		CS24_IBM_DECODER_TYPE=2
	}

	public enum MXAC3OrMusicamType:int
	{
		AC3=0,
		Musicam=1,
		Unknown=2
	}

	public enum MXAC3Type:int
	{
		PassThrough=0,
        DownMX=1,
		Unknown=2
	}
	

	public enum MXDecryptionType:int
	{
        CAMDec = 0,
		NDSDec=1,
		Unknown=2
	}


	/// <summary>
	/// The codes act as three bits: 4 selects Ch5 over Ch4, 1 adds Quad and 2 adds Mosaic. For
	/// example, 6 = 4 | 2 is Ch5Mosaic and 3 = 1 | 2 is Ch4QuadMosaic. Unknown, at 8, lies outside
	/// those bits.
	/// </summary>
	public enum MXOutputType:int
	{
		Ch4Only=0,
		Ch4Quad=1,
		Ch4Mosaic=2,
		Ch4QuadMosaic=3,
		Ch5Only=4,
		Ch5Quad=5,
		Ch5Mosaic=6,
		Ch5QuadMosaic=7,
		Unknown=8
	}

	public enum MXPalNTSCType:int
	{
		PAL=0,
		NTSC=1,
		Unknown=2
	}


	public enum MXPolarizationType:int
	{
		Off=0,
		Horizontal=1,
		Vertical=2,
		Unknown=3
	}

	public enum MXRfType:int
	{
		LNBRf=0,
		QAMRf=1,
		NoRf=2,
		Unknown=3
	}


    public enum MXGenLockType : int
    {
        OFF = 0,
        PAL = 1,
        NTSC = 2,
        INT_PAL = 3,
        INT_NTSC = 4,
        Unknown = 5
    }

	/// <summary>
	/// Each rate's code equals its first number (Viterbi3Per4 is 3), with Auto at 0 and Unknown at
	/// 9 after the last rate.
	/// </summary>
	public enum MXViterbiType:int
	{
		Auto=0,
		Viterbi1Per2=1,
		Viterbi2Per3=2,
		Viterbi3Per4=3,
		Viterbi4Per5=4,
		Viterbi5Per6=5,
		Viterbi6Per7=6,
		Viterbi7Per8=7,
        Viterbi8Per9=8,
		Unknown=9
	}

    /// <summary>
    /// Code n names QAM 16 × 2^n: 0 is QAM16, 2 is 16 × 4 = QAM64 and 4 is QAM256.
    /// </summary>
    public enum MXQAMType : int
    {
        QAM16 = 0,
        QAM32 = 1,
        QAM64 = 2,
        QAM128 = 3,
        QAM256 = 4
    }

    public enum MXDVBTMode : int
    {
        _2K = 0,
        _8K = 1
    }

    public enum MXDVBTGuard : int
    {
        DVBT132 = 0,
        DVBT116 = 1,
        DVBT18 = 2,
        DVBT14 = 3
    }

	/// <summary>
	/// Code 0 is ASIPacketLength188 and code 1 is ASIPacketLength204; the code stores a choice, not
	/// the length itself.
	/// </summary>
	public enum MXASIPacketLengthType:int
	{
		ASIPacketLength188 = 0,
		ASIPacketLength204 = 1,
		Unknown=2
	}
}
