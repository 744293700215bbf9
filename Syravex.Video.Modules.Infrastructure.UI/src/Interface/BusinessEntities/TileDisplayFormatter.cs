/*
 * Adapts a Tile so callers can show or hide its top bar, top panel and bottom bar, and open or
 * close its context menu. Each display property reads and writes the Visible flag of the matching
 * tile part directly, so the tile itself holds that state.
 */
#region Using Directives

using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

#endregion

namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    public class TileDisplayFormatter : ITileDisplayFormatter
    {
        #region Fields

        protected Tile m_Tile;
        private string[] m_AvailableContextMenuItems;

        #endregion

        #region Constructor

        /// <summary>
        /// The tile must not be null, because every member dereferences it without a check.
        /// </summary>
        public TileDisplayFormatter(Tile tile)
        {
            m_Tile = tile;
        }

        #endregion

        #region ITileDisplayFormatter Members

        public bool DisplayTopBar
        {
            get { return m_Tile.TopBar.Visible; }
            set { m_Tile.TopBar.Visible = value; }
        }

        public bool DisplayTopPanel
        {
            get { return m_Tile.TopPanel.Visible; }
            set { m_Tile.TopPanel.Visible = value; }
        }

        public bool DisplayBottomBar
        {
            get { return m_Tile.BottomBar.Visible; }
            set { m_Tile.BottomBar.Visible = value; }
        }

        public void SetAvailableContextMenuItems(string[] menuItems)
        {
            m_AvailableContextMenuItems = menuItems;
        }

        public void ShowContextMenu()
        {
            if (m_Tile.ContextMenuStrip != null)
            {
                int x, y;

                // Centres the menu on the tile. A 201 by 120 tile opens it at (100, 60), because
                // integer division drops the half pixel.
                x = m_Tile.Size.Width/2;
                y = m_Tile.Size.Height/2;
                m_Tile.ContextMenuStrip.Show(m_Tile, x, y);
            }
        }

        public void HideContextMenu()
        {
            if (m_Tile.ContextMenuStrip != null)
            {
                m_Tile.ContextMenuStrip.Hide();
            }
        }

        #endregion
    }
}
