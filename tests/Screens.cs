using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MXFramework;

namespace MXWatcher.Tests
{
    /// <summary>
    /// The screens that MXUIDealer picks for a connected unit, in a shown window with a tab per
    /// screen, as the main window shows them.
    /// </summary>
    public static class Screens
    {
        private static readonly Dictionary<MXUnit, TabControl> Tabs = new Dictionary<MXUnit, TabControl>();
        private static readonly Dictionary<MXUnit, UserControl> ConfigForms = new Dictionary<MXUnit, UserControl>();

        /// <summary>
        /// The configuration form of the unit, or the screen of type T (after Skip others) with
        /// its tab selected.
        /// </summary>
        public static T Of<T>(MXUnit Unit, int Skip = 0) where T : Control
        {
            if (!Tabs.ContainsKey(Unit))
            {
                System.Drawing.Size Size;
                UserControl ConfigForm;
                Form Window = new Form();
                Window.Size = new System.Drawing.Size(800, 600);
                Stimulsoft.Controls.StiTabControl Pages = new Stimulsoft.Controls.StiTabControl();
                Pages.Dock = DockStyle.Fill;
                Pages.Controls.AddRange(new MXUIDealer().DealUI(Unit.SaveToConfigDataPack(), out Size).CreateTabPages(Unit, out ConfigForm, null));
                Window.Controls.Add(Pages);
                Window.Show();
                Tabs[Unit] = Pages;
                ConfigForms[Unit] = ConfigForm;
            }
            if (ConfigForms[Unit] is T)
                return (T)(Control)ConfigForms[Unit];
            T Found = Tabs[Unit].TabPages.Cast<TabPage>().SelectMany(Page => Page.Controls.OfType<T>()).Skip(Skip).First();
            Tabs[Unit].SelectedTab = (TabPage)Found.Parent;
            return Found;
        }

        /// <summary>
        /// Reloads a screen from its unit, as selecting its tab does.
        /// </summary>
        public static void Reload(object Screen)
        {
            Screen.GetType().GetMethod("GotSelected").Invoke(Screen, null);
        }

        public static string Text(Control Form, string Name)
        {
            return Form.Controls.Find(Name, true)[0].Text;
        }

        /// <summary>
        /// The last shown form of a type.
        /// </summary>
        public static Form Opened(string TypeName)
        {
            return Application.OpenForms.Cast<Form>().Last(f => f.GetType().Name == TypeName && f.Visible);
        }
    }
}
