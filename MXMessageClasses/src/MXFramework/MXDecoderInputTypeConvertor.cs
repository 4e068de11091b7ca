namespace MXFramework
{
    /// <summary>
    /// An helper class for MXDecoderInputType.
    /// </summary>
    public class MXDecoderInputTypeConvertor
    {
        /// <summary>
        /// Translate a member of the MXFramework.MXDecoderInputType enum to an int.
        /// </summary>
        /// <param name="DecoderInput">The member to be translated.</param>
        /// <returns>The int that represent the type of the decoder input.</returns>
        public static int MXDecoderInputTypeToInt(MXDecoderInputType DecoderInput)
        {
            // Codes start at 1; 0 is not a decoder input and gives Unknown in the reverse
            // conversion.
            switch (DecoderInput)
            {
                case MXDecoderInputType.IN1:
                    return 1;
                case MXDecoderInputType.IN2:
                    return 2;
                case MXDecoderInputType.LNB:
                    return 3;
                case MXDecoderInputType.CAM1:
                    return 4;
                case MXDecoderInputType.CAM2:
                    return 5;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// Translate a number that represent an decoder input type to a MXDecoderInputType value.
        /// </summary>
        /// <param name="DecoderInputType">The number of the decoder input to translate.</param>
        /// <returns>The member of MXFrameWork.MXDecoderInputType that correspond to the value.</returns>
        public static MXDecoderInputType IntToMXDecoderInputType(uint DecoderInputType)
        {
            // Values 0 and above 5 give Unknown, and Unknown is sent back as -1 by
            // MXDecoderInputTypeToInt.
            switch (DecoderInputType)
            {
                case 1:
                    return MXDecoderInputType.IN1;
                case 2:
                    return MXDecoderInputType.IN2;
                case 3:
                    return MXDecoderInputType.LNB;
                case 4:
                    return MXDecoderInputType.CAM1;
                case 5:
                    return MXDecoderInputType.CAM2;
                default:
                    return MXDecoderInputType.Unknown;
            }
        }
    }
}
