// Stand-in for the third-party library Stimulsoft.Controls, written from this program's calls.
// Each control is the WinForms control it behaves like, so events and behaviour come from
// WinForms; only the members WinForms lacks are added.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Controls
{
    public class StiButton : Button { }

    public class StiCheckBox : CheckBox { }

    public class StiComboBox : ComboBox { }

    public class StiTextBox : TextBox { }

    public class StiListBox : ListBox { }

    public class StiNumericUpDown : NumericUpDown { }

    public class StiRadioButton : RadioButton
    {
        public bool Flat
        {
            get { return FlatStyle == FlatStyle.Flat; }
            set { FlatStyle = value ? FlatStyle.Flat : FlatStyle.Standard; }
        }
    }

    public class StiGroupBox : GroupBox
    {
        /// <summary>
        /// The edges of the box's padding, each settable on its own.
        /// </summary>
        public class PaddingEdges
        {
            private readonly Control m_Owner;

            public PaddingEdges(Control Owner)
            {
                m_Owner = Owner;
            }

            public int Top
            {
                get { return m_Owner.Padding.Top; }
                set { Padding P = m_Owner.Padding; P.Top = value; m_Owner.Padding = P; }
            }

            public int Bottom
            {
                get { return m_Owner.Padding.Bottom; }
                set { Padding P = m_Owner.Padding; P.Bottom = value; m_Owner.Padding = P; }
            }

            public int Left
            {
                get { return m_Owner.Padding.Left; }
                set { Padding P = m_Owner.Padding; P.Left = value; m_Owner.Padding = P; }
            }

            public int Right
            {
                get { return m_Owner.Padding.Right; }
                set { Padding P = m_Owner.Padding; P.Right = value; m_Owner.Padding = P; }
            }
        }

        private readonly PaddingEdges m_DockPadding;

        public StiGroupBox()
        {
            m_DockPadding = new PaddingEdges(this);
        }

        /// <summary>
        /// Height kept free under the caption, in pixels.
        /// </summary>
        public int ResHeight { get; set; }

        public PaddingEdges DockPadding
        {
            get { return m_DockPadding; }
        }
    }

    public class StiTabPage : TabPage
    {
        public StiTabPage()
        {
        }

        public StiTabPage(string Text) : base(Text)
        {
        }

        /// <summary>
        /// The menu shown on a right click on the page's title.
        /// </summary>
        public ContextMenu TitleContextMenu { get; set; }
    }

    public class StiTabControl : TabControl
    {
        /// <summary>
        /// Raised when the titles of the pages are clicked.
        /// </summary>
        public event EventHandler TitleClick;

        /// <summary>
        /// Space around the pages (TabControl's own Padding is the space around a title).
        /// </summary>
        public new Padding Padding { get; set; }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            StiTabPage Page = SelectedTab as StiTabPage;
            if (e.Button == MouseButtons.Right && Page != null && Page.TitleContextMenu != null)
                Page.TitleContextMenu.Show(this, e.Location);
            if (TitleClick != null)
                TitleClick(this, e);
        }
    }

    /// <summary>
    /// Draws the menu items it is given with their images from an image list, in its font.
    /// </summary>
    public class StiMenuProvider : Component
    {
        private const int KImageWidth = 20;
        private Font m_Font = SystemFonts.MenuFont;
        private readonly System.Collections.Hashtable m_ImageIndex = new System.Collections.Hashtable();
        private readonly System.Collections.Hashtable m_ImageList = new System.Collections.Hashtable();

        public Font Font
        {
            get { return m_Font; }
            set { m_Font = value; }
        }

        public void SetDraw(MenuItem Item, bool Draw)
        {
            Item.MeasureItem -= MeasureItem;
            Item.DrawItem -= DrawItem;
            Item.OwnerDraw = Draw;
            if (Draw)
            {
                Item.MeasureItem += MeasureItem;
                Item.DrawItem += DrawItem;
            }
        }

        public void SetImageIndex(MenuItem Item, int Index)
        {
            m_ImageIndex[Item] = Index;
        }

        public void SetImageList(MenuItem Item, ImageList Images)
        {
            m_ImageList[Item] = Images;
        }

        private void MeasureItem(object sender, MeasureItemEventArgs e)
        {
            MenuItem Item = (MenuItem)sender;
            SizeF TextSize = e.Graphics.MeasureString(Item.Text.Replace("&", ""), m_Font);
            e.ItemHeight = Item.Text == "-" ? 5 : Math.Max((int)TextSize.Height + 4, 20);
            e.ItemWidth = (int)TextSize.Width + (Item.Parent is MainMenu ? 8 : KImageWidth + 24);
        }

        private void DrawItem(object sender, DrawItemEventArgs e)
        {
            MenuItem Item = (MenuItem)sender;
            bool Selected = (e.State & DrawItemState.Selected) != 0;
            e.Graphics.FillRectangle(Selected ? SystemBrushes.Highlight : SystemBrushes.Menu, e.Bounds);
            if (Item.Text == "-")
            {
                int Y = e.Bounds.Top + e.Bounds.Height / 2;
                e.Graphics.DrawLine(SystemPens.ControlDark, e.Bounds.Left + KImageWidth, Y, e.Bounds.Right, Y);
                return;
            }
            int TextLeft = e.Bounds.Left + 2;
            if (!(Item.Parent is MainMenu))
            {
                ImageList Images = m_ImageList[Item] as ImageList;
                int Index = m_ImageIndex[Item] == null ? -1 : (int)m_ImageIndex[Item];
                if (Images != null && Index >= 0 && Index < Images.Images.Count)
                    e.Graphics.DrawImage(Images.Images[Index], e.Bounds.Left + 2, e.Bounds.Top + (e.Bounds.Height - Images.ImageSize.Height) / 2);
                TextLeft += KImageWidth;
            }
            Color TextColor = !Item.Enabled ? SystemColors.GrayText : Selected ? SystemColors.HighlightText : SystemColors.MenuText;
            using (Brush TextBrush = new SolidBrush(TextColor))
            using (StringFormat Format = new StringFormat(StringFormatFlags.NoWrap))
            {
                Format.LineAlignment = StringAlignment.Center;
                Format.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
                e.Graphics.DrawString(Item.Text, m_Font, TextBrush, new RectangleF(TextLeft, e.Bounds.Top, e.Bounds.Right - TextLeft, e.Bounds.Height), Format);
            }
        }
    }
}
