/*
 * Maps an MX1_2_InputType hardware input kind to its short display label.
 */
namespace MXFramework
{
    public class MX1_2_InputTypeConvertor
    {
        public static string MX1_2_InputTypeToString(MX1_2_InputType InputType)
        {
            switch (InputType)
            {
                case MX1_2_InputType.HW_INPUT_ASI:
                    return "ASI";
                case MX1_2_InputType.HW_INPUT_FASI:
                    return "FASI";
                case MX1_2_InputType.HW_INPUT_QPSK:
                    return "QPSK";
                case MX1_2_InputType.HW_INPUT_8PSK:
                    return "8PSK";
                case MX1_2_InputType.HW_INPUT_QAM:
                    return "QAM";
                case MX1_2_InputType.HW_INPUT_DS3:
                    return "DS3";
                case MX1_2_InputType.HW_INPUT_E3:
                    return "E3";
                case MX1_2_InputType.HW_INPUT_IP:
                    return "IP";
                case MX1_2_InputType.HW_INPUT_HDD:
                    return "HDD";
                // This label is GigE rather than the member's own suffix, so a text search for GE
                // will not find it.
                case MX1_2_InputType.HW_INPUT_GE:
                    return "GigE";
                case MX1_2_InputType.HW_INPUT_DVBT:
                    return "DVB-T";
                case MX1_2_InputType.HW_INPUT_DVB_S2:
                    return "DVB-S2";
                // Input kinds not listed, including any added to the enum later, produce an empty
                // string.
                default:
                    return "";
            }
        }
    }
}
