namespace MXFramework
{
    /// <summary>
    /// Converts MXScreenType to and from the integers 0 to 6. The two methods use the same table,
    /// so every named screen layout round-trips. Unknown on one side and -1 on the other mark
    /// values that fall outside it.
    /// </summary>
    public class MXScreenTypeConvertor
    {

        /// <summary>
        /// Integer to MXScreentType
        /// </summary>
        public static MXScreenType IntToMXScreenType(int ScreenType)
        {
            // Codes go Normal, then the PAL and NTSC variants of quad, 16-channel and 10-channel
            // mosaic in turn. For example, 5 gives Mosaic10ChPAL.
            switch (ScreenType)
            {
                case 0:
                    return MXScreenType.Normal;
                case 1:
                    return MXScreenType.QuadPAL;
                case 2:
                    return MXScreenType.QuadNTSC;
                case 3:
                    return MXScreenType.Mosaic16ChPAL;
                case 4:
                    return MXScreenType.Mosaic16ChNTSC;
                case 5:
                    return MXScreenType.Mosaic10ChPAL;
                case 6:
                    return MXScreenType.Mosaic10ChNTSC;
                // Negative numbers and anything above 6 return Unknown instead of throwing.
                default:
                    return MXScreenType.Unknown;
            }
        }

        /// <summary>
        /// MXScreentType to Int
        /// </summary>
        public static int MXScreenTypeToInt(MXScreenType ScreenType)
        {
            // Keep this table identical to the one above, or a layout will convert to a different
            // code than it was read from.
            switch (ScreenType)
            {
                case MXScreenType.Normal:
                    return 0;
                case MXScreenType.QuadPAL:
                    return 1;
                case MXScreenType.QuadNTSC:
                    return 2;
                case MXScreenType.Mosaic16ChPAL:
                    return 3;
                case MXScreenType.Mosaic16ChNTSC:
                    return 4;
                case MXScreenType.Mosaic10ChPAL:
                    return 5;
                case MXScreenType.Mosaic10ChNTSC:
                    return 6;
                // Unknown or any unlisted member yields -1, which the method above maps back to
                // Unknown.
                default:
                    return -1;
            }
        }

    }
}
