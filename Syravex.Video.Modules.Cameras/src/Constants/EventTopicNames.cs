/*
 * Adds the RefreshCameras event topic name to the inherited infrastructure topic names.
 */
namespace Syravex.Video.Modules.Cameras.Constants
{
    using Syravex.Video.Modules.Infrastructure.Interface.Constants;

    public class EventTopicNames : Infrastructure.Interface.Constants.EventTopicNames
    {
        public const string RefreshCameras = "RefreshCameras";
    }
}
