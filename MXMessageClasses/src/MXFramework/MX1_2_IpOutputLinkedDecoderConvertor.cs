using System.Text;

namespace MXFramework
{
    /// <summary>
    /// Turns an MX1_2_IpOutputLinkedDecoder into its display name.
    /// </summary>
    public class MX1_2_IpOutputLinkedDecoderConvertor
    {
        public static string MX1_2_IpOutputLinkedDecoderToString(MX1_2_IpOutputLinkedDecoder LinkedDecoder)
        {
            switch (LinkedDecoder)
            {
                case MX1_2_IpOutputLinkedDecoder.GUI_IP_LINKED_DECODER_NONE:
                    return "None";
                case MX1_2_IpOutputLinkedDecoder.GUI_IP_LINKED_DECODER_1:
                    return "Decoder 1";
                case MX1_2_IpOutputLinkedDecoder.GUI_IP_LINKED_DECODER_2:
                    return "Decoder 2";
                // Any value other than the three listed members displays as TS OUT 2.
                default:
                    return "TS OUT 2";
            }
        }
    }
}
