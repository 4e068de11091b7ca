/*
 * Plain holders for the settings and signal readings of several front-end kinds: IP streaming,
 * QPSK, ASI, DVB and QAM. None has methods, so each is filled and read field by field. Enum fields
 * start at the defaults given here and numeric fields start at zero.
 */
using System;
using MXFramework;

namespace MXMessageClasses.DataPacks
{
    public class GuiIPGet
    {
        public  Byte StreamMode;
        public  UInt64 HostAdd;
        public  UInt32 Port;

    }

    public class GuiQpskGet
    {
        public UInt64 Frequency;
        public UInt64 LnbFrequency;
        public UInt64 SymbolRate;
        /// <summary>
        /// Polarization starts as Unknown and Viterbi as Auto, so a new instance names no concrete
        /// polarization.
        /// </summary>
        public MXPolarizationType Polarization = MXPolarizationType.Unknown;
        public MXViterbiType Viterbi = MXViterbiType.Auto;
        public Boolean LnbToneState;
        public float S2N;
        public Int64 AGC_Level;
        public UInt64 BER;
    }

    public class GuiAsiGet
    {
        public Int32 PacketLength;
    }
    public class GuiDVBGet
    {
        /*********************************/
        /* Variables */
        /*********************************/
	    public UInt64		uFrequency;

        public UInt32		uLnbFrequency;
	    public Byte         Version=0;
	    public GUI_DVB_LNB_POLAR	Polarization = GUI_DVB_LNB_POLAR.GUI_POLAR_HORIZ;
	    public GUI_DVB_LNB_INPUT	LnbInput = GUI_DVB_LNB_INPUT.GUI_LNB_INPUT_A;
	    public GUI_DVB_LNB_POWER 	LnbPower = GUI_DVB_LNB_POWER.GUI_LNB_POWER_OFF;
	    public GUI_DVB_LNB_22K	_22KhzControl = GUI_DVB_LNB_22K.GUI_LNB_22K_OFF;

        /// <summary>
        /// DvbType and CurrentDvbType start equal at GUI_DSNG_MODE_MASK; nothing in this class
        /// keeps them in step afterwards.
        /// </summary>
        public GUI_DVB_TYPE		DvbType = GUI_DVB_TYPE.GUI_DSNG_MODE_MASK;
        public GUI_DVB_TYPE         CurrentDvbType = GUI_DVB_TYPE.GUI_DSNG_MODE_MASK;


	    public GUI_DVB_TUNER_FECRate_e FECCoding = GUI_DVB_TUNER_FECRate_e.TUNER_FEC_AUTO;
        public UInt32			AcqRange;
        public UInt64		uSymbolRate;
	    public GUI_DVB_PILOT_TYPE 	PilotDetection = GUI_DVB_PILOT_TYPE.GUI_PILOT_DET_OFF;
	    public GUI_DVB_SPEC_TYPE	SpectralInversion = GUI_DVB_SPEC_TYPE.GUI_SPEC_INV_AUTO;
	    public GUI_DVB_ROLL_TYPE	RollOff = GUI_DVB_ROLL_TYPE.GUI_ROLL_OFF_AUTO;
	    public GUI_DVB_MODULATION_TYPE ModulationType = GUI_DVB_MODULATION_TYPE.GUI_MODULATION_AUTO;

        // Signal Monitoring Related
	    public Int64		SignalLevel;
        public UInt64       SigEbN0;
        public UInt64       SigBerAfterViterbi;
        public Boolean      ISIEnabled;
        public Byte         ISIByte;
        /// <summary>
        /// Unlike most fields here this reference has no initialiser, so it stays null until a
        /// caller assigns a MX1_2_DVBS2AdvancedDataPack.
        /// </summary>
        public MX1_2_DVBS2AdvancedDataPack AdvancedSettings;
    }

    public class GuiQAMGet
    {
        /*********************************/
        /* Variables */
        /*********************************/
        public UInt64 Frequency;
        public UInt64 LnbFrequency;
        public UInt64 SymbolRate;
        /// <summary>
        /// QAMType defaults to QAM128 rather than to an unknown value, so a new instance already
        /// reads as a definite QAM mode.
        /// </summary>
        public MXQAMType QAMType = MXQAMType.QAM128;
        public float S2N;
        public Int64 AGC_Level;
        public UInt64 BER;
    }

}
