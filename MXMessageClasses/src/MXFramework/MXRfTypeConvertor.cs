using System;

namespace MXFramework
{
    /// <summary>
    /// A helper class that manage Rf values.
    /// </summary>
    public class MXRfTypeConvertor
    {
        /// <summary>
        /// Translate an integer to a member of the enum MXFrameWork.MXRfType.
        /// </summary>
        /// <param name="num">A number that represents an Rf type.</param>
        /// <returns>Return the Rf type as a member of the enum MXFrameWork.MXRfType.</returns>
        public static MXRfType IntToMXRfType(int num)
        {
            // Zero is a valid code meaning the unit has no receiver, so it must not be read as
            // "unset"; values above 2 give Unknown.
            switch (num)
            {
                case 0 :
                    return MXRfType.NoRf;
                case 1 :
                    return MXRfType.LNBRf;
                case 2 :
                    return MXRfType.QAMRf;
                default :
                    return MXRfType.Unknown;
            }
        }

        /// <summary>
        /// Converts a member of enum MXFrameWork.MXRfType into a string.
        /// </summary>
        /// <param name="Rf">A member of MXFrameWork.MXRfType.</param>
        /// <returns>The string of the corresponding MXFrameWork.MXRfType member.</returns>
        public static string MXRfTypeToString(MXRfType Rf)
        {
            switch (Rf)
            {
                case MXRfType.NoRf:
                    return "No Receiver In Unit";
                case MXRfType.LNBRf :
                    return "Using LNB";
                case MXRfType.QAMRf :
                    return "Using QAM";
                default :
                    return "Unknown Rf Type";
            }
        }
    }
}
