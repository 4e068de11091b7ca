namespace MXFramework
{
    /// <summary>
    /// Converts MXAC3Type to and from numeric codes. The reverse direction accepts an extra code,
    /// so not every number survives a round trip unchanged.
    /// </summary>
    public class MXAC3TypeConvertor
    {

        #region MXAC3Type stuff

        public static int MXAC3TypeToInt(MXAC3Type AC3Type)
        {
            switch (AC3Type)
            {
                case MXAC3Type.PassThrough:
                    return 0;
                case MXAC3Type.DownMX:
                    return 1;
                // Any member without a listed code, such as MXAC3Type.Unknown, returns -1.
                default:
                    return -1;
            }
        }

        /// <summary>
        /// This takes a uint while the method above returns int, so its -1 result has no matching
        /// case here. Codes 0 and 3 both give PassThrough. For example, 3 maps to PassThrough, and
        /// converting that back yields 0.
        /// </summary>
        public static MXAC3Type IntToMXAC3Type(uint AC3Type)
        {
            switch (AC3Type)
            {
                case 0:
                    return MXAC3Type.PassThrough;
                case 1:
                    return MXAC3Type.DownMX;
                case 3:
                    return MXAC3Type.PassThrough;
                default:
                    return MXAC3Type.Unknown;
            }
        }
        #endregion
    }
}
