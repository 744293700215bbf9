/*
 * Draws a narrow splitter grip: a thin rule near the top and bottom edges, a staggered column of
 * dot pairs, and two small triangles whose direction follows Collapsed. Setting Collapsed is the
 * only thing that changes the picture. Everything else is recomputed in OnPaint from system colors
 * and the current Width and Height, and the control has no mouse handling of its own.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Syravex.Video.Modules.Infrastructure.Interface.UI
{
    public class NGSplitterDots : UserControl
    {
        /// <summary>
        /// Origin of the dot column. The dots fall in columns 1 to 4 and start 15 pixels down,
        /// below the top triangles, which span rows 4 to 12.
        /// </summary>
        int x = 2;
        int y = 15;

        bool m_Collapsed;

        public NGSplitterDots()
        {
            InitializeComponent();
            // Painting is fully owner drawn and double buffered, so each repaint replaces the
            // whole surface in one step.
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

            // The default size is 8 by 120. The rules and triangles follow Width and Height, but
            // the dots always cover about y 15 to 104, whatever the height.
            this.Size = new Size(8, 120);
            this.BackColor = Color.Transparent;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            // Draw top line
            e.Graphics.DrawLine(new Pen(SystemColors.ControlDark, 1), 1, 2, this.Width - 2, 2);

            // Draw bottom line
            e.Graphics.DrawLine(new Pen(SystemColors.ControlDark, 1), 1, this.Height - 2, this.Width - 2, this.Height - 2);

            // Thirty rows, drawn two per pass because the body also advances counter. Each row
            // sits 3 pixels below the last.
            for (int counter = 0; counter < 30; counter++)
            {
                // Each dot is a light 1x1 outline one pixel below and to the right of a dark one,
                // which gives an embossed look.
                g.DrawRectangle(new Pen(SystemColors.ControlLightLight), x, y + 1 + (counter * 3), 1, 1);
                g.DrawRectangle(new Pen(SystemColors.ControlDark), x - 1, y + (counter * 3), 1, 1);
                // This extra step means one pass draws an even row at x-1 and x, then an odd row
                // two pixels further right. Traced: counter takes 0,1 then 2,3 and so on up to
                // 28,29. That is 15 passes and a zigzag of 30 rows, the last at y 102 and 103.
                counter = counter + 1;

                g.DrawRectangle(new Pen(SystemColors.ControlLightLight), x + 2 , y + 1 + (counter * 3), 1, 1);
                g.DrawRectangle(new Pen(SystemColors.ControlDark), x +1, y + (counter * 3), 1, 1);
            }


            // The triangles are drawn last so they sit on top of the rules and dots.
            if (m_Collapsed)
                DrawCollapsedArrows(e.Graphics);
            else
                DrawExpandedArrows(e.Graphics);

        }

        public bool Collapsed
        {
            get { return m_Collapsed; }
            // Invalidate makes the next paint switch the triangle direction.
            set { m_Collapsed = value; this.Invalidate(); }
        }

        /// <summary>
        /// The triangles' flat side is at Width-3 or Width-2 and their tip 4 pixels to the left, so
        /// they point left. At Width 8 the top one spans x 5 to 1, rows 4 to 12, and the bottom one
        /// mirrors it up from Height-4.
        /// </summary>
        private void DrawExpandedArrows(Graphics g)
        {
            PointF[] arrowsPoints = null;
            arrowsPoints = new PointF[] { new PointF(this.Width - 3, 4), new PointF(this.Width - 3, 12), new PointF(this.Width - 7, 8) };
            g.FillPolygon(new SolidBrush(SystemColors.ControlDarkDark), arrowsPoints);
            arrowsPoints = new PointF[] { new PointF(this.Width - 2, this.Height - 4), new PointF(this.Width - 2, this.Height - 12), new PointF(this.Width - 6, this.Height - 8) };
            g.FillPolygon(new SolidBrush(SystemColors.ControlDarkDark), arrowsPoints);
        }

        /// <summary>
        /// The flat side is fixed at x 2 and the tip at x 6, so these point right, hugging the left
        /// edge whatever the width.
        /// </summary>
        private void DrawCollapsedArrows(Graphics g)
        {
            PointF[] arrowsPoints = null;
            arrowsPoints = new PointF[] { new PointF(2, 4), new PointF(2, 12), new PointF(6, 8) };
            g.FillPolygon(new SolidBrush(SystemColors.ControlDarkDark), arrowsPoints);
            arrowsPoints = new PointF[] { new PointF(2, this.Height - 4), new PointF(2, this.Height - 12), new PointF(6, this.Height - 8) };
            g.FillPolygon(new SolidBrush(SystemColors.ControlDarkDark), arrowsPoints);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #endregion
    }
}
