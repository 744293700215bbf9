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
        /// <summary>The device answered at its IP address but is not discovered yet.</summary>
        IPConnected = 6,
        /// <summary>The discovery of the device failed.</summary>
        DiscoveredFailed = 7,
        /// <summary>The name the control center uses for <see cref="UNKNOWN"/>.</summary>
        Unknown = UNKNOWN,
        /// <summary>The name the control center uses for <see cref="PARTIALLY_DISCOVERED"/>.</summary>
        Partial = PARTIALLY_DISCOVERED,
        /// <summary>The name the control center uses for <see cref="MANUAL_REQUEST_IN_PROGRESS"/>.</summary>
        Discovering = MANUAL_REQUEST_IN_PROGRESS,
        /// <summary>The name the control center uses for <see cref="DISCOVERED"/> (fully discovered).</summary>
        Full = DISCOVERED,
        /// <summary>The name the device filter uses for <see cref="DISCOVERED"/>.</summary>
        Discovered = DISCOVERED,
        /// <summary>The name the control center uses for <see cref="CREATED"/>.</summary>
        Created = CREATED,
        /// <summary>The name the control center uses for <see cref="READY"/>.</summary>
        Ready = READY,
    }
}
