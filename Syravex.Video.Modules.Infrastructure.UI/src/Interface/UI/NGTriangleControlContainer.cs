/*
 * Draws a white four-sided panel whose top edge slopes from the top-left corner down to
 * RightHeight pixels above the bottom at the right edge. SetRegion builds both the clipping region
 * and a slightly inset border outline, and it reruns on every size change and RightHeight change.
 * Skin changes only recolour the border pen and repaint.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace Syravex.Video.Modules.Infrastructure.Interface.UI
{
    public class NGTriangleControlContainer : ScrollableControl
    {
        private PointF[] m_RegionPoints;
        private PointF[] m_BorderPoints;
        private IContainer components;
        /// <summary>
        /// Height in pixels of the right-hand side of the shape, measured up from the bottom.
        /// </summary>
        private int m_RightHeight = 20;
        /// <summary>
        /// 2-px pen for the outline. Its colour is replaced by the skin colour in InitSkin.
        /// </summary>
        private Pen m_Pen = new Pen(Color.LightGray, 2);

        #region Public Properties

        public NGTriangleControlContainer()
        {
            InitializeComponent();

            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            // For some reason these styles have to be added confirmed by some MS posts, there is a pseudo bug that the background
            // gets cleared for the non mouse over areas.            
            Init();
            InitSkin();
            // The handler is detached in Dispose. Until then the SkinManager singleton holds a
            // reference to this control through the event.
            SkinManager.Instance.SkinChanged += new EventHandler(Instance_SkinChanged);
            this.SizeChanged += new EventHandler(CustomControl1_SizeChanged);
        }

        private void Instance_SkinChanged(object sender, EventArgs e)
        {
            InitSkin();
        }

        private void CustomControl1_SizeChanged(object sender, EventArgs e)
        {
            Init();
        }

        private void Init()
        {
            SetRegion();
        }
                
        private void InitSkin()
        {
            m_Pen.Color = SkinManager.Instance.GetColor("NGTriangleControlContainer", "BorderColor");

            this.Invalidate();
        }

        /// <summary>
        /// For a 200x100 control with RightHeight 20, the region is
        /// (0,0),(0,100),(200,100),(200,80). The border is inset to (1,2),(1,99),(199,99),(199,82),
        /// so the 2-px pen stays inside the clipped area.
        /// </summary>
        private void SetRegion()
        {
            m_RegionPoints = new PointF[4];
            m_RegionPoints[0] = new PointF(0, 0);
            m_RegionPoints[1] = new PointF(0, this.Height);
            m_RegionPoints[2] = new PointF(this.Width, this.Height);
            m_RegionPoints[3] = new PointF(this.Width, this.Height - m_RightHeight);

            m_BorderPoints = new PointF[4];
            m_BorderPoints[0] = new PointF(m_RegionPoints[0].X + 1, m_RegionPoints[0].Y + 2);
            m_BorderPoints[1] = new PointF(m_RegionPoints[1].X + 1, m_RegionPoints[1].Y - 1);
            m_BorderPoints[2] = new PointF(m_RegionPoints[2].X - 1, m_RegionPoints[2].Y - 1);
            m_BorderPoints[3] = new PointF(m_RegionPoints[3].X - 1, m_RegionPoints[3].Y + 2);
                           
            GraphicsPath gp = new GraphicsPath();
            gp.AddPolygon(m_RegionPoints);
            // Setting Region clips both painting and mouse input to the sloped shape.
            this.Region = new Region(gp);
            this.Invalidate();
        }

        public int RightHeight
        {
            get { return m_RightHeight; }
            set
            {
                m_RightHeight = value;
                Init();
            }
        }
        #endregion

        #region Protected Methods 
        /// <summary>
        /// Called when The control is to be redrawn.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs pe)
        {
            pe.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            base.OnPaint(pe);

            // The white fill and outline go on after the base paint, so they cover it. They use
            // the inset points, not the region points.
            pe.Graphics.FillPolygon(Brushes.White, m_BorderPoints);
            pe.Graphics.DrawPolygon(m_Pen, m_BorderPoints);

        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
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
