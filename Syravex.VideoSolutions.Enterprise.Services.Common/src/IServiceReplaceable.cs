namespace Syravex.VideoSolutions.Enterprise.Services.Common
{
    /// <summary>
    /// Implemented by services that must react when their device is swapped for another.
    /// </summary>
    public interface IServiceReplaceable
    {
        // Informs the service that its device is being replaced, so it might want to take
        // certain actions.
        bool OnDeviceReplacement(ServiceReplacementInfo serviceReplacementInfo);
    }
}
