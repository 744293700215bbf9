/*
 * Two-position switch drawn as a white box with a border, a gradient selector covering half the
 * width, and a text label centred in each half. The selector moves in three ways: a mouse-down on
 * the other half jumps it there, dragging it with the button held moves it, and SelectState sets
 * it from code. Every mouse-up snaps the selector to whichever side it is nearer and raises
 * LeftClicked or RightClicked. Skin values, the blend and the rounded-corner choice, come from
 * SkinManager at construction and on each SkinChanged event.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using Syravex.Video.Modules.Infrastructure.UI.Interfaces;

namespace Syravex.Video.Modules.Infrastructure.Interface.UI
{
  public class NGToggleButton : Panel,ISkinnableControl
  {
    private Control m_InnerCtrl;
    /// <summary>
    /// Mouse position at the previous drag event, so each MouseMove shifts the selector by the
    /// change since then.
    /// </summary>
    private Point m_Point = Point.Empty;
    private bool m_MouseDown = false;
    /// <summary>
    /// Position of the selector. It stays empty until the first resize, after which it is always
    /// half the width and parked at X 0.5 (left), at Width - 1.5 - its width (right), or somewhere
    /// between while dragging.
    /// </summary>
    private RectangleF m_SelectedRect = RectangleF.Empty;
    private LinearGradientBrush m_Brush;
    private bool m_RoundedCorners = true;
    private ColorBlend m_BackgroundBlend;
    public event System.EventHandler LeftClicked;
    public event System.EventHandler RightClicked;
    public bool DrawLeftBold = false, DrawRightBold = true;
    private Color m_GradientStart = Color.FromArgb(60, 193, 193, 193);
    private Color m_GradientEnd = Color.White;

    private string m_LeftString = string.Empty;
    private string m_RigthString = string.Empty;

    private System.ComponentModel.IContainer components;
    private InnerButton innerButton1;

		public NGToggleButton()
		{
			InitializeComponent();
			this.SetStyle(ControlStyles.UserPaint | 
				ControlStyles.AllPaintingInWmPaint | 
				ControlStyles.OptimizedDoubleBuffer | 
				ControlStyles.SupportsTransparentBackColor, true);

      this.BackColor = Color.Transparent;
      this.ControlAdded += new ControlEventHandler(IphoneToogleButton_ControlAdded);
      this.innerButton1.Location = new Point(1, 1);
      // Sized from the current size here and again on every resize, at half the width and 2 px
      // shorter than the control.
      this.innerButton1.Size = new Size(this.Width/2, this.Height-2);
      this.innerButton1.BringToFront();
      this.innerButton1.MouseUp += new MouseEventHandler(innerButton1_MouseUp);
      this.SizeChanged+=new EventHandler(IphoneToogleButton_SizeChanged);
      SkinManager.Instance.SkinChanged += new EventHandler(Instance_SkinChanged);
      this.MouseMove += new MouseEventHandler(NGToggleButton_MouseMove);
      this.MouseUp +=new MouseEventHandler(NGToggleButton_MouseUp);
      this.MouseDown += new MouseEventHandler(NGToggleButton_MouseDown);
      this.Init();
      InitSkin();
      // The font is set last. DrawStrings measures and draws with this.Font at paint time.
      this.Font = new Font(Syravex.Video.Modules.Infrastructure.Interface.Helpers.ReviewHelper.Instance.NGFontName,8.75f);
    }

    private void Instance_SkinChanged(object sender, EventArgs e)
    {
      InitSkin();
    }

    private void Init()
    {
      this.m_Brush = new LinearGradientBrush(this.ClientRectangle, Color.Empty, 
        Color.Empty, LinearGradientMode.Vertical);
    }
    
    public void InitSkin()
    {
      m_BackgroundBlend = SkinManager.Instance.GetColorBlend("ToggleButton", "BackgroundColor");
      m_RoundedCorners = SkinManager.Instance.GetBool("ToggleButton", "RoundedCorners");
      UpdateGraphicControls();
      Invalidate();
    }

    private void UpdateGraphicControls()
    {
      m_Brush.InterpolationColors = m_BackgroundBlend;
    }

    private void IphoneToogleButton_SizeChanged(object sender, EventArgs e)
    {
      this.innerButton1.Size = new Size(this.Width/2, this.Height-2);
      // A resize always moves the selector back to the left half. For a 100x30 control it becomes
      // (0.5, 1, 49.5, 27), and the right position is then X = 100 - 1.5 - 49.5 = 49.
      this.m_SelectedRect = new RectangleF(0.5f, 1f, this.Width/2 - 0.5f, this.Height-3);
      if (this.Width > 0)
      {
        // The brush is rebuilt because a gradient brush keeps the rectangle it was created with.
        this.m_Brush = new LinearGradientBrush(this.ClientRectangle, Color.Empty,
          Color.Empty, LinearGradientMode.Vertical);
        this.UpdateGraphicControls();
        Invalidate();
      }
    }

    private void IphoneToogleButton_ControlAdded(object sender, ControlEventArgs e)
    {
      m_InnerCtrl = e.Control;
    }

    private void m_InnerCtrl_LocationChanged(object sender, EventArgs e)
    {
      Invalidate();
    }

    public void DrawBold(bool left)
    {
      DrawLeftBold = left;
      DrawRightBold = !left;
      this.Invalidate();
    }

    public string LeftString
    {
      get { return m_LeftString; }
      set 
      {
        float lenght = this.CreateGraphics().
          MeasureString(value, new Font(this.Font,FontStyle.Bold)).Width;
        int rightCenter = this.Width/2;
        m_LeftString = value; 
        Invalidate();
      }
    }

    public string RigthString
    {
      get { return m_RigthString; }
      set 
      {
        float lenght = this.CreateGraphics().
          MeasureString(value, new Font(this.Font, FontStyle.Bold)).Width;
        int rightCenter = this.Width/2;
        m_RigthString = value; 
        Invalidate();
      }
    }

    private void DrawStrings(Graphics g)
    {
			Font cr = this.Font;
			Font cl = this.Font;
			this.DrawRightBold = false;
			this.DrawLeftBold = false;

			if(DrawLeftBold)
				cr = new Font(this.Font, FontStyle.Bold);
			else if(DrawRightBold)
				cl = new Font(this.Font, FontStyle.Bold);

			SizeF sl = g.MeasureString(m_LeftString, cr);
      SizeF sr = g.MeasureString(m_RigthString, cl);

      // Each label is centred inside its own half. With Width 100 and a text width of 30, leftX is
      // (50 - 30) / 2 = 10 and rightX is 10 + 50 = 60. Width/2 uses integer division.
      float leftX = ((this.Width/2 - sl.Width)/2);
      float leftY = ((this.Height - sl.Height)/2);
      
      float rightX = ((this.Width/2 - sr.Width)/2) + (this.Width/2);
      float rightY = ((this.Height - sr.Height)/2);

      g.DrawString(m_LeftString, cr, Brushes.Black, leftX, leftY);
      g.DrawString(m_RigthString, cl, Brushes.Black, rightX, rightY);
    }

    protected override void OnPaintBackground(PaintEventArgs e)
    {
      base.OnPaintBackground (e);

      // The rectangle is one pixel smaller than the client area, so the outline stays inside the
      // control.
      Rectangle r = new Rectangle(this.ClientRectangle.X, this.ClientRectangle.Y, 
        this.ClientRectangle.Width - 1, this.ClientRectangle.Height - 1);

      GraphicsPath path = null;
      if (m_RoundedCorners)
        path = NGRoundedRectangle.Create(r);
      else
      { 
        path = new GraphicsPath();
        path.AddRectangle(r);
      }
      
      e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
      e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;

      e.Graphics.FillPath(Brushes.White, path);
      // A 2 px border in half-transparent black. The selector and labels are drawn after it, so
      // they sit on top.
      Pen p = new Pen(System.Drawing.Color.FromArgb(128,0,0,0),2);
      e.Graphics.DrawPath(p, path);

      this.FillSelectedRect(e);
      this.DrawStrings(e.Graphics);
    }

    private void FillSelectedRect(PaintEventArgs e)
    {
      GraphicsPath path = null;
      if (m_RoundedCorners)
        path = 
          NGRoundedRectangle.Create(this.m_SelectedRect);
      else
      { 
        path = new GraphicsPath();
        path.AddRectangle(m_SelectedRect);       
      }
      e.Graphics.FillPath(this.m_Brush, path);
      e.Graphics.DrawPath(Pens.Gray, path); 
    }

    private bool PointInRegion(int X, int Y)
   {
     // The int coordinates become floats for RectangleF.Contains, so only hits inside the selector
     // start a drag.
     return this.m_SelectedRect.Contains(X, Y);
   }

    private void NGToggleButton_MouseDown(object sender, MouseEventArgs e)
    {
      if (this.PointInRegion(e.X, e.Y))
      {
        this.m_MouseDown = true;
        this.m_Point = new Point(e.X, e.Y);
      }
      else
      {
        // A press outside the selector jumps it to the half that was clicked. The next mouse-up
        // then raises the event for that side.
        if (e.X > this.Width/2)
        {
          this.m_SelectedRect = new RectangleF(this.Width - 1.5f - m_SelectedRect.Width,
            m_SelectedRect.Y, m_SelectedRect.Width, m_SelectedRect.Height);              
        }
        else
        {
          this.m_SelectedRect = new RectangleF(0.5f, m_SelectedRect.Y,
            m_SelectedRect.Width, m_SelectedRect.Height);
        }
        Invalidate();
      }
    }

    public void SelectState(bool left)
    {
      // Moves the selector without raising LeftClicked or RightClicked.
      if (left == false)//its mean that we want to slide to the right
      {
        this.m_SelectedRect = new RectangleF(this.Width - 1.5f - m_SelectedRect.Width,
            m_SelectedRect.Y, m_SelectedRect.Width, m_SelectedRect.Height);
      }
      else
      {
        this.m_SelectedRect = new RectangleF(0.5f, m_SelectedRect.Y,
            m_SelectedRect.Width, m_SelectedRect.Height);
      }
      Invalidate();
    }

    private void NGToggleButton_MouseUp(object sender, MouseEventArgs e)
    {
      m_MouseDown = false;
      m_Point = Point.Empty;
      // The sides are compared by the gap left on each side of the selector. With Width 100 and a
      // 49.5-wide selector at X 30, the left gap is 30 and the right gap is 20.5, so it snaps
      // right. Equal gaps go left. An event fires on every mouse-up, even when the side has not
      // changed.
      float left = m_SelectedRect.X;
      float right = (this.Width - (m_SelectedRect.X + m_SelectedRect.Width));
      if (left > right)
      {
        this.m_SelectedRect = new RectangleF(this.Width - 1.5f - m_SelectedRect.Width,
          m_SelectedRect.Y, m_SelectedRect.Width, m_SelectedRect.Height);              
        if (this.RightClicked != null)
          this.RightClicked(this, e);
      }
      else
      {
        this.m_SelectedRect = new RectangleF(0.5f, m_SelectedRect.Y,
          m_SelectedRect.Width, m_SelectedRect.Height);
        if (this.LeftClicked != null)
          LeftClicked(this, e);
      }
      Invalidate();
    }

    private void NGToggleButton_MouseMove(object sender, MouseEventArgs e)
    {
      if (m_MouseDown)
      {
        // The drag offset is clamped so the selector never goes left of 1 or past Width - 1. If it
        // would cross either limit, it snaps to the left or right resting position instead.
        int place = e.X - m_Point.X;
        if ((this.m_SelectedRect.X + place) < 1.0f)
        {
          this.m_SelectedRect = new RectangleF(0.5f, m_SelectedRect.Y, 
            m_SelectedRect.Width, m_SelectedRect.Height);
        }
        else if ((this.m_SelectedRect.X + place + m_SelectedRect.Width) 
          > (this.Width - 1))
        {
          this.m_SelectedRect = new RectangleF(this.Width - 1.5f - m_SelectedRect.Width,
            m_SelectedRect.Y, m_SelectedRect.Width, m_SelectedRect.Height);
        }
        else
          m_SelectedRect = new RectangleF(m_SelectedRect.X + place, m_SelectedRect.Y,
            m_SelectedRect.Width, m_SelectedRect.Height);
        m_Point = new Point(e.X, e.Y);
        Invalidate();
      }
    }

    private void innerButton1_MouseUp(object sender, MouseEventArgs e)
    {
      
    }

		#region IDisposable Members

    protected override void Dispose(bool disposing)
    {
      // Handlers are removed here, including the one on the SkinManager.Instance singleton, so the
      // shared instance no longer references this control.
      SkinManager.Instance.SkinChanged -= new EventHandler(Instance_SkinChanged);
      this.innerButton1.MouseUp -= new MouseEventHandler(innerButton1_MouseUp);
      this.SizeChanged -= new EventHandler(IphoneToogleButton_SizeChanged);
      this.MouseMove -= new MouseEventHandler(NGToggleButton_MouseMove);
      this.MouseUp -= new MouseEventHandler(NGToggleButton_MouseUp);
      this.MouseDown -= new MouseEventHandler(NGToggleButton_MouseDown);
      if (disposing && components != null)
        components.Dispose();
      this.innerButton1.Dispose();
      base.Dispose(disposing);
    }

    #endregion
    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
        this.innerButton1 = new InnerButton();
        this.SuspendLayout();
        // 
        // innerButton1
        // 
        this.innerButton1.BackColor = System.Drawing.Color.Transparent;
        this.innerButton1.Location = new System.Drawing.Point(0, 0);
        this.innerButton1.Name = "innerButton1";
        this.innerButton1.Size = new System.Drawing.Size(53, 47);
        this.innerButton1.TabIndex = 0;
        this.ResumeLayout(false);

    }

    #endregion
  }
}
