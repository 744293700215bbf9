/*
 * Declares control of a camera's auxiliary outputs: how many the camera supports, which
 * capabilities it reports, and setting or clearing one by number, each with a bool result.
 */
using System.Windows.Forms;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;

namespace Syravex.Video.Modules.Infrastructure.Interface.Services
{
    public interface IPtzAuxService
    {
        ReviewPtzAuxiliaryCapabilities GetSupportedCapabilities(IReviewCamera camera);

        bool IsCapabilitySupported(IReviewCamera camera, ReviewPtzAuxiliaryCapabilities capabilities);

        int GetSupportedAuxNumber(IReviewCamera camera);

        bool SetCameraAuxiliary(IReviewCamera camera, int auxNum);

        bool ClearCameraAuxiliary(IReviewCamera camera, int auxNum);
    }
}
