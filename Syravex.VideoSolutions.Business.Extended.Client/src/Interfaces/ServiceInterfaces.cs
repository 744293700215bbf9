using Syravex.VideoSolutions.Business.Common;

namespace Syravex.VideoSolutions.Business.Extended.Client.Interfaces
{
    /// <summary>
    /// The kinds of server service the administration SDK configures.
    /// </summary>
    public enum ExNextivaServiceTypes
    {
        /// <summary>The media gateways, which relay video to remote clients.</summary>
        MediaGateway = 0,
    }

    /// <summary>
    /// A media gateway service of the site (it relays video to remote clients).
    /// </summary>
    public interface IExMediaGatewayService
    {
        /// <summary>The service's resource ID.</summary>
        string ResourceID { get; }

        /// <summary>True when the site holds a configuration for the service.</summary>
        bool IsConfigured { get; }
    }

    /// <summary>
    /// The services of the site's servers that the administrators configure.
    /// </summary>
    public interface IExNextivaServiceManager : IManager
    {
        /// <summary>The services of that type (<see cref="IExMediaGatewayService"/> objects for media gateways).</summary>
        DataObjectCollection GetNextivaServices(ExNextivaServiceTypes serviceType);

        /// <summary>Deletes the configuration the site holds for the service.</summary>
        void DeleteConfiguration(IExMediaGatewayService service);
    }
}
