using System;

namespace MXFramework
{
    /// <summary> 
    /// An helper class that allow you to convert stream type numbers to real name inside a member of the enum MXOutputType.
    /// </summary>
    public class MXOutputTypeConvertor
    {
        /// <summary>
        /// Translate an int that came out of a Mx Message where there is an output type
        /// to a member of the enum MXOutputType
        /// </summary>
        /// <param name="num"> The int of the OutputType </param>
        /// <returns> the member that corresponding to the type </returns>
        public static MXOutputType IntToMXOutputType(int num)
        {
                // Codes are steps of ten from 30 to 100: 30 to 60 are the four-channel layouts and
                // 70 to 100 the five-channel ones, in the order Only, Quad, Mosaic, QuadMosaic.
                switch (num)
                {
                    case 30:
                        return MXOutputType.Ch4Only;
                    case 40:
                        return MXOutputType.Ch4Quad;
                    case 50:
                        return MXOutputType.Ch4Mosaic;
                    case 60:
                        return MXOutputType.Ch4QuadMosaic;
                    case 70:
                        return MXOutputType.Ch5Only;
                    case 80:
                        return MXOutputType.Ch5Quad;
                    case 90:
                        return MXOutputType.Ch5Mosaic;
                    case 100:
                        return MXOutputType.Ch5QuadMosaic;
                    default:
                        return MXOutputType.Unknown;
                }           
        }

        /// <summary>
        /// Translate a member of the Enum MXOutputType to a string that desc the member.
        /// </summary>
        /// <param name="Output">The member to translate.</param>
        /// <returns>The string that desc t.</returns>
        public static string MXOutputTypeToString(MXOutputType Output)
        {
            // Four-channel layouts put the quad or mosaic on channel 3, and five-channel layouts
            // put it on channel 5.
            switch (Output)
            {
                case MXOutputType.Ch4Only:
                    return "4 Channels Output";
                case MXOutputType.Ch4Quad:
                    return "4 Channels + Quad On Channel 3 Output";
                case MXOutputType.Ch4Mosaic:
                    return "4 Channels + Mosaic On Channel 3 Output";
                case MXOutputType.Ch4QuadMosaic:
                    return "4 Channels + Quad/Mosaic On Ch 3 Output";
                case MXOutputType.Ch5Only:
                    return "5 Channels Output";
                case MXOutputType.Ch5Quad:
                    return "5 Channels + Quad On Channel 5 Output";
                case MXOutputType.Ch5Mosaic:
                    return "5 Channels + Mosaic On Channel 5 Output";
                case MXOutputType.Ch5QuadMosaic:
                    return "5 Channels + Quad/Mosaic On Ch 5 Output";
                default:
                    return "Unknown Output Type";
            }
        }
    }
}
