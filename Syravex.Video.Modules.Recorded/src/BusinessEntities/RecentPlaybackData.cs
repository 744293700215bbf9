/*
 * Serializable record of one played item, holding its SerializedContent and the time it was
 * watched; ArrayOfRecentPlaybackData keeps a list of these for XML storage.
 */
using System;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;

namespace Syravex.Video.Modules.Recorded.BusinessEntities
{
    [Serializable]
    public class RecentPlaybackData
    {
        SerializedContent content;
        public SerializedContent Content
        {
            get { return content; }
            set { content = value; }
        }

        private DateTime m_WatchedTime;
        public DateTime WatchedTime
        {
            get { return m_WatchedTime; }
            set { m_WatchedTime = value; }
        }
    }
}
