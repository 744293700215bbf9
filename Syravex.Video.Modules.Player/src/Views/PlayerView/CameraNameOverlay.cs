/*
 * Paints a camera name in white over a half-transparent gray rounded box. Changing the name or the
 * visibility invalidates the parent control rather than this one, and Draw lets the owner run the
 * same painting with its own PaintEventArgs, so the label can be drawn onto another control's
 * surface. The box is sized from the measured text each time it is painted.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Syravex.Video.Modules.Player.Views.PlayerView
{
	public class CameraNameOverlay : System.Windows.Forms.Control
	{
        /// <summary>
        /// Fills the rounded box behind the text with gray at alpha 128 out of 255, so the picture
        /// shows through.
        /// </summary>
        private SolidBrush m_TextBackgroundBrush;	// used to draw the text


        #region Public overlay properties

        /// <summary>
        /// Set the camera name property.  The camera name will be
        /// normally displayed on the overlay.
        /// </summary>
        public string CameraName 
        {
            get { return m_CameraName; }
            // Setting the name asks the parent to repaint; setting StartX does not.
            set { m_CameraName = value; Redraw(); }
        }
        string m_CameraName = string.Empty;			// The display string
        /// <summary>
        /// Recomputed on every paint from the measured text, so it stays empty until the first
        /// paint.
        /// </summary>
        Rectangle m_Rect = Rectangle.Empty;			// The display rectangle 

        int m_StartX = 2;

        #endregion

        public CameraNameOverlay(string cameraName)
        {
            m_CameraName = cameraName;
            m_TextBackgroundBrush = new SolidBrush(Color.FromArgb(128, Color.Gray));
        }
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            Redraw();
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            // A null name or a hidden control paints no box, but the base OnPaint still runs.
            if ( m_CameraName != null )
            {
                if (Visible)
                {

                    SizeF sf = e.Graphics.MeasureString(m_CameraName, this.Font);

                    // Example: text measuring 60.7x13.2 at StartX 2 gives a box at (2,3) that is
                    // 60x18, since the widths are truncated and 5 pixels of height are added; the
                    // text itself is drawn one pixel right of and two down from the box corner.
                    m_Rect = new Rectangle(m_StartX, 3, (int)sf.Width, (int)sf.Height + 5);
                    GraphicsPath p = GetRoundedRect(m_Rect, 6);
                    e.Graphics.FillPath(m_TextBackgroundBrush, p);

                    e.Graphics.DrawString(m_CameraName, this.Font, Brushes.White, m_StartX + 1, 5);
                }

            }

            base.OnPaint (e);	// Important to call the base method LAST so nothing obscures the overlay
        }

        public int StartX
        {
            get
            { return m_StartX; }
            set
            { m_StartX = value; }
        }

        private GraphicsPath GetRoundedRect(RectangleF baseRect, float radius)
        {
            return DrawRoundRect(baseRect.X, baseRect.Y, baseRect.Width, baseRect.Height, radius);
        }

        public GraphicsPath DrawRoundRect(float x, float y, float width, float height, float radius)
        {

            // Traces the outline clockwise from the top edge and joins four 90-degree corner arcs
            // whose bounding squares are 2*radius wide, so radius 6 gives 12x12 corners;
            // CloseFigure joins the last arc back to the start.
            GraphicsPath gp = new GraphicsPath();
            gp.AddLine(x + radius, y, x + width - (radius * 2), y);
            gp.AddArc(x + width - (radius * 2), y, radius * 2, radius * 2, 270, 90);
            gp.AddLine(x + width, y + radius, x + width, y + height - (radius * 2));
            gp.AddArc(x + width - (radius * 2), y + height - (radius * 2), radius * 2, radius * 2, 0, 90);
            gp.AddLine(x + width - (radius * 2), y + height, x + radius, y + height);
            gp.AddArc(x, y + height - (radius * 2), radius * 2, radius * 2, 90, 90);
            gp.AddLine(x, y + height - (radius * 2), x, y + radius);
            gp.AddArc(x, y, radius * 2, radius * 2, 180, 90);
            gp.CloseFigure();
            return gp;
        }

        private void Redraw()
        {
            // Without a parent there is nothing to invalidate, and the call does nothing.
            if (Parent != null)
            {
                Parent.Invalidate();
            }
        }

        /// <summary>
        /// Runs OnPaint on the caller's Graphics, so the overlay paints wherever the caller's paint
        /// event draws, using this control's Font and Visible state.
        /// </summary>
        internal void Draw(PaintEventArgs e)
        {
            OnPaint(e);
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
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
        #endregion
    }
}
