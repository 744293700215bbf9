/*
 * Builds a digital-preset query from resource id, camera resource id or name, number and name,
 * with sorting by camera name or preset name. Sorting takes SortingDirections from
 * Business.Common, not ReviewSortingDirections.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    using Syravex.VideoSolutions.Business.Common;

    public interface IReviewDigitalPresetFilter : IReviewFilter
    {
        void AddDigitalPresetResourceIDToFiltering(string resourceID);

        void AddCameraResourceIDToFiltering(string cameraResourceID);

        void AddCameraNameToFiltering(string cameraName);

        void AddNumberToFiltering(int digitalPresetNumber);

        void AddNameToFiltering(string digitalPresetName);

        void AddCameraNameToSorting(SortingDirections _direction);

        void AddNameToSorting(SortingDirections direction);
    }
}
