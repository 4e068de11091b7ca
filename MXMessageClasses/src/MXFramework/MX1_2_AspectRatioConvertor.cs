/*
 * Gives the display text for an MX1_2_AspectRatio, with four named ratios each mapped to a fixed
 * label.
 */
namespace MXFramework
{
    public class MX1_2_AspectRatioConvertor
    {
        public static string MX1_2_AspectRationToString(MX1_2_AspectRatio AspectRatio)
        {
            switch (AspectRatio)
            {
                case MX1_2_AspectRatio.GUI_ASPECT_RATIO_16TO9:
                    return "16:9";
                case MX1_2_AspectRatio.GUI_ASPECT_RATIO_221TO1:
                    return "221:1";
                case MX1_2_AspectRatio.GUI_ASPECT_RATIO_4TO3:
                    return "4:3";
                case MX1_2_AspectRatio.GUI_ASPECT_RATIO_SQUARE:
                    return "Square";
                // An unlisted value is not an error here. It comes back as Unknown, so callers can
                // show it as is.
                default:
                    return "Unknown";

            }
        }
    }
}
