/*
 * Draws a toolbar panel with a vertical gradient background, a curved right-hand edge and a bottom
 * border, and slides it sideways to a position worked out from another bar of the same type. Skin
 * values come from SkinManager when the control is built and again on every SkinChanged event, and
 * they are pushed into the brushes and pen used in OnPaintBackground. Each resize rebuilds the
 * brushes, the outline points and the clipping region from the new size. SlideIn and SlideOut
 * record a start X and a target X and start a 1 ms timer. Each tick moves the bar in big steps,
 * then small ones, snaps it to the target and raises OnSlideIn or OnSlideOut.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Syravex.Video.Modules.Infrastructure.Interface.UI
{
  public class NGInternalToolBarContainer : UserControl
  {
    private LinearGradientBrush m_Brush;
    private LinearGradientBrush m_BackBrush;
    private PointF[] m_PathPoints;
    private PointF[] m_PathRegionPoints;
    private PointF[] m_BackPathPoints;
    private ColorBlend m_BackBlendLast;
    private ColorBlend m_BackgroundBlend;
    /// <summary>
    /// Starts true, so at first only SlideIn has an effect. SlideOut acts once the bar is shown or
    /// while it is still sliding in.
    /// </summary>
    private bool m_Hidden = true;
    public event System.EventHandler OnSlideOut;
    public event System.EventHandler OnSlideIn;
    /// <summary>
    /// Chooses the blend for m_BackBrush and whether OnPaintBackground fills the rectangle behind
    /// the curved shape.
    /// </summary>
    private bool m_IsLast = false;
    /// <summary>
    /// The X the bar is moving through during a slide. The tick handlers change this value and then
    /// copy it into Location.
    /// </summary>
    private int m_StartX;
    private int m_EndX;
    /// <summary>
    /// Pixels moved per tick. Each slide starts at 100, and the value drops to 3 when sliding in or
    /// 2 when sliding out for the last 50 px.
    /// </summary>
    private int INTERVAL = 100;
    /// <summary>
    /// Set by SlideOut and read only by the slide-out tick handler, which marks that bar as last
    /// near the end of the slide.
    /// </summary>
    private NGInternalToolBarContainer m_FirstBar = null;
    private Pen m_BorderPen;
    /// <summary>
    /// These two flags mark the fast phase of a slide. Each is set when its slide starts and
    /// cleared when the slide switches to the slow step.
    /// </summary>
    private bool m_FirstTimeOut = true;
    private bool m_FirstTimeIn = false;
    /// <summary>
    /// Read from the skin. When true, SlideIn and SlideOut do nothing.
    /// </summary>
    private bool m_ShowOnBotoomBar = false;

		private System.Windows.Forms.Timer slideInTimer;
		private System.Windows.Forms.Timer slideOutTimer;
		private System.ComponentModel.IContainer components;

    public NGInternalToolBarContainer()
    {
      InitializeComponent();
      SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
        ControlStyles.OptimizedDoubleBuffer | ControlStyles.SupportsTransparentBackColor |
        ControlStyles.ResizeRedraw, true);
      this.SizeChanged += new EventHandler(NGInternalToolBarContainer_SizeChanged);
      SkinManager.Instance.SkinChanged += new EventHandler(Instance_SkinChanged);
      // Init must run before InitSkin. InitSkin writes m_BorderPen, and UpdateGraphicControls
      // writes the two brushes, and Init creates all three.
      SetRegion();
      SetPathPoints();
      Init();
      InitSkin();
    }

    private void Instance_SkinChanged(object sender, EventArgs e)
    {
      InitSkin();
    }

    private void Init()
    {
      // A gradient brush keeps the rectangle it was created with, which is why the SizeChanged
      // handler builds new ones.
      this.m_Brush = new LinearGradientBrush(this.ClientRectangle, Color.Empty,
        Color.Empty, LinearGradientMode.Vertical);

      this.m_BackBrush = new LinearGradientBrush(this.ClientRectangle, Color.Empty,
        Color.Empty, LinearGradientMode.Vertical);
      m_BorderPen = new Pen(Color.Empty);
      UpdateControlRegion();
    }
    
    private void InitSkin()
    {
      m_BackgroundBlend = SkinManager.Instance.GetColorBlend("NGInternalToolBarContainer",
        "BackgroundColor");
      m_BorderPen.Color = SkinManager.Instance.GetColor("NGInternalToolBarContainer",
        "BottomBorderColor");
      m_BorderPen.Width = SkinManager.Instance.GetInt("NGInternalToolBarContainer",
        "BottomBorderWidth");
      m_BackBlendLast = SkinManager.Instance.GetColorBlend("NGInternalToolBarContainer",
        "BackgroundLastColor");
      m_ShowOnBotoomBar = SkinManager.Instance.GetBool("NGInternalToolBarContainer",
        "ShowOnBottomBar");
      // The blends must be read before they are copied into the brushes, so the Invalidate
      // afterwards repaints with the new skin.
      UpdateGraphicControls();
      Invalidate();
    }

    private void UpdateGraphicControls()
    {
      m_Brush.InterpolationColors = m_BackgroundBlend;
      if (m_IsLast)
        m_BackBrush.InterpolationColors = m_BackBlendLast;
      else
        m_BackBrush.InterpolationColors = m_BackgroundBlend;
    }

    private void NGInternalToolBarContainer_SizeChanged(object sender, EventArgs e)
    {
      // Brushes and outline are rebuilt only when the width is positive. A repaint is requested
      // either way.
      if (this.Width > 0)
      {
        this.m_Brush = new LinearGradientBrush(this.ClientRectangle, Color.Empty,
          Color.Empty, LinearGradientMode.Vertical);
        if (this.m_IsLast)
        {
          this.m_BackBrush = new LinearGradientBrush(this.ClientRectangle, Color.Empty,
            Color.Empty, LinearGradientMode.Vertical);
          m_BackBrush.InterpolationColors = m_BackBlendLast;
        }
        else
        {
          this.m_BackBrush = new LinearGradientBrush(this.ClientRectangle, Color.Empty,
           Color.Empty, LinearGradientMode.Vertical);
          this.m_BackBrush.InterpolationColors = m_BackgroundBlend;
        }
        UpdateControlRegion();
        UpdateGraphicControls();
      }
      Invalidate();
    }

    private void UpdateControlRegion()
    {
      SetPathPoints();
      SetRegion();
    }

    private void SetPathPoints()
    {
      // Six points along the curved right edge, each offset from the current width so the curve
      // keeps its shape when the bar is resized. OnPaintBackground strokes them as the border
      // curve.
      this.m_PathPoints = new PointF[6] {
                                          new PointF(this.Width-93, this.Height-1),
                                          new PointF(this.Width-78, this.Height-2),
                                          new PointF(this.Width-47, (this.Height/2) + 4.5f),
                                          new PointF(this.Width-21.5f, 10),
                                          new PointF(this.Width - 8.4f, 2.5f),
                                          new PointF(this.Width-1, -2)
                                        };
      // The same edge, closed back along the left side. It is filled with m_Brush to form the
      // visible body.
      this.m_BackPathPoints = new PointF[8] {
                                          new PointF(0, this.Height-1),
                                          new PointF(this.Width-93, this.Height-1),
                                          new PointF(this.Width-78, this.Height-2),
                                          new PointF(this.Width-47, (this.Height/2) + 4.5f),
                                          new PointF(this.Width-23, 10),
                                          new PointF(this.Width - 10.1f, 2.5f),
                                          new PointF(this.Width-49, -2),
                                          new PointF(0, -2)
                                        };
      
    }

    private void SetRegion()
    {
      // Tension 0 makes AddClosedCurve join these points with straight lines, so the clipping
      // region is a polygon. At the designer size 595x31 (31/2 is 15 in integer division) the
      // points run (0,0), (592,0), (588.5,2.5), (576.5,10), (551,19.5), (521,29), (515,30),
      // (0,31).
      this.m_PathRegionPoints = new PointF[8] {
                                          new PointF(0, 0),
                                          new PointF(this.Width -3, 0),
                                          new PointF(this.Width -6.5f, 2.5f),
                                          new PointF(this.Width -18.5f, 10),
                                          new PointF(this.Width -44, (this.Height/2) + 4.5f),
                                          new PointF(this.Width-74, this.Height-2),
                                          new PointF(this.Width-80, this.Height-1),
                                          new PointF(0, this.Height)
                                        };      
      GraphicsPath r = new GraphicsPath();
      r.AddClosedCurve(this.m_PathRegionPoints, 0f);
      this.Region = new Region(r);
      Invalidate();
    }

    protected override void OnPaintBackground(PaintEventArgs e)
    {
      // The base call paints BackColor. Once IsLast is true, BackColor is set to transparent here,
      // so later paints show the parent through it.
      base.OnPaintBackground (e);
      e.Graphics.InterpolationMode = InterpolationMode.HighQualityBilinear;
      e.Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
      e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
      if (!m_IsLast)
      {
        e.Graphics.FillRectangle(this.m_BackBrush, this.ClientRectangle);
      }
      else
      {
        this.BackColor = Color.Transparent;
      }
      // Drawing order is body fill, then bottom border line, then edge curve, so both lines sit on
      // top of the fill.
      e.Graphics.FillClosedCurve(m_Brush, this.m_BackPathPoints);
      this.DrawBottomBorder(e);
      // Offset 0 with 5 segments covers all six points of m_PathPoints.
      e.Graphics.DrawCurve(this.m_BorderPen, m_PathPoints, 0, 5);
    }

    private void DrawBottomBorder(PaintEventArgs e)
    {
      // The line runs from the left edge to Width-74, where the curved edge takes over.
      e.Graphics.DrawLine(m_BorderPen, 0, this.Height -1, this.Width -74, this.Height -1);
    }

    public void SlideIn(NGInternalToolBarContainer first)
    {
      if (!m_ShowOnBotoomBar)
      {
      // Acts only if the bar is hidden or in the middle of sliding out. A slide-out in progress is
      // stopped and turned around from the current X.
      if (m_Hidden || this.slideOutTimer.Enabled)
      {
        this.m_FirstTimeIn = true;
        this.slideOutTimer.Stop();
        INTERVAL = 100;
        // Controls[0] must exist. The first child stays hidden until the slide-in finishes.
        this.Controls[0].Visible = false;
        m_StartX = this.Location.X;
        // The target leaves this bar overlapping the last 70 px of the first bar.
        this.m_EndX = first.Location.X + first.Width - 70;
        slideInTimer.Start();
      }
    }
    }

    public void SlideOut(NGInternalToolBarContainer first)
    {
      if (!m_ShowOnBotoomBar)
      {
      if (!m_Hidden || this.slideInTimer.Enabled)
      {
        this.m_FirstTimeOut = true;
        slideInTimer.Stop();
        this.m_FirstBar = first;
        INTERVAL = 100;
        this.Controls[0].Visible = false;
        m_StartX = this.Location.X;
        // The target puts this bar's right edge 5 px left of the first bar's right edge.
        this.m_EndX = first.Location.X + first.Width - this.Width - 5;
        slideOutTimer.Start();
      }
      }
    }

    private void slideInTimer_Tick(object sender, EventArgs e)
    {
      m_StartX += INTERVAL;
      // Example with start 0 and target 500. Ticks place the bar at 100, 200, 300 and 400. The
      // next tick reaches 500, which is within 50, so the bar snaps to 450 and steps 3 px at a
      // time. After 17 ticks it passes 500, is set to exactly 500 and the timer stops. If the bar
      // starts within 50 px of the target, the first tick puts it at target minus 50.
      if (this.m_FirstTimeIn && (this.m_EndX - this.m_StartX) <= 50)
      {
        m_FirstTimeIn = false;
        this.Location = new Point(this.m_EndX - 50, this.Location.Y);
        m_StartX = m_EndX - 50;
        INTERVAL = 3;
      }
      else
      {
        if (m_StartX >= m_EndX)
        {
          this.Location = new Point(this.m_EndX, this.Location.Y);
          slideInTimer.Stop();
          m_Hidden = false;
          this.Controls[0].Visible = true;
          if (OnSlideIn != null)
            OnSlideIn(this, null);
        }
        else
          this.Location = new Point(m_StartX, this.Location.Y);
      }
      
    }

    private void slideOutTimer_Tick(object sender, EventArgs e)
    {
      // Mirror of the slide-in tick. It moves left by INTERVAL and switches to 2 px steps once
      // within 50 px of the target.
      m_StartX -= INTERVAL;
      if (this.m_FirstTimeOut && (m_StartX - this.m_EndX) <= 50)
      {
        m_FirstTimeOut = false;
        this.Location = new Point(this.m_EndX + 50, this.Location.Y);
        m_StartX = m_EndX + 50;
        INTERVAL = 2;
      }
      else
      {
        // Once the bar is within about 10 px of the target, the first bar is marked last. That
        // happens before the slide ends, so the first bar repaints while this one is still moving.
        if (m_StartX - 10 < this.m_EndX)
        {
          if (!m_FirstBar.IsLast)
            m_FirstBar.IsLast = true;
        }
        if (m_StartX <= m_EndX)
        {
          this.Location = new Point(m_EndX, this.Location.Y);
          slideOutTimer.Stop();
          m_Hidden = true;
          this.Controls[0].Visible = false;
          if (OnSlideOut != null)
            OnSlideOut(this, null);
        }
        else
          this.Location = new Point(m_StartX, this.Location.Y);
      }      
    }

    private void slideOutTimer1_Tick(object sender, EventArgs e)
    {
      Point p = this.Location;
      if (p.X + this.Width - this.INTERVAL <= this.m_EndX)
      {
        if (!m_FirstBar.IsLast)
          m_FirstBar.IsLast = true;
        this.Location = new Point(this.m_EndX - this.Width, this.Location.Y);
        slideOutTimer.Stop();
        m_Hidden = true;
        this.Controls[0].Visible = true;
        if (OnSlideOut != null)
          OnSlideOut(this, e);
      }
      else
      {
        Point x = this.Location;
        if ((x.X - INTERVAL - this.m_EndX + this.Width) <= 71)
          this.INTERVAL = 5;
        this.Location = new Point(this.Location.X - INTERVAL, this.Location.Y);
        Point l = this.Location;
        if ((l.X + this.Width - (this.m_FirstBar.Location.X + this.m_FirstBar.Width)) <= 2)
        {
          if (!m_FirstBar.IsLast)
            m_FirstBar.IsLast = true;
        }
      }
    }

    /// <summary>
    /// Setting this reselects the background blend and repaints. It does not rebuild the brushes.
    /// </summary>
    public bool IsLast
    {
      get { return m_IsLast; }
      set 
      {
        m_IsLast = value;
        UpdateGraphicControls();
        Invalidate();
      }
    }
		#region IDisposable Members

    protected override void Dispose(bool disposing)
    {
      // SkinManager.Instance outlives this control. Unhooking here stops the handler from holding
      // the control and painting after disposal.
      if (disposing)
        SkinManager.Instance.SkinChanged -= new EventHandler(Instance_SkinChanged);
      if (disposing && components != null)
        components.Dispose();
      base.Dispose(disposing);
    }

    #endregion

    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
			this.components = new System.ComponentModel.Container();
			this.slideInTimer = new System.Windows.Forms.Timer(this.components);
			this.slideOutTimer = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// slideInTimer
			// 
			this.slideInTimer.Interval = 1;
			this.slideInTimer.Tick += new System.EventHandler(this.slideInTimer_Tick);
			// 
			// slideOutTimer
			// 
			this.slideOutTimer.Interval = 1;
			this.slideOutTimer.Tick += new System.EventHandler(this.slideOutTimer_Tick);
			// 
			// NGInternalToolBarContainer
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "NGInternalToolBarContainer";
			this.Size = new System.Drawing.Size(595, 31);
			this.ResumeLayout(false);

		}

    #endregion
  }
}
