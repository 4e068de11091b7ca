/*
 * Turns a GUI_Genlock_Type into the label shown for it.
 */
namespace MXFramework
{
    public class GUI_Genlock_Type_Convertor
    {
        public static string GUI_Genlock_Type_To_String(GUI_Genlock_Type GenlockType)
        {
            switch(GenlockType)
            {
                case GUI_Genlock_Type.External:
                    return "External";
                // Every value except External, including unlisted numbers, displays as Off.
                default:
                    return "Off";
            }
        }
    }
}
