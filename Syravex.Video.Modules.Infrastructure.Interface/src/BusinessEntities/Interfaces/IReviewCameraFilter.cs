/*
 * A filter that narrows cameras by name or by resource id.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    public interface IReviewCameraFilter : IReviewFilter
    {
        void AddCameraNameToFiltering(string _cameraName);
        void AddCameraResourceIDToFiltering(string _resourceID);
    }
}
