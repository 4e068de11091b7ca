namespace MXFramework
{
    /// <summary>
    /// Converts the output video format both ways between MX1_2_OutputVideoFormat and text. Both
    /// directions resolve anything they do not match to GUI_DISP_FORMAT_AUTO or its Auto label.
    /// </summary>
    public class MX1_2_OutputVideoFormatConvertor
    {
        /// <summary>
        /// The matching is exact and case-sensitive. "Auto" itself has no case and reaches
        /// GUI_DISP_FORMAT_AUTO only through the fallback, as do "pal", null and any other unlisted
        /// string.
        /// </summary>
        public static MX1_2_OutputVideoFormat StringToMX1_2_OutputVideoFormat(string VideoFormat)
        {
            switch (VideoFormat)
            {
                case "PAL":
                    return MX1_2_OutputVideoFormat.GUI_DISP_FORMAT_PAL;
                case "NTSC":
                    return MX1_2_OutputVideoFormat.GUI_DISP_FORMAT_NTSC;
                case "SECAM":
                    return MX1_2_OutputVideoFormat.GUI_DISP_FORMAT_SECAM; 
            }

            return MX1_2_OutputVideoFormat.GUI_DISP_FORMAT_AUTO;
        }

        public static string MX1_2_OutputVideoFormatToString(MX1_2_OutputVideoFormat VideoFormat)
        {
            switch (VideoFormat)
            {
                case MX1_2_OutputVideoFormat.GUI_DISP_FORMAT_PAL:
                    return "PAL";
                case MX1_2_OutputVideoFormat.GUI_DISP_FORMAT_NTSC:
                    return "NTSC";
                case MX1_2_OutputVideoFormat.GUI_DISP_FORMAT_SECAM:
                    return "SECAM";
                case MX1_2_OutputVideoFormat.GUI_DISP_FORMAT_AUTO:
                    return "Auto";
                // Values outside the four members display as Unknown. Passed back to the method
                // above, that label becomes GUI_DISP_FORMAT_AUTO.
                default:
                    return "Unknown";
            }
        }
    }
}
