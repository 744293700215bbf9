using Syravex.VideoSolutions.Collections;

namespace Syravex.VideoSolutions.Enterprise.Services.Common
{
    /// <summary>
    /// This interface allows a service to support being updated by the FirmwareUpdateService.
    /// </summary>
    public interface IFirmwareUpdatable
    {
        /// <summary>
        /// Returns the current firmware version of this service.
        /// </summary>
        /// <returns>
        /// Returns the current firmware version.
        /// </returns>
		string GetVersionString();

        /// <summary>
        /// Returns a property bag of update properties for the service.
        /// </summary>
        /// <returns>
        /// A property bag of update properties for the service.
        /// </returns>
		PropertyBag GetUpdateProperties();

        /// <summary>
        /// Starts updating this service.
        /// </summary>
        /// <param name="status">This service must update the status field of this task cookie during firmware update process.
        /// This must be checked during each call back to verify if the update process is complete.</param>
        /// <param name="firmwareFilename">Firmware file data.</param>
        /// <param name="data">A syravex file stream containing the firmware.</param>
        /// <param name="properties">Any properties that are required to update this service.</param>
        /// <param name="fileSize">Size of the firmware file.</param>
        /// <returns>
        /// true if update process completes successfully, otherwise false.
        /// </returns>
		bool StartFirmwareUpdate( TaskStatus status, string firmwareFilename, ISyravexFileStream data, PropertyBag properties, long fileSize );

        /// <summary>
        /// The OnUpdateStatus is an event that is triggered by the service continuously when the status is changed for an update state. 
        /// FirmwareUpdateService will also listen this event in order to receive updated status of the service.
        /// </summary>        
		event OnUpdateStatusDelegate OnUpdateStatus;
    }
}
