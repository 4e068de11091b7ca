/*
 * Numeric codes that mark each MX message's kind and the area of the unit it addresses.
 */
namespace MXMessageClassesBase
{
	public enum MXMessageType
	{
		Message = 0,
		ReplyOK= 1,
		ReplyNOK = 2,
		Request=3,
		Response=4,
		Command=5,
		Busy=6
	}


	/// <summary>
	/// Codes 0 to 27 run without gaps, so appending keeps existing codes unchanged.
	/// </summary>
	public enum MXMessageActualMode
	{
		FullDisp=0,
		CharCoord=1,
		CharCNT=2,
        RTC=3,
		AlarmContrast=4,
		Receiver=5,
		Decoder=6,
		Output=7,
		ServicesIdList=8,
		ServicesInfoList=9,
		MCD=10,
		Configuration=11,
		RestartChannel=12,
		Maitenance=13,
		Status=14,
        Cam = 15,
        Video = 16,
        Audio = 17,
        Display = 18,
        BISS = 19,
        IPStream = 20,
        PrvData = 21,
        IPOutput = 22,
        IPConfig = 23,
        MCDBISS = 24,
        DVBS2_ADVANCED = 25,
        Genlock = 26,
        MUX = 27
	}
}
