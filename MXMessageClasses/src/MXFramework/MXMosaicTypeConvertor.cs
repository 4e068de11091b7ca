namespace MXFramework
{
    /// <summary>
    /// Converts MXMosaicType to and from the integers 0 to 2, and uses -1 and Unknown as the
    /// failure values of each direction.
    /// </summary>
    public class MXMosaicTypeConvertor
    {
        public static int MXMosaicTypeToInt(MXMosaicType MosaicType)
        {
            switch (MosaicType)
            {
                case MXMosaicType.OFF:
                    return 0;
                case MXMosaicType.Quad:
                    return 1;
                case MXMosaicType.Mosiac:
                    return 2;
                // Unknown or any unlisted member returns -1.
                default:
                    return -1;
            }
        }

        /// <summary>
        /// For example, 2 gives MXMosaicType.Mosiac. Any number outside 0 to 2 gives Unknown.
        /// </summary>
        public static MXMosaicType IntToMXMosaicType(int MosaicType)
        {
            switch (MosaicType)
            {
                case 0:
                    return MXMosaicType.OFF;
                case 1:
                    return MXMosaicType.Quad;
                case 2:
                    return MXMosaicType.Mosiac;
                default:
                    return MXMosaicType.Unknown;
            }
        }
    }
}
