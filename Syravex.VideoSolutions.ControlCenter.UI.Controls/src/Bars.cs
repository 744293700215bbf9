using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Syravex.VideoSolutions.ControlCenter.UI.Controls
{
    /// <summary>
    /// A scale from <see cref="TotalMinimum"/> to <see cref="TotalMaximum"/> on which a range
    /// (<see cref="RangeMinimum"/> to <see cref="RangeMaximum"/>) is chosen by dragging its two
    /// marks.
    /// </summary>
    public class ControlCenterRangeBar : Control
    {
        /// <summary>The direction of the bar.</summary>
        public enum RangeBarOrientation { Horizontal, Vertical }
        /// <summary>Which side the scale is drawn on.</summary>
        public enum TopBottomOrientation { Top, Bottom, Both }
        /// <summary>Handles a change of the range.</summary>
        public delegate void RangeChangedEventHandler(object sender, EventArgs e);

        /// <summary>Raised when the user changed the range.</summary>
        public event RangeChangedEventHandler RangeChanged;

        private int m_totalMin, m_totalMax = 10, m_rangeMin, m_rangeMax = 10;
        private int m_dragging = -1;

        /// <summary>A bar from 0 to 10, all chosen.</summary>
        public ControlCenterRangeBar()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
            DivisionNum = 10;
            HeightOfBar = 8;
            HeightOfMark = 24;
            HeightOfTick = 6;
            InnerColor = Color.DarkGray;
        }

        /// <summary>The least value of the scale.</summary>
        public int TotalMinimum { get { return m_totalMin; } set { m_totalMin = value; Invalidate(); } }
        /// <summary>The greatest value of the scale.</summary>
        public int TotalMaximum { get { return m_totalMax; } set { m_totalMax = value; Invalidate(); } }
        /// <summary>The start of the range chosen.</summary>
        public int RangeMinimum { get { return m_rangeMin; } set { m_rangeMin = value; Invalidate(); } }
        /// <summary>The end of the range chosen.</summary>
        public int RangeMaximum { get { return m_rangeMax; } set { m_rangeMax = value; Invalidate(); } }
        /// <summary>The number of divisions of the scale.</summary>
        public int DivisionNum { get; set; }
        /// <summary>The thickness of the bar.</summary>
        public int HeightOfBar { get; set; }
        /// <summary>The height of the marks.</summary>
        public int HeightOfMark { get; set; }
        /// <summary>The height of the ticks.</summary>
        public int HeightOfTick { get; set; }
        /// <summary>The colour of the range chosen.</summary>
        public Color InnerColor { get; set; }
        /// <summary>Write the range's values beside the marks.</summary>
        public bool AlwaysShowValues { get; set; }
        /// <summary>The direction of the bar (drawn horizontal).</summary>
        public RangeBarOrientation Orientation { get; set; }
        /// <summary>Which side the scale is drawn on.</summary>
        public TopBottomOrientation ScaleOrientation { get; set; }

        private int X(int value)
        {
            int span = Math.Max(1, m_totalMax - m_totalMin);
            return 8 + (int)((long)(Width - 16) * (value - m_totalMin) / span);
        }

        private int Value(int x)
        {
            int span = Math.Max(1, m_totalMax - m_totalMin);
            int value = m_totalMin + (int)Math.Round((double)(x - 8) * span / Math.Max(1, Width - 16));
            return Math.Max(m_totalMin, Math.Min(m_totalMax, value));
        }

        /// <summary>Draws the scale, the bar, the range and its marks.</summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            int y = Height / 2;
            g.FillRectangle(SystemBrushes.ControlDark, X(m_totalMin), y - HeightOfBar / 2, X(m_totalMax) - X(m_totalMin), HeightOfBar);
            using (SolidBrush inner = new SolidBrush(InnerColor))
            {
                g.FillRectangle(inner, X(m_rangeMin), y - HeightOfBar / 2, X(m_rangeMax) - X(m_rangeMin), HeightOfBar);
            }
            int divisions = Math.Max(1, DivisionNum);
            for (int i = 0; i <= divisions; i++)
            {
                int x = 8 + (Width - 16) * i / divisions;
                if (ScaleOrientation != TopBottomOrientation.Bottom) g.DrawLine(SystemPens.ControlText, x, y - HeightOfMark / 2 - HeightOfTick, x, y - HeightOfMark / 2);
                if (ScaleOrientation != TopBottomOrientation.Top) g.DrawLine(SystemPens.ControlText, x, y + HeightOfMark / 2, x, y + HeightOfMark / 2 + HeightOfTick);
            }
            foreach (int value in new[] { m_rangeMin, m_rangeMax })
            {
                Rectangle mark = new Rectangle(X(value) - 3, y - HeightOfMark / 2, 6, HeightOfMark);
                g.FillRectangle(SystemBrushes.Control, mark);
                g.DrawRectangle(SystemPens.ControlDarkDark, mark);
                if (AlwaysShowValues)
                {
                    TextRenderer.DrawText(g, value.ToString(CultureInfo.CurrentCulture), Font, new Point(mark.Right + 1, mark.Top), ForeColor);
                }
            }
        }

        /// <summary>Takes the nearer mark.</summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (Enabled)
            {
                m_dragging = Math.Abs(e.X - X(m_rangeMin)) <= Math.Abs(e.X - X(m_rangeMax)) ? 0 : 1;
                OnMouseMove(e);
            }
            base.OnMouseDown(e);
        }

        /// <summary>Moves the mark taken.</summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (m_dragging >= 0)
            {
                int value = Value(e.X);
                int min = m_rangeMin, max = m_rangeMax;
                if (m_dragging == 0) m_rangeMin = Math.Min(value, m_rangeMax); else m_rangeMax = Math.Max(value, m_rangeMin);
                if (min != m_rangeMin || max != m_rangeMax)
                {
                    Invalidate();
                    RangeChangedEventHandler handler = RangeChanged;
                    if (handler != null) handler(this, EventArgs.Empty);
                }
            }
            base.OnMouseMove(e);
        }

        /// <summary>Lets the mark go.</summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            m_dragging = -1;
            base.OnMouseUp(e);
        }
    }

    /// <summary>A track bar with a numeric field beside it, from <see cref="LowValue"/> to <see cref="HighValue"/>.</summary>
    public class ControlCenterTrackTextBar : UserControl
    {
        private readonly TrackBar m_track = new TrackBar { Dock = DockStyle.Fill, TickStyle = TickStyle.BottomRight };
        private readonly NumericUpDown m_number = new NumericUpDown { Dock = DockStyle.Right, Width = 56 };
        private bool m_syncing;

        /// <summary>Raised when the value changed.</summary>
        public event EventHandler ValueChanged;

        /// <summary>A bar from 0 to 100.</summary>
        public ControlCenterTrackTextBar()
        {
            Controls.Add(m_track);
            Controls.Add(m_number);
            Height = 45;
            LowValue = 0;
            HighValue = 100;
            m_track.ValueChanged += delegate { Sync(m_track.Value); };
            m_number.ValueChanged += delegate { Sync((int)m_number.Value); };
        }

        private void Sync(int value)
        {
            if (m_syncing)
            {
                return;
            }
            bool changed = m_track.Value != value || m_number.Value != value;
            m_syncing = true;
            m_track.Value = value;
            m_number.Value = value;
            m_syncing = false;
            EventHandler handler = ValueChanged;
            if (changed && handler != null) handler(this, EventArgs.Empty);
        }

        /// <summary>The least value.</summary>
        public int LowValue
        {
            get { return m_track.Minimum; }
            set { m_track.Minimum = value; m_number.Minimum = value; }
        }

        /// <summary>The greatest value.</summary>
        public int HighValue
        {
            get { return m_track.Maximum; }
            set { m_track.Maximum = value; m_number.Maximum = value; }
        }

        /// <summary>The value.</summary>
        public int Value
        {
            get { return m_track.Value; }
            set { Sync(Math.Max(LowValue, Math.Min(HighValue, value))); }
        }
    }

    /// <summary>The hours of a day, as a scale divided in <see cref="Parts"/>, over the day selectors.</summary>
    public class ControlCenterTimeBar : Control
    {
        private int m_parts = 24;

        /// <summary>A scale of 24 parts.</summary>
        public ControlCenterTimeBar()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
            Height = 20;
        }

        /// <summary>The number of parts the day is divided in.</summary>
        public int Parts
        {
            get { return m_parts; }
            set { m_parts = Math.Max(1, value); Invalidate(); }
        }

        /// <summary>Draws the ticks and the hours.</summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            for (int i = 0; i <= m_parts; i++)
            {
                int x = (Width - 1) * i / m_parts;
                e.Graphics.DrawLine(SystemPens.ControlText, x, Height - 5, x, Height);
                if (i < m_parts)
                {
                    TextRenderer.DrawText(e.Graphics, (24 * i / m_parts).ToString("00", CultureInfo.InvariantCulture) + ":00", Font, new Point(x + 1, 0), ForeColor);
                }
            }
        }
    }

    /// <summary>What was selected on a <see cref="TimeSelector"/>: the start time and the span.</summary>
    public class TimeSelectionChangedEventArgs : EventArgs
    {
        /// <summary>The start of the selection.</summary>
        public DateTime startTime;
        /// <summary>Its length (negative when dragged backwards).</summary>
        public TimeSpan span;

        /// <summary>A selection from <paramref name="start"/> lasting <paramref name="length"/>.</summary>
        public TimeSelectionChangedEventArgs(DateTime start, TimeSpan length)
        {
            startTime = start;
            span = length;
        }
    }

    /// <summary>
    /// One day, whose time range (its selection) is shown, set by <see cref="AddTimeSegment"/> or
    /// by dragging the mouse (<see cref="TimeSelectionChanged"/>).
    /// </summary>
    public class TimeSelector : Control
    {
        /// <summary>Handles a new selection.</summary>
        public delegate void TimeSelectionChangedHandler(object sender, TimeSelectionChangedEventArgs e);

        /// <summary>Raised when the user selected a span.</summary>
        public event TimeSelectionChangedHandler TimeSelectionChanged;

        private bool m_selected;
        private DateTime m_startTime;
        private TimeSpan m_span;
        private int m_dragStart = -1;

        /// <summary>An empty day.</summary>
        public TimeSelector()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.Selectable, true);
            SelectionColor = Color.SteelBlue;
            TickColor = SystemColors.ControlDark;
            HeaderBackColor = SystemColors.Control;
            HeaderTextColor = SystemColors.ControlText;
            SelectionTransparency = 128;
        }

        /// <summary>Whether the day is the one highlighted.</summary>
        public bool Selected { get { return m_selected; } set { m_selected = value; Invalidate(); } }
        /// <summary>The start of the current selection.</summary>
        public DateTime StartTime { get { return m_startTime; } set { m_startTime = value; Invalidate(); } }
        /// <summary>The length of the current selection.</summary>
        public TimeSpan Span { get { return m_span; } set { m_span = value; Invalidate(); } }
        /// <summary>The colour of the range.</summary>
        public Color SelectionColor { get; set; }
        /// <summary>The opacity of the range (0 to 255).</summary>
        public int SelectionTransparency { get; set; }
        /// <summary>The colour of the hour ticks.</summary>
        public Color TickColor { get; set; }
        /// <summary>The colour behind the day's name.</summary>
        public Color HeaderBackColor { get; set; }
        /// <summary>The colour of the day's name.</summary>
        public Color HeaderTextColor { get; set; }
        /// <summary>Scroll the day when it is longer than the control (kept).</summary>
        public bool UseScrollbar { get; set; }

        /// <summary>Shows the range from <paramref name="start"/> to <paramref name="end"/> (times of day); it becomes the selection.</summary>
        public void AddTimeSegment(DateTime start, DateTime end)
        {
            StartTime = start;
            Span = end - start;
        }

        /// <summary>Removes the range: an empty selection at midnight today.</summary>
        public void Clear()
        {
            StartTime = DateTime.Today;
            Span = TimeSpan.Zero;
        }

        private int X(TimeSpan time)
        {
            return (int)((Width - 1) * Math.Max(0, Math.Min(1440, time.TotalMinutes)) / 1440);
        }

        private TimeSpan Time(int x)
        {
            return TimeSpan.FromMinutes(Math.Max(0, Math.Min(1440, Math.Round(1440.0 * x / Math.Max(1, Width - 1) / 15) * 15)));
        }

        /// <summary>Draws the hours and the range (on a darker day when highlighted).</summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(m_selected ? ControlPaint.Dark(BackColor) : BackColor);
            using (Pen tick = new Pen(TickColor))
            {
                for (int h = 0; h <= 24; h++)
                {
                    int x = X(TimeSpan.FromHours(h));
                    g.DrawLine(tick, x, Height - (h % 6 == 0 ? 8 : 4), x, Height);
                }
            }
            if (m_span > TimeSpan.Zero)
            {
                using (SolidBrush brush = new SolidBrush(Color.FromArgb(Math.Max(0, Math.Min(255, SelectionTransparency)), SelectionColor)))
                {
                    int x1 = X(m_startTime.TimeOfDay);
                    g.FillRectangle(brush, x1, 2, Math.Max(1, X(m_startTime.TimeOfDay + m_span) - x1), Height - 4);
                }
            }
            g.DrawRectangle(SystemPens.ControlDark, 0, 0, Width - 1, Height - 1);
        }

        /// <summary>Starts a selection.</summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            Focus();
            m_dragStart = e.X;
            base.OnMouseDown(e);
        }

        /// <summary>Ends the selection and reports it.</summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (m_dragStart >= 0)
            {
                TimeSpan from = Time(m_dragStart), to = Time(e.X);
                m_dragStart = -1;
                StartTime = DateTime.Today + from;
                Span = to - from;
                TimeSelectionChangedHandler handler = TimeSelectionChanged;
                if (handler != null)
                {
                    handler(this, new TimeSelectionChangedEventArgs(StartTime, Span));
                }
            }
            base.OnMouseUp(e);
        }
    }
}
