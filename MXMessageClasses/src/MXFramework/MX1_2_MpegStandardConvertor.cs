/*
 * Maps an MX1_2_MpegStandard to a readable name that includes its ISO/IEC number or codec name.
 */
namespace MXFramework
{
    public class MX1_2_MpegStandardConvertor
    {
        public static string MX1_2_MpegStandardToString(MX1_2_MpegStandard MpegStandard)
        {
            switch (MpegStandard)
            {
                case MX1_2_MpegStandard.GUI_MPEG_STANDARD_ISO_IEC_11172:
                    return "ISO IEC 11172 (Mpeg 1)";
                case MX1_2_MpegStandard.GUI_MPEG_STANDARD_ISO_IEC_13818:
                    return "ISO IEC 13818 (Mpeg 2)";
                case MX1_2_MpegStandard.GUI_MPEG_STANDARD_ISO_IEC_14496:
                    return "Mpeg 4 Part 10 - H264";
                // A standard not listed shows as Unknown.
                default:
                    return "Unknown";
            }
        }
    }
}
