/*
 * Command names for the camera module, extending the inherited infrastructure names; the presenter
 * runs CameraSearchCommand on search and CameraSearchCancelledCommand on cancel.
 */
namespace Syravex.Video.Modules.Cameras.Constants
{
    using Syravex.Video.Modules.Infrastructure.Interface.Constants;

    public class CommandNames : Infrastructure.Interface.Constants.CommandNames
    {
        public const string LiveFilterCamerasCommand = "LiveFilterCamerasCommand";
        public const string RecordedFilterCamerasCommand = "RecordedFilterCamerasCommand";
        public const string CameraSearchCommand = "CameraSearchCommand";
        public const string CameraSearchCancelledCommand = "CameraSearchCancelledCommand";
        public const string RefreshCamerasCommand = "RefreshCamerasCommand";
    }
}
