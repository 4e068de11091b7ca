/*
 * Turns an MXServiceConsumers value into its display name. The names cover four numbered inputs,
 * IP and HDD inputs, eight decoders, two MCD slots, two TS outputs and three descramblers. Each
 * member maps to exactly one fixed string, and nothing is parsed in the other direction. A value
 * not covered by the switch produces an empty string, so callers that show the result in a list or
 * grid get a blank cell rather than an exception.
 */
using System.Text;

namespace MXFramework
{
    public class MXServiceConsumersConvertor
    {
        public static string MXServiceConsumerToString(MXServiceConsumers ServiceCons)
        {
            switch (ServiceCons)
            {
                // The numbered inputs share the pattern Input N, while the IP and HDD sources put
                // the word Input after their name.
                case MXServiceConsumers.GUI_PSI_CONSUMER_INPUT_1:
                    return "Input 1";
                case MXServiceConsumers.GUI_PSI_CONSUMER_INPUT_2:
                    return "Input 2";
                case MXServiceConsumers.GUI_PSI_CONSUMER_INPUT_3:
                    return "Input 3";
                case MXServiceConsumers.GUI_PSI_CONSUMER_INPUT_4:
                    return "Input 4";
                case MXServiceConsumers.GUI_PSI_CONSUMER_INPUT_IP:
                    return "IP Input";
                case MXServiceConsumers.GUI_PSI_CONSUMER_INPUT_HDD:
                    return "HDD Input";
                // The eight decoder members are labelled Decoder 1 to Decoder 8, matching their
                // member suffixes.
                case MXServiceConsumers.GUI_PSI_CONSUMER_INPUT_DECODER_1:
                    return "Decoder 1";
                case MXServiceConsumers.GUI_PSI_CONSUMER_INPUT_DECODER_2:
                    return "Decoder 2";
                case MXServiceConsumers.GUI_PSI_CONSUMER_INPUT_DECODER_3:
                    return "Decoder 3";
                case MXServiceConsumers.GUI_PSI_CONSUMER_INPUT_DECODER_4:
                    return "Decoder 4";
                case MXServiceConsumers.GUI_PSI_CONSUMER_INPUT_DECODER_5:
                    return "Decoder 5";
                case MXServiceConsumers.GUI_PSI_CONSUMER_INPUT_DECODER_6:
                    return "Decoder 6";
                case MXServiceConsumers.GUI_PSI_CONSUMER_INPUT_DECODER_7:
                    return "Decoder 7";
                case MXServiceConsumers.GUI_PSI_CONSUMER_INPUT_DECODER_8:
                    return "Decoder 8";
                // Slot, output and descrambler labels likewise carry the number from the member
                // name, for example GUI_PSI_DESCRAMBLER_2 becomes Descrambler 2.
                case MXServiceConsumers.GUI_PSI_CONSUMER_MCD_SLOT1:
                    return "MCD Slot 1";
                case MXServiceConsumers.GUI_PSI_CONSUMER_MCD_SLOT2:
                    return "MCD Slot 2";
                case MXServiceConsumers.GUI_PSI_CONSUMER_TSOUT_1:
                    return "TSOut 1";
                case MXServiceConsumers.GUI_PSI_CONSUMER_TSOUT_2:
                    return "TSOut 2";
                case MXServiceConsumers.GUI_PSI_DESCRAMBLER_1:
                    return "Descrambler 1";
                case MXServiceConsumers.GUI_PSI_DESCRAMBLER_2:
                    return "Descrambler 2";
                case MXServiceConsumers.GUI_PSI_DESCRAMBLER_3:
                    return "Descrambler 3";
                // Any value outside the listed members returns an empty string.
                default:
                    return "";
            }
        }
    }
}
