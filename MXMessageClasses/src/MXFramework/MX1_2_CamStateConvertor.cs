/*
 * Turns an MX1_2_CamState into text for the three named states.
 */
namespace MXFramework
{
    public class MX1_2_CamStateConvertor
    {
        public static string MX1_2_CamStateToString(MX1_2_CamState CamState)
        {
            switch (CamState)
            {
                case MX1_2_CamState.GUI_CAM_IDLE:
                    return "Idle";
                case MX1_2_CamState.GUI_CAM_INITIALIZING:
                    return "Initializing";
                case MX1_2_CamState.GUI_CAM_READY:
                    return "Ready";
                // Any other numeric state shows as Unknown.
                default:
                    return "Unknown"; 
            }
        }
    }
}
