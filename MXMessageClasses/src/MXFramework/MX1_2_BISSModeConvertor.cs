/*
 * Turns an MX1_2_BISSMode into the label shown for it, with four named modes.
 */
namespace MXFramework
{
    public class MX1_2_BISSModeConvertor
    {
        public static string MX1_2_BISSModeToString(MX1_2_BISSMode BISSMode)
        {
            switch (BISSMode)
            {
                case MX1_2_BISSMode.BISS_OFF:
                    return "OFF";
                case MX1_2_BISSMode.BISS_1:
                    return "BISS-1";
                case MX1_2_BISSMode.BISS_E:
                    return "BISS-E";
                case MX1_2_BISSMode.DIRECTOR_5:
                    return "Director 5";
                // Unlisted values get the same text as BISS_OFF, so the label alone cannot tell
                // them apart from the off state.
                default:
                    return "OFF"; 
            }
        }
    }
}
