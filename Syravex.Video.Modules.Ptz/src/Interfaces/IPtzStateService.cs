/*
 * Keeps per-camera PTZ state keyed by review camera, with calls to store it, remove it, check
 * whether it is present and read it.
 */
using Syravex.Video.Modules.Ptz.BusinessEntities;

using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;

namespace Syravex.Video.Modules.Ptz.Interfaces
{
    public interface IPtzStateService
    {
        void StoreCameraState(IReviewCamera camera);

        void RemoveCameraState(IReviewCamera camera);

        bool Contains(IReviewCamera camera);

        /// <summary>
        /// Call Contains first, because this interface does not define what the indexer does for a
        /// camera that was never stored.
        /// </summary>
        PtzCameraState this[IReviewCamera camera]
        { get; }
    }
}
