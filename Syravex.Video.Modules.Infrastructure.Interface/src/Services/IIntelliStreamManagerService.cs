/*
 * Extends IIntelliStreamServiceContract with monitor control. It can clear a monitor, switch a
 * camera onto it (optionally with an IReviewContent), start an IReviewTour on it, and step to the
 * next or previous camera. Each of these methods takes the IReviewMonitor it acts on and returns
 * nothing.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.Services 
{
    #region Using Directives


    using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
    using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
    using Syravex.Video.Modules.Services.Interface.Services;

    #endregion Using Directives

    public interface IIntelliStreamManagerService : IIntelliStreamServiceContract
    {
        #region Methods

        void ClearMonitor(IReviewMonitor _monitor);
        void SwitchCameraOnMonitor(IReviewCamera _camera, IReviewMonitor _monitor);
        void SwitchCameraOnMonitor(IReviewCamera camera, IReviewMonitor monitor, IReviewContent content);
        void StartTourOnMonitor(IReviewTour tour, IReviewMonitor monitor);
        
        void SwitchToNextCamera(IReviewMonitor _monitor);
        void SwitchToPreviousCamera(IReviewMonitor _monitor);
        #endregion Methods
    }
}
