/*
 * Gives the one-word label for an MX1_2_IpOutputFilteringMode: bypass, block or filter.
 */
namespace MXFramework
{
    public class MX1_2_IpOutputFilteringModeConvertor
    {
        public static string MX1_2_IpOutputFilteringModeToString(MX1_2_IpOutputFilteringMode FilteringMode)
        {
            switch (FilteringMode)
            {
                case MX1_2_IpOutputFilteringMode.GUI_IP_OUT_BYPASS_ALL:
                    return "Bypass";
                case MX1_2_IpOutputFilteringMode.GUI_IP_OUT_BLOCK_ALL:
                    return "Block";
                case MX1_2_IpOutputFilteringMode.GUI_IP_OUT_SERVICE_FLT:
                    return "Filter";
                // An unlisted mode yields an empty string.
                default:
                    return "";
            }
        }
    }
}
