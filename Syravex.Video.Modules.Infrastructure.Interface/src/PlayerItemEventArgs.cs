using System;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;

namespace Syravex.Video.Modules.Infrastructure.Interface
{
    /// <summary>
    /// Player item changed event args.
    /// Is raised when a new item is loaded to the player.
    /// </summary>
    public class PlayerItemEventArgs : System.EventArgs
    {
        private IReviewMediaContent m_PlayingItem;
        /// <summary>
        /// Defaults to ContentType.None, but the constructor always overwrites it.
        /// </summary>
        private ContentType m_PlayingMode = ContentType.None;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="playingItem">play item</param>
        /// <param name="playingMode">playing mode</param>
        public PlayerItemEventArgs(IReviewMediaContent playingItem, ContentType playingMode)
        {
            m_PlayingItem = playingItem;
            m_PlayingMode = playingMode;
        }

        public IReviewMediaContent PlayingItem
        {
            get { return m_PlayingItem; }
            set { m_PlayingItem = value; }
        }
        
        public ContentType PlayingMode
        {
            get { return m_PlayingMode; }
            set { m_PlayingMode = value; }
        }
    }
}
