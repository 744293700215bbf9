namespace Syravex.Video.Modules.Infrastructure.Interface
{
    /// <summary>
    /// The view side of a tile; the Tile user control is its view and TilePresenter drives it
    /// through ITile.
    /// </summary>
    public interface ITileView
    {
    }
}
