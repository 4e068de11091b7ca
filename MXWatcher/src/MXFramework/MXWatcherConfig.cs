/*
 * MXWatcherConfigGetter hands out one shared MXWatcherConfig through IMXWatcherConfig. It creates
 * that object on the first call, while the static instance counter is still zero. InitConfig fills
 * the object with built-in defaults and then overlays any values found in Config.xml in the
 * working directory. SaveConfiguration writes the current values back to that file as named items
 * under a "File" root. The class also converts numbers between uint and text, in decimal or hex
 * depending on IsDec. When no local IP is set, it asks the user to pick one in a dialog.
 */
using System;
using System.Collections.Generic;
using BasicDataNode;
using System.IO;
using MXFramework;
using System.Net;
using System.Windows.Forms;

namespace MXFramework
{
    public class MXWatcherConfigGetter
    {
        static IMXWatcherConfig m_Config;

        /// <summary>
        /// Relies on the constructor incrementing ConfigInstancesCount. The first call sees 0 and
        /// creates the instance; later calls see 1 and return the stored one. If an MXWatcherConfig
        /// was built elsewhere first, this returns null.
        /// </summary>
        public static IMXWatcherConfig GetConfig()
        {
            if (MXWatcherConfig.ConfigInstancesCount == 0)
                m_Config = new MXWatcherConfig();
            return m_Config;
        }
    }

    class MXWatcherConfig : IMXWatcherConfig, IDisposable
    {
        /// <summary>
        /// Incremented on each construction; the constructor refuses to run while it is non-zero.
        /// </summary>
        public static int ConfigInstancesCount = 0;

        /// <summary>
        /// The K constants are the item names in the XML file, so renaming one stops existing files
        /// from supplying that value.
        /// </summary>
        const string KConfigFileName = "Config.xml";

        const string KDefaultLocalIPAddressName = "DefaultLocalIPAddress";

        const string KGroupsFileNameName = "GroupsFileName";

        const string KStartupConnection = "StartupConnection";

        const string KMoveToNextUnitTime = "MoveToNextUnitTime";

        const string KDecOrHex = "DecOrHex";

        const string KLogErrors = "LogErrors";    

        const string KRedundancy = "Redundancy";

        const string KVerFilePath = "VerFilePath";

        const string KPopupBars = "PopupBars";

        const string KLogQPSKStatus = "LogQPSKStatus";

        const string KPS = "KPS";

        const string KLogo = "Logo";


	    /// <summary>
	    /// Read and written under the MoveToNextUnitTime item; the default is 10000.
	    /// </summary>
	    int m_TimeToUnitCheckStatus;	
	    
        string m_DefaultLocalIPAddress;	
	    
        string m_GroupsFileName;

        StartupConnectionType m_StartupConnection;

        /// <summary>
        /// True means numbers are shown and parsed as decimal; false means hex with a "0x" prefix.
        /// </summary>
        bool m_IsDec;

        bool m_LogErrors;

        string m_RedundancyFileName;

        bool m_Redundancy;

        string m_VerFilePath;

        bool m_PopupBars;

        bool m_LogQPSKStatus;

        bool m_Identified = false;

        string m_Password;

        string m_Logo;

        public MXWatcherConfig()
        {
            if (ConfigInstancesCount != 0)
                throw new Exception("Can only create 1 instance of MXWatchManager!");
            ConfigInstancesCount++;           
        }
        //////////////////////Properties////////////////////////
        public int TimeToUnitCheckStatus
        {
            get { return m_TimeToUnitCheckStatus; }
            set { m_TimeToUnitCheckStatus = value; }
        }
        //Private Methods
        private void LoadDefaultConfigVarsValues()
        {
            // These defaults stand unless LoadConfigFile overrides them. A null local IP makes
            // LocalIPAddress prompt the user.
            m_DefaultLocalIPAddress = null;

            // Paths are built from the working directory at the time InitConfig runs.
            m_GroupsFileName = Directory.GetCurrentDirectory() + "\\Groups.xml";

            m_RedundancyFileName = Directory.GetCurrentDirectory() + "\\Redundancy.xml";

            m_StartupConnection = StartupConnectionType.ConnectNon;

            m_TimeToUnitCheckStatus = 10000;

            m_IsDec = false;

            m_LogErrors = false;

            m_Redundancy = false;

            m_VerFilePath = "";

            m_PopupBars = false;

            m_LogErrors = false;

            // Stored already encrypted. SaveConfiguration writes m_Password unchanged, so the PS
            // item holds this encrypted form.
            m_Password = MXPasswordManager.Encrypt("admin","ENCRYPTION_KEY");

            m_Logo = "NO LOGO";
        }

