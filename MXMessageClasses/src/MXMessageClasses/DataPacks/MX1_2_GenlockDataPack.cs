/*
 * Holds a genlock mode plus X and Y offsets as public fields.
 */
using MXFramework;

namespace MXMessageClasses.DataPacks
{
    public class MX1_2_GenlockDataPack
    { 
        public GUI_Genlock_Type Mode;
        public uint XOffset;
        public uint YOffset;
    }
}
