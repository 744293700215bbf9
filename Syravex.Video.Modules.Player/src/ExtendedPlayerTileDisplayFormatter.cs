using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

namespace Syravex.Video.Modules.Player
{
    /// <summary>
    /// Display options of a player tile: the tile's bars and context menu as for every tile, the
    /// close and tear-off buttons of its top panel, and the play bar of its video control (play
    /// enabled, name overlay, title bar).
    /// </summary>
    public class ExtendedPlayerTileDisplayFormatter : TileDisplayFormatter, IPlayerTileDisplayFormatter
    {
        private readonly ExtendedPlayerTileView m_PlayerTile;

        /// <summary>
        /// The formatter of <paramref name="tile"/>.
        /// </summary>
        public ExtendedPlayerTileDisplayFormatter(ExtendedPlayerTileView tile)
            : base(tile)
        {
            m_PlayerTile = tile;
        }

        /// <summary>
        /// Whether the play bar of the video takes play commands.
        /// </summary>
        public bool PlayEnabled
        {
            get { return m_PlayerTile.Player.Player.PlaybarOverlay.Active; }
            set { m_PlayerTile.Player.Player.PlaybarOverlay.Active = value; }
        }

        /// <summary>
        /// Whether the name shown over the video carries the site's name.
        /// </summary>
        public bool DisplayNameOverlay
        {
            get { return m_PlayerTile.Player.Player.PlaybarOverlay.DisplaySiteName; }
            set { m_PlayerTile.Player.Player.PlaybarOverlay.DisplaySiteName = value; }
        }

        /// <summary>
        /// Whether the video shows its title bar.
        /// </summary>
        public bool DisplayTitleBar
        {
            get { return m_PlayerTile.Player.Player.PlaybarOverlay.DisplayTitleBar; }
            set { m_PlayerTile.Player.Player.PlaybarOverlay.DisplayTitleBar = value; }
        }

        /// <summary>
        /// Whether the tile's top panel shows its close button.
        /// </summary>
        public bool DisplayClose
        {
            get { return m_Tile.TopPanel.ShowClose; }
            set { m_Tile.TopPanel.ShowClose = value; }
        }

        /// <summary>
        /// Whether the tile's top panel shows its tear-off button.
        /// </summary>
        public bool DisplayTearOff
        {
            get { return m_Tile.TopPanel.ShowTearOff; }
            set { m_Tile.TopPanel.ShowTearOff = value; }
        }

        /// <summary>
        /// Whether the tile fills the screen.
        /// </summary>
        public bool IsFullScreen
        {
            get { return m_PlayerTile.IsFullScreen; }
            set { m_PlayerTile.IsFullScreen = value; }
        }
    }
}
