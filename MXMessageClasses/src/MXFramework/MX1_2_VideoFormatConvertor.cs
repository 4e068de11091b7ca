namespace MXFramework
{
    /// <summary>
    /// Converts the video standard both ways between MX1_2_VideoFormat and text. The four named
    /// standards round-trip, and everything else collapses to the undefined state.
    /// </summary>
    public class MX1_2_VideoFormatConvertor
    {
        public static string MX1_2_VideoFormatToString(MX1_2_VideoFormat VideoFormat)
        {
            switch (VideoFormat)
            {
                case MX1_2_VideoFormat.GUI_VID_STANDARD_FORMAT_PAL:
                    return "PAL";
                case MX1_2_VideoFormat.GUI_VID_STANDARD_FORMAT_NTSC:
                    return "NTSC";
                case MX1_2_VideoFormat.GUI_VID_STANDARD_FORMAT_SECAM:
                    return "SECAM";
                case MX1_2_VideoFormat.GUI_VID_STANDARD_FORMAT_MAC:
                    return "MAC";
                // The undefined member and any unlisted number both show as Undefined.
                default:
                    return "Undefined";
            }
        }

        /// <summary>
        /// Only the four exact, case-sensitive labels match. Any other string, including
        /// "Undefined" and null, returns GUI_VID_STANDARD_FORMAT_UNDEF.
        /// </summary>
        public static MX1_2_VideoFormat StringToMX1_2_VideoFormat(string VideoFormat)
        {
            switch (VideoFormat)
            {
                case "PAL":
                    return MX1_2_VideoFormat.GUI_VID_STANDARD_FORMAT_PAL;
                case "NTSC":
                    return MX1_2_VideoFormat.GUI_VID_STANDARD_FORMAT_NTSC;
                case "SECAM":
                    return MX1_2_VideoFormat.GUI_VID_STANDARD_FORMAT_SECAM;
                case "MAC":
                    return MX1_2_VideoFormat.GUI_VID_STANDARD_FORMAT_MAC;
            }

            return MX1_2_VideoFormat.GUI_VID_STANDARD_FORMAT_UNDEF;
        }
    }
}
