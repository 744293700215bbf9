/*
 * Kinds of response a scenario can trigger; Unknown is zero, so an unset value reads as Unknown.
 */
namespace Syravex.VideoSolutions.Business.Services.Common
{
    public enum ScenarioResponseType
    {
        Unknown = 0,
        Alarm = 1,
        Email = 2,
        CameraPattern = 3,
        CameraPreset = 4,
        CameraToMonitor = 5,
        ExternalApplication = 6,
        WebFeed = 7,
        OutputRelay = 8,
        Recording = 9,
    }
}
