/*
 * Draws a skinnable, rounded progress bar whose background, fill and border colors come from the
 * SkinManager singleton under a changeable key. The constructor builds gradient brushes, the pen
 * and the outline path, then loads skin colors into them. It rebuilds the brushes and path when
 * the size changes, and reloads colors on skin changes. OnPaintBackground draws the outline, and
 * OnPaint asks CalculatePath for a fill path sized from Value over Maximum before drawing the fill
 * and the centered percentage text.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Syravex.Video.Modules.Infrastructure.Interface.UI;

namespace Syravex.Video.Modules.Infrastructure.UI
{
    /// <summary>
    /// Rounded progress bar that fills left to right and draws the rounded percentage centered over
    /// it.
    /// </summary>
    public class NGProgressBar : UserControl
    {
        public NGProgressBar()
        {
            InitializeComponent();
            // These three styles make the control paint itself into a double buffer during
            // WM_PAINT only, which avoids flicker when Value changes often.
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            m_Brush = new LinearGradientBrush(ClientRectangle, Color.Empty, Color.Empty, LinearGradientMode.Vertical);
            m_FillBrush = new LinearGradientBrush(ClientRectangle, Color.Empty, Color.Empty, LinearGradientMode.Vertical);
            SizeChanged +=new EventHandler(UserControl1_SizeChanged);
            BackColor = Color.Transparent;
            m_BorderPen = new  Pen(Color.Empty);
            // Path of the outline; 1 is subtracted from each dimension so that the pen stroke
            // stays inside the client area.
            m_Region = NGRoundedRectangle.Create(new Rectangle(0, 0, ClientRectangle.Width-1, ClientRectangle.Height-1), 2);
            // Must run after the brushes and pen exist, because InitSkin assigns the pen color and
            // UpdateGraphicControls sets the blends on both brushes.
            InitSkin();
            // The singleton keeps a reference to this handler until Dispose removes it.
            SkinManager.Instance.SkinChanged += new EventHandler(Instance_SkinChanged);
        }

        void Instance_SkinChanged(object sender, EventArgs e)
        {
            InitSkin();
        }

        /// <summary>
        /// Re-reads all three skin entries and pushes them into the brushes, so a skin change or a
        /// new SkinKey repaints with the new colors.
        /// </summary>
        private void InitSkin()
        {
            // Blends are looked up under m_SkinKey, so changing SkinKey restyles the bar.
            m_FillBlend = SkinManager.Instance.GetColorBlend(m_SkinKey, "FillColor");
            m_Blend = SkinManager.Instance.GetColorBlend(m_SkinKey, "BackgroundColor");
            m_BorderPen.Color = SkinManager.Instance.GetColor(m_SkinKey, "BorderColor");
            UpdateGraphicControls();
        }

        void UserControl1_SizeChanged(object sender, EventArgs e)
        {
            // Both dimensions are checked; the LinearGradientBrush constructor rejects an empty
            // rectangle.
            if(Width > 0 && ClientRectangle.Height > 0)
            {
                // The gradient's bounds are fixed when a LinearGradientBrush is built, so both
                // brushes are rebuilt to match the new height.
                m_Brush = new LinearGradientBrush(ClientRectangle, Color.Empty, Color.Empty, LinearGradientMode.Vertical);
                m_Brush.InterpolationColors = m_Blend;
                m_Region = NGRoundedRectangle.Create(new Rectangle(0, 0, ClientRectangle.Width-1, ClientRectangle.Height-1), 2);
                // The fill brush spans the whole client area rather than the filled part, so the
                // fill's gradient lines up with the background's at any fill width.
                m_FillBrush = new LinearGradientBrush(ClientRectangle, Color.Empty, Color.Empty, LinearGradientMode.Vertical);
                UpdateGraphicControls();
            }
        }

        /// <summary>
        /// Shared by InitSkin and the resize handler, so each path that replaces a brush or a blend
        /// ends with a repaint.
        /// </summary>
        private void UpdateGraphicControls()
        {
            m_FillBrush.InterpolationColors = m_FillBlend;
            m_Brush.InterpolationColors = m_Blend;
            Invalidate();
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // The base call paints the transparent background before the rounded outline is drawn
            // over it.
            base.OnPaintBackground(e);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
            e.Graphics.FillPath(m_Brush, m_Region);
            e.Graphics.DrawPath(m_BorderPen, m_Region);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            CalculatePath();
            if (m_FillRegion != null)
            {
                e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                e.Graphics.FillPath(m_FillBrush, m_FillRegion);
                // The border is redrawn because the fill is painted after it and would otherwise
                // cover the outline.
                e.Graphics.DrawPath(m_BorderPen, m_Region);
            }
            // A non-positive Maximum shows 0%. Example: Value 37 of 150 gives 24.67, displayed as
            // 25%.
            float persent       = (m_Maximum > 0)?( ((float)m_Value/(float)m_Maximum)*100):0;
            int persentVal      = Convert.ToInt32(Math.Round(persent));
            // Measured with the control's Font, so the centering follows changes made through
            // FontSize.
            SizeF textSize      = e.Graphics.MeasureString(persentVal + "%", Font);
            int x               = (int)((this.ClientRectangle.Width - textSize.Width)  / 2);
            int y               = (int)((this.ClientRectangle.Height - textSize.Height) / 2);
            // Black copy offset by (1, 0.5) acts as a drop shadow under the highlight-colored
            // text.
            e.Graphics.DrawString(persentVal + "%", Font, Brushes.Black, x+1, y+ 0.5f);
            e.Graphics.DrawString(persentVal + "%", Font, SystemBrushes.ButtonHighlight, x,y);
        }


        private void CalculatePath()
        {
            // A Value of 0 clears the fill path, so OnPaint draws no fill.
            if (m_Value != 0)
            {
                // Unlike OnPaint, this divides without guarding against a zero Maximum.
                float persent = (float)m_Value / (float)m_Maximum;
                // Example: a Width of 201, a Value of 50 and a Maximum of 100 give a ratio of 0.5
                // and a fillWidth of 100.
                int fillWidth = (int)((Width - 1) * persent);
                // Above 99% all corners are rounded so that the fill meets the rounded right end;
                // below that only the left corners are rounded so the leading edge stays square.
                if (persent * 100 > 99)
                {
                    m_FillRegion = NGRoundedRectangle.Create(new Rectangle(0, 0, fillWidth, ClientRectangle.Height - 1), 2);
                }
                else
                {
                    m_FillRegion = NGRoundedRectangle.Create(new Rectangle(0, 0, fillWidth, ClientRectangle.Height - 1), 2, NGRoundedRectangle.RectangleCorners.TopLeft | NGRoundedRectangle.RectangleCorners.BottomLeft );    
                }
            }
            else
            {
                m_FillRegion = null;
            }

        }

        private LinearGradientBrush m_Brush;
        private LinearGradientBrush m_FillBrush;
        private ColorBlend m_Blend;
        private ColorBlend m_FillBlend;
        private Pen m_BorderPen;
        private GraphicsPath m_Region;
        private GraphicsPath m_FillRegion;
        private int m_Value;
        private int m_Maximum = 100;
        private int m_Minimum;
        private string m_SkinKey = "NGProgressBar";
        private IContainer components;

        public int Value
        {
            get { return m_Value; }
            set { m_Value = value; Invalidate();}
        }

        public int Maximum
        {
            get { return m_Maximum; }
            // There is no Invalidate here, so a new Maximum shows only at the next repaint.
            set { m_Maximum = value; }
        }

        public int Minimum
        {
            get { return m_Minimum; }
            set
            {
                // Only 0 is accepted; the percentage math assumes a zero minimum.
                if (value != 0) 
                {
                    throw new Exception("Minimum Value must be 0");
                }
                m_Minimum = value;
            }
        }

        public string SkinKey
        {
            get { return m_SkinKey; }
            set
            {
                // Setting the key reloads colors at once through InitSkin.
                m_SkinKey = value;
                InitSkin();
            }
        }

        private float m_FontSize = 9;

        public float FontSize
        {
            get { return m_FontSize; }
            set 
            { 
                m_FontSize = value;
                // The new Font keeps only the current family, so any style falls back to regular.
                Font = new Font(Font.FontFamily, value);
                 Invalidate();
            }
        }

        private int m_Step = 1;

        public int Step
        {
            get { return m_Step; }
            set { m_Step = value; }
        }

        /// <summary>
        /// No clamping to Maximum, so repeated steps can push the value past 100%.
        /// </summary>
        public void PerformStep() 
        {
            // Uses whatever Step holds, including zero or negative amounts.
            m_Value += m_Step;
            Invalidate();
        }

        protected override void Dispose(bool disposing)
        {
            // The handler is removed whether or not disposing is true, so the singleton stops
            // holding the control. Removal matches because delegates with the same target and
            // method compare equal.
            SkinManager.Instance.SkinChanged -= new EventHandler(Instance_SkinChanged);
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Only sets the control's name. SuspendLayout and ResumeLayout(false) bracket that without
        /// forcing a layout pass.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Name = "NGProgressBarProgress";
            this.ResumeLayout(false);
        }
    }
}
