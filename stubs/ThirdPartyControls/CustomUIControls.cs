// Stand-in for the third-party library CustomUIControls (TaskbarNotifier), written from this
// program's calls: a small window at the bottom right of the screen that shows a title and a text
// on its background bitmap for the given times. It may be shown from any thread.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CustomUIControls
{
    public class TaskbarNotifier : Form
    {
        private readonly Timer m_HideTimer = new Timer();
        private Image m_CloseBitmap;
        private Point m_CloseLocation;
        private string m_Title = "";
        private string m_Content = "";

        public TaskbarNotifier()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            TopMost = true;
            StartPosition = FormStartPosition.Manual;
            Size = new Size(150, 120);
            m_HideTimer.Tick += delegate { m_HideTimer.Stop(); Hide(); };
            // The handle belongs to the creating thread, so that Show can be marshalled to it.
            CreateHandle();
        }

        public Rectangle TitleRectangle { get; set; }

        public Rectangle ContentRectangle { get; set; }

        public bool EnableSelectionRectangle { get; set; }

        public bool KeepVisibleOnMousOver { get; set; }

        public bool ContentClickable { get; set; }

        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }

        public void SetBackgroundBitmap(Image Background, Color TransparencyColor)
        {
            BackgroundImage = Background;
            Size = Background.Size;
            TransparencyKey = TransparencyColor;
        }

        public void SetCloseBitmap(Image Close, Color TransparencyColor, Point Location)
        {
            m_CloseBitmap = Close;
            m_CloseLocation = Location;
        }

        /// <summary>
        /// Shows the window for TimeToShow + TimeToStay + TimeToHide milliseconds.
        /// </summary>
        public void Show(string Title, string Content, int TimeToShow, int TimeToStay, int TimeToHide)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(delegate { Show(Title, Content, TimeToShow, TimeToStay, TimeToHide); }));
                return;
            }
            m_Title = Title;
            m_Content = Content;
            Rectangle Area = Screen.PrimaryScreen.WorkingArea;
            Location = new Point(Area.Right - Width, Area.Bottom - Height);
            Show();
            Invalidate();
            m_HideTimer.Stop();
            m_HideTimer.Interval = Math.Max(1, TimeToShow + TimeToStay + TimeToHide);
            m_HideTimer.Start();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (m_CloseBitmap != null)
                e.Graphics.DrawImage(m_CloseBitmap, m_CloseLocation);
            TextRenderer.DrawText(e.Graphics, m_Title, new Font(Font, FontStyle.Bold), TitleRectangle, Color.Black, TextFormatFlags.Left | TextFormatFlags.WordBreak);
            TextRenderer.DrawText(e.Graphics, m_Content, Font, ContentRectangle, Color.Black, TextFormatFlags.Left | TextFormatFlags.WordBreak);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (m_CloseBitmap != null && new Rectangle(m_CloseLocation, m_CloseBitmap.Size).Contains(e.Location))
                Hide();
        }
    }
}
