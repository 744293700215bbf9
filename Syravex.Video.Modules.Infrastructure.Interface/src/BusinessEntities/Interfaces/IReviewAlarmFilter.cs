/*
 * Builds an alarm query by adding criteria one call at a time: time range, description text,
 * camera name or resource id, priority, resource id and state, plus sorting by timestamp. Two
 * settable flags, SearchIsClosed and SearchIsOpened, sit beside the criteria.
 */
using System;

namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    public interface IReviewAlarmFilter : IReviewFilter
    {
        void AddTimestampToFiltering(DateTime startDate, DateTime endDate);
        void AddTimestampToSorting(ReviewSortingDirections direction);
        void AddDescriptionTextToFiltering(string text);
        void AddCameraNameToFiltering(string _cameraName);
        void AddCameraResourceIDToFiltering(string cameraResourceID);
        void AddPriorityToFiltering(int priority);
        void AddResourceIDStringToFiltering(string resourceID);
        void AddStateToFiltering(AlarmState state);
        bool SearchIsClosed { get; set; }
        bool SearchIsOpened { get; set; }
    }
}
