// Stand-in for the third-party library XPExplorerBar, written from this program's calls: a task
// pane holds expandos, an expando shows a caption over its task items, and a task item is a flat
// button that raises Click.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace XPExplorerBar
{
    public class TaskItem : Button
    {
        public TaskItem()
        {
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.BorderSize = 0;
            TextAlign = ContentAlignment.MiddleLeft;
            ImageAlign = ContentAlignment.MiddleLeft;
            TextImageRelation = TextImageRelation.ImageBeforeText;
            ForeColor = Color.FromArgb(33, 93, 198);
            Cursor = Cursors.Hand;
        }
    }

    public class Expando : Panel, ISupportInitialize
    {
        private const int KCaptionHeight = 25;

        /// <summary>
        /// The controls an expando shows under its caption.
        /// </summary>
        public class ItemCollection
        {
            private readonly Control m_Owner;

            public ItemCollection(Control Owner)
            {
                m_Owner = Owner;
            }

            public void AddRange(Control[] Items)
            {
                m_Owner.Controls.AddRange(Items);
            }
        }

        private readonly ItemCollection m_Items;

        public Expando()
        {
            m_Items = new ItemCollection(this);
            BackColor = Color.FromArgb(214, 223, 247);
            SetStyle(ControlStyles.ResizeRedraw, true);
        }

        public ItemCollection Items
        {
            get { return m_Items; }
        }

        public bool Animate { get; set; }

        public int ExpandedHeight
        {
            get { return Height; }
            set { Height = value; }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle Caption = new Rectangle(0, 0, Width, KCaptionHeight);
            e.Graphics.FillRectangle(Brushes.White, Caption);
            TextRenderer.DrawText(e.Graphics, Text, new Font(Font, FontStyle.Bold), Rectangle.Inflate(Caption, -8, 0), Color.FromArgb(33, 93, 198), TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
        }
    }

    public class TaskPane : Panel, ISupportInitialize
    {
        /// <summary>
        /// The expandos of a pane.
        /// </summary>
        public class ExpandoCollection
        {
            private readonly Control m_Owner;

            public ExpandoCollection(Control Owner)
            {
                m_Owner = Owner;
            }

            public void AddRange(Expando[] Expandos)
            {
                m_Owner.Controls.AddRange(Expandos);
            }
        }

        private readonly ExpandoCollection m_Expandos;

        public TaskPane()
        {
            m_Expandos = new ExpandoCollection(this);
        }

        public ExpandoCollection Expandos
        {
            get { return m_Expandos; }
        }

        /// <summary>
        /// Gives the pane the blue background of the default theme.
        /// </summary>
        public void UseDefaultTheme()
        {
            BackColor = Color.FromArgb(123, 162, 231);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
