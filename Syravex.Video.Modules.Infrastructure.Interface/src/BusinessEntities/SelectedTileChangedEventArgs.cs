using System;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    /// <summary>
    /// The tile selected in the workspaces changed (SeletectedTileChangedEvent).
    /// </summary>
    public class SelectedTileChangedEventArgs : EventArgs
    {
        private readonly IWorkspaceTile m_OldTile;
        private readonly IWorkspaceTile m_NewTile;

        /// <summary>
        /// The selection moved from <paramref name="oldTile"/> (may be null) to <paramref name="newTile"/>.
        /// </summary>
        public SelectedTileChangedEventArgs(IWorkspaceTile oldTile, IWorkspaceTile newTile)
        {
            m_OldTile = oldTile;
            m_NewTile = newTile;
        }

        /// <summary>The tile selected before, or null.</summary>
        public IWorkspaceTile OldTile
        {
            get { return m_OldTile; }
        }

        /// <summary>The tile selected now, or null.</summary>
        public IWorkspaceTile NewTile
        {
            get { return m_NewTile; }
        }
    }
}
