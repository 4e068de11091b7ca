namespace MXFramework
{
    /// <summary>
    /// Maps an MXAudioType to the label shown for it: stereo, surround or SPDIF.
    /// </summary>
    public class MXAudioTypeConvertor
    {
        public static string MXAudioTypeToString(MXAudioType AudioType)
        {
            switch (AudioType)
            {
                case MXAudioType.GUI_STEREO_AUDIO:
                    return "Stereo";
                case MXAudioType.GUI_SURROUND_AUDIO:
                    return "Surround";
                case MXAudioType.GUI_S_PDIF_AUDIO:
                    return "SPDIF";
                // Any other value produces an empty string.
                default:
                    return "";
            }
        }
    }
}
