/*
 * A ToolStrip item that hosts a PTZButton control, so that control can sit in a ToolStrip or
 * StatusStrip.
 */
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Syravex.Video.Modules.Infrastructure.UI.Controls
{
    /// <summary>
    /// Summary description for UpDownImageButtonToolStripItem.
    /// </summary>
    [ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.ToolStrip | ToolStripItemDesignerAvailability.StatusStrip)]
    public class UpDownImageButtonToolStripItem : ToolStripControlHost
    {
        public UpDownImageButtonToolStripItem()
            : base(new PTZButton())
        {            
        }

        public PTZButton UpDownImageButton
        {
            // Returns the hosted control through an as cast, which gives null if Control is not a
            // PTZButton.
            get { return Control as PTZButton; }
        }
    }
}
