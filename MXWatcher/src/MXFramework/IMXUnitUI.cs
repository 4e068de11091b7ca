/*
 * Contract that returns Stimulsoft tab pages for a given MXUnit and hands back a configuration
 * UserControl through an out parameter.
 */
using System.Windows.Forms;
using Stimulsoft.Controls;

namespace MXFramework
{
    public interface IMXUnitUI
    {
        StiTabPage[] CreateTabPages(MXUnit ForUnit, out UserControl ConfigForm, IConnectionLossHandler ConnectionLossHandler);
    }
}
