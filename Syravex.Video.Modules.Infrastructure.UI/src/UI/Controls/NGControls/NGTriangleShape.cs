/*
 * Draws a skinnable panel whose filled area slopes from the top-left down to a flat band
 * RightHeight pixels tall. It can also draw a flat strip, a vertical separator that starts on the
 * slope, and an image. SetRegion picks one of three outlines, computes the slope used for the
 * separator, and clips the control to the outline. Init creates the brush and pen objects with
 * empty colours and InitSkin fills in the skin colours, so Init must run first. Size changes
 * rebuild the gradient brush, reapply the skin and redo the region.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;

namespace Syravex.Video.Modules.Infrastructure.UI.Controls.NGControls
{
    public class NGTriangleShape : ScrollableControl, Interfaces.ISkinnableControl
    {
        private PointF[] m_RegionPoints;
        private PointF[] m_ShapePoints;
        private LinearGradientBrush m_Brush;
        private SolidBrush m_LeftRightBrush;
        private Pen m_BorderPen;
        private ColorBlend m_BackgroundBlend;
        private ColorBlend m_LeftRightBackgroundBlend;
        private int m_LastWidth;
        /// <summary>
        /// Height of the flat band at the right. When the control's Height equals it, the whole
        /// control is drawn as a plain strip.
        /// </summary>
        private int RIGHT_HEIGHT = 25;
        /// <summary>
        /// x where the slope meets the flat band, and the right edge of the shape when the control
        /// is narrower than this.
        /// </summary>
        private int m_TriangleWidth = 200;
        private int m_SeparatorX = 100;
        /// <summary>
        /// Slope of the top edge, set by SetRegion and read when the separator is drawn.
        /// </summary>
        private float m_Angle;
        private Point m_ImageLocation = new Point(0, 0);
        private Point m_ButtonTextLocation = new Point(0, 0);
        private bool m_DrawSeparator = false;
        private Image m_Image;
        private string m_ImageName;
        private bool m_ActAsButton;
        private bool m_ButtonTextAutoLocation;
        private string m_ButtonText;
        private NGButtonState m_State;
        private IContainer components;

        #region Public Properties
            
        public NGTriangleShape()
        {
            InitializeComponent();

            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            // Replaced right away by the skin's parent background colour in InitSkin.
            this.BackColor = Color.White;

            // For some reason these styles have to be added confirmed by some MS posts, there is a pseudo bug that the background
            // gets cleared for the non mouse over areas.            
            Init();
            InitSkin();
            SkinManager.Instance.SkinChanged += new EventHandler(Instance_SkinChanged);
            this.SizeChanged += new EventHandler(NGTriangleShape_SizeChanged);

            // The font is set last, after the skin and region setup.
            this.Font = new Font(ReviewHelper.Instance.NGFontName, 8.75f);
        }
        /// <summary>
        /// Determines the right height
        /// </summary>
        public int RightHeight
        {
            get { return RIGHT_HEIGHT; }
            set
            {
                RIGHT_HEIGHT = value;
                // A new height changes both the outline and the strip test, so the region is
                // rebuilt.
                SetRegion();
                this.Invalidate();
            }
        }
        /// <summary>
        /// gets or sets the separator x
        /// </summary>
        public int SeparatorX
        {
            get { return m_SeparatorX; }
            set {
                // Invalidate only queues a repaint, so the paint that follows reads the new value
                // assigned after it.
                this.Invalidate();
                m_SeparatorX = value; 
            }
        }
        /// <summary>
        /// gets or sets whether to draw the seperator
        /// </summary>
        public bool DrawSeparator
        {
            get { return m_DrawSeparator; }
            set
            {
                m_DrawSeparator = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// gets the name of the triangle image
        /// </summary>
        public string ImageName
        {
            get { return m_ImageName; }
            set
            {
                m_ImageName = value;
                // The image is fetched from the skin when the name is set, and fetched again on
                // each skin change.
                m_Image = SkinManager.Instance.GetImage(m_ImageName);
                this.Invalidate();
            }
        }
        /// <summary>
        /// gets/sets the image location
        /// </summary>
        public Point ImageLocation
        {
            get { return m_ImageLocation; }
            set
            {
                m_ImageLocation = value;
                this.Invalidate();
            }
        }      

        #endregion

        #region Private Methods
        private void Instance_SkinChanged(object sender, EventArgs e)
        {
            InitSkin();
        }

        /// <summary>
        /// LinearGradientBrush rejects a zero-sized rectangle, so the gradient brush is created
        /// only once the control has a positive size. Until then m_Brush stays null and no fill is
        /// painted.
        /// </summary>
        private void Init()
        {
            m_LeftRightBrush = new SolidBrush(Color.Empty);
            if (this.Width > 0 && this.Height > 0)
            {
                m_Brush = new LinearGradientBrush(this.ClientRectangle, Color.Empty, Color.Empty, LinearGradientMode.Vertical);
            }
            SetRegion();

            m_BorderPen = new Pen(Color.Empty);
        }

        /// <summary>
        /// Public so skins can be reapplied from outside. It dereferences m_LeftRightBrush and
        /// m_BorderPen, which Init creates.
        /// </summary>
        public void InitSkin()
        {
            m_BackgroundBlend = SkinManager.Instance.GetColorBlend("NGTriangleShape", "BackgroundColor");
            m_LeftRightBrush.Color = SkinManager.Instance.GetColor("NGTriangleShape", "LeftRightBorderColor");
            m_BorderPen.Color = SkinManager.Instance.GetColor("NGTriangleShape", "BorderColor");
            // The border width comes from the skin as an integer and is converted to the pen's
            // float width.
            m_BorderPen.Width = (float)SkinManager.Instance.GetInt("NGTriangleShape", "BorderWidth");
            this.BackColor = SkinManager.Instance.GetColor("NGTriangleShape", "BackgroundParentColor");

            if (m_ImageName != null)
            {
                m_Image = SkinManager.Instance.GetImage(m_ImageName);
            }
            else
            {
                m_ImageName = null;
            }

            UpdateGraphicControls();

            this.Invalidate();
        }
      
        /// <summary>
        /// Copies the current skin blend into the gradient brush. It must run again after a new
        /// brush is created, because a fresh brush carries no blend.
        /// </summary>
        private void UpdateGraphicControls()
        {           
            if (m_Brush != null)
            {
                m_Brush.InterpolationColors = m_BackgroundBlend;
            }         
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Determines the triangle width 
        /// </summary>
        public int TriangleWidth
        {
            get { return m_TriangleWidth; }
            set
            {
                m_TriangleWidth = value;
                SetRegion();
                this.Invalidate();
            }
        }
        #endregion


        private void NGTriangleShape_SizeChanged(object sender, EventArgs e)
        {
            // Zero-sized layouts are skipped entirely, because the gradient brush cannot be built
            // for them.
            if (this.Width > 0 && this.Height > 0)
            {
                InitSkin();
                // The brush is rebuilt to the new client rectangle. InitSkin above touched only
                // the old brush, so the blend is applied again on the next line.
                m_Brush = new LinearGradientBrush(this.ClientRectangle, Color.Empty, Color.Empty, LinearGradientMode.Vertical);
                UpdateGraphicControls();
                SetRegion();
                this.Invalidate();
            }

        }

        /// <summary>
        /// Picks the outline by case. Height equal to RIGHT_HEIGHT gives a rectangle. Width greater
        /// than TriangleWidth gives five points: slope down to (TriangleWidth, Height -
        /// RIGHT_HEIGHT), then flat to the right edge. Otherwise four points end at TriangleWidth.
        /// The fill points sit 3 px lower at the top so the border line drawn above them stays
        /// visible.
        /// </summary>
        private void SetRegion()
        {
            try
            {             
                if (this.Height == RIGHT_HEIGHT)
                {
                    m_ShapePoints = new PointF[4] { new PointF(0, 0), new PointF(0, this.Height), 
                    new PointF(this.Width, this.Height), new PointF(this.Width, 0) };

                    // In the strip case the fill and the clip use the same array.
                    m_RegionPoints = m_ShapePoints;

                }               
                else if (this.Width > m_TriangleWidth)
                {
                    m_RegionPoints = new PointF[5] { new PointF(0, 0), new PointF(0, this.Height),
				                                     new PointF(this.Width, this.Height), new PointF(this.Width, this.Height - RIGHT_HEIGHT),
			            								 new PointF(m_TriangleWidth, this.Height - RIGHT_HEIGHT) };

                    m_ShapePoints = new PointF[5] { new PointF(0, 3), new PointF(0, this.Height),
				                                     new PointF(this.Width, this.Height), new PointF(this.Width, this.Height - (RIGHT_HEIGHT-3)),
			            								 new PointF(m_TriangleWidth, this.Height - RIGHT_HEIGHT-3) };
                }
                else
                {
                    m_RegionPoints = new PointF[4] { new PointF(0, 0), new PointF(0, this.Height),
				        							 new PointF(m_TriangleWidth, this.Height), new PointF(m_TriangleWidth, this.Height - RIGHT_HEIGHT) };

                    m_ShapePoints = new PointF[4] { new PointF(0, 3), new PointF(0, this.Height),
				        							 new PointF(m_TriangleWidth, this.Height), new PointF(m_TriangleWidth, this.Height - (RIGHT_HEIGHT-3)) };
                }

                float rise = RIGHT_HEIGHT - 3;
                float height = this.Height - 3;
                float run = m_TriangleWidth;
                float startXPoint = 0;

                // Works out to (RIGHT_HEIGHT - Height) / TriangleWidth. With Height 100,
                // RIGHT_HEIGHT 25 and TriangleWidth 200, that is (22 - 97) / 200 = -0.375. It is
                // negative whenever the control is taller than the band.
                m_Angle = ((rise - height) / (run - startXPoint));

                GraphicsPath gp = new GraphicsPath();
                gp.AddPolygon(m_RegionPoints);
                this.Region = new Region(gp);
            }
            catch (Exception exc)
            {
                // Any exception while building the region is shown in a message box instead of
                // being thrown.
                MessageBox.Show(exc.ToString());
            }
        }

        #region Protected Methods 
        /// <summary>
        /// Paints the background of the control.
        /// </summary>
        /// <param name="e">A PaintEventArgs that contains information about the control to paint.</param>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);

            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            // Only the sloped shape gets the 7-px side bands and the sunken 3D edges on its inner
            // left and right sides.
            if (this.Height != RIGHT_HEIGHT)
            {
                // We need to shorten the brushs, since drawing a square to the right, will keep the corners full        
                e.Graphics.FillRectangle(m_LeftRightBrush, 0, 0, 7, this.Height);
                e.Graphics.FillRectangle(m_LeftRightBrush, this.Width - 7, 0, 7, this.Height);

                ControlPaint.DrawBorder3D(e.Graphics, 7, 0, this.Width - 14, this.Height, Border3DStyle.Sunken, Border3DSide.Left | Border3DSide.Right);
            }

            // Nothing is filled until both the outline and the gradient brush exist.
            if (m_ShapePoints != null && m_Brush != null)
            {
                e.Graphics.FillPolygon(m_Brush, m_ShapePoints);

                if (this.Height != RIGHT_HEIGHT)
                {
                    // Outlines the slope from (0,2) to the point where it meets the band, 2 px
                    // above the band's top.
                    e.Graphics.DrawLine(m_BorderPen, 0, 2, m_TriangleWidth, this.Height - (RIGHT_HEIGHT - 2));
                }
                else
                {
                    e.Graphics.DrawLine(m_BorderPen, 0, 1, this.Width, 1);
                }

                // Only the five-point outline has a flat stretch, so only it gets the horizontal
                // border from TriangleWidth to the right edge.
                if (m_ShapePoints.Length == 5)
                {
                    e.Graphics.DrawLine(m_BorderPen, m_TriangleWidth, this.Height - (RIGHT_HEIGHT - 2), this.Width, this.Height - (RIGHT_HEIGHT - 2));
                }
            }

            // The top of the separator works out to -m_Angle * SeparatorX + 3. With slope -0.375
            // and SeparatorX 100, it starts at y = 40.5, just under the slope, and runs to the
            // bottom. Gray lines either side are shortened by 2 px at each end.
            if (m_DrawSeparator)
            {
                // Subtract from our angle to get x intercept
                float y = this.Height - (m_Angle * m_SeparatorX + this.Height) + 3;

                e.Graphics.DrawLine(m_BorderPen, m_SeparatorX, y, m_SeparatorX, this.Height);
                e.Graphics.DrawLine(Pens.Gray, m_SeparatorX - 1, y + 2, m_SeparatorX - 1, this.Height - 2);
                e.Graphics.DrawLine(Pens.Gray, m_SeparatorX + 1, y + 2, m_SeparatorX + 1, this.Height - 2);
            }

            // The image is drawn last, so it sits above the fill, borders and separator.
            if (m_Image != null)
            {
                e.Graphics.DrawImage(m_Image, m_ImageLocation);
            }

        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Detaches from the SkinManager singleton so that its event no longer references
                // this control.
                SkinManager.Instance.SkinChanged -= new EventHandler(Instance_SkinChanged);
            }
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
