namespace MXFramework
{
    /// <summary>
    /// Converts MXPalNTSCType to and from codes 1 and 2. -1 or Unknown stands for anything else.
    /// </summary>
    public class MXPalNTSCTypeConvertor
    {
        public static int MXPalNTSCTypeToInt(MXPalNTSCType PalNTSC)
        {
            switch (PalNTSC)
            {
                case MXPalNTSCType.PAL:
                    return 1;
                case MXPalNTSCType.NTSC:
                    return 2;
                // Unknown and any unlisted value return -1.
                default:
                    return -1;
            }

        }

        /// <summary>
        /// Takes a uint. For example, 1 gives PAL, while 0 or any larger code gives Unknown.
        /// </summary>
        public static MXPalNTSCType IntToMXPalNTSCType(uint PalNTSC)
        {
            switch (PalNTSC)
            {
                case 1:
                    return MXPalNTSCType.PAL;
                case 2:
                    return MXPalNTSCType.NTSC;
                default:
                    return MXPalNTSCType.Unknown;
            }
        }
    }
}
