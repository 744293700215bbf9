/*
 * Display flags for a map tile: top-most visibility, name, title bar and top panel, added to the
 * workspace tile formatter.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    public interface IMapTileDisplayFormatter : IWorkspaceTileDisplayFormatter, ITileDisplayFormatter
    {
        bool TopMostVisible { get; set; }

        bool DisplayName { get; set; }

        bool DisplayTitleBar { get; set; }

        bool DisplayTopPanel { get; set; }
    }
}
