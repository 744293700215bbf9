/*
 * Search event arguments that hand a sites array and an IReviewCameraFilter unchanged to the
 * generic SearchEventArgs base.
 */
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

namespace Syravex.Video.Modules.Cameras.BusinessEntities
{
    public class CameraSearchEventArgs : SearchEventArgs<IReviewCameraFilter>
    {
        public CameraSearchEventArgs(string[] sites, IReviewCameraFilter filter)
            : base(sites, filter)
        { }
    }
}
