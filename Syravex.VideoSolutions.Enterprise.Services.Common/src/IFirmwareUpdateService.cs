using System.Collections;
using Syravex.VideoSolutions.Collections;
using Syravex.VideoSolutions.Services.Common;

namespace Syravex.VideoSolutions.Enterprise.Services.Common
{
	/// <summary>
	/// Firmware files are uploaded with OpenFirmwareFile, then WriteFirmwareFileChunk for each
	/// chunk, then CloseFirmwareFile. The cookie that OpenFirmwareFile returns is passed to every
	/// later call and to PollFileTransferStatus. A completed file then appears in GetFirmwareList,
	/// and StartFirmwareUpdate takes it by name. StartFirmwareUpdate returns its own cookie, which
	/// is the one to pass to PollFirmwareUpdateStatus. The upload cookie and the update cookie are
	/// different values and are not interchangeable. GetUpdateProperties gives the property bag for
	/// a service, which is then passed on to StartFirmwareUpdate for that same service.
	/// DeleteFirmware and GetFirmwareList work on file names in the downloads directory rather than
	/// on cookies. OpenFirmwareFile takes the total file size up front, and each chunk write gives
	/// its own dataSize alongside the byte array. A false return from a chunk write or from the
	/// close call reports a failure for that step. GetHistory returns its entries as a Hashtable.
	/// </summary>
	public interface IFirmwareUpdateService
	{
        /// <summary>
        /// Polls the upload status of a file.
        /// </summary>
        /// <param name="cookie">Task cookie.</param>
        /// <returns>
        /// Status of the file operation.
        /// </returns>
		TaskStatus PollFileTransferStatus( TaskCookie cookie );

        /// <summary>
        /// Opens a file in the downloads directory to be written to.
        /// </summary>
        /// <param name="firmwareFilename">Name of the firmware file.</param>
        /// <param name="fileSize">Size of the firmware file.</param>
        /// <returns>
        /// A task cookie that must be used in all the following file operations.
        /// </returns>
        TaskCookie OpenFirmwareFile( string firmwareFilename, long fileSize );

        /// <summary>
        /// Writes a chunk of the firmware file to the disk.
        /// </summary>
        /// <param name="cookie">Task cookie.</param>
        /// <param name="data">The binary content.</param>
        /// <param name="dataSize">Size of the binary content.</param>
        /// <returns>
        /// true if the chunk is written to the disk successfully, otherwise false.
        /// </returns>
		bool WriteFirmwareFileChunk( TaskCookie cookie, byte[] data, int dataSize );

        /// <summary>
        /// Closes the open handles to the file on the disk.
        /// </summary>
        /// <param name="cookie">Task cookie.</param>
        /// <returns>
        /// true if the file close operation succeeds, otherwise false.
        /// </returns>
		bool CloseFirmwareFile( TaskCookie cookie );

        /// <summary>
        /// Deletes a firmware file from the downloads directory.
        /// </summary>
        /// <param name="firmwareFilename">Name of the firmware file.</param>
        /// <returns>
        /// true if the file is deleted successfully, otherwise false.
        /// </returns>
		bool DeleteFirmware( string firmwareFilename );

        /// <summary>
        /// Returns the list of firmware files available for update.
        /// </summary>
        /// <returns>
        /// Returns the list of firmware files available for update.
        /// </returns>
		StringList GetFirmwareList();

        /// <summary>
        /// Get a property bag of the properuties required to update a service.
        /// </summary>
        /// <param name="serviceUniqueId">ServiceUniqueId</param>
        /// <returns></returns>
		PropertyBag GetUpdateProperties( string serviceUniqueId );

        /// <summary>
        /// Starts a firmware update.
        /// </summary>
        /// <param name="firmwareFilename">Name of the firmware file.</param>
        /// <param name="serviceUniqueId">ServiceUniqueId of the service that should be updated.</param>
        /// <param name="properties">Properties of the service that should be updated.</param>
        /// <returns>
        /// A task cookie that must be used to poll the firmware update status.
        /// </returns>
		TaskCookie StartFirmwareUpdate( string firmwareFilename, string serviceUniqueId, PropertyBag properties );

        /// <summary>
        /// Polls the firmware update status for a service.
        /// </summary>
        /// <param name="cookie">Task cookie.</param>
        /// <returns>
        /// The task status folr firmware update.
        /// </returns>
		TaskStatus PollFirmwareUpdateStatus( TaskCookie cookie );

        /// <summary>
        /// Returns updates history.
        /// </summary>
        /// <returns>
        /// The history of update attempts sorted by time.
        /// </returns>
        Hashtable GetHistory();
	}

    /// <summary>
    /// Event contract published on the topic path given below. The final outcome of an update
    /// arrives here through firmwareUpdateSuccessful, alongside the values that
    /// PollFirmwareUpdateStatus reports.
    /// </summary>
    [EventInterface]
    public interface IFirmwareUpdateServiceEvents
    {
        /// <summary>
        /// Triggered when the firmware update for a service is complete or has failed.
        /// </summary>
        /// <param name="serviceId">Unique Id of the service that was updated.</param>
        /// <param name="serviceFriendlyName">Friendly name of the service that was updated.</param>
        /// <param name="firmwareFilename">Name of the firmware files of this service.</param>
        /// <param name="firmwareUpdateSuccessful">True if firmware update was successful, otherwise false.</param>
        [Topic(Path = "/Syravex/VideoSolutions/Services/FirmwareUpdateService/OnFirmwareUpdateCompleted", Description = "Firmware update completed", DisplayName = "Firmware update completed", WorkflowEnabled=false)]
        void OnFirmwareUpdateCompleted(
                            [TopicParam(Name = "serviceId", Description = "Service Id")]string serviceId,
                            [TopicParam(Name = "serviceFriendlyName", Description = "Service Friendly Name")]string serviceFriendlyName,
                            [TopicParam(Name = "firmwareFilename", Description = "Firmware Filename")]string firmwareFilename,
                            [TopicParam(Name = "firmwareUpdateSuccessful", Description = "Firmware Update Successful")]bool firmwareUpdateSuccessful );
    }
}
