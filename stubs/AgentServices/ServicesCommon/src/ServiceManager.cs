// Stand-in for the agent's service manager (the agent host's library, not rebuilt): the services
// hosted in this process, by unique ID, published through the agent's profile manager and reached
// over remoting under their unique IDs.
using System;
using System.Collections.Generic;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using Syravex.VideoSolutions;
using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.VideoSolutions.General;
using Syravex.VideoSolutions.Remoting;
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

        private static readonly IExtendedLog s_logger = GlobalLogManager.GetLogger(typeof(ServiceManager));
        private readonly Dictionary<string, object> m_services = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, Site> m_sites = new Dictionary<string, Site>(StringComparer.OrdinalIgnoreCase);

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

        /// <summary>
        /// Keeps <paramref name="service"/> under its profile's ID; when asked, it is published: the
        /// service is reached over remoting under its unique ID at its profile's private endpoint
        /// (the agent's in an agent, else this process's own channel) and its profile is set in
        /// the profile manager. A process that is no agent hands the profile to the site's master
        /// agent (its directory), so the site's services find it.
        /// </summary>
        public void RegisterService(Profile profile, object service, bool publish, Site site)
        {
            lock (m_services)
            {
                m_services[profile.UniqueId] = service;
            }
            if (publish)
            {
                if (profile.Endpoints.GetPrivateEndpoint() == null)
                    profile.Endpoints.Endpoint = new[] { new Endpoint { destination = OwnEndpoint(), Type = EndpointType.Private } };
                MarshalByRefObject remote = service as MarshalByRefObject;
                if (remote != null && !RemotingServices.IsTransparentProxy(remote))
                    RemotingServices.Marshal(remote, profile.UniqueId);
                ProfileManager.GetInstance().SetProfile(profile);
                if (!EnvironmentInfo.RunningInAgent && site != null && site.DirectoryServiceEndpoints.Count > 0)
                {
                    try
                    {
                        if (SiteAgent(site).RegisterService(profile))
                        {
                            lock (m_sites) m_sites[profile.UniqueId] = site;
                        }
                    }
                    catch (Exception ex)
                    {
                        s_logger.SystemLogger.Warn(string.Format("The site's agent at {0} cannot be reached: {1} is published in this process only.", site.DirectoryServiceEndpoints[0], profile.UniqueId), ex);
                    }
                }
            }
        }

        /// <summary>
        /// The agent's endpoint in an agent; else the address of this process's own remoting
        /// channel ("tcp://host:port/").
        /// </summary>
        private static string OwnEndpoint()
        {
            if (EnvironmentInfo.RunningInAgent)
                return AgentInfo.Instance.Endpoint;
            RemotingHelper.CreateVvsChannel();
            TcpChannel channel = (TcpChannel)ChannelServices.GetChannel(RemotingHelper.VvsChannelName);
            return new Uri(((ChannelDataStore)channel.ChannelData).ChannelUris[0]).GetLeftPart(UriPartial.Authority) + "/";
        }

        /// <summary>The site's master agent: it answers as the site's directory service.</summary>
        private static IAgentService SiteAgent(Site site)
        {
            UriBuilder uri = new UriBuilder((Uri)site.DirectoryServiceEndpoints[0]) { Path = "DirectoryService" };
            return (IAgentService)SyravexActivator.GetObject(typeof(IAgentService), uri.ToString(), site.Identity);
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
            object service;
            Site site;
            lock (m_services)
            {
                if (m_services.TryGetValue(profile.UniqueId, out service))
                    m_services.Remove(profile.UniqueId);
            }
            MarshalByRefObject remote = service as MarshalByRefObject;
            if (remote != null && !RemotingServices.IsTransparentProxy(remote))
                RemotingServices.Disconnect(remote);
            lock (m_sites)
            {
                if (m_sites.TryGetValue(profile.UniqueId, out site))
                    m_sites.Remove(profile.UniqueId);
            }
            if (site != null)
            {
                try
                {
                    SiteAgent(site).UnregisterService(profile, false, unregisterState);
                }
                catch (Exception ex)
                {
                    s_logger.SystemLogger.Warn(string.Format("The site's agent at {0} cannot be reached to withdraw {1}.", site.DirectoryServiceEndpoints[0], profile.UniqueId), ex);
                }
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
