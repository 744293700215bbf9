using System;
using System.Drawing;
using System.Windows.Forms;

namespace Syravex.Video.Modules.Infrastructure.Interface.UI
{
    /// <summary>
    /// A clickable header label: it shows a hand cursor and underlines its text while the mouse is
    /// over it, and draws an arrow before the text that points right when the part it heads is
    /// collapsed and down when it is open.
    /// </summary>
    public class NGHotLabel : Label
    {
        private const int ARROW_SIZE = 8;
        private bool m_Collapsed;
        private bool m_Hover;

        public NGHotLabel()
        {
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer | ControlStyles.SupportsTransparentBackColor, true);
            this.Cursor = Cursors.Hand;
            this.TextAlign = ContentAlignment.MiddleLeft;
        }

        /// <summary>
        /// Whether the part this label heads is collapsed; only the arrow follows it.
        /// </summary>
        public bool Collapsed
        {
            get { return m_Collapsed; }
            set
            {
                m_Collapsed = value;
                Invalidate();
            }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            m_Hover = true;
            Invalidate();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            m_Hover = false;
            Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            int midY = Height / 2;
            int x = Padding.Left + 2;
            Point[] arrow;
            if (m_Collapsed)
            {
                arrow = new Point[] { new Point(x, midY - ARROW_SIZE / 2), new Point(x + ARROW_SIZE / 2, midY), new Point(x, midY + ARROW_SIZE / 2) };
            }
            else
            {
                arrow = new Point[] { new Point(x, midY - ARROW_SIZE / 4), new Point(x + ARROW_SIZE, midY - ARROW_SIZE / 4), new Point(x + ARROW_SIZE / 2, midY + ARROW_SIZE / 4) };
            }
            using (SolidBrush arrowBrush = new SolidBrush(ForeColor))
            {
                e.Graphics.FillPolygon(arrowBrush, arrow);
            }

            Rectangle textRect = new Rectangle(x + ARROW_SIZE + 4, 0, Math.Max(0, Width - x - ARROW_SIZE - 4), Height);
            using (Font font = m_Hover ? new Font(Font, Font.Style | FontStyle.Underline) : (Font)Font.Clone())
            {
                TextRenderer.DrawText(e.Graphics, Text, font, textRect, ForeColor,
                    TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            }
        }
    }
}
