namespace MXFramework
{
    /// <summary>
    /// Converts MXQuadType to and from the integers 0 to 2. OFF is 0, and -1 or Unknown flags
    /// anything else.
    /// </summary>
    public class MXQuadTypeConvertor
    {
        public static int MXQuadTypeToInt(MXQuadType QuadType)
        {
            switch (QuadType)
            {
                case MXQuadType.OFF:
                    return 0;
                case MXQuadType.PAL:
                    return 1;
                case MXQuadType.NTSC:
                    return 2;
                // Any member other than the three listed, including Unknown, returns -1.
                default:
                    return -1;
            }
        }

        /// <summary>
        /// Only 0 to 2 map to named types. For example, 1 gives PAL and -1 gives Unknown.
        /// </summary>
        public static MXQuadType IntToMXQuadType(int QuadType)
        {
            switch (QuadType)
            {
                case 0:
                    return MXQuadType.OFF;
                case 1:
                    return MXQuadType.PAL;
                case 2:
                    return MXQuadType.NTSC;
                default:
                    return MXQuadType.Unknown;
            }
        }
    }
}
