namespace MXFramework
{
    /// <summary>
    /// An helper class for MXViterbiType.
    /// </summary>
    public class MXViterbiTypeConvertor
    {
        /// <summary>
        /// Translate a number that represent an Viterbi type to a MXViterbiType value.
        /// </summary>
        /// <param name="ViterbiType">The number of the ViterbiType to translate.</param>
        /// <returns>The member of MXFrameWork.MXViterbiType that correspond to the value num.</returns>
        public static MXViterbiType IntToMXViterbiType(uint ViterbiType)
        {
            // Code 0 is Auto; codes 1 to 8 give rate n/(n+1), for example 3 gives 3/4 and 7 gives
            // 7/8.
            switch (ViterbiType)
            {
                case 0:
                    return MXViterbiType.Auto;
                case 1:
                    return MXViterbiType.Viterbi1Per2;
                case 2:
                    return MXViterbiType.Viterbi2Per3;
                case 3:
                    return MXViterbiType.Viterbi3Per4;
                case 4:
                    return MXViterbiType.Viterbi4Per5;
                case 5:
                    return MXViterbiType.Viterbi5Per6;
                case 6:
                    return MXViterbiType.Viterbi6Per7;
                case 7:
                    return MXViterbiType.Viterbi7Per8;
                case 8:
                    return MXViterbiType.Viterbi8Per9;
                default:
                    return MXViterbiType.Unknown;
            }
        }

        /// <summary> 
        /// Translate a member of the MXFramework.MXViterbiType enum to an int.
        /// </summary>
        /// <param name="ViterbiType">The member to be translated.</param>
        /// <returns>The int that represent the type of the ViterbiType.</returns>
        public static int MXViterbiTypeToInt(MXViterbiType ViterbiType)
        {
            // Each rate maps back to its numerator n, for example Viterbi5Per6 gives 5, and
            // Unknown gives -1.
            switch (ViterbiType)
            {
                case MXViterbiType.Auto :
                    return 0;
                case MXViterbiType.Viterbi1Per2 :
                    return 1;
                case MXViterbiType.Viterbi2Per3 :
                    return 2;
                case MXViterbiType.Viterbi3Per4 :
                    return 3;
                case MXViterbiType.Viterbi4Per5 :
                    return 4;
                case MXViterbiType.Viterbi5Per6 :
                    return 5;
                case MXViterbiType.Viterbi6Per7 :
                    return 6;
                case MXViterbiType.Viterbi7Per8 :
                    return 7;
                case MXViterbiType.Viterbi8Per9 :
                    return 8;
                default :
                    return -1;
            }
        }
    }
}
