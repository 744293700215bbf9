/*
 * Declares direct PTZ motion commands for a camera: pan, tilt, zoom and combined moves with int
 * speeds, focus and iris by speed or mode, auto-pan on or off, and stops per axis or all at once.
 * It also declares capability queries in basic and extended form and the position as a string.
 */
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;

namespace Syravex.Video.Modules.Infrastructure.Interface.Services
{
    public interface IPtzCommandsService
    {
        void AutoPan(IReviewCamera camera, bool active);
        void Focus(IReviewCamera camera, int speed);
        ReviewPtzCommandsCapabilities GetSupportedCapabilities(IReviewCamera camera);
        ReviewPtzExtendedCommandsCapabilities GetExtendedSupportedCapabilities(IReviewCamera camera);
        void Iris( IReviewCamera camera, int speed);
        bool ReviewIsCapabilitySupported(IReviewCamera camera, ReviewPtzCommandsCapabilities capabilities);
        void Pan(IReviewCamera camera, int speed);
        /// <summary>
        /// Moves all three axes in one call, each with its own speed, while Pan, Tilt and Zoom each
        /// move a single axis.
        /// </summary>
        void PanTiltZoom(IReviewCamera camera, int panSpeed, int tiltSpeed, int zoomSpeed);
        void SetFocusMode(IReviewCamera camera, ReviewPtzModes mode);
        void SetIrisMode(IReviewCamera camera, ReviewPtzModes mode);
        void StopAll(IReviewCamera camera);
        void StopFocus(IReviewCamera camera);
        void StopIris(IReviewCamera camera);
        void StopPan(IReviewCamera camera);
        void StopTilt(IReviewCamera camera);
        void StopZoom(IReviewCamera camera);
        void Tilt(IReviewCamera camera, int speed);
        void Zoom(IReviewCamera camera, int speed);
        string GetPosition(IReviewCamera camera);
    }
}
