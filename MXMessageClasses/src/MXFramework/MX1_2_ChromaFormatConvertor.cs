/*
 * Maps an MX1_2_ChromaFormat to its sampling ratio text, such as 4:2:2.
 */
namespace MXFramework
{
    public class MX1_2_ChromaFormatConvertor
    {
        public static string MX1_2_ChromaFormatToString(MX1_2_ChromaFormat ChromaFormat)
        {
            switch (ChromaFormat)
            {
                case MX1_2_ChromaFormat.GUI_CROMA_FORMAT_4_2_0:
                    return "4:2:0";
                case MX1_2_ChromaFormat.GUI_CROMA_FORMAT_4_2_2:
                    return "4:2:2";
                case MX1_2_ChromaFormat.GUI_CROMA_FORMAT_4_4_4:
                    return "4:4:4";
                // A value outside the three listed formats shows as Unknown Profile.
                default:
                    return "Unknown Profile";
            }
        }
    }
}
