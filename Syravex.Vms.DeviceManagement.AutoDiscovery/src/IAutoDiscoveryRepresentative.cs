using Syravex.VideoSolutions.Enterprise.Services.Common;

namespace Syravex.VideoSolutions.Services.AutoDiscovery
{
    /// <summary>
    /// The service that represents a discovered device on the agent that hosts it.
    /// </summary>
    public interface IAutoDiscoveryRepresentative : IService
    {
        /// <summary>
        /// Gets how the device was discovered and is reached.
        /// </summary>
        DiscoveryInfo DeviceDiscoveryInfo { get; }
    }
}
