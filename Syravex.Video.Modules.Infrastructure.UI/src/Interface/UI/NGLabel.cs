using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Syravex.Video.Modules.Infrastructure.Interface.UI
{
    /// <summary>
    /// The tile number shown over a tile: large white figures with a dark outline, so they read on
    /// any video. The label paints its Text that way; DrawString paints such text on any surface.
    /// </summary>
    public class NGLabel : Label
    {
        private const int TextSize = 30;

        /// <summary>
        /// A transparent label.
        /// </summary>
        public NGLabel()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer, true);
            BackColor = Color.Transparent;
        }

        /// <summary>
        /// Paints the label's text as the tile number.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (!string.IsNullOrEmpty(Text))
            {
                DrawString(e.Graphics, ClientRectangle, Text, Font, TextSize, Brushes.White, new PointF(10, 10));
            }
        }

        /// <summary>
        /// Paints the text in the font's family at the given size (in pixels) at the location,
        /// filled with the brush and outlined in black, within the clip rectangle.
        /// </summary>
        public static void DrawString(Graphics graphics, Rectangle clipRectangle, string text, Font font, int size, Brush brush, PointF location)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            GraphicsState state = graphics.Save();
            try
            {
                graphics.SetClip(clipRectangle);
                graphics.SmoothingMode = SmoothingMode.AntiAlias;
                using (GraphicsPath path = new GraphicsPath())
                using (Pen outline = new Pen(Color.Black, 2))
                {
                    path.AddString(text, font.FontFamily, (int)FontStyle.Bold, size, location, StringFormat.GenericDefault);
                    graphics.DrawPath(outline, path);
                    graphics.FillPath(brush, path);
                }
            }
            finally
            {
                graphics.Restore(state);
            }
        }
    }
}
