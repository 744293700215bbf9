using System;
using System.Collections.Generic;
using Syravex.VideoSolutions;
using Syravex.VideoSolutions.Services;

namespace Syravex.MelroVex.Services.Common
{
    /// <summary>
    /// The agent's registry of the services it hosts: a registered service is kept by its unique
    /// id (what ServiceFactory hands to callers in the agent) and, when published, its profile is
    /// given the agent's endpoint and put in the agent's <see cref="ProfileManager"/>.
    /// </summary>
    public sealed class ServiceManager : IServiceManager
    {
        /// <summary>The agent's service manager (read by name by Syravex.VideoSolutions.ServiceManager).</summary>
        public static readonly ServiceManager Instance = new ServiceManager();

        private readonly Dictionary<string, object> m_services = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        private ServiceManager()
        {
        }

        /// <summary>The service of that unique id hosted in this process, or null.</summary>
        public object GetServiceFromCache(string uniqueId)
        {
            if (uniqueId == null) return null;
            lock (m_services)
            {
                object service;
                return m_services.TryGetValue(uniqueId, out service) ? service : null;
            }
        }

        /// <summary>Registers a service hosted here; a published one's profile is reached at the agent's endpoint.</summary>
        public void RegisterService(Profile profile, object service, bool publish, Site site)
        {
            if (profile == null) throw new ArgumentNullException("profile");
            if (string.IsNullOrEmpty(profile.UniqueId)) throw new ProfileException("A service registers under a unique id.");
            if (service == null) throw new ArgumentNullException("service");
            lock (m_services) m_services[profile.UniqueId] = service;
            if (publish)
            {
                profile.Endpoints = new Endpoints
                {
                    Endpoint = new[] { new Endpoint { destination = AgentInfo.Instance.Endpoint, Type = EndpointType.Private } }
                };
                if (profile.CreationTime == DateTime.MinValue) profile.CreationTime = DateTime.UtcNow;
                ProfileManager.GetInstance().SetProfile(profile);
            }
        }

        /// <summary>Removes a service's registration, with its profile when asked.</summary>
        public void UnregisterService(Profile profile, bool unregisterChild, bool unregisterState)
        {
            UnregisterService(profile, unregisterChild, unregisterState, profile != null && profile.UnregisterOnShutdown);
        }

        /// <summary>
        /// Removes a service's registration (and its children's, the services whose parent it is,
        /// when asked), and its profile when asked. The agent keeps no saved state, so there is
        /// none to remove.
        /// </summary>
        public void UnregisterService(Profile profile, bool unregisterChild, bool unregisterState, bool removeProfile)
        {
            if (profile == null) throw new ArgumentNullException("profile");
            if (unregisterChild)
            {
                foreach (Profile child in ProfileManager.GetInstance().GetProfiles(string.Format("Parent=\"{0}\"", profile.UniqueId)))
                    UnregisterService(child, true, unregisterState, removeProfile);
            }
            lock (m_services) m_services.Remove(profile.UniqueId);
            if (removeProfile) ProfileManager.GetInstance().RemoveProfile(profile.UniqueId);
        }

        /// <summary>Removes the registration of a service held here for a while.</summary>
        public void UnregisterTemporaryService(Profile profile, bool unregisterChild, bool unregisterState, bool removeProfile)
        {
            UnregisterService(profile, unregisterChild, unregisterState, removeProfile);
        }
    }
}
