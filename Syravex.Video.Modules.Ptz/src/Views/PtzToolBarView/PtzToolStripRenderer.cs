/*
 * Professional tool strip renderer that paints no button backgrounds, because its override of that
 * step is empty.
 */
using System.Windows.Forms;

namespace Syravex.Video.Modules.Ptz.Views.PtzToolBarView
{
    internal class PtzToolStripRenderer : ToolStripProfessionalRenderer
    {
        static PtzToolStripRenderer()
        {
        }

        protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e)
        {
        }
    }
}
