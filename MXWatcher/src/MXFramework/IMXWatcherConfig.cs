/*
 * Configuration contract with lifecycle calls InitConfig and SaveConfiguration, settings exposed
 * as properties, and conversions between uint and decimal-or-hex strings. The startup connection
 * is held through a getter and setter method pair rather than a property. ServiceControlType is a
 * separate three-value enum.
 */
namespace MXFramework
{
    public interface IMXWatcherConfig
    {
        void InitConfig();
        void SaveConfiguration();
        string DecToStringHexOrDec(uint Number);
        /// <summary>
        /// This method returns uint, despite the Int in its name.
        /// </summary>
        uint StringHexOrDecToInt(string Number);

        bool IsDec { get; set; }
        bool LogQPSK { get; set; }
        bool LogErrors { get; set; }
        bool Redundancy { get; set; }
        string VerFilePath { get; set; }
        bool PopupBars { get; set; }
        bool Identified { get; set; }
        string Password { get; set; }
        /// <summary>
        /// Logo and the two file names are read-only to callers.
        /// </summary>
        string Logo { get; }
        StartupConnectionType GetStartupConnection();
        void SetStartupConnection(StartupConnectionType StartupConnection);
        int TimeToUnitCheckStatus { get; set; }
        string GroupsFileName { get; }
        string RedundancyFileName { get; }

        void SelectLocalHostIP();
        /// <summary>
        /// LocalIPAddress has only a getter, so callers change it only through SelectLocalHostIP.
        /// </summary>
        string LocalIPAddress { get; }


    }


    public enum ServiceControlType
    {
        Service,
        ServiceByPID,
        Manual
    }

}