        private void LoadConfigFile()
        {
            // When Config.xml is absent, every default set just before stays in place.
            string CurrentDir = Directory.GetCurrentDirectory() + "\\"+KConfigFileName;
            if (File.Exists(CurrentDir))
            {
                LoadConfigFile(CurrentDir);     
            }
        }

        private void LoadConfigFile(string ConfigFileName)
        {
            DataNodeFolder ConfigNode = new DataNodeFolder(ConfigFileName);

            string LocalIP = ConfigNode.GetValueOfSubItem(KDefaultLocalIPAddressName);
            if (LocalIP != null)
                m_DefaultLocalIPAddress = LocalIP;
            
            // Convert.ToInt32 turns null into 0 and throws FormatException on non-numeric text.
            // Any integer is cast into the enum without a range check.
            StartupConnectionType StartupConnectionType = (StartupConnectionType)Convert.ToInt32(ConfigNode.GetValueOfSubItem(KStartupConnection));
            m_StartupConnection = StartupConnectionType;

            string TimeForCheck = ConfigNode.GetValueOfSubItem(KMoveToNextUnitTime);
            // Only an empty string keeps the default; for example, "5000" sets 5000.
            if (TimeForCheck != "")
            {
                int TimeForCheckInt = Convert.ToInt32(TimeForCheck);
                m_TimeToUnitCheckStatus = TimeForCheckInt;
            }
            string DecOrHex = ConfigNode.GetValueOfSubItem(KDecOrHex);
            // Overwritten unconditionally. Convert.ToBoolean reads "True" or "False" in any case,
            // turns null into false, and throws FormatException on "" or other text.
            m_IsDec = Convert.ToBoolean(DecOrHex);

            string LogErrors = ConfigNode.GetValueOfSubItem(KLogErrors);
            if (LogErrors != "")
                m_LogErrors = Convert.ToBoolean(LogErrors);

            string Redundancy = ConfigNode.GetValueOfSubItem(KRedundancy);
            m_Redundancy =  Convert.ToBoolean(Redundancy);

            // Replaced even when the item is missing, so the default "" can become whatever the
            // lookup returns.
            m_VerFilePath = ConfigNode.GetValueOfSubItem(KVerFilePath);

            string PopupBars = ConfigNode.GetValueOfSubItem(KPopupBars);
            m_PopupBars = Convert.ToBoolean(PopupBars);

            string LogQPSKStatus = ConfigNode.GetValueOfSubItem(KLogQPSKStatus);
            m_LogQPSKStatus = Convert.ToBoolean(LogQPSKStatus);

            string Password = ConfigNode.GetValueOfSubItem(KPS);
            // A null or empty PS item keeps the encrypted default password.
            if ((Password != "") && (Password != null)) 
                m_Password = Password;

            string Logo = ConfigNode.GetValueOfSubItem(KLogo);
            if ((Logo != "") && (Logo != null))
            {
                m_Logo = Logo;
            }
        }
        
        private string Remove0x(string HexaString)
        {
            // Drops the first two characters, so "0x1F" becomes "1F". The caller has already
            // checked that the length is over 1.
            return HexaString.Remove(0, 2);

        }
        //Converts string that can be in Hexa or Dec format to uint
        public uint StringHexOrDecToInt(string Number)
        {
            if (m_IsDec)
            {
                return Convert.ToUInt32(Number);  
            }
            else
            {
                if (Number.Length > 1)
                {
                    // Only a lowercase 'x' at index 1 counts as a prefix. "0x1F" becomes "1F" and
                    // parses to 31, "1F" also gives 31, and "A" gives 10. Bad hex digits throw
                    // FormatException, and values above 0xFFFFFFFF throw OverflowException.
                    if (Number[1] == 'x')
                        return Convert.ToUInt32(Remove0x(Number), 16);
                    else
                        return Convert.ToUInt32(Number, 16);
                }
                else
                   return Convert.ToUInt32(Number, 16);
            }
        }
        //Converts uint to string that can be in Hexa or Dec format
        public string DecToStringHexOrDec(uint Number)
        {
            if (m_IsDec)
            {
                return Convert.ToString(Number);
            }
            else
            {
                // 31 becomes "0x1F", the prefix that StringHexOrDecToInt strips, so hex output
                // parses back to the same number.
                return "0x" + Convert.ToString(Number, 16).ToUpper();
            }

        }
        //Is Dec or Hex
        public bool IsDec
        {
            get { return m_IsDec; }
            set { m_IsDec = value; }
        }
        //Echo errors to main window
        public bool LogErrors
        {
            get { return m_LogErrors; }
            set { m_LogErrors = value; }
        }
        //Should we use redundancy
        public bool Redundancy
        {
            get { return m_Redundancy; }
            set { m_Redundancy = value; }
        }

