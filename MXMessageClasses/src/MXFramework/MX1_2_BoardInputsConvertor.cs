/*
 * Maps an MX1_2_BoardInputs value to its display name. The four numbered cameras, the chained
 * camera and the descrambler each get a label.
 */
namespace MXFramework
{
    public class MX1_2_BoardInputsConvertor
    {
        public static string MX1_2_BoardInputsToString(MX1_2_BoardInputs BoardInputs)
        {
            switch (BoardInputs)
            {
                case MX1_2_BoardInputs.INPUT_SRC_CAM_1:
                    return "CAM 1";
                case MX1_2_BoardInputs.INPUT_SRC_CAM_2:
                    return "CAM 2";
                // INPUT_SRC_CAM_2_1 gets its own chain label rather than a numbered camera label.
                case MX1_2_BoardInputs.INPUT_SRC_CAM_2_1:
                    return "Dazy CAM Chain";
                case MX1_2_BoardInputs.INPUT_SRC_CAM_3:
                    return "CAM 3";
                case MX1_2_BoardInputs.INPUT_SRC_CAM_4:
                    return "CAM 4";
                case MX1_2_BoardInputs.INPUT_SRC_DESCRAMBLER:
                    return "DESCRAMBLER";
                // An unmatched value returns an empty string, so a bound field shows blank instead
                // of text.
                default:
                    return "";
            }
     
        }
    }
}
