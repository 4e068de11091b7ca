// Stand-in for the third-party library ChartControl, written from this program's calls: a line
// chart of the values it is given, two pixels apart, on a scale from Minimum to Maximum in units
// of value times ValueMultiplier.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace ChartControl
{
    public enum ChartControlOpenType
    {
        Live,
        RecordsTimeComp
    }

    public class UserControl1 : UserControl
    {
        private const int KStep = 2;
        private readonly ArrayList m_Values = new ArrayList();
        private readonly ChartControlOpenType m_OpenType;
        private int m_ValueMultiplier = 1;

        public UserControl1() : this(ChartControlOpenType.Live)
        {
        }

        public UserControl1(ChartControlOpenType OpenType)
        {
            m_OpenType = OpenType;
            Minimum = -300;
            Maximum = 300;
            BackColor = Color.Black;
            DoubleBuffered = true;
            ResizeRedraw = true;
        }

        public int ValueMultiplier
        {
            get { return m_ValueMultiplier; }
            set { m_ValueMultiplier = value; Invalidate(); }
        }

        public int Minimum { get; set; }

        public int Maximum { get; set; }

        /// <summary>
        /// Adds a value at the right; a live chart drops the values that no longer fit.
        /// </summary>
        public void AddValue(float Value)
        {
            m_Values.Add(Value);
            if (m_OpenType == ChartControlOpenType.Live)
                while (m_Values.Count > Math.Max(1, Width / KStep))
                    m_Values.RemoveAt(0);
            Invalidate();
        }

        /// <summary>
        /// Shows these values instead of the ones held; each may be any boxed number.
        /// </summary>
        public void LoadFromValues(ArrayList Values)
        {
            m_Values.Clear();
            foreach (object Value in Values)
                m_Values.Add(Convert.ToSingle(Value));
            Invalidate();
        }

        public void ChangeInnerChartControlSize(Size NewSize)
        {
            Size = NewSize;
        }

        private int ToY(float Value)
        {
            float Scaled = Math.Max(Minimum, Math.Min(Maximum, Value * m_ValueMultiplier));
            return (int)((Maximum - Scaled) * (Height - 1) / (float)(Maximum - Minimum));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (Pen Grid = new Pen(Color.DarkGreen))
                e.Graphics.DrawLine(Grid, 0, ToY(0), Width, ToY(0));
            for (int i = 1; i < m_Values.Count; i++)
                e.Graphics.DrawLine(Pens.Lime, (i - 1) * KStep, ToY((float)m_Values[i - 1]), i * KStep, ToY((float)m_Values[i]));
        }
    }
}