        public bool LogQPSK
        {
            get { return m_LogQPSKStatus; }
            set { m_LogQPSKStatus = value; }
        }

        public string Password
        {
            get { return m_Password; }
            set { m_Password = value; }
        }

        public string Logo
        {
            get { return m_Logo; }
        }

        public bool Identified
        {
            get { return m_Identified; }
            set { m_Identified = value; }
        }
        //Startup Connection
        public StartupConnectionType GetStartupConnection()
        {
            return m_StartupConnection;
        }

        public void SetStartupConnection(StartupConnectionType StartupConnection)
        {
            m_StartupConnection = StartupConnection;
        }

        /// <summary>
        /// Defaults must come first so the file only needs the items it overrides. Until this runs,
        /// fields hold 0, null or false.
        /// </summary>
        public void InitConfig()
        {
            LoadDefaultConfigVarsValues();
            LoadConfigFile();
        }
        //Saves all configuration information to file.
        public void SaveConfiguration()
        {
            // The local IP is written only when set, so a later load leaves it null and the user
            // is asked again.
            DataNodeFolder SaveNode = new DataNodeFolder("File",new DataNodeFolderCollection(), new DataNodeItemCollection());
            if (m_DefaultLocalIPAddress != null)
                SaveNode.AddSubItem(new DataNodeItem(KDefaultLocalIPAddressName, m_DefaultLocalIPAddress));

            SaveNode.AddSubItem(new DataNodeItem(KGroupsFileNameName, m_GroupsFileName));

            // The enum is stored as its integer value, matching the Convert.ToInt32 on load. The
            // flags below are stored as "True" or "False", which Convert.ToBoolean reads back.
            SaveNode.AddSubItem(new DataNodeItem(KStartupConnection, (((int)m_StartupConnection)).ToString()));

            SaveNode.AddSubItem(new DataNodeItem(KMoveToNextUnitTime, m_TimeToUnitCheckStatus.ToString()));

            SaveNode.AddSubItem(new DataNodeItem(KDecOrHex, m_IsDec.ToString()));

            SaveNode.AddSubItem(new DataNodeItem(KLogErrors, m_LogErrors.ToString()));

            SaveNode.AddSubItem(new DataNodeItem(KRedundancy, m_Redundancy.ToString()));

            SaveNode.AddSubItem(new DataNodeItem(KVerFilePath, m_VerFilePath));     
      
            SaveNode.AddSubItem(new DataNodeItem(KLogQPSKStatus, m_LogQPSKStatus.ToString()));

            SaveNode.AddSubItem(new DataNodeItem(KPopupBars, m_PopupBars.ToString()));
      
            SaveNode.AddSubItem(new DataNodeItem(KPS, m_Password));

            SaveNode.AddSubItem(new DataNodeItem(KLogo, m_Logo));
            

            // Overwrites the same working-directory path that LoadConfigFile() checks.
            SaveNode.SaveToXMLFile(Directory.GetCurrentDirectory() + "\\" + KConfigFileName);           
        }

        public string GroupsFileName
        {
            get { return m_GroupsFileName; }
        }

        public string RedundancyFileName
        {
            get { return m_RedundancyFileName; }
        }

        public string VerFilePath
        {
            get { return m_VerFilePath; }
            set { m_VerFilePath = value; }
        }

        public bool PopupBars
        {
            get { return m_PopupBars; }
            set { m_PopupBars = value; }
        }
        //Select local host ip address for connection up MDM
        public void SelectLocalHostIP()
        {
            // Every local address is turned into text for the dialog, and the current choice is
            // passed along with them.
            IPAddress[] IPaddresses = MXCommunicator.GetAllLocalIPAddresses();
            string[] strIPaddresses = new string[IPaddresses.Length];
            for (int i = 0; i < IPaddresses.Length; i++)
                strIPaddresses[i] = IPaddresses[i].ToString();
            using (USelectLocalIPForm frmSelect = new USelectLocalIPForm(strIPaddresses, m_DefaultLocalIPAddress))
            {
                // Only OK changes the address; any other result keeps the previous value.
                if (frmSelect.ShowDialog() == DialogResult.OK)
                    m_DefaultLocalIPAddress = frmSelect.SelectedIPAddress;
            }
        }

        public string LocalIPAddress
        {
            // The dialog keeps reopening until an address is chosen, so the first read can block
            // on user input.
            get
            {
                //must not be null!
                while (m_DefaultLocalIPAddress == null)
                    SelectLocalHostIP();
                return m_DefaultLocalIPAddress;
            }
        }

        public void Dispose()
        {
 
        }
    }

    
    
}
