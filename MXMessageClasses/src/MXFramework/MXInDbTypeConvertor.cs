using System;

namespace MXFramework
{
    /// <summary>
    /// A helper class that manage input devices.
    /// </summary>
    public class MXInDbTypeConvertor
    {
        /// <summary>
        /// Translate a number into a member of the enum MXFrameWork.MXInDbType.
        /// </summary>
        /// <param name="num"> the number to check.</param>
        /// <returns>the member corresponding to the param num.</returns>
        public static MXInDbType IntToMXInDbType(int num)
        {
            // Codes 11 and 15 to 19 are not listed and give Unknown, like any other value outside
            // the seven cases.
            switch (num)
            {
                case 10:
                    return MXInDbType.SingleASIInDb;
                case 12:
                    return MXInDbType.SingleASIInOut;
                case 13:
                    return MXInDbType.FastASIInDb;
                case 14:
                    return MXInDbType.DualASIInDb;
                case 20:
                    return MXInDbType.E3InDb;
                case 21:
                    return MXInDbType.DS3InDb;
                case 60:
                    return MXInDbType.QPSKInDb;
                default:
                    return MXInDbType.Unknown;
            }
        }

        /// <summary>
        /// Translate an Input device to a string that show what t's doing.
        /// </summary>
        /// <param name="InDb"> the input device to translate.</param>
        /// <returns> a string that describe the different possibilities of this device.</returns>
        public static string MXInDbTypeToString(MXInDbType InDb)
        {
            switch (InDb)
            {
                case MXInDbType.SingleASIInDb :
                    return "Single ASI Input DB";
                case MXInDbType.SingleASIInOut :
                    return "Single ASI Input - ASI Output DB";
                case MXInDbType.FastASIInDb :
                    return "Fast ASI Input DB";
                case MXInDbType.DualASIInDb :
                    return "Dual ASI Input DB";
                case MXInDbType.E3InDb :
                    return "E3 Input DB";
                case MXInDbType.DS3InDb :
                    return "DS3 Input DB";
                case MXInDbType.QPSKInDb :
                    return "QPSK Input DB";
                default :
                    return "Unknown Input DB Type";
            }
        }
    }
}
