// Stand-in for the third-party library Rilling.Common.UI.Forms (BalloonWindow), written from this
// program's calls: a borderless window that its subclass fills and that shows at a screen point.
using System.Drawing;
using System.Windows.Forms;

namespace Rilling.Common.UI.Forms
{
    public class BalloonWindow : Form
    {
        public BalloonWindow()
        {
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
        }

        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }

        /// <summary>
        /// Shows the balloon with its top left corner at the given screen point.
        /// </summary>
        public void Show(Point Location)
        {
            this.Location = Location;
            Show();
        }
    }
}

namespace BalloonWindow
{
    // The program imports this namespace of the library; it uses none of its types.
    internal class Namespace
    {
    }
}
