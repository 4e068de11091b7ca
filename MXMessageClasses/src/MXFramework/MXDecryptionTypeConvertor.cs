using System;

namespace MXFramework
{
    /// <summary>
    /// A helper class that manage encryption types.
    /// </summary>
    public class MXDecryptionTypeConvertor
    {
        /// <summary>
        /// Translate an integer into a member of the MXFrameWork.MXDecryptionType enum.
        /// </summary>
        /// <param name="num">The MXDecryptionType number to translate.</param>
        /// <returns>The member which correspond to the param num value.</returns>
        public static MXDecryptionType IntToMXDecryptionType(int num)
        {
            // Zero is not a decryption code here and gives Unknown.
            switch (num)
            {
                case 1:
                    return MXDecryptionType.CAMDec;
                case 2:
                    return MXDecryptionType.NDSDec;
                default:
                    return MXDecryptionType.Unknown;
            }
        }

        /// <summary>
        ///Translate each member of the enum MXFrameWork.MXDecryptionType into a string.
        /// </summary>
        /// <param name="Decryption">The member to translate.</param>
        /// <returns>The string which correspond to the param Decryption.</returns>
        public static string MXDecryptionTypeToString(MXDecryptionType Decryption)
        {
            switch (Decryption)
            {
                case MXDecryptionType.CAMDec :
                    return "CAM Decryption Model";
                case MXDecryptionType.NDSDec :
                    return "NDS Proprietary Interface";
                default :
                    return "Unknown Decryption Type";
            }
        }
    }
}
