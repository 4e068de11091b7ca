/*
 * Holds one parameter object for each of six receiver input kinds and maps an MX1_2_InputType to
 * the matching one. GetParams returns it as object. Set stores a given object in the matching
 * slot. Other input types only write a debug line: GetParams then returns null and Set changes
 * nothing. MX1_2_ReceiverDataPack checks for that null after loading.
 */
using MXFramework;
using System.Diagnostics;
using BasicDataNode;

namespace MXMessageClasses.DataPacks
{
	/// <summary>
	/// Summary description for GuiParameters.
	/// </summary>
	public class GuiParameters
	{
		public GuiQpskGet QpskGetParams;
		public GuiAsiGet AsiGetParams;
		public GuiIPGet IPGetParams;
		public GuiDVBGet DVBGetParams;
		public GuiQAMGet QAMGetParams;
		public GuiDVBTGet DVBTGetParams;

		/// <summary>
		/// All six objects are created here, so GetParams for a known type is non-null until Set
		/// puts null in a slot.
		/// </summary>
		public GuiParameters()
		{
			QpskGetParams = new GuiQpskGet();
			AsiGetParams = new GuiAsiGet();
			IPGetParams = new GuiIPGet();
			DVBGetParams = new GuiDVBGet();
			QAMGetParams = new GuiQAMGet();
			DVBTGetParams = new GuiDVBTGet();
		}

		public object GetParams(MX1_2_InputType InputType)
		{
			switch (InputType)
			{
				case MX1_2_InputType.HW_INPUT_ASI:
					return AsiGetParams;
				case MX1_2_InputType.HW_INPUT_QPSK:
					return QpskGetParams;
				case MX1_2_InputType.HW_INPUT_DVB_S2:
					return DVBGetParams;
				case MX1_2_InputType.HW_INPUT_DVBT:
					return DVBTGetParams;
				case MX1_2_InputType.HW_INPUT_QAM:
					return QAMGetParams;
				case MX1_2_InputType.HW_INPUT_IP:
					return IPGetParams;
				default:
					Debug.WriteLine("This type " + InputType + "does not have container");
					return null;
			}
		}

		/// <summary>
		/// Each case stores with an as cast, so an object of the wrong class, or null, leaves that
		/// slot null.
		/// </summary>
		public void Set(MX1_2_InputType InputType, object Params)
		{
			switch (InputType)
			{
				case MX1_2_InputType.HW_INPUT_ASI:
					AsiGetParams = Params as GuiAsiGet;
					break;
				case MX1_2_InputType.HW_INPUT_QPSK:
					QpskGetParams = Params as GuiQpskGet;
					break;
				case MX1_2_InputType.HW_INPUT_DVB_S2:
					DVBGetParams = Params as GuiDVBGet;
					break;
				case MX1_2_InputType.HW_INPUT_DVBT:
					DVBTGetParams = Params as GuiDVBTGet;
					break;
				case MX1_2_InputType.HW_INPUT_QAM:
					QAMGetParams = Params as GuiQAMGet;
					break;
				case MX1_2_InputType.HW_INPUT_IP:
					IPGetParams = Params as GuiIPGet;
					break;
				default:
					Debug.WriteLine("This type " + InputType + "does not have container");
					break;
			}
		}
	}
}
