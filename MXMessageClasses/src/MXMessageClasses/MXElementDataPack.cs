/*
 * Groups one service's element collection with its decoder number and service ID.
 */
using MXFramework;
using MXMessageClasses.DataPacks;

namespace MXMessageClasses
{
    public class MXElementDataPack
    {
        public int DecoderNumber;
        public int ServiceID;
        public MXElementCollection Elements = new MXElementCollection();
    }

    
    
}
