/*
 * Owner-draws a four-sided button whose top edge slopes down to the right by TopRightCorner
 * pixels. Mouse enter, leave, down and up switch it between normal, hover and pressed. Each switch
 * just triggers a repaint. SetRegion rebuilds the outline, hover and pressed point sets from the
 * current size, and runs on resize and when the corner changes. OnPaint layers the shadow, the
 * state decoration, the border and the text in a fixed order. Shrink and UnShrink flatten the top
 * and center the text, then restore the saved layout.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;


namespace Syravex.Video.Modules.Infrastructure.UI
{
    public class NGShapedButton : UserControl
    {
        PointF[] m_Points;
        PointF[] m_HoverPoints;
        PointF[] m_PressedPoints;
        /// <summary>
        /// Y coordinate where the top edge meets the right side. At 1 the top is flat.
        /// </summary>
        int m_TopRightCorner = 1;
        /// <summary>
        /// These backup fields hold the layout saved by Shrink. They are only meaningful after
        /// Shrink has run, until UnShrink uses them.
        /// </summary>
        int m_BackupedSizeTopRightCorner = 1;
        string m_ButtonText;
        Point m_ButtonTextLocation = new Point(0, 0);
        Point m_BackupedTextLocation = Point.Empty;

        NGButtonState m_State;
        Size m_BackupedSize = Size.Empty;
        Pen m_BorderPen;
        Pen m_HoverPen;
        Pen m_PressedPen;
        Pen m_ShadowBorderPen;
        /// <summary>
        /// Light gray fill used only for the disabled look.
        /// </summary>
        SolidBrush m_DisabledColorBrush = new SolidBrush(Color.FromArgb(244, 244, 244));
        /// <summary>
        /// Set by Shrink. While true, the text is centered horizontally at y 4 and
        /// m_ButtonTextLocation is ignored.
        /// </summary>
        bool m_DrawTextInCenter = false;

        public NGShapedButton()
        {
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.BackColor = Color.Transparent;

            this.MouseEnter += new EventHandler(NGShapedButton_MouseEnter);
            this.MouseLeave += new EventHandler(NGShapedButton_MouseLeave);
            this.MouseDown += new MouseEventHandler(NGShapedButton_MouseDown);
            this.MouseUp += new MouseEventHandler(NGShapedButton_MouseUp);
            this.Resize += new EventHandler(NGShapedButton_Resize);

            // This pen is semi-transparent black and 4 pixels wide. It draws the inset shadow
            // along the left and top edges while the button is pressed.
            m_PressedPen = new Pen(Color.FromArgb(150, 0, 0, 0), 4);
            m_ButtonText = "Acknowledge";

            // Init creates the pens with empty colors, and InitSkin then gives them the skin
            // colors, so this order is required.
            Init();
            InitSkin();
            SkinManager.Instance.SkinChanged += new EventHandler(Instance_SkinChanged);
            // The point arrays have to exist before the first paint. This builds them from the
            // default size, and resizing rebuilds them.
            SetRegion();


            this.Font = new Font(ReviewHelper.Instance.NGFontName, 8.75f);
        }

        private void Instance_SkinChanged(object sender, EventArgs e)
        {
            InitSkin();
        }

        void Init()
        {
            m_HoverPen = new Pen(Color.Empty, 3);
            m_BorderPen = new Pen(Color.Empty, 2);
            m_ShadowBorderPen = new Pen(Color.Black, 4);
        }

        private void InitSkin()
        {
            m_HoverPen.Color = SkinManager.Instance.GetColor("NGShapedButton", "HoverBorderColor");
            m_BorderPen.Color = SkinManager.Instance.GetColor("NGShapedButton", "BorderColor");

            this.Invalidate();

        }

        /// <summary>
        /// Releasing always returns to Normal, even if the pointer is still over the button, until
        /// the pointer enters again.
        /// </summary>
        void NGShapedButton_MouseUp(object sender, MouseEventArgs e)
        {
            m_State = NGButtonState.Normal;
            this.Invalidate();
        }

        void NGShapedButton_MouseDown(object sender, MouseEventArgs e)
        {
            m_State = NGButtonState.Pressed;
            this.Invalidate();
        }

        void NGShapedButton_MouseLeave(object sender, EventArgs e)
        {
            m_State = NGButtonState.Normal;
            this.Invalidate();
        }

        void NGShapedButton_MouseEnter(object sender, EventArgs e)
        {
            m_State = NGButtonState.Hoover;
            this.Invalidate();
        }

        void NGShapedButton_Resize(object sender, EventArgs e)
        {
            SetRegion();
        }

        /// <summary>
        /// Changing the corner rebuilds every point set. A value near Height makes the right edge
        /// almost vanish.
        /// </summary>
        public int TopRightCorner
        {
            get { return m_TopRightCorner; }
            set { m_TopRightCorner = value; SetRegion(); }
        }

        public string ButtonText
        {
            get { return m_ButtonText; }
            set { m_ButtonText = value; this.Invalidate(); }
        }

        public Point ButtonTextLoaction
        {
            get { return m_ButtonTextLocation; }
            set { m_ButtonTextLocation = value; this.Invalidate(); }
        }

        /// <summary>
        /// Only the point arrays used by OnPaint are rebuilt here. Example: at 100x30 with corner
        /// 10, the outline runs (1,1), (1,27), (97,27), (97,10), and closing the polygon gives a
        /// top edge sloping 9 pixels down to the right.
        /// </summary>
        private void SetRegion()
        {
            m_Points = new PointF[]
            {
                new PointF(1,1),
                new PointF(1,Height-3),
                new PointF(Width-3,Height-3),
                new PointF(Width-3,m_TopRightCorner),
            };

            // Same shape inset by 2 pixels, so the 3-pixel hover outline sits inside the border.
            m_HoverPoints = new PointF[]
            {
                new PointF(3,3),
                new PointF(3,Height-5),
                new PointF(Width-5,Height-5),
                new PointF(Width-5,m_TopRightCorner+2),
            };

            // An open polyline along the left edge and then the sloped top, so it has only three
            // points and is drawn with DrawLines.
            m_PressedPoints = new PointF[]
            {
                new PointF(2,Height-3),
                new PointF(2,2),
                new PointF(Width-3,m_TopRightCorner+1),
            };


            this.Invalidate();
        }


        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

            // Disabled: the outline is filled light gray and the shadow is skipped. Enabled and
            // not pressed: a 4-pixel black shadow runs along the bottom and right edges, which
            // makes the button look raised.
            if (!this.Enabled)
            {
                e.Graphics.FillPolygon(m_DisabledColorBrush, m_Points);
            }
            else// Draw light shadow
                if (m_State != NGButtonState.Pressed)
                {
                    e.Graphics.DrawLine(m_ShadowBorderPen, 2, this.Height - 2, this.Width, this.Height - 2);
                    e.Graphics.DrawLine(m_ShadowBorderPen, this.Width - 2, this.Height - 2, this.Width - 2, m_TopRightCorner + 1);
                }




            // The state decoration comes before the border, so the border is drawn over the hover
            // outline.
            switch (m_State)
            {
                case NGButtonState.Normal:
                    DrawText(e.Graphics, false);
                    break;
                case NGButtonState.Hoover:
                    e.Graphics.DrawPolygon(m_HoverPen, m_HoverPoints);
                    DrawText(e.Graphics, false);
                    break;
                case NGButtonState.Pressed:
                    // The pressed shadow is drawn here and again after the border, so the second
                    // pass covers the border on the left and top edges.
                    e.Graphics.DrawLines(m_PressedPen, m_PressedPoints);
                    DrawText(e.Graphics, true);
                    break;
            }


            // The border comes in the skin color when enabled and in system dark gray when
            // disabled. The final text pass for the disabled state repaints the label in dark gray
            // over the border.
            if (this.Enabled)
            {
                // Draw dark gray border
                e.Graphics.DrawPolygon(m_BorderPen, m_Points);


            }
            else
                e.Graphics.DrawPolygon(new Pen(SystemColors.ControlDark, 2), m_Points);


            // Draw shadow
            if (this.Enabled && m_State == NGButtonState.Pressed)
                e.Graphics.DrawLines(m_PressedPen, m_PressedPoints);


            // Draw text
            if (!Enabled)
                DrawText(e.Graphics, false, false);
        }

        /// <summary>
        /// The text color and offset come from m_State and the control's Enabled property.
        /// </summary>
        private void DrawText(Graphics g, bool pressed)
        {
            DrawText(g, pressed, true);
        }

        private void DrawText(Graphics g, bool pressed, bool enabled)
        {
            // A null label draws nothing. An empty one is still passed to DrawString.
            if (m_ButtonText != null)
            {

                // Draw text
                if (!m_DrawTextInCenter)
                {
                    // Pressed text moves one pixel right and down and stays black.
                    if (this.m_State != NGButtonState.Pressed)
                    {
                        // Draw text
                        if (this.Enabled)
                            g.DrawString(m_ButtonText, this.Font, Brushes.Black, m_ButtonTextLocation);
                        else
                            g.DrawString(m_ButtonText, this.Font, SystemBrushes.ControlDarkDark, m_ButtonTextLocation);
                    }
                    else
                        g.DrawString(m_ButtonText, this.Font, Brushes.Black, m_ButtonTextLocation.X + 1, m_ButtonTextLocation.Y + 1);

                }
                else
                {
                    // Centers the measured text. Example: at width 100 a 60-pixel label starts at
                    // x 20. A 120-pixel label would give -10, which the next line raises to 2.
                    float x = (this.Width / 2f) - ((g.MeasureString(m_ButtonText, this.Font).Width) / 2);
                    x = x < 2 ? 2 : x;
                    if (this.m_State != NGButtonState.Pressed)
                    {
                        // Draw text
                        if (this.Enabled)
                            g.DrawString(m_ButtonText, this.Font, Brushes.Black, x, 4);
                        else
                            g.DrawString(m_ButtonText, this.Font, SystemBrushes.ControlDarkDark, x, 4);
                    }
                    else
                        g.DrawString(m_ButtonText, this.Font, Brushes.Black, x + 1, 5);

                }
            }
        }

        /// <summary>
        /// Saves the corner, size and text position, then flattens the top. Calling Shrink twice in
        /// a row overwrites the saved values with the already shrunk ones.
        /// </summary>
        public void Shrink()
        {
            m_BackupedSizeTopRightCorner = m_TopRightCorner;
            this.m_BackupedSize = this.Size;
            m_BackupedTextLocation = m_ButtonTextLocation;
            m_TopRightCorner = 1;
            // m_TopRightCorner is already 1 here, so the height drops by one pixel. The resize
            // then rebuilds the points with a flat top.
            this.Size = new Size(this.Width, this.Height - m_TopRightCorner);
            m_DrawTextInCenter = true;
            this.Invalidate();
        }

        /// <summary>
        /// Restores the layout saved by Shrink. Without a prior Shrink the saved size is
        /// Size.Empty, and the button collapses to 0x0.
        /// </summary>
        public void UnShrink()
        {
            m_DrawTextInCenter = false;
            m_TopRightCorner = m_BackupedSizeTopRightCorner;
            this.Size = m_BackupedSize;
            m_ButtonTextLocation = m_BackupedTextLocation;
            this.Invalidate();
        }

        protected override void Dispose(bool disposing)
        {
            // The unsubscription happens on every call, disposing or not, so the shared
            // SkinManager stops referencing this button.
            SkinManager.Instance.SkinChanged -= new EventHandler(Instance_SkinChanged);
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        #endregion
    }
}
