/*
 * Builds a bookmark query from criteria added one call at a time: annotation, bookmark and
 * bookmarked-object resource ids, time range, title, user id or name, and camera name. Unlike the
 * alarm filter, it has no sorting call.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    using System;

    public interface IReviewBookmarkFilter : IReviewFilter
    {
        void AddAnnotationToFiltering(string annotation);
        void AddBookmarkResourceIDToFiltering(string resourceID);
        void AddBookmarkedObjectResourceIDToFiltering(string resourceID);
        void AddTimestampToFiltering(DateTime startDate, DateTime endDate);
        void AddTitleToFiltering(string bookmarkTitle);
        void AddUserIDToFiltering(string userResourceID);
        void AddUserNameToFiltering(string userName);
        void AddCameraNameToFiltering(string _cameraName);
    }
}
