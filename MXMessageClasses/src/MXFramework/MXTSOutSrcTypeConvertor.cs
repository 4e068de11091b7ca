namespace MXFramework
{
    /// <summary>
    /// An helper class for MXTSOutSrcType.
    /// </summary>
    public class MXTSOutSrcTypeConvertor
    {
        /// <summary>
        /// Translate a member of the MXFramework.MXTSOutSrcType enum to an int.
        /// </summary>
        /// <param name="TSOutSrc">The member to be translated.</param>
        /// <returns>The int that represent the type of the TSOutSrc.</returns>
        public static int MXTSOutSrcTypeToInt(MXTSOutSrcType TSOutSrc)
        {
            // 0 means unused; 1 to 4 pick decoders 1 to 4 directly, so the decoder number is the
            // code itself; 5 and 6 are the ASI and NIM sources.
            switch (TSOutSrc)
            {                
                case MXTSOutSrcType.UnUsed :
                    return 0;
                case MXTSOutSrcType.TSOutDecoder1 :
                    return 1;
                case MXTSOutSrcType.TSOutDecoder2 :
                    return 2;
                case MXTSOutSrcType.TSOutDecoder3 :
                    return 3;
                case MXTSOutSrcType.TSOutDecoder4 :
                    return 4;
                case MXTSOutSrcType.TSOutASISrc :
                    return 5;
                case MXTSOutSrcType.TSOutNIMSrc :
                    return 6;
                default :
                    return -1;
            }
        }

        /// <summary>
        /// Translate a number that represent a TSOutSrcs value to a TSOutSrc value.
        /// </summary>
        /// <param name="TSOutSrc">The number of the TSOutSrc value to translate.</param>
        /// <returns>The member of MXFrameWork.MXTSOutSrcType that correspond to the value num.</returns>
        public static MXTSOutSrcType IntToMXTSOutSrcType(uint TSOutSrc)
        {
            switch (TSOutSrc)
            {                
                case 0 :
                    return MXTSOutSrcType.UnUsed;
                case 1 :
                    return MXTSOutSrcType.TSOutDecoder1;
                case 2 :
                    return MXTSOutSrcType.TSOutDecoder2;
                case 3 :
                    return MXTSOutSrcType.TSOutDecoder3;
                case 4 :
                    return MXTSOutSrcType.TSOutDecoder4;
                case 5 :
                    return MXTSOutSrcType.TSOutASISrc;
                case 6 :
                    return MXTSOutSrcType.TSOutNIMSrc;
                default :
                    return MXTSOutSrcType.Unknown;
            }
        }
    }
}
