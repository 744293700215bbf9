using System.Drawing;
using System.Windows.Forms;

namespace Syravex.Video.Modules.Infrastructure.Interface.UI
{
    /// <summary>
    /// The transparent inner part of an NGToggleButton; the toggle draws the selector itself, this
    /// control only takes its place and its mouse input.
    /// </summary>
    public class InnerButton : Control
    {
        public InnerButton()
        {
            this.SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.UserPaint |
                ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            this.BackColor = Color.Transparent;
        }
    }
}
