using System;
using System.Drawing;
using System.Windows.Forms;

namespace Syravex.Video.Modules.Infrastructure.Interface.UI
{
    /// <summary>
    /// The main tool bar strip that holds the NGStateButtons. Its lower edge is level from
    /// AngelPoint to the right; left of AngelPoint it slopes down, TriangleHeight pixels deeper at
    /// the left end. The buttons shape themselves to that edge and follow AngelChanged when it
    /// moves.
    /// </summary>
    public class NGToolMainBarContainer : UserControl
    {
        private Point m_AngelPoint = Point.Empty;
        private int m_TriangleHeight;

        /// <summary>
        /// Raised when AngelPoint changes.
        /// </summary>
        public event EventHandler AngelChanged;

        public NGToolMainBarContainer()
        {
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.BackColor = Color.Transparent;
        }

        /// <summary>
        /// The point where the sloped part of the top edge ends.
        /// </summary>
        public Point AngelPoint
        {
            get { return m_AngelPoint; }
            set
            {
                if (m_AngelPoint == value)
                    return;
                m_AngelPoint = value;
                if (AngelChanged != null)
                    AngelChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// How much deeper the sloped edge is at the left end than at AngelPoint.
        /// </summary>
        public int TriangleHeight
        {
            get { return m_TriangleHeight; }
            set
            {
                m_TriangleHeight = value;
                if (AngelChanged != null)
                    AngelChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The Y of the slope's hypotenuse at x, measured so that TriangleHeight plus this value is
        /// the edge: AngelPoint.Y at x = 0, falling linearly by TriangleHeight up to AngelPoint.X.
        /// </summary>
        public float GetYPointForX(int x)
        {
            if (m_AngelPoint.X <= 0)
                return m_AngelPoint.Y;
            return m_AngelPoint.Y - (float)m_TriangleHeight * x / m_AngelPoint.X;
        }

        /// <summary>
        /// Places the visible state buttons side by side from the left edge in the order they were
        /// added.
        /// </summary>
        public void UpdateStateButtonsLocation()
        {
            int x = 0;
            for (int i = 0; i < Controls.Count; i++)
            {
                NGStateButton button = Controls[i] as NGStateButton;
                if (button == null || !button.Visible)
                    continue;
                button.Location = new Point(x, 0);
                x += button.Width;
            }
        }

        /// <summary>
        /// A button reads as not visible while the bar's form is not shown yet (the modules add
        /// theirs before), so the bar lays them out again once it is shown.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible)
                UpdateStateButtonsLocation();
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control is NGStateButton)
                UpdateStateButtonsLocation();
        }
    }
}
