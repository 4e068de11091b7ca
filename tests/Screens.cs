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

        /// <summary>
        /// The screen of type T (after Skip others) with its tab selected; the configuration form
        /// is on the first tab.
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
                Stimulsoft.Controls.StiTabPage[] UnitPages = new MXUIDealer().DealUI(Unit.SaveToConfigDataPack(), out Size).CreateTabPages(Unit, out ConfigForm, null);
                Pages.Controls.Add(new Stimulsoft.Controls.StiTabPage("Info"));
                Pages.TabPages[0].Controls.Add(ConfigForm);
                Pages.Controls.AddRange(UnitPages);
                Window.Controls.Add(Pages);
                Window.Show();
                Tabs[Unit] = Pages;
            }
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
        /// Answers the next services picker: selects a service by its row and, when given, one
        /// of its streams, then presses OK.
        /// </summary>
        public static void Pick(int Service, int Stream = -1)
        {
            Dialog.Answer<MXServicesForm>(f =>
            {
                Dialog.Field<ListView>(f, "ServicesListView").Items[Service].Selected = true;
                if (Stream >= 0)
                    Dialog.Field<ListView>(f, "ElementsListView").Items[Stream].Selected = true;
            }, "OKButton");
        }

        /// <summary>
        /// Answers the next services picker: selects a service by its row, checks the streams of
        /// the given rows, then presses OK.
        /// </summary>
        public static void PickStreams(int Service, params int[] Streams)
        {
            Dialog.Answer<MXServicesForm>(f =>
            {
                Dialog.Field<ListView>(f, "ServicesListView").Items[Service].Selected = true;
                foreach (int Stream in Streams)
                    Dialog.Field<ListView>(f, "ElementsListView").Items[Stream].Checked = true;
            }, "OKButton");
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
