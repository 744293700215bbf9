using System;
using Syravex.VideoSolutions.Enterprise.Services.Common;

namespace Syravex.VideoSolutions.Services.AutoDiscovery
{
    /// <summary>
    /// A computer's auto-discovery agent: keeps the site's global list of discovered devices and
    /// their registration with the recorders.
    /// </summary>
    public interface IAutoDiscoveryAgent
    {
        /// <summary>
        /// Removes a device from its recorder.
        /// </summary>
        /// <param name="adaptorGuid">The adaptor the device was discovered by.</param>
        /// <param name="ipAddress">The device's address ("Unknown" when it cannot be read).</param>
        /// <param name="deviceGuid">The device's unique id.</param>
        /// <returns>True when the device was removed.</returns>
        bool UnregisterDeviceFromRecorder(Guid adaptorGuid, string ipAddress, Guid deviceGuid);

        /// <summary>
        /// Writes a device's discovery information into the global auto-discovery list.
        /// </summary>
        /// <returns>True when the list was updated.</returns>
        bool UpdateDeviceMetaDataInGlobalADList(Guid deviceGuid, DiscoveryInfo discoveryInfo);
    }
}
