namespace MXFramework
{
    /// <summary>
    /// Maps an MX1_2_SerialTypes value to its display label.
    /// </summary>
    public class MX1_2_SerialTypesConvertor
    {
        public static string MX1_2_SerialTypesConvertorToString(MX1_2_SerialTypes SerialType)
        {
            switch (SerialType)
            {
                case MX1_2_SerialTypes.GUI_RS_232_DATA:
                    return "RS232 Data";
                case MX1_2_SerialTypes.GUI_RS_422_DATA:
                    return "RS422 Data";
                // Every value except the two data types, including unlisted numbers, shows as
                // RS232 Control.
                default:
                    return "RS232 Control";
            }
        }
    }
}
