using Syravex.VideoSolutions.Enterprise.Services.Common;
using Syravex.VideoSolutions.Services.Common;

namespace Syravex.VideoSolutions.Business.Services.Common
{
    /// <summary>
    /// Interface for linking DataManagerService to WorkflowService.
    /// </summary>
    [EventInterface]
    public interface IControlCenterEvents
    {
        /// <summary>
        /// Triggers the topic with a given value.
        /// </summary>
        /// <param name="deviceMetaDataSlim">Discovered device property bag</param>
        [Topic(
            DisplayName = "Device was added",
            Description = "Device auto discovered.",
            WorkflowEnabled = false,
            Path = "/Syravex/VideoSolutions/Enterprise/Services/Common/OnDeviceDiscovered")]
        void OnDeviceAutoDiscovered(DeviceMetaDataSlim deviceMetaDataSlim);

        /// <summary>
        /// Triggers the topic with a given value.
        /// </summary>
        /// <param name="deviceMetaDataSlim">Discovered device property bag</param>
        [Topic(
            DisplayName = "Device was removed",
            Description = "Device no longer auto discovered.",
            WorkflowEnabled = false,
            Path = "/Syravex/VideoSolutions/Enterprise/Services/Common/OnDeviceNoLongerAutoDiscovered")]
        void OnDeviceNoLongerAutoDiscovered(DeviceMetaDataSlim deviceMetaDataSlim);

        /// <summary>
        /// Triggers the topic with a given value.
        /// </summary>
        /// <param name="deviceMetaDataSlim">Discovered device property bag</param>
        /// <param name="discoveryStatus">Device discovery status</param>
        [Topic(
            DisplayName = "Device discovery status changed",
            Description = "Device discovery status changed.",
            WorkflowEnabled = false,
            Path = "/Syravex/VideoSolutions/Enterprise/Services/Common/OnDeviceDiscoveryStatusChanged")]
        void OnDeviceDiscoveryStatusChanged(DeviceMetaDataSlim deviceMetaDataSlim,
            DiscoveryStatusEnum discoveryStatus);
    }
}
