/*
 * Holds two times that bound the available recordings: the start of the oldest clip and the end of
 * the most recent one. Both are set only through the constructor.
 */
using System;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;

namespace Syravex.Video.Modules.Recorded.BusinessEntities
{
    class ReviewRecordingsRange:IReviewRecordingsRange
    {
        /// <summary>
        /// Leaves both times at DateTime.MinValue, because the private setters allow no later
        /// assignment from outside.
        /// </summary>
        public ReviewRecordingsRange() { }
        public ReviewRecordingsRange(DateTime _oldestClipStartTime, DateTime _recentClipEndTime)
        {
            OldestClipStartTime = _oldestClipStartTime;
            RecentClipEndTime = _recentClipEndTime;
        }
        public DateTime OldestClipStartTime { get; private set; }
        public DateTime RecentClipEndTime { get; private set; }
    }
}
