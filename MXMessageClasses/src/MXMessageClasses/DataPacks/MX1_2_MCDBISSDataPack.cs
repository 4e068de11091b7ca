/*
 * Holds one channel's descrambling settings as nested plain objects. The single service and each
 * MCD entry carry ten PID slots and one BISS key record. Every nested object and byte array is
 * created up front, so code that reads or fills them right after construction meets no null entry.
 */
using System;
using MXFramework;

namespace MXMessageClasses.DataPacks
{
    /// <summary>
    /// MCD BISS descrambling data of one channel: the single service and the MCD services, all
    /// allocated in the constructor.
    /// </summary>
    public class MX1_2_MCDBISSDataPack
    {
        /// <summary>
        /// MCD records sent after the single service; 8 records fill the 972-byte command.
        /// </summary>
        public const int KMaxDscrMcdList = 8;

        public class GuiPid
        {
            public uint Pid;
            public MXDataType Type;
        }

        public class GuiBissCw
        {
            public byte[] SessionWord = new byte[6];
            public byte[] EncSessWord = new byte[8];
            public MX1_2_ActiveId ActiveIdMode;
            /// <summary>
            /// The key buffers have fixed lengths of 6, 8 and 7 bytes, and anything copied into
            /// them must fit those sizes.
            /// </summary>
            public byte[] ActiveIdValue = new byte[7];
        }

        public class GuiDscrList
        {
            public byte Status;
            public MX1_2_BISSMode EcnrType;
            public uint SrvId;
            public GuiPid[] PidList;
            public GuiBissCw BissCw = new GuiBissCw();
            public byte NumOfEs;

            public GuiDscrList()
            {
                // Each service has exactly ten PID slots, each one filled with its own object.
                PidList = new GuiPid[10];
                for (int i = 0; i < PidList.Length; i++)
                    PidList[i] = new GuiPid();
            }
        }

        #region Variables.

        public byte ChannelId;
        public byte InputSrc;
        public byte Consumer;
        public bool CurrentWorkMode;
        public MX1_2_DscrCapabilities DscrCapabilities;
        public byte MaxDescramblersNum;
        public GuiDscrList DscrSingleService;
        public GuiDscrList[] DscrMcdList;

        #endregion

        public MX1_2_MCDBISSDataPack()
        {
            DscrSingleService = new GuiDscrList();
            // The record count follows KMaxDscrMcdList, so changing that constant changes how many
            // MCD entries exist.
            DscrMcdList = new GuiDscrList[KMaxDscrMcdList];
            for (int i = 0; i < DscrMcdList.Length; i++)
                DscrMcdList[i] = new GuiDscrList();
        }
    }
}
