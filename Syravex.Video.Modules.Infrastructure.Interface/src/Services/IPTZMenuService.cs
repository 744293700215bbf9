/*
 * Declares per-camera control of a PTZ menu: showing it, hiding it and asking whether it is shown,
 * navigating it with up, down, left, right, next and previous, and Enter. Supported actions are
 * reported as ReviewPtzMenuCapabilities, and IsCapabilitySupported tests a given value for a
 * camera.
 */
using System.Windows.Forms;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;

namespace Syravex.Video.Modules.Infrastructure.Interface.Services
{
    public interface IPtzMenuService
    {
        ReviewPtzMenuCapabilities GetSupportedCapabilities(IReviewCamera camera);

        bool IsMenuShown(IReviewCamera camera);

        void Hide(IReviewCamera camera);

        bool IsCapabilitySupported(IReviewCamera camera, ReviewPtzMenuCapabilities capabilities);

        void MoveDown(IReviewCamera camera);

        void MoveLeft(IReviewCamera camera);

        void MoveRight(IReviewCamera camera);

        void MoveUp(IReviewCamera camera);

        void Next(IReviewCamera camera);

        void Previous(IReviewCamera camera);

        void Enter(IReviewCamera camera);

        void Show(IReviewCamera camera);
    }
}
