using System.Drawing;
using System.Windows.Forms;

namespace Syravex.Video.Modules.Infrastructure.UI.Controls
{
    /// <summary>
    /// The small button with a down arrow that opens the value list of an ExtendedListView row.
    /// </summary>
    public class ExtendedDropwDownButton : Button
    {
        public ExtendedDropwDownButton()
        {
            this.TabStop = false;
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);
            int w = 7;
            int x = (Width - w) / 2;
            int y = (Height - 4) / 2;
            Point[] arrow = { new Point(x, y), new Point(x + w, y), new Point(x + w / 2, y + 4) };
            using (SolidBrush brush = new SolidBrush(Enabled ? ForeColor : SystemColors.GrayText))
            {
                pevent.Graphics.FillPolygon(brush, arrow);
            }
        }
    }
}
