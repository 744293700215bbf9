/*
 * Bookmark service contract adding multisite queries, single lookups, creation, deletion and
 * filtered counts.
 */
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.MultiSite;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

namespace Syravex.Video.Modules.Infrastructure.Interface.Services
{
    public interface IBookmarkManagerService :Syravex.Video.Modules.Services.Interface.IBookmarkServiceContract
    {
        /// <summary>
        /// Multisite calls return nothing; their results are read from the passed context.
        /// </summary>
        void GetAllBookmarks(IMultiSiteOperationContext context);
        void GetBookmarks(IMultiSiteOperationContext context, IReviewBookmarkFilter filter);
        IReviewBookmark GetBookmarkByResourceID(string siteID, string resourceID);
        /// <summary>
        /// Looks up by resource ID through a context instead of one site ID.
        /// </summary>
        void GetBookmarkByResourceID(IMultiSiteOperationContext context, string resourceID);
        IReviewBookmark NewCameraBookmark(IReviewCamera camera);
        void AddBookmark(IReviewBookmark bookmark);
        void DeleteBookmark(IReviewBookmark bookmark);
        /// <summary>
        /// Creates the filter taken by GetBookmarks and GetBookmarksCount.
        /// </summary>
        IReviewBookmarkFilter NewBookmarkFilter();
        void GetBookmarksCount(IMultiSiteOperationContext context, IReviewBookmarkFilter filter);
    }
}
