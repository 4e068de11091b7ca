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
            EmptyGroupTree(MXWatcher.MXWatcherGroups.Groups);
            return Folder;
        }

        /// <summary>
        /// The status poll of each main window a test opened never ends, and polls the group tree
        /// of the program; emptying every group of it, so that a poll part-way through a group
        /// starts that group again and finds it empty, keeps the poll from holding the send lock,
        /// which shows the wait form of the program's sends, during later tests.
        /// </summary>
        public static void EmptyGroupTree(MXFramework.MXGroup Group)
        {
            foreach (MXFramework.MXGroup SubGroup in Group.GroupCollection)
                EmptyGroupTree(SubGroup);
            Group.GroupCollection.Clear();
            while (Group.UnitCollection.Count > 0)
                Group.UnitCollection.RemoveUnitAt(0);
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

        private static readonly System.Collections.Generic.Dictionary<string, MXFramework.MXUnit> Program = new System.Collections.Generic.Dictionary<string, MXFramework.MXUnit>();

        /// <summary>
        /// A unit of the program connected to the stand-in unit of that kind at Address; the
        /// first call for an address connects it, later ones hand on the same unit.
        /// </summary>
        public static MXFramework.MXUnit Connected(string Address, string Kind)
        {
            if (!Program.ContainsKey(Address))
            {
                Start(Address, Kind);
                Program[Address] = new MXFramework.MXUnit(Kind, Address);
                Program[Address].ConnectionInits();
            }
            return Program[Address];
        }
    }

    /// <summary>
    /// Closes main windows in tests.
    /// </summary>
    public static class Window
    {
        /// <summary>
        /// Disposes a main window, which saves the configuration and ends the program's message
        /// loop. The quit it posts is taken here by the loop of a dialog that closes itself, so
        /// that the dialogs of later tests still run.
        /// </summary>
        public static void Close(System.Windows.Forms.Form Form)
        {
            Form.Dispose();
            using (System.Windows.Forms.Form Drain = new System.Windows.Forms.Form())
            {
                Drain.Shown += delegate { Drain.BeginInvoke(new System.Windows.Forms.MethodInvoker(Drain.Close)); };
                Drain.ShowDialog();
            }
            WorkFolder.EmptyGroupTree(MXWatcher.MXWatcherGroups.Groups);
            // Ending the program's message loop disposed its open forms; the wait form that every
            // communicator shares is made anew, as the next start of the program would.
            System.Reflection.FieldInfo WaitForm = typeof(MXFramework.MXCommunicator).GetField("WaitForm", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            if (((System.Windows.Forms.Form)WaitForm.GetValue(null)).IsDisposed)
                WaitForm.SetValue(null, new MXWatcher.UPleaseWaitForm());
        }
    }

    /// <summary>
    /// Answers the next dialog of a type that the code under test opens with ShowDialog: fills it
    /// and clicks one of its buttons, as a user would.
    /// </summary>
    public static class Dialog
    {
        /// <summary>
        /// Clicks the first button of the next message box.
        /// </summary>
        public static void AnswerMessageBox()
        {
            Answer<System.Windows.Forms.Form>(delegate { }, null, "MessageBoxForm");
        }

        public static void Answer<T>(System.Action<T> Fill, string Button, string TypeName = null) where T : System.Windows.Forms.Form
        {
            System.Windows.Forms.Timer Timer = new System.Windows.Forms.Timer();
            Timer.Interval = 50;
            Timer.Tick += delegate
            {
                foreach (System.Windows.Forms.Form Form in System.Windows.Forms.Application.OpenForms)
                    if (Form is T && Form.Visible && (TypeName == null || Form.GetType().Name == TypeName))
                    {
                        Timer.Stop();
                        try
                        {
                            Fill((T)Form);
                        }
                        catch
                        {
                            Form.Close();
                            throw;
                        }
                        foreach (System.Windows.Forms.Control Control in Form.Controls)
                            if (Control is System.Windows.Forms.Button && (Button == null || Control.Name == Button))
                            {
                                ((System.Windows.Forms.Button)Control).PerformClick();
                                return;
                            }
                        ((System.Windows.Forms.Button)Form.Controls.Find(Button, true)[0]).PerformClick();
                        return;
                    }
            };
            Timer.Start();
        }

        /// <summary>
        /// Runs a private handler of a form, as its control would.
        /// </summary>
        public static void Click(object Form, string Handler)
        {
            Form.GetType().GetMethod(Handler, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public)
                .Invoke(Form, new object[] { null, System.EventArgs.Empty });
        }

        /// <summary>
        /// A control of a form held in a field of that name.
        /// </summary>
        public static T Field<T>(object Form, string Name)
        {
            return (T)Form.GetType().GetField(Name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).GetValue(Form);
        }

        /// <summary>
        /// Presses a panel of a panels component with the mouse: a click, or a double click.
        /// </summary>
        public static void Press(PanelsComponent.PanelsComponent Panels, int Panel, bool Double)
        {
            System.Windows.Forms.Control Pressed = Field<System.Windows.Forms.Panel[]>(Panels, "m_Panels")[Panel];
            System.Reflection.BindingFlags Flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
            typeof(System.Windows.Forms.Control).GetMethod("OnMouseDown", Flags).Invoke(Pressed, new object[] { new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.Left, 1, 5, 5, 0) });
            typeof(System.Windows.Forms.Control).GetMethod(Double ? "OnDoubleClick" : "OnClick", Flags).Invoke(Pressed, new object[] { System.EventArgs.Empty });
        }

        /// <summary>
        /// Sets the text of a control of a form, found by its name.
        /// </summary>
        public static void Type(System.Windows.Forms.Form Form, string Control, string Text)
        {
            Form.Controls.Find(Control, true)[0].Text = Text;
        }
    }
}
