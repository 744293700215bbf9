/*
 * Gives the span of available recordings, from the oldest clip's start to the latest clip's end.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    using System;

    public interface IReviewRecordingsRange
    {
        DateTime OldestClipStartTime { get; }

        DateTime RecentClipEndTime { get; }
    }
}
