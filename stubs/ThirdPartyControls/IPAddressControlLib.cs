// Stand-in for the third-party library IPAddressControlLib, written from this program's calls:
// a text box that holds a dotted IPv4 address in Text and takes only digits and dots.
using System.Windows.Forms;

namespace IPAddressControlLib
{
    public class IPAddressControl : TextBox
    {
        public IPAddressControl()
        {
            MaxLength = 15;
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && e.KeyChar != '.')
                e.Handled = true;
            base.OnKeyPress(e);
        }
    }
}
