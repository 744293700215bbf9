using System;
using System.Xml.Serialization;

namespace Syravex.VideoSolutions.Enterprise.Services.Common
{
    /// <summary>
    /// Discovery Status codes.
    /// </summary>
    [Serializable]
    public enum DiscoveryStatusEnum
    {
        /// <summary>
        /// Discovery status is unknown.
        /// </summary>
        UNKNOWN,

        /// <summary>
        /// Not all parameters specified to manually discover the device could be discovered by the VsManager.
        /// </summary>
        PARTIALLY_DISCOVERED,

        /// <summary>
        /// Manual Discovery request is in progress.
        /// </summary>
        MANUAL_REQUEST_IN_PROGRESS,

        /// <summary>
        /// All parameters for manually discovering the device could be discovered by the VsManager.
        /// </summary>
        DISCOVERED,

        /// <summary>
        /// Device was successfully created in the VSM, but could not be pushed to the target service.
        /// </summary>
        CREATED,

        /// <summary>
        /// Device was successfully created in the associated service and is ready for performing specified tasks.
        /// </summary>
        READY,
    }
}
