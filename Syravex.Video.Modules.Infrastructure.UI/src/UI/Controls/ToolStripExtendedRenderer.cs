/*
 * Fills each ToolStrip background with a vertical gradient whose colours come from
 * BackGroundBlend. Drop-down menus are left to the system renderer. The brush spans the strip's
 * client rectangle, so on every resize it is rebuilt and the blend applied again.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing;

namespace Syravex.Video.Modules.Infrastructure.UI.Controls
{
    public class ToolStripExtendedRenderer : System.Windows.Forms.ToolStripSystemRenderer
    {
        /// <summary>
        /// The strip passed to Initialize; the resize handler rebuilds the brush from its client
        /// rectangle.
        /// </summary>
        private ToolStrip m_ToolStrip;
        private LinearGradientBrush m_Brush;
        private ColorBlend m_BackGroundBlend;

        protected override void Initialize(ToolStrip toolStrip)
        {
            base.Initialize(toolStrip);
            m_ToolStrip = toolStrip;

            // The two end colours are placeholders; UpdateBrush replaces them with the
            // interpolation colours of the blend.
            m_Brush = new LinearGradientBrush(toolStrip.ClientRectangle, Color.Empty, Color.Empty, LinearGradientMode.Vertical);
            toolStrip.SizeChanged += new EventHandler(toolStrip_SizeChanged);
        }

        /// <summary>
        /// A gradient brush's rectangle is fixed when the brush is created, so a new one is made to
        /// cover the new size.
        /// </summary>
        void toolStrip_SizeChanged(object sender, EventArgs e)
        {
            m_Brush = new LinearGradientBrush(m_ToolStrip.ClientRectangle, Color.Empty, Color.Empty, LinearGradientMode.Vertical);
            UpdateBrush();
        }

        protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
        {
            if (e.ToolStrip is ToolStripDropDownMenu)
            {
                base.OnRenderToolStripBackground(e);
                return;
            }
            // Mono's ToolStrip never calls Initialize when the renderer is set: done on first paint.
            if (m_Brush == null)
            {
                Initialize(e.ToolStrip);
                UpdateBrush();
            }
            // AffectedBounds is filled with a brush laid over the whole client rectangle, so a
            // partial repaint keeps the same colours at each height.
            e.Graphics.FillRectangle(m_Brush, e.AffectedBounds);
        }

        /// <summary>
        /// Write-only; it can be set before the brush exists, and the first background paint
        /// applies it through UpdateBrush.
        /// </summary>
        public ColorBlend BackGroundBlend
        {
            set
            {
                m_BackGroundBlend = value;
                UpdateBrush();
            }
        }

        private void UpdateBrush()
        {
            if (m_Brush != null)
                m_Brush.InterpolationColors = m_BackGroundBlend;
        }
    }

}
