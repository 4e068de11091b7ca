using System;

namespace MXFramework
{
    /// <summary>
    /// An helper class for MXInputType.
    /// </summary>
    public class MXInputTypeConvertor
    {
        /// <summary>
        /// Translate a member of the MXFramework.MXInputType enum to an int.
        /// </summary>
        /// <param name="Input">The member to be translated.</param>
        /// <returns>The int that represent the type of the input.</returns>
        public static int MXInputTypeToInt(MXInputType Input)
        {
            // Code 1 is skipped: UnUsed is 0 and the sources start at 2, and Unknown comes back as
            // -1.
            switch (Input)
            {
                case MXInputType.UnUsed :
                    return 0;
                case MXInputType.ASI1BoardSrc :
                    return 2;
                case MXInputType.ASI2BoardSrc :
                    return 3;
                case MXInputType.Cam1Src :
                    return 4;
                case MXInputType.Cam2Src :
                    return 5;
                case MXInputType.NIMSrc :
                    return 6;
                default :
                    return -1;
            }
        }

        /// <summary>
        /// Translate a number that represent an input type to a MXFramework.MXInputType value.
        /// </summary>
        /// <param name="Input">The number of the input to translate.</param>
        /// <returns>The member of MXFrameWork.MXInputType that correspond to the value Input.</returns>
        public static MXInputType IntToMXInputType(uint Input)
        {
            switch (Input)
            {
                case 0:
                    return MXInputType.UnUsed;
                case 2:
                    return MXInputType.ASI1BoardSrc;
                case 3:
                    return MXInputType.ASI2BoardSrc;
                case 4:
                    return MXInputType.Cam1Src;
                case 5:
                    return MXInputType.Cam2Src;
                case 6:
                    return MXInputType.NIMSrc;
                default:
                    return MXInputType.Unknown;
            }
        }

        /// <summary>
        /// Translate an input type to a string.
        /// </summary>
        /// <param name="Input">A member of the enum MXFramework.MXInputType.</param>
        /// <returns>The string that represent the input type.</returns>
        public static string MXInputTypeToString(MXInputType Input)
        {
            // UnUsed and Unknown both give an empty string, and StringToMXInputType turns that
            // into Unknown, so UnUsed does not survive a round trip through text.
            switch (Input)
            {
                case MXInputType.ASI1BoardSrc:
                    return "ASI 1";
                case MXInputType.ASI2BoardSrc:
                    return "ASI 2";
                case MXInputType.Cam1Src:
                    return "CAM 1";
                case MXInputType.Cam2Src:
                    return "CAM 2";
                case MXInputType.NIMSrc:
                    return "QPSK/QAM";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Translate a string that represent an input type to a MXFramework.MXInputType value.
        /// </summary>
        /// <param name="Input">The string of the input to translate.</param>
        /// <returns>The member of MXFrameWork.MXInputType that correspond to the value Input.</returns>
        public static MXInputType StringToMXInputType(String Input)
        {
            // The match is exact and case-sensitive, so "asi 1" or extra spaces give Unknown;
            // these strings have to stay the same as those in MXInputTypeToString.
            switch (Input)
            {
                case "ASI 1":
                    return MXInputType.ASI1BoardSrc;
                case "ASI 2":
                    return MXInputType.ASI2BoardSrc;
                case "CAM 1":
                    return MXInputType.Cam1Src;
                case "CAM 2":
                    return MXInputType.Cam2Src;
                case "QPSK/QAM":
                    return MXInputType.NIMSrc;
                default:
                    return MXInputType.Unknown;
            }
        }
    }
}
