/*
 * Converts closed caption settings both ways between MX1_2_ClosedCaption and text. The two
 * directions share the labels ATSC and DVS157, so those survive a round trip.
 */
namespace MXFramework
{
    public class MX1_2_ClosedCaptionConvertor
    {
        public static string MX1_2_ClosedCaptionToString(MX1_2_ClosedCaption ClosedCaption)
        {
            switch (ClosedCaption)
            {
                case MX1_2_ClosedCaption.GUI_DISP_CC_ATSC:
                    return "ATSC";
                case MX1_2_ClosedCaption.GUI_DISP_CC_DIV157:
                    return "DVS157";
                case MX1_2_ClosedCaption.GUI_DISP_CC_NONE:
                    return "None";
                // Unlisted enum values display as Unknown, a label the reverse method does not
                // recognise.
                default:
                    return "Unknown";
            }
        }

        /// <summary>
        /// Matches the exact, case-sensitive label. Any other string, including "None", "Unknown"
        /// or null, falls through to GUI_DISP_CC_NONE.
        /// </summary>
        public static MX1_2_ClosedCaption StringToMX1_2_ClosedCaption(string ClosedCaption)
        {
            switch (ClosedCaption)
            {
                case "ATSC":
                    return MX1_2_ClosedCaption.GUI_DISP_CC_ATSC;
                case "DVS157":
                    return MX1_2_ClosedCaption.GUI_DISP_CC_DIV157;
            }

            return MX1_2_ClosedCaption.GUI_DISP_CC_NONE;
        }
    }
}
