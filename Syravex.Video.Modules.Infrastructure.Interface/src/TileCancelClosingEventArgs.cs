/*
 * Lets handlers of a tile-closing event set Cancel. Cancel starts as false, and Tile is also
 * settable.
 */
using System;

namespace Syravex.Video.Modules.Infrastructure.Interface
{
    public class TileCancelClosingEventArgs : EventArgs
    {
        private ITile m_Tile;
        private bool cancel;

        public TileCancelClosingEventArgs(ITile tile)
        {
            m_Tile = tile;
        }

        public bool Cancel
        {
            get
            {
                return cancel;
            }
            set
            {
                cancel = value;
            }
        }

        public ITile Tile
        {
            get
            {
                return this.m_Tile;
            }
            set
            {
                this.m_Tile = value;
            }
        }
    }
}
