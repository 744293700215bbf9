/*
 * A panel in a layout, with its grid cell, hosted control, optional tile id and a marked flag
 * whose icon is set through SetMarkedIcon.
 */
using System.Drawing;
using System.Windows.Forms;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;

namespace Syravex.Video.Modules.Infrastructure.Interface
{
    public interface ILayoutPanel
    {
        bool Marked { get; set; }
        Image MarkedIcon { get; }
        void SetMarkedIcon(Image icon, bool animate);
        Cell ControlLocation { get; }
        Control ViewControl { get; }
        int? TileId { get; }
    }
}
