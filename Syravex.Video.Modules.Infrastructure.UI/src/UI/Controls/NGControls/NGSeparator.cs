/*
 * A transparent user control that draws one flat border line near its left edge to serve as a
 * vertical separator.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Syravex.Video.Modules.Infrastructure.UI.Controls.NGControls
{
    public class NGSeparator : UserControl
    {
        private IContainer components;

        public NGSeparator()
        {
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            BackColor = Color.Transparent;
            InitializeComponent();
            this.Paint += new PaintEventHandler(NGSeparator_Paint);
        }

        void NGSeparator_Paint(object sender, PaintEventArgs e)
        {
            // Draws the left side of a 2-pixel rectangle at x = 1 over the full height, so the
            // line stays at the same x whatever the width; ResizeRedraw repaints it when the
            // height changes.
            ControlPaint.DrawBorder3D(e.Graphics, new Rectangle(1, 0, 2, Height), Border3DStyle.Flat, Border3DSide.Left);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            this.AutoScaleMode = AutoScaleMode.Font;
        }
    }
}
