namespace MXFramework
{
    /// <summary>
    /// Converts MXTTXCCType to and from the codes 0 to 4. The named types round-trip exactly, but
    /// the two methods treat unmatched values differently.
    /// </summary>
    public class MXTTXCCTypeConvertor
    {
        #region MXTTXCCType stuff

        public static int MXTTXCCTypeToInt(MXTTXCCType TTXCCType)
        {
            switch (TTXCCType)
            {
                case MXTTXCCType.TTXOFF:
                    return 0;
                case MXTTXCCType.TTXON:
                    return 1;
                case MXTTXCCType.CCOFF:
                    return 2;
                case MXTTXCCType.ATSC:
                    return 3;
                case MXTTXCCType.DVS157:
                    return 4;
                // Unknown or any unlisted member returns 0, the same code as TTXOFF. For example,
                // Unknown becomes 0 and reads back as TTXOFF.
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Codes 0 to 4 map to the named types in order. For example, 3 gives ATSC, while any code
        /// above 4 gives Unknown.
        /// </summary>
        public static MXTTXCCType IntToMXTTXCCType(uint TTXCCType)
        {
            switch (TTXCCType)
            {
                case 0:
                    return MXTTXCCType.TTXOFF;
                case 1:
                    return MXTTXCCType.TTXON;
                case 2:
                    return MXTTXCCType.CCOFF;
                case 3:
                    return MXTTXCCType.ATSC;
                case 4:
                    return MXTTXCCType.DVS157;
                default:
                    return MXTTXCCType.Unknown;
            }
        }
        #endregion
    }
}
