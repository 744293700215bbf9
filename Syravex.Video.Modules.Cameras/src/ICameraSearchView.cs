/*
 * Search view contract adding the raw camera name text the presenter turns into filters.
 */
namespace Syravex.Video.Modules.Cameras
{
    using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

    public interface ICameraSearchView : IResourceSearchView
    {
        string CameraName { get; }
    }
}
