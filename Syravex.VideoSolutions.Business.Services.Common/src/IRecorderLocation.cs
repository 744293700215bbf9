using System;
using System.Collections.Generic;


namespace Syravex.VideoSolutions.Business.Services.Common
{
    /// <summary>
    /// Interface for RecorderLocation, which manages recorder locations.
    /// </summary>
    public interface IRecorderLocation
    {
        /// <summary>
        /// Add a new location.
        /// </summary>
        /// <param name="locationInfo">New location information.</param>
        /// <returns>New location.</returns>
        RecorderLocationInfo AddRecorderLocation(RecorderLocationInfo locationInfo);

        /// <summary>
        /// Delete a location.
        /// </summary>
        /// <param name="locationID">ID of location to be deleted.</param>
        /// <returns>Indicates whether the location has been deleted.</returns>
        bool DeleteRecorderLocation(int locationID);

        /// <summary>
        /// Update a location.
        /// </summary>
        /// <param name="locationInfo">New location information.</param>
        /// <returns>New location.</returns>
        RecorderLocationInfo UpdateRecorderLocation(RecorderLocationInfo locationInfo);

        /// <summary>
        /// Get information about all existing locations.
        /// </summary>
        /// <returns>Array conating information about existing locations.</returns>
        RecorderLocationInfo[] GetAllLocations();

        /// <summary>
        /// Gets the number of cameras assigned to a recorder.
        /// </summary>
        /// <returns>Dictionary of recorder IDs and the number of cameras assigned to each.</returns>
        System.Collections.Generic.Dictionary<int, int> GetRecorderCameraCounts();

        /// <summary>
        /// Gets the location assigned to each recorder.
        /// </summary>
        /// <returns>Dictionary of recorder IDs and the location ID assigned to each.</returns>
        System.Collections.Generic.Dictionary<int, int> GetRecorderToLocationAssociations();

        /// <summary>
        /// Gets the name of the location assigned to each recorder.
        /// </summary>
        /// <returns>Dictionary of recorder IDs and the location name assigned to each.</returns>
        System.Collections.Generic.Dictionary<int, string> GetRecorderIDToLocationNameAssociations();

        /// <summary>
        /// Gets the list of cameras assigned to a recorder.
        /// </summary>
        /// <param name="recorderID">ID of recorder which cameras to be listed.</param>
        /// <returns>Dictionary of camera IDs and names of all cameras assigned to the designated recorder.</returns>
        System.Collections.Generic.Dictionary<int, string> GetCamerasAssignedToRecorder(int recorderID);
    }
}
