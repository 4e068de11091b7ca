namespace MXFramework
{
    /// <summary>
    /// Maps an MX1_2_VideoProfile to its readable profile name. The listed profiles run from Simple
    /// through the scalable ones to 4:2:2.
    /// </summary>
    public class MX1_2_VideoProfileConvertor
    {
        public static string MX1_2_VideoProfileToString(MX1_2_VideoProfile VideoProfile)
        {
            switch (VideoProfile)
            {
                case MX1_2_VideoProfile.GUI_VID_HIGH_PROFILE:
                    return "High Profile";
                case MX1_2_VideoProfile.GUI_VID_MAIN_PROFILE:
                    return "Main Profile";
                case MX1_2_VideoProfile.GUI_VID_SIMPLE_PROFILE:
                    return "Simple Profile";
                case MX1_2_VideoProfile.GUI_VID_SNR_SCALABLE_PROFILE:
                    return "SNR Scalable Profile";
                // This label has no Profile suffix, unlike the others, so code matching on that
                // word will miss it.
                case MX1_2_VideoProfile.GUI_VID_SPATIALLY_SCALABLE:
                    return "Spatially Scalable";
                case MX1_2_VideoProfile.GUI_VID_422_PROFILE:
                    return "4:2:2 Profile";
                // Unlisted profile values display as Unknown Profile.
                default:
                    return "Unknown Profile";
            }
        }
        
    }
}
