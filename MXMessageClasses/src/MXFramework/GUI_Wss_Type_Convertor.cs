/*
 * Converts a GUI_Wss_Type into its display text, with one fixed label for each of the four named
 * members.
 */
namespace MXFramework
{
    public class GUI_Wss_Type_Convertor
    {
        public static string GUI_Wss_Type_To_String(GUI_Wss_Type WssType)
        {
            switch (WssType)
            {
                case GUI_Wss_Type.Wss_16_9:
                    return "Wss 16:9";
                case GUI_Wss_Type.Wss_4_3:
                    return "Wss 4:3";
                case GUI_Wss_Type.Wss_Stream_Info:
                    return "Wss Stream Info";
                case GUI_Wss_Type.Wss_Video_Info:
                    return "Wss Video Info";
                // Every other value, whatever its number, shows as None, and no exception is
                // raised.
                default:
                    return "None";
            }
        }
    }
}
