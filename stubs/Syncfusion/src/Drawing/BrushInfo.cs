// Stand-in for the Syncfusion control library's BrushInfo (Syncfusion.Drawing), written from the callers:
// a small value type holding a solid colour or a gradient that can paint a rectangle.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Syncfusion.Drawing
{
    /// <summary>Direction of a gradient BrushInfo.</summary>
    public enum GradientStyle
    {
        None = 0,
        Vertical = 1,
        Horizontal = 2,
        ForwardDiagonal = 3,
        BackwardDiagonal = 4,
        PathEllipse = 5,
        PathRectangle = 6
    }

    /// <summary>A solid colour or a gradient of several colours that can fill a rectangle.</summary>
    [Serializable]
    public sealed class BrushInfo
    {
        private readonly Color[] m_Colors;
        private readonly GradientStyle m_Style;

        /// <summary>An empty brush that paints nothing.</summary>
        public BrushInfo() : this(GradientStyle.None, new Color[0]) { }

        /// <summary>A solid brush.</summary>
        public BrushInfo(Color color) : this(GradientStyle.None, new[] { color }) { }

        /// <summary>A two-colour gradient.</summary>
        public BrushInfo(GradientStyle style, Color color1, Color color2) : this(style, new[] { color1, color2 }) { }

        /// <summary>A gradient through the given colours.</summary>
        public BrushInfo(GradientStyle style, Color[] colors)
        {
            m_Style = style;
            m_Colors = colors ?? new Color[0];
        }

        /// <summary>The gradient style.</summary>
        public GradientStyle GradientStyle { get { return m_Style; } }

        /// <summary>The colours of the brush.</summary>
        public Color[] GradientColors { get { return (Color[])m_Colors.Clone(); } }

        /// <summary>The first colour, or Color.Empty for an empty brush.</summary>
        public Color BackColor { get { return m_Colors.Length > 0 ? m_Colors[0] : Color.Empty; } }

        /// <summary>True when the brush has no colour.</summary>
        public bool IsEmpty { get { return m_Colors.Length == 0; } }

        /// <summary>Fills the rectangle with this brush.</summary>
        public void Paint(Graphics g, Rectangle bounds)
        {
            if (IsEmpty || bounds.Width <= 0 || bounds.Height <= 0)
                return;
            if (m_Colors.Length == 1 || m_Style == GradientStyle.None)
            {
                using (SolidBrush b = new SolidBrush(m_Colors[0]))
                    g.FillRectangle(b, bounds);
                return;
            }
            if (m_Style == GradientStyle.PathEllipse || m_Style == GradientStyle.PathRectangle)
            {
                using (GraphicsPath path = new GraphicsPath())
                {
                    if (m_Style == GradientStyle.PathEllipse) path.AddEllipse(bounds); else path.AddRectangle(bounds);
                    using (PathGradientBrush pb = new PathGradientBrush(path))
                    {
                        pb.CenterColor = m_Colors[m_Colors.Length - 1];
                        pb.SurroundColors = new[] { m_Colors[0] };
                        g.FillRectangle(pb, bounds);
                    }
                }
                return;
            }
            LinearGradientMode mode = m_Style == GradientStyle.Horizontal ? LinearGradientMode.Horizontal
                : m_Style == GradientStyle.ForwardDiagonal ? LinearGradientMode.ForwardDiagonal
                : m_Style == GradientStyle.BackwardDiagonal ? LinearGradientMode.BackwardDiagonal
                : LinearGradientMode.Vertical;
            using (LinearGradientBrush lb = new LinearGradientBrush(bounds, m_Colors[0], m_Colors[m_Colors.Length - 1], mode))
            {
                if (m_Colors.Length > 2)
                {
                    ColorBlend blend = new ColorBlend(m_Colors.Length);
                    blend.Colors = m_Colors;
                    float[] pos = new float[m_Colors.Length];
                    for (int i = 0; i < pos.Length; i++) pos[i] = (float)i / (pos.Length - 1);
                    blend.Positions = pos;
                    lb.InterpolationColors = blend;
                }
                g.FillRectangle(lb, bounds);
            }
        }
    }
}
