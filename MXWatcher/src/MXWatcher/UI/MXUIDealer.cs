using System.Drawing;
using MXFramework;
using MXMessageClasses.DataPacks;
using MXWatcher.UI;

namespace MXWatcher
{
	/// <summary>
	/// Picks the screens of a unit from its configuration: MX1_2_UI for MX1_2 and MX_Xtream
	/// units, MX16UI for MX4_16 units whose output takes quad and mosaic (the ones the
	/// configuration panel shows as MX16), MX4UI for the other MX4_16 units, each with its MCD
	/// tab on the cards with MCD.
	/// </summary>
	public class MXUIDealer
	{
		/// <summary>
		/// Size is (0, 0): the main window keeps its size.
		/// </summary>
		public IMXUnitUI DealUI(MXConfigDataPack Config, out Size UISize)
		{
			UISize = new Size(0, 0);
			MX4_16_ConfigDataPack MX4_16_Config = Config as MX4_16_ConfigDataPack;
			if (MX4_16_Config == null)
				return new MX1_2_UI();
			// The 2xx band from 240 up holds the cards with MCD.
			bool IsMCD = MXCardTypeConvertor.MXCardTypeToInt(MX4_16_Config.CardType) >= 240;
			if (MX4_16_Config.OutputType == MXOutputType.Ch4QuadMosaic || MX4_16_Config.OutputType == MXOutputType.Ch5QuadMosaic)
				return new MX16UI(IsMCD);
			return new MX4UI(IsMCD);
		}
	}
}
