namespace Syravex.VideoSolutions.Business.Client.Managers
{
    /// <summary>
    /// Base of the SDK's extensible objects (managers, playback controllers).
    /// </summary>
    public abstract class ExpandoSkeleton
    {
    }
}
