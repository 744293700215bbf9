/*
 * Display flags for a player tile: whether play is enabled, a name overlay, and a title bar.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    public interface IPlayerTileDisplayFormatter : IWorkspaceTileDisplayFormatter, ITileDisplayFormatter
    {
        bool PlayEnabled { get; set; }

        bool DisplayNameOverlay { get; set; }

        bool DisplayTitleBar { get; set; }
    }
}
