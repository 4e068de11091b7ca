/*
 * Status data for an MX1.2 card: a download status, a fixed table of alarm descriptors with a
 * counter, and one refresh flag for each unit section.
 */
using MXMessageClasses;
using MXFramework;

namespace MXMessageClasses.DataPacks
{
    public class AlarmDescr
    {
        public MX1_2_AlarmType alarmType;
        public MX1_2_CompAlarmType CompAlarmType;
        public bool alarmStatus;
    }

    public class MX1_2_StatusDataPack : MXStatusDataPack
    {
        public int AlarmsCounter;
        public MX1_2_DownStat DownloadStatus;
        public AlarmDescr[] AlarmsTable;

        public bool InputRefresh;
        public bool CAMRefresh;
        public bool DecoderRefresh;
        public bool VideoRefresh;
        public bool AudioRefresh;
        public bool DisplayRefresh;
        public bool MCDRefresh;
        public bool TSOutRefresh;
        public bool BISSRefresh;
        public bool PIDFilteringRefresh;
        public bool BoardRefresh;
        public bool PrivateDataRefresh;
        public bool ModulatorRefresh;
        public bool IPOutputRefresh;

        public MX1_2_StatusDataPack()
        {
            // All entries are created up front, so they can be filled by index without null
            // checks. The table length stays 40 whatever AlarmsCounter holds.
            AlarmsTable = new AlarmDescr[40]; // Allocating MXStatusAlarmListMaxSize
            for (int i = 0; i < 40; i++)
                AlarmsTable[i] = new AlarmDescr();
        }
    }
}
