namespace MXFramework
{
    /// <summary>
    /// Turns an MX1_2_VideoLevel into its readable name, from Low Level up to High Level.
    /// </summary>
    public class MX1_2_VideoLevelConvertor
    {
        public static string MX1_2_VideoLevelToString(MX1_2_VideoLevel VideoLevel)
        {
            switch (VideoLevel)
            {
                case MX1_2_VideoLevel.GUI_VID_HIGH_1440_LEVEL:
                    return "High 1440 Level";
                case MX1_2_VideoLevel.GUI_VID_HIGH_LEVEL:
                    return "High Level";
                case MX1_2_VideoLevel.GUI_VID_LOW_LEVEL:
                    return "Low Level";
                case MX1_2_VideoLevel.GUI_VID_MAIN_LEVEL:
                    return "Main Level";
                // A level outside the four listed shows as Unknown Level.
                default:
                    return "Unknown Level";
            }
        }
    }
}
