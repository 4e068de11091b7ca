/*
 * Holds DVB-T input readings for display, with guard defaulting to DVBT14 and mode to _2K.
 */
using MXFramework;
using BasicDataNode;

namespace MXMessageClasses.DataPacks
{
	/// <summary>
	/// Summary description for GuiDVBTGet.
	/// </summary>
	public class GuiDVBTGet
	{

		public ulong Frequency;
		public float S2N;
		public long AGC_Level;
		public ulong BER;
		public MXDVBTGuard Guard = MXDVBTGuard.DVBT14;
		public MXDVBTMode Mode = MXDVBTMode._2K;
	}
}
