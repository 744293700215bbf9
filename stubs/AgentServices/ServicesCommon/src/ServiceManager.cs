// Stand-in for the agent's service manager (the agent host's library, not rebuilt): the services
// hosted in this process, by unique ID, published through the agent's profile manager.
using System;
using System.Collections.Generic;
using Syravex.VideoSolutions;
using Syravex.VideoSolutions.Services;

namespace Syravex.MelroVex.Services.Common
{
    /// <summary>
    /// The services this process hosts; 041's ServiceManager.Instance reads <see cref="Instance"/>.
    /// </summary>
    public sealed class ServiceManager : IServiceManager
    {
        /// <summary>The process's service manager.</summary>
        public static readonly IServiceManager Instance = new ServiceManager();

        private readonly Dictionary<string, object> m_services = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        private ServiceManager()
        {
        }

        /// <inheritdoc/>
        public object GetServiceFromCache(string uniqueId)
        {
            object service;
            lock (m_services)
            {
                return uniqueId != null && m_services.TryGetValue(uniqueId, out service) ? service : null;
            }
        }

        /// <summary>Keeps <paramref name="service"/> under its profile's ID; its profile is published when asked.</summary>
        public void RegisterService(Profile profile, object service, bool publish, Site site)
        {
            lock (m_services)
            {
                m_services[profile.UniqueId] = service;
            }
            if (publish)
            {
                // A published service without an address of its own is reached at this agent's.
                if (profile.Endpoints.GetPrivateEndpoint() == null)
                    profile.Endpoints.Endpoint = new[] { new Endpoint { destination = AgentInfo.Instance.Endpoint, Type = EndpointType.Private } };
                ProfileManager.GetInstance().SetProfile(profile);
            }
        }

        /// <inheritdoc/>
        public void UnregisterService(Profile profile, bool unregisterChild, bool unregisterState)
        {
            UnregisterService(profile, unregisterChild, unregisterState, false);
        }

        /// <summary>
        /// Forgets the service, and its children (the services whose parent it is) when asked;
        /// their profiles are removed when asked. This process keeps no service state.
        /// </summary>
        public void UnregisterService(Profile profile, bool unregisterChild, bool unregisterState, bool removeProfile)
        {
            if (unregisterChild)
            {
                foreach (Profile child in ProfileManager.GetInstance().GetProfiles(string.Format("Parent=\"{0}\"", profile.UniqueId)))
                {
                    UnregisterService(child, true, unregisterState, removeProfile);
                }
            }
            lock (m_services)
            {
                m_services.Remove(profile.UniqueId);
            }
            if (removeProfile)
            {
                ProfileManager.GetInstance().RemoveProfile(profile.UniqueId);
            }
        }

        /// <inheritdoc/>
        public void UnregisterTemporaryService(Profile profile, bool unregisterChild, bool unregisterState, bool removeProfile)
        {
            UnregisterService(profile, unregisterChild, unregisterState, removeProfile);
        }
    }
}
