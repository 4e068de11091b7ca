using System;

namespace MXMessageClasses.DataPacks
{
    /// <summary>
    /// Base of the MX1_2 and MX4_16 decoder info packs, the items of MXDecoderInfoCollection.
    /// </summary>
    public class MXDecoderInfoDataPack
    {
        public MXDecoderInfoDataPack()
        {
        }
    }
}
