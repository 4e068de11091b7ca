namespace MXFramework
{
    /// <summary>
    /// Gives the display label for an MX1_2_PrvDataAdditionalInfo kind: subtitles, teletext, AC3
    /// audio or generic private data.
    /// </summary>
    public class MX1_2_PrvDataAdditionalInfoConvertor
    {
        public static string MX1_2_PrvDataAdditionalInfoToString(MX1_2_PrvDataAdditionalInfo AddInfo)
        {
            switch (AddInfo)
            {
                case MX1_2_PrvDataAdditionalInfo.GUI_DEFAULT_ADDINFO:
                    return "Private Data";
                case MX1_2_PrvDataAdditionalInfo.GUI_SUBTITLES_ELEMENT:
                    return "Subtitles";
                case MX1_2_PrvDataAdditionalInfo.GUI_TELETEXT_ELEMENT:
                    return "Teletext";
                case MX1_2_PrvDataAdditionalInfo.GUI_AC3_ELEMENT:
                    return "AC3 Audio";
                // Unlisted values share the label of GUI_DEFAULT_ADDINFO, so the text cannot tell
                // them apart.
                default:
                    return "Private Data";
            }
        }
    
   
    }
}
