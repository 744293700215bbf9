using Syravex.VideoSolutions.Collections;

namespace Syravex.VideoSolutions.Enterprise.Services.Common
{
    /// <summary>
    /// Proxy methods to update a service.
    /// </summary>
    public interface IFirmwareUpdatableServiceProxy
    {
        /// <summary>
        /// Update a service.
        /// </summary>
        /// <param name="status">Task Cookie</param>
        /// <param name="firmwareFilename">Name of the firmware file.</param>
        /// <param name="destinationServiceProfile">Profile of the service that must be updated.</param>
        /// <param name="properties">Update properties for the service.</param>
        /// <returns>
        /// true if the update process succeeds, otherwise false.
        /// </returns>
		bool StartFirmwareUpdate( TaskStatus status, string firmwareFilename, Profile destinationServiceProfile, PropertyBag properties );

        /// <summary>
        /// This event triggers repeatedly when status of a service which is update is changed.
        /// </summary>
        event OnUpdateStatusDelegate OnUpdateStatus;
    }
}
