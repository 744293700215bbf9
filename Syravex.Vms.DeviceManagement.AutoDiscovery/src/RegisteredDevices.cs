using System;
using System.Collections.Generic;
using System.Linq;
using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.VideoSolutions.Enterprise.Services.Common.Helpers;

namespace Syravex.VideoSolutions.Services.AutoDiscovery
{
    /// <summary>
    /// The devices an auto-discovery agent has registered, each with the adaptor that discovered
    /// it. After the agent was cut off (the network was down), <see cref="ValidateDevicesList"/>
    /// brings the list back in line with the site: devices that were removed or moved to another
    /// computer's mobility agent are unregistered from their recorder, devices whose service can
    /// not move are dropped, and the devices still served here are announced again.
    /// </summary>
    public class RegisteredDevices
    {
        /// <summary>The category of the services that may move between mobility agents.</summary>
        private const string MobileServicesCategory = "E6C20D3C-FE66-4ABF-938B-1DE7BC0D2702";

        /// <summary>A computer's mobility agent id: its computer id after this prefix.</summary>
        private const string MobilityAgentIdFormat = "m-{0}";

        /// <summary>The address given for a device that is no longer reached.</summary>
        private const string UnknownIpAddress = "Unknown";

        private readonly object m_lock = new object();
        private readonly Dictionary<Guid, Guid> m_devices = new Dictionary<Guid, Guid>();
        private readonly IProfileManager m_profileManager;
        private readonly IAutoDiscoveryAgent m_agent;
        private readonly ISystemLog m_logger;
        private readonly string m_localMobilityAgentId;

        /// <summary>
        /// Creates the registry of an agent.
        /// </summary>
        /// <param name="profileManager">The agent's cache of the site's profiles.</param>
        /// <param name="agent">The agent that unregisters and announces the devices.</param>
        /// <param name="logger">The log to write to (null: the registry's own).</param>
        /// <param name="computerId">The id of the computer the agent runs on.</param>
        public RegisteredDevices(IProfileManager profileManager, IAutoDiscoveryAgent agent, ISystemLog logger, int computerId)
        {
            m_profileManager = profileManager;
            m_agent = agent;
            m_logger = logger ?? GlobalLogManager.GetLogger(typeof(RegisteredDevices)).SystemLogger;
            m_localMobilityAgentId = string.Format(MobilityAgentIdFormat, computerId);
        }

        /// <summary>
        /// Gets the number of registered devices.
        /// </summary>
        public int Count
        {
            get
            {
                lock (m_lock)
                {
                    return m_devices.Count;
                }
            }
        }

        /// <summary>
        /// Registers a device with the adaptor that discovered it (once: a second add replaces the adaptor).
        /// </summary>
        public void Add(Guid deviceId, Guid adaptorGuid)
        {
            lock (m_lock)
            {
                m_devices[deviceId] = adaptorGuid;
            }
        }

        /// <summary>
        /// Removes a device from the registry.
        /// </summary>
        public void Remove(Guid deviceId)
        {
            lock (m_lock)
            {
                m_devices.Remove(deviceId);
            }
        }

        /// <summary>
        /// The adaptor that discovered a registered device, or Guid.Empty for an unknown device.
        /// </summary>
        public Guid GetAdaptorGuid(Guid deviceId)
        {
            lock (m_lock)
            {
                Guid adaptorGuid;
                return m_devices.TryGetValue(deviceId, out adaptorGuid) ? adaptorGuid : Guid.Empty;
            }
        }

        /// <summary>
        /// Checks every registered device against the site's profiles. A device in
        /// <paramref name="removedDeviceIds"/>, or whose service's mobility agent is another
        /// computer's, is unregistered from its recorder and dropped; a device whose service is
        /// not among the mobile services is dropped (it cannot move to this agent). When
        /// <paramref name="networkWasDown"/> is set, each remaining device whose service runs and
        /// is alive in this process has its discovery information written to the global list
        /// again.
        /// </summary>
        public void ValidateDevicesList(bool networkWasDown, List<Guid> removedDeviceIds)
        {
            KeyValuePair<Guid, Guid>[] devices;
            lock (m_lock)
            {
                devices = m_devices.ToArray();
            }
            Dictionary<string, IReadOnlyProfile> mobileServices = new Dictionary<string, IReadOnlyProfile>(StringComparer.OrdinalIgnoreCase);
            foreach (IReadOnlyProfile profile in m_profileManager.QueryReadOnlyProfiles(string.Format(ProfileQuery.QueryAgentCategory, MobileServicesCategory)))
            {
                mobileServices[profile.UniqueId] = profile;
            }
            foreach (KeyValuePair<Guid, Guid> device in devices)
            {
                string serviceId = device.Key.ToUpperInvariant();
                IReadOnlyProfile profile;
                if (removedDeviceIds != null && removedDeviceIds.Contains(device.Key))
                {
                    Unregister(device.Key, device.Value, "it was removed");
                }
                else if (!mobileServices.TryGetValue(serviceId, out profile))
                {
                    m_logger.Info(() => string.Format("Device {0} is no mobile service; it is dropped from the registered devices.", serviceId));
                    Remove(device.Key);
                }
                else if (profile.Mobility == null || profile.Mobility.mobilityAgent != m_localMobilityAgentId)
                {
                    Unregister(device.Key, device.Value, "it moved to mobility agent " + (profile.Mobility == null ? null : profile.Mobility.mobilityAgent));
                }
                else if (networkWasDown)
                {
                    IAutoDiscoveryRepresentative service = ServiceFactory.GetServiceInCurrentProcess(serviceId) as IAutoDiscoveryRepresentative;
                    if (service != null && service.IsAlive())
                    {
                        m_agent.UpdateDeviceMetaDataInGlobalADList(device.Key, service.DeviceDiscoveryInfo);
                    }
                }
            }
        }

        /// <summary>
        /// Unregisters a device from its recorder; it leaves the registry when that succeeds, and
        /// stays for the next validation otherwise.
        /// </summary>
        private void Unregister(Guid deviceId, Guid adaptorGuid, string reason)
        {
            if (m_agent.UnregisterDeviceFromRecorder(adaptorGuid, UnknownIpAddress, deviceId))
            {
                m_logger.Info(() => string.Format("Device {0} was unregistered from its recorder: {1}.", deviceId, reason));
                Remove(deviceId);
            }
            else
            {
                m_logger.Warn(() => string.Format("Device {0} could not be unregistered from its recorder ({1}); it is tried again at the next validation.", deviceId, reason));
            }
        }
    }
}
