using System;

namespace Syravex.VideoSolutions.Enterprise.Services.Common
{
    /// <summary>
    /// What the auto-discovery knows of a discovered device: the adaptor that found it, where it
    /// is reached and with which credentials.
    /// </summary>
    [Serializable]
    public class DiscoveryInfo
    {
        /// <summary>
        /// Creates the discovery information of a device.
        /// </summary>
        /// <param name="adaptorGuid">The adaptor (service generator) that discovered the device.</param>
        /// <param name="ipAddress">The device's address.</param>
        /// <param name="discoveryUniqueId">The device's unique id.</param>
        /// <param name="userName">The user name the device is reached with.</param>
        /// <param name="password">The password the device is reached with.</param>
        /// <param name="port">The device's port.</param>
        /// <param name="isForDeviceReplacement">Whether the device replaces one already known.</param>
        public DiscoveryInfo(Guid adaptorGuid, string ipAddress, Guid discoveryUniqueId, string userName, string password, int port, bool isForDeviceReplacement)
        {
            AdaptorGuid = adaptorGuid;
            IPAddress = ipAddress;
            DiscoveryUniqueID = discoveryUniqueId;
            UserName = userName;
            Password = password;
            Port = port;
            IsForDeviceReplacement = isForDeviceReplacement;
        }

        /// <summary>Gets the adaptor (service generator) that discovered the device.</summary>
        public Guid AdaptorGuid { get; private set; }

        /// <summary>Gets the device's address.</summary>
        public string IPAddress { get; private set; }

        /// <summary>Gets or sets the device's unique id.</summary>
        public Guid DiscoveryUniqueID { get; set; }

        /// <summary>Gets the user name the device is reached with.</summary>
        public string UserName { get; private set; }

        /// <summary>Gets the password the device is reached with.</summary>
        public string Password { get; private set; }

        /// <summary>Gets the device's port.</summary>
        public int Port { get; private set; }

        /// <summary>Gets or sets whether the device replaces one already known.</summary>
        public bool IsForDeviceReplacement { get; set; }
    }
}
