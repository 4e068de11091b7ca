namespace MXFramework
{
    /// <summary>
    /// An helper class for MXAC3OrMusicamType.
    /// </summary>
    public class MXAC3OrMusicamConvertor
    {
        /// <summary>
        /// Translate a member of the MXFramework.MXAC3OrMusicamType enum to an int.
        /// </summary>
        /// <param name="AC3OrMusicam">The member to be translated.</param>
        /// <returns>The int that represent the type of the AC3OrMusicam.</returns>
        public static int AC3OrMusicamToInt(MXAC3OrMusicamType AC3OrMusicam)
        {
            // Musicam is 0 and AC3 is 1, so a zero field means Musicam, and Unknown comes back as
            // -1.
            switch (AC3OrMusicam)
            {
                case MXAC3OrMusicamType.Musicam:
                    return 0;
                case MXAC3OrMusicamType.AC3:
                    return 1;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// Translate a number that represent a AC3OrMusicam value to a AC3OrMusicam value.
        /// </summary>
        /// <param name="AC3OrMusicam">The number of the AC3OrMusicam value to translate.</param>
        /// <returns>The member of MXFrameWork.MXAC3OrMusicamType that correspond to the value num.</returns>
        public static MXAC3OrMusicamType IntToAC3OrMusicamType(uint AC3OrMusicam)
        {
            switch (AC3OrMusicam)
            {
                case 0:
                    return MXAC3OrMusicamType.Musicam;
                case 1:
                    return MXAC3OrMusicamType.AC3;
                default:
                    return MXAC3OrMusicamType.Unknown;
            }
        }
    }
}
