using System;
using System.IO;
using Xunit;

// The program keeps its files in the working folder, so the tests that run it run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MXWatcher.Tests
{
    /// <summary>
    /// A new working folder for the program, with the popup bitmaps and a Config.xml that names
    /// the local address and connects nothing at start.
    /// </summary>
    public static class WorkFolder
    {
        public static string Create(string ConfigItems = "")
        {
            string Folder = Path.Combine(Path.GetTempPath(), "mxw-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            foreach (string Bitmap in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.bmp"))
                File.Copy(Bitmap, Path.Combine(Folder, Path.GetFileName(Bitmap)));
            File.WriteAllText(Path.Combine(Folder, "Config.xml"),
                "<File><DefaultLocalIPAddress>127.0.0.1</DefaultLocalIPAddress><StartupConnection>2</StartupConnection>" +
                "<MoveToNextUnitTime>1000</MoveToNextUnitTime><DecOrHex>True</DecOrHex><LogErrors>True</LogErrors>" +
                "<Redundancy>False</Redundancy><PopupBars>False</PopupBars><LogQPSKStatus>False</LogQPSKStatus>" + ConfigItems + "</File>");
            Directory.SetCurrentDirectory(Folder);
            MXFramework.MXWatcherConfigGetter.GetConfig().InitConfig();
            MXFramework.MXLogger.InitLogger();
            return Folder;
        }
    }
}

namespace MXWatcher.Tests
{
    /// <summary>
    /// Stand-in units started in the test process, one per loopback address.
    /// </summary>
    public static class StandIn
    {
        private static readonly System.Collections.Generic.Dictionary<string, MXUnitStandIn.Unit> Units = new System.Collections.Generic.Dictionary<string, MXUnitStandIn.Unit>();

        public static MXUnitStandIn.Unit Start(string Address, string Kind)
        {
            if (!Units.ContainsKey(Address))
            {
                Units[Address] = new MXUnitStandIn.Unit(Kind);
                MXUnitStandIn.Program.Serve(System.Net.IPAddress.Parse(Address), Units[Address]);
            }
            return Units[Address];
        }

        /// <summary>
        /// A unit of the program, connected to a new stand-in unit of that kind.
        /// </summary>
        public static MXFramework.MXUnit Connected(string Address, string Kind)
        {
            Start(Address, Kind);
            MXFramework.MXUnit Unit = new MXFramework.MXUnit(Kind, Address);
            Unit.ConnectionInits();
            return Unit;
        }
    }
}
