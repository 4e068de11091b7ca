namespace MXFramework
{
    /// <summary>
    /// Turns an MXCompressionFormat into its chroma sampling text.
    /// </summary>
    public class MXCompressionFormatConvertor
    {
        public static string MXCompressionFormatToString(MXCompressionFormat CompressionFormat)
        {
            switch (CompressionFormat)
            {
                case MXCompressionFormat.DECODER_4_2_0:
                    return "4:2:0";
                case MXCompressionFormat.DECODER_4_2_2:
                    return "4:2:2";
                // Anything other than the two formats returns an empty string.
                default:
                    return "";
            }
        }
    }
}
