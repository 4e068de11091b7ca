namespace MXFramework
{
    /// <summary>
    /// Gives the display name for an MX1_2_CamInput: four numbered cameras plus the chained
    /// GUI_CAM_HW_CAM_2_1 entry.
    /// </summary>
    public class MX1_2_CamInputConvertor
    {
        public static string MX1_2_CamInputToString(MX1_2_CamInput CamInput)
        {
            switch (CamInput)
            {
                case MX1_2_CamInput.GUI_CAM_HW_CAM_1:
                    return "CAM 1";
                case MX1_2_CamInput.GUI_CAM_HW_CAM_2:
                    return "CAM 2";
                case MX1_2_CamInput.GUI_CAM_HW_CAM_2_1:
                    return "Dazy CAM Chain";
                case MX1_2_CamInput.GUI_CAM_HW_CAM_3:
                    return "CAM 3";
                case MX1_2_CamInput.GUI_CAM_HW_CAM_4:
                    return "CAM 4";
                // Values outside the five listed members yield an empty string, not an error.
                default:
                    return "";
            }
        }
    }
}
