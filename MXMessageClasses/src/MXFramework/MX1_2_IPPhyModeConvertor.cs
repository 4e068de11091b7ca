/*
 * Converts the IP link mode both ways between MX1_2_IPPhyMode and text. All five labels round-trip
 * exactly, and both directions fall back to the automatic mode.
 */
namespace MXFramework
{
    public class MX1_2_IPPhyModeConvertor
    {
        public static string MX1_2_IPPhyModeToString(MX1_2_IPPhyMode PhyMode)
        {
            switch (PhyMode)
            {
                case MX1_2_IPPhyMode.GUI_PHY_MODE_AUTO:
                    return "Auto";
                case MX1_2_IPPhyMode.GUI_PHY_MODE_FD10:
                    return "FD10";
                case MX1_2_IPPhyMode.GUI_PHY_MODE_FD100:
                    return "FD100";
                case MX1_2_IPPhyMode.GUI_PHY_MODE_HD10:
                    return "HD10";
                case MX1_2_IPPhyMode.GUI_PHY_MODE_HD100:
                    return "HD100";
                // Unlisted enum values show as Auto, the same as GUI_PHY_MODE_AUTO, so the label
                // hides the difference.
                default:
                    return "Auto";
            }
    
        }

        /// <summary>
        /// The match is ordinal and case-sensitive. For example, "fd100" or null matches no case
        /// and returns GUI_PHY_MODE_AUTO.
        /// </summary>
        public static MX1_2_IPPhyMode StringToMX1_2_PhyMode(string PhyMode)
        {
            switch (PhyMode)
            {
                case "Auto":
                    return MX1_2_IPPhyMode.GUI_PHY_MODE_AUTO;
                case "FD10":
                    return MX1_2_IPPhyMode.GUI_PHY_MODE_FD10;
                case "FD100": 
                    return MX1_2_IPPhyMode.GUI_PHY_MODE_FD100;
                case "HD10":
                    return MX1_2_IPPhyMode.GUI_PHY_MODE_HD10;
                case "HD100":
                    return MX1_2_IPPhyMode.GUI_PHY_MODE_HD100;
            }

            return MX1_2_IPPhyMode.GUI_PHY_MODE_AUTO;
        }
    }
}
