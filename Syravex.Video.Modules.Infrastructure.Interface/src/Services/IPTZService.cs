/*
 * Declares the PTZ entry point: creating and closing a per-camera manager, locking and unlocking a
 * camera, reading its status, and reading the current user's priority level for a site. It also
 * exposes the menu, commands, presets and patterns services as read-only properties.
 */
using System.Windows.Forms;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Ptz;

namespace Syravex.Video.Modules.Infrastructure.Interface.Services
{
    public interface IPtzService
    {
        void CreatePtzCameraManager(IReviewCamera camera);
        void ClosePtzCameraManager( IReviewCamera camera);

        IPtzMenuService MenuService { get; }


        IPtzCommandsService CommandsService { get; }


        IPtzPresetsService PresetsService { get; }

        IPtzPatternsService PatternsService { get; }


        void LockPtz(IReviewCamera camera);
        void UnLockPtz(IReviewCamera camera);

        IReviewPtzStatus GetPtzStatus(IReviewCamera camera);
        int GetCurrentUserPtzPriorityLevel(string siteID);
    }
}
