/*
 * Maps each GUI_D2A_Type to its display label: the external and internal members get a word each.
 */
namespace MXFramework
{
    public class GUI_D2A_Type_Convertor
    {
        
        public static string D2A_Type_To_String(GUI_D2A_Type D2A_Type)
        {
            switch(D2A_Type)
            {
                case GUI_D2A_Type.External_D2A:
                    return "External";
                case GUI_D2A_Type.Internal_D2A:
                    return "Internal";
                // Any other value, including numbers outside the enum, shows as a single dash.
                default:
                    return "-";
            }
        }

    }
}
