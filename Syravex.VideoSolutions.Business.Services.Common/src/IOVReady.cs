using System.Collections.Generic;
using Syravex.VideoSolutions.Collections;
using Syravex.Video.Data;

namespace Syravex.VideoSolutions.Business.Services.Common
{
    /// <summary>
    /// Contract for reading and changing the OVReady state, both system-wide and per camera.
    /// </summary>
    public interface IOVReady
    {
        /// <summary>
        /// Returns true when OVReady is on.
        /// </summary>
        bool IsOVReadyActive();

        /// <summary>
        /// Get list of all cameras and if OVReady is enabled for that camera.
        /// </summary>
        Dictionary<int, OVReadyDeviceEntity> GetOVReadyCameras();

        /// <summary>
        /// Set the OVReady values for the given cameras.
        /// </summary>
        bool SetOVReadyEnabledState(List<OVReadyBaseEntity> modifiedList);
    }
} 
