namespace MXFramework
{
    /// <summary>
    /// An helper class for MXQAMType.
    /// </summary>
    public class MXQAMTypeConvertor
    {
        /// <summary>
        /// Translate a member of the MXFramework.MXQAMType enum to an int.
        /// </summary>
        /// <param name="QAMType">The member to be translated.</param>
        /// <returns>The int that represent the type of the QAMType.</returns>
        public static int MXQAMTypeToMX1_2_Int(MXQAMType QAMType)
        {
            // Codes for QAM 16 to 256 run 6, 8, 10, 12, 14, that is twice log2 of the order minus
            // 2, for example QAM64 gives 2 × 6 − 2 = 10. Any other member gives 0, which the
            // reverse call reads as QAM16.
            switch (QAMType)
            {
                case MXQAMType.QAM16:
                    return 6;
                case MXQAMType.QAM32:
                    return 8;
                case MXQAMType.QAM64:
                    return 10;
                case MXQAMType.QAM128:
                    return 12;
                case MXQAMType.QAM256:
                    return 14;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Translate a number that represent an QAM type to a MXQAMType value.
        /// </summary>
        /// <param name="QAMType">The number of the QAMType to translate.</param>
        /// <returns>The member of MXFrameWork.MXQAMType that correspond to the value num.</returns>
        public static MXQAMType MX1_2_IntToMXQAMType(int QAMType)
        {
            // Unlisted codes, 0 included, fall back to QAM16 rather than to an error value, so a
            // bad code cannot be told apart from a real QAM16 setting.
            switch (QAMType)
            {
                case 6:
                    return MXQAMType.QAM16;
                case 8:
                    return MXQAMType.QAM32;
                case 10:
                    return MXQAMType.QAM64;
                case 12:
                    return MXQAMType.QAM128;
                case 14:
                    return MXQAMType.QAM256;
                default:
                    return MXQAMType.QAM16;
            }
        }
    }
}
