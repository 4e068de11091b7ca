namespace MXFramework
{
    /// <summary>
    /// Converts MX1_2_PrivateDataType to and from text as a two-way choice. RS232 is matched
    /// explicitly, and everything else is treated as RS422 in both directions.
    /// </summary>
    public class MX1_2_PrivateDataTypeConvertor
    {
        public static string MX1_2_PrivateDataTypeToString(MX1_2_PrivateDataType DataType)
        {
            switch (DataType)
            {
                case MX1_2_PrivateDataType.GUI_RS232_SERIAL: 
                    return "RS232";
                // Any value except GUI_RS232_SERIAL, including unlisted numbers, displays as
                // RS422.
                default: 
                    return "RS422";
            }
        }

        public static MX1_2_PrivateDataType MX1_2_StringToPrivateDataType(string DataType)
        {
            switch (DataType)
            {
                // Only the exact string "RS232" selects RS232. Null or other casing gives RS422.
                case "RS232":
                    return MX1_2_PrivateDataType.GUI_RS232_SERIAL;
            }

            return MX1_2_PrivateDataType.GUI_RS422_SERIAL;
        }

    }
}
