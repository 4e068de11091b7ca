namespace MXMessageClasses.DataPacks
{
    /// <summary>
    /// Alarm texts of a unit: the general ones and one list per decoder.
    /// </summary>
    public class MXAlarmDataPack
    {
        public string[] GeneralAlarms;
        public string[][] DecodersAlarms;
    }
}
