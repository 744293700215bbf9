/*
 * Recorded media content that also carries a bookmark, alongside the inherited start, end and seek
 * times.
 */
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces.ContentObjects
{
    public interface IReviewBookmarkMediaContent: IReviewRecordedMediaContent
    {
        IReviewBookmark Bookmark { get; }
    }
}
