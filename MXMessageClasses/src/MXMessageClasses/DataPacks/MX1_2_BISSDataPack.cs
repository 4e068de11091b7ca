/*
 * Holds one decoder's BISS settings; the constructor sizes BISS at 16 bytes and ActiveIdValue at
 * 14, though BISSMX1_2_CommandMessage sends only the first 8 and 7 of them.
 */
using System;
using MXFramework;

namespace MXMessageClasses.DataPacks
{
    public class MX1_2_BISSDataPack 
    {
        #region Variables.

        public Byte[] BISS;
        public Byte DecoderId;
        public MX1_2_BISSMode BISSMode;
        public Byte[] ActiveIdValue;
        public MX1_2_ActiveId ActiveId;

        #endregion

        public MX1_2_BISSDataPack()
        {
            BISS = new byte[16];
            ActiveIdValue = new byte[14];
        }
    }
}
