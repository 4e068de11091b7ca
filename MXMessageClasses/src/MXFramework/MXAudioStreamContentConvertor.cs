namespace MXFramework
{
    /// <summary>
    /// Gives the codec name shown for an MXAudioStreamContent value.
    /// </summary>
    public class MXAudioStreamContentConvertor
    {
        public static string MXAudioStreamContentToString(MXAudioStreamContent AudioStreamContent)
        {
            switch (AudioStreamContent)
            {
                case MXAudioStreamContent.GUI_AUD_STREAM_CONTENT_AC3:
                    return "AC3";
                case MXAudioStreamContent.GUI_AUD_STREAM_CONTENT_MP3:
                    return "MP3";
                case MXAudioStreamContent.GUI_AUD_STREAM_CONTENT_MPEG1:
                    return "Mpeg 1";
                case MXAudioStreamContent.GUI_AUD_STREAM_CONTENT_MPEG2:
                    return "Mpeg 2";
                case MXAudioStreamContent.GUI_AUD_STREAM_CONTENT_PCM:
                    return "PCM";
                // Formats not listed, such as a later enum member, show as Unknown. The label is
                // only text and carries no codec detail.
                default:
                    return "Unknown";

            }
        }
    }
}
