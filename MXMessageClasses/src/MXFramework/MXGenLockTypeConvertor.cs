namespace MXFramework
{
    /// <summary>
    /// Converts MXGenLockType to and from the numeric codes 1 to 5. Code 0 stands for an unmatched
    /// value, so the two methods are exact inverses for the five named types.
    /// </summary>
    public class MXGenLockTypeConvertor
    {
        public static int MXGenLockTypeToInt(MXGenLockType GenLockType)
        {
            switch (GenLockType)
            {
                case MXGenLockType.OFF:
                    return 1;
                case MXGenLockType.PAL:
                    return 2;
                case MXGenLockType.NTSC:
                    return 3;
                case MXGenLockType.INT_PAL:
                    return 4;
                case MXGenLockType.INT_NTSC:
                     return 5;
                // Unmatched members, such as Unknown, give 0, a code the reverse method maps back
                // to Unknown.
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Codes 1 to 5 map one-to-one onto the named types. For example, 4 gives INT_PAL, and
        /// converting that back gives 4 again; 0 and any code above 5 give Unknown.
        /// </summary>
        public static MXGenLockType IntToMXGenLockType(uint GenLockType)
        {
            switch (GenLockType)
            {
                case 1:
                    return MXGenLockType.OFF;
                case 2:
                    return MXGenLockType.PAL;
                case 3:
                    return MXGenLockType.NTSC;
                case 4:
                    return MXGenLockType.INT_PAL;
                case 5:
                    return MXGenLockType.INT_NTSC;
                default:
                    return MXGenLockType.Unknown;
            }
        }
    }
}
