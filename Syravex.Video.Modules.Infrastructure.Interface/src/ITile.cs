/*
 * The common tile contract: an ID, a content object and a display formatter, plus closing, showing
 * a location number that may be null, and hooking or unhooking a menu item's events.
 */
using System.Windows.Forms;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

namespace Syravex.Video.Modules.Infrastructure.Interface
{
    public interface ITile
    {
        void Close();
        string TileID { get; }
        object Content { get; }
        void UnRegisterMenuItemEvents(ToolStripItem menuItem);
        void RegisterMenuItemEvents(ToolStripItem menuItem);
        void ShowTileLocationId(int? id);
        ITileDisplayFormatter TileDisplayFormatter { get;}
    }
}
