using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

using Syravex.Logging;
using Syravex.VideoSolutions.Diagnostics;
using Syravex.VideoSolutions.Diagnostics.ExceptionHandling;
using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.VideoSolutions.Helpers;
using Syravex.VideoSolutions.Helpers.Networking;
using Syravex.VideoSolutions.General;
using Syravex.VideoSolutions.General.Exceptions;
using Syravex.VideoSolutions.Remoting;

namespace Syravex.VideoSolutions
{
    /// <summary> A factory class (singleton) to retrieve services.
    /// It encapsulates / hides the logic that determines how a service
    /// needs to be invoked.
    /// Most notably it determines whether a service needs to be 
    /// proxied (constructed with a TransparentProxy).
    /// </summary>
    /// <remarks>
    /// Use the singleton by calling <c>ServiceFactory.GetService(...)</c>
    /// </remarks>
    public sealed class ServiceFactory
    {
        private ServiceFactory()
        {

        }

        /// <summary>
        /// Runs once per AppDomain before any member is used, so the remoting channel and tracking
        /// handler exist before the first proxy is built.
        /// </summary>
        static ServiceFactory()
        {
            RemotingHelper.CreateVvsChannel();
            TrackingHandlerHelper.CreateRemotingTrackingHandler();
        }

         /// <summary>
         /// Double-checked lazy creation. A proxy built for an unauthenticated site is returned to
         /// that caller but never cached, so the next caller tries again instead of reusing a
         /// connection made without identity.
         /// </summary>
         public static IAgentService GetLocalAgentService(Site site)
         {
            if (s_localAgentService == null)
            {
               lock (s_localAgentServiceLock)
               {
                  if (s_localAgentService == null)
                  {
                     IAgentService agentService = CreateProxyForLocalAgentService(site);
                     // Only authenticated sites fill the shared slot; every caller after that gets
                     // this proxy whatever site it passes.
                     if (site.IsAuthenticated) s_localAgentService = agentService;
                     return agentService;
                  }
               }
            }

            return s_localAgentService;
         }

         /// <summary>
         /// Directory proxies are cached per first directory endpoint, keyed by the Uri string.
         /// Only the first endpoint is ever used; an empty endpoint list fails on the index.
         /// </summary>
         private static IDirectoryService GetDirectoryService(Site site)
         {
            IDirectoryService directoryService = null;
            if (site == null) throw new ArgumentNullException("site is null");
            Uri uri = site.DirectoryServiceEndpoints[0] as Uri;
            if (uri == null) throw new ArgumentNullException("DirectoryServiceEndpoints[0] is null in the received site");

            // The whole lookup and create happens under one lock, so concurrent callers for a new
            // endpoint wait for a single remote creation instead of building duplicates.
            lock (s_directoryServiceLock)
            {
               if (s_directoryServiceCache.TryGetValue(uri.ToString(), out directoryService))
                  return directoryService;

               directoryService = CreateProxyForDirectoryService(site);
               // As with the agent proxy, unauthenticated or failed creations are not cached and
               // are retried on the next call.
               if (directoryService != null && site.IsAuthenticated)
               {
                  s_directoryServiceCache[uri.ToString()] = directoryService;
               }
            }

            return directoryService;
         }

         /// <summary>
         /// Drops only the cached local agent proxy; directory proxies and the profile cache are
         /// left alone.
         /// </summary>
         private static void FlushCache()
         {
            lock (s_localAgentServiceLock)
               s_localAgentService = null;
         }

        public static object GetService(Type type, Uri directoryService, String serviceId)
        {  return GetService(type, directoryService, serviceId, null);

        }
        public static object GetService(Type type, Uri directoryService, String serviceId, IDictionary<string, object> lccElements)
        {
            //Construct Site
            Site siteInfo = Site.Create(new Uri[] { directoryService });
            return GetService(type, serviceId, siteInfo, lccElements);
        }

        public static object GetService(Type type, String serviceId, Site site)
        {
            return GetService(type, serviceId, site, null);
        }

        /// <summary>
        /// Returns null when no profile can be found, whether the cause is lookup failure or a null
        /// site; callers must check for null.
        /// </summary>
        public static object GetService(Type type, String serviceId, Site site, IDictionary<string, object> lccElements)
        {
            Profile serviceProfile = GetServiceProfile(serviceId, site);
            if (serviceProfile == null)
            {
                string message = string.Format("GetService({0}, {1}): profile not found, returning null",
                     serviceId, site != null ? site.DirectoryServiceEndpoints[0] : "null");
                s_logger.SystemLogger.Info(message);
                return null;
            }

            return GetService(type, serviceProfile, site, lccElements);
        }

        public static object GetService(string referenceType, string serviceId)
        {
            return GetService(referenceType, serviceId, null);
        }

        public static object GetService(string referenceType, string serviceId, IDictionary<string, object> lccElements)
        {
            if (referenceType == null)
                throw new ArgumentNullException("referenceType");
            
            Type type = Helpers.Reflection.GetType(referenceType);

            return GetService(type, serviceId, lccElements);
        }

        public static object GetService(Type type, string serviceId)
        {
            return GetService(type, serviceId, (IDictionary<string, object>)null);
        }

        /// <summary>
        /// When asked, pings the agent's private endpoint first, up to 3 tries with 100 ms reply
        /// and 200 ms send limits, so an unreachable agent gives a quick null instead of a remoting
        /// timeout.
        /// </summary>
        public static object GetService(Type type, string serviceId, bool validateAgentIsReachable)
        {
            if (validateAgentIsReachable)
            {
                var profile = GetServiceProfile(serviceId);
                if (profile == null)
                    return null;

                // Assumes the profile has a private endpoint; a profile without one fails here on
                // the null endpoint.
                var endpoint = profile.Endpoints.GetPrivateEndpoint();
                Uri uri = new Uri(endpoint.destination);
                const int ReceiveTimeOut = 100;     // ping reply timeout in milliseconds
                const int SendTimeOut = 200;        // max time in milliseconds to allow the ping command completes
                const int NumberOfTries = 3;
                if (!NextivaPingSender.Send(uri.Host, uri.Port, ReceiveTimeOut, SendTimeOut, NumberOfTries))
                {
                    // Marks the endpoint bad before returning null so other users of the validator
                    // can skip it.
                    EndpointValidator.InvalidateEndpoint(uri);
                    s_logger.SystemLogger.Warn(() => string.Format("Agent on endpoint={0} is not reachable.", endpoint.destination));
                    return null;
                }
            }

            return GetService(type, serviceId);
        }

        public static object GetService(Type type, String serviceId, IDictionary<string, object> lccElements)
        {
            Profile profile = GetServiceProfile(serviceId);
            if (profile == null)
            {
                string message = string.Format("GetService({0}): profile not found, returning null", serviceId);
                s_logger.SystemLogger.Info(message);
                return null;
            }
            return GetService(type, profile, lccElements);

        }

        public static object GetService(Type type, Profile profile)
        {
            return GetService(type, profile, (IDictionary<string, object>)null);
        }

        public static object GetService(Type type, Profile profile, IDictionary<string, object> lccElements)
        {
           // The site comes from AppDomain data "site.settings"; if it was never set, the final
           // overload logs and returns null.
           return GetService(type, profile, AppDomain.CurrentDomain.GetData("site.settings") as Site, lccElements);
        }

        public static object GetService(Type type, Profile profile, Site site)
        {
            return GetService(type, profile, site, null);
        }

        public static IService GetServiceInCurrentProcess(string serviceId)
        {
            if (String.IsNullOrEmpty(serviceId))
                throw new ArgumentNullException("serviceId");

            if (EnvironmentInfo.RunningInAgent)
            {
                object obj = ServiceManager.Instance.GetServiceFromCache(serviceId);
                IService service = obj as IService;
                if (service != null)
                    return service;
            }

            throw new General.Exceptions.NotFoundException<string>(serviceId, "InProc Service not found");
         }

         /// <summary>
         /// Returns the service in the same process as the caller. This method does not depend on 
         /// having a proper service profile (which may not be available yet if we are trying to 
         /// initialize the agent by creating local services).
         /// </summary>
         public static object GetLocalService(Type type, string serviceId, Site site)
         {
            Profile profile = GetServiceProfile(serviceId, site);
            if (profile == null)
               throw new NotFoundException<string>(serviceId, "Service profile not found");

            // the profile object itself may indicate a non-local destination (e.g. if it was 
            // retrieved from the directory server as part of a proper profile refresh attempt),
            // so let's force the matter in this case.
            profile.Endpoints = new Endpoints()
            {
               Endpoint = new Endpoint[] 
        {
            new Endpoint()
            {
               destination = AgentInfo.Instance.Endpoint, Type = EndpointType.Private
            }
         }
            };

            // UseOnlyProvidedProfile keeps the proxy from swapping in a refreshed profile, which
            // would undo the forced local endpoint.
            object service = GetService(type, profile, site, null, EProfileRefreshConstraint.UseOnlyProvidedProfile);
            if (service == null)
               throw new NotFoundException<string>(serviceId, "Local Service not found");

            return service;
         }

         /// <summary>
         /// Local means the private endpoint equals this agent's endpoint exactly, as a string; any
         /// other form of the same address counts as remote.
         /// </summary>
         private static bool IsServiceHostedLocally(IReadOnlyProfile serviceProfile)
         {
            Endpoint endpoint = serviceProfile.Endpoints.GetPrivateEndpoint();
            if (endpoint != null && endpoint.destination.Equals(AgentInfo.Instance.Endpoint))
                return true;

            return false;
         }

        /// <summary>
        /// Inside an agent, a cached instance is returned directly only if the profile also says it
        /// is hosted here. Otherwise a transparent proxy is built, with RefreshServiceProfile as
        /// its callback for stale profiles.
        /// </summary>
        public static object GetService(Type type, Profile profile, Site site, IDictionary<string, object> lccElements, EProfileRefreshConstraint eProfileRefreshConstraint=EProfileRefreshConstraint.None )
        {
            if (type == null) 
                throw new ArgumentNullException("type");
            if (profile == null)
                throw new ArgumentNullException("profile");
            if (site == null)
            {
                string message = string.Format("GetService({0}): site is null, returning null", profile.Name);
                s_logger.SystemLogger.Warn(message);
                return null;
            }

            try
            {
               // The cache is keyed by UniqueId, so a service with the same id hosted elsewhere
               // still gets a proxy.
               if (EnvironmentInfo.RunningInAgent)
               {
                  object obj = ServiceManager.Instance.GetServiceFromCache(profile.UniqueId);
                  if (obj != null && IsServiceHostedLocally(profile))
                  {
                     if (s_logger.SystemLogger.IsDebugEnabled)
                        s_logger.SystemLogger.Debug(string.Format("Returning InProcessService reference for service id={0}", profile.UniqueId));
                     return obj;
                  }
               }

               SyravexProxy syravexProxy = new SyravexProxy(type, profile, site, lccElements, RefreshServiceProfile, eProfileRefreshConstraint);

               // A failed initialize gives null rather than an exception; exceptions from any step
               // are published and rethrown unchanged.
               bool result = syravexProxy.Initialize();
               if (!result)
               {
                  if (s_logger.SystemLogger.IsInfoEnabled)
                  {
                     string message = string.Format("GetService({0}): proxy init failed, returning null", profile.Name);
                     s_logger.SystemLogger.Info(message);
                  }
                  return null;
               }

               if (s_logger.SystemLogger.IsDebugEnabled)
                  s_logger.SystemLogger.Debug(string.Format("Returning TransparentProxy for service id={0}", profile.UniqueId));
               return syravexProxy.GetTransparentProxy();
            }
            catch (Exception ex)
            {
               ExceptionManager.Publish(ex);
               throw;
            }
        }       

        /// <summary>
        /// Callback used by proxies. Returns true and replaces the ref profile only when a newer,
        /// non-equivalent profile was obtained. Remote clients never refresh.
        /// </summary>
        private static bool RefreshServiceProfile(ref Profile profile, Site site)
        {
            Profile refreshedProfile = null;

            s_logger.SystemLogger.Info(
                string.Format("RefreshServiceProfile: Invoked for profile.uid={0}, site.directorySvcEp={1}", profile.UniqueId, site.DirectoryServiceEndpoints[0]));

            switch(EnvironmentInfo.GetCurrentExecutionContext(site))
            {
                case NextivaExecutionContext.MasterAgent:
                case NextivaExecutionContext.Agent:
               {
                     refreshedProfile = RefreshServiceProfileFromAnAgent(profile);
                     break;
               }
                case NextivaExecutionContext.Local:
                {
                    // Clears the cached agent proxy first so the refresh does not go through a
                    // connection that may be the stale one.
                    FlushCache();
                    refreshedProfile = RefreshServiceProfileFromLocalProcess(profile, site);
                    break;
                }
                case NextivaExecutionContext.RemoteClient:
                    return false;
            }

            // the profile can be null if we are unable to acquire the latest version (i.e. connection problems)
            if (refreshedProfile == null)
                return false;

            // -------------------------------------------------------------------------------------------------
            // In our case we came to the conclusion that the refreshed profile should be different than the one
            // that is currently being used.  This check needs to be here to make sure that we do not refresh
            // because of inconsistencies between the local and the centralized databases and disrupt the 
            // version number synchronization between the services.
            // More details: There's 2 different scenarios for this issue, the first one is when we add
            // a server, it's being replicated back to the DS (m_version = 0) -> the version is increased
            // by 1 in the local version of the profile that's being stored in the server responsible for 
            // the service, but due to the asynchronous nature of the replication in our cluster environemnt
            // the DS might process the incoming registration request and increase his copy of the version
            // into 1 prior to updating the local data -> it will increment it into 2 but when the local
            // update happens the new version into 2. This can lead to exceptions in the services using this
            // profile given that version numbers need to be the same across the board.
            // Second Issue: This issue involves the services starting simultaneously and also them with local DSs
            if (refreshedProfile.IsEquivalentTo(profile, false))
                return false;

            // Replaced only after the equivalence check, so a profile that differs only in
            // replication noise never causes a refresh that would break version alignment.
            profile = refreshedProfile;

            return true;
        }

        /// <summary>
        /// Only one local refresh at a time in the process; concurrent callers get null at once,
        /// which the caller treats as "no refresh", instead of waiting.
        /// </summary>
        private static Profile RefreshServiceProfileFromLocalProcess(Profile profile,Site site)
        {
            bool refreshStarted = false;
            try
            {
                lock (s_refreshServiceProfileInProgressLock)
                {
                    if (s_refreshServiceProfileInProgress)
                        return null;
                    s_refreshServiceProfileInProgress = true;
                    refreshStarted = true;
                }

                return GetServiceProfileFromLocalAgent(profile.UniqueId, site);
            }
            finally
            {
                // Cleared only by the call that set it, so a caller that was turned away cannot
                // reset another call's flag.
                if (refreshStarted)
                    s_refreshServiceProfileInProgress = false;
            }
        }

        /// <summary>
        /// Forces a profile manager cache sync at most once every 5 minutes across all callers;
        /// refreshes in between read the cache as it is.
        /// </summary>
        private static Profile RefreshServiceProfileFromAnAgent(Profile profile)
        {
            bool forceSynchronization = false;
            lock (s_lastForcedProfileRefreshTimeLock)
            {
                // we can't rely on an external flag to control profile cache synchronization
                // since these objects generally get deserialized then destroyed
                // as a quick'n'dirty workaround we check the last forced profile cache synchronization time
                TimeSpan timeSpan = DateTime.Now - s_lastForcedProfileRefreshTime;
                s_logger.SystemLogger.Debug("RefreshServiceProfile: elapsed time since last refresh=" + timeSpan);
                // Example: last forced sync 6 minutes ago gives a forced sync now and resets the
                // clock; 2 minutes later gives no sync.
                if (timeSpan > TimeSpan.FromMinutes(5.0))
                {
                    forceSynchronization = true;
                    s_lastForcedProfileRefreshTime = DateTime.Now;
                }
            }

            return GetServiceProfileFromProfileManager(profile.UniqueId, forceSynchronization);
        }

        public static Profile GetServiceProfile(Uri directoryService, String serviceId)
        {
            //Construct Site
            Site siteInfo = Site.Create(new Uri[] { directoryService });
            return GetServiceProfile(serviceId, siteInfo);
        }

        public static Profile GetServiceProfile(string serviceId)
        {
            return GetServiceProfile(serviceId, (Site) AppDomain.CurrentDomain.GetData("site.settings"));
        }

        /// <summary>
        /// Null serviceId throws; a null site logs the call stack and returns null. The profile
        /// source depends on the execution context, and any null result falls back to the directory
        /// service.
        /// </summary>
        public static Profile GetServiceProfile(string serviceId, Site site)
        {
            if (serviceId == null) throw new ArgumentNullException("serviceId");
            if (site == null)
            {
                string message = string.Format("GetServiceProfile({0}): site is null, returning null", serviceId);
                s_logger.SystemLogger.Warn(message);

                // Each frame's method name is logged separately to show which caller arrived
                // without site settings.
                StackTrace st = new StackTrace();
                StackFrame[] sf = st.GetFrames(); // get the calling stack and print the names into the log        
                foreach (StackFrame s in sf)
                {
                    s_logger.SystemLogger.Warn(s.GetMethod().Name);
                }
                
                return null;
            }

            Profile profile = null;

            try
            {
                switch(EnvironmentInfo.GetCurrentExecutionContext(site))
                {
                    case NextivaExecutionContext.MasterAgent:
                    case NextivaExecutionContext.Agent:
                    {
                        profile = GetServiceProfileFromProfileManager(serviceId, false);
                        break;
                    }
                    case NextivaExecutionContext.Local:
                    {
                        profile = GetServiceProfileFromLocalAgent(serviceId, site);
                        break;
                    }
                    case NextivaExecutionContext.RemoteClient:
                    {
                        profile = GetServiceProfileFromDirectoryService(serviceId, site);
                        break;
                    }
                }

                // see if we need to go to the directory service
                if (profile == null)
                {
                    // Also reached for remote clients, so a miss there asks the directory service
                    // a second time.
                    profile = GetServiceProfileFromDirectoryService(serviceId, site);
                }
            }
            catch (Exception ex)
            {
                ExceptionManager.Publish(ex);
                throw;
            }

            return profile;
        }

        /// <summary>
        /// Returns a collection of Profiles matching a CQN query.
        /// </summary>
        /// <param name="query">A valid CQN query string</param>
        /// <param name="site">the site information</param>
        /// <returns>A collection of read-only service profiles.</returns>
        public static ICollection QueryServiceProfiles(String query, Site site)
        {
            // Unlike profile lookup, there is no directory fallback; an unmatched context gives
            // null.
            ICollection result = null;
            switch (EnvironmentInfo.GetCurrentExecutionContext(site))
            {
                case NextivaExecutionContext.MasterAgent:
                case NextivaExecutionContext.Agent:
                    result = QueryProfilesFromProfileManager(query);
                    break;
                case NextivaExecutionContext.Local:
                    result = QueryProfilesFromLocalAgent(query, site);
                    break;
                case NextivaExecutionContext.RemoteClient:
                    result = QueryProfilesFromDirectoryService(query, site);
                    break;
            }
            return result;
        }

        private static ICollection QueryProfilesFromDirectoryService(String query, Site site)
        {
            IDirectoryService directoryService = GetDirectoryService(site);

            ICollection result = null;
            if (directoryService != null)
            {
                result = directoryService.Query(query);     // a proper profile is expected (including its m_version and uid fields)
            }
            else
            {
                string message = string.Format("QueryProfilesFromDirectoryService({0}, {1}): DirectoryService not available", query, site != null ? site.DirectoryServiceEndpoints[0] : "null");
                s_logger.SystemLogger.Warn(message);
            }
            return result;
        }

        private static ICollection QueryProfilesFromProfileManager(String query)
        {
            IProfileManager profileManager = GetProfileManager();

            if (profileManager == null) 
                return null;

            return profileManager.Query(query);
        }

        private static ICollection QueryProfilesFromLocalAgent(String query, Site site)
        {
            // the agent service is just a proxy
            IAgentService agentService = GetLocalAgentService(site);

            if (agentService != null)
            {
                ICollection result = agentService.Query(query);

                if (result == null)
                   s_logger.SystemLogger.Info(string.Format("QueryProfilesFromLocalAgent({0}, {1}): localAgentService.GetServiceProfile returned null, returning null.", query, site != null ? site.DirectoryServiceEndpoints[0] : "null"));

                return result;
            }

            s_logger.SystemLogger.Warn(string.Format("QueryProfilesFromLocalAgent({0}, {1}): local AgentService unavailable, returning null.", query, site != null ? site.DirectoryServiceEndpoints[0] : "null"));
            return null;
        }

        /// <summary>
        /// AppDomain data "profile.manager" wins; otherwise the type named in configuration is
        /// loaded and its public static GetInstance is invoked. A missing type or method throws
        /// here instead of returning null.
        /// </summary>
        private static IProfileManager GetProfileManager()
        {
            // try to find profile manager in current domain (usually default domain if we are loading directory service)
            IProfileManager profileManager = AppDomain.CurrentDomain.GetData("profile.manager") as IProfileManager;
            if (profileManager == null)
            {
               // try to determine the instance of the profile manager
               Type type = Helpers.Reflection.GetType(ConfigurationSettings.ProfileManagerType);
               System.Reflection.MethodInfo mi = type.GetMethod("GetInstance",
                  System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
               profileManager = (IProfileManager)mi.Invoke(null, null);
            }

            return profileManager;
        }

        private static Profile GetServiceProfileFromProfileManager(string serviceId, bool forceSynchronisation)
        {
            Profile profile = null;

            IProfileManager profileManager = GetProfileManager();
            if (profileManager != null)
            {
                if (forceSynchronisation)
                {
                    string message = "GetServiceProfileFromProfileManager: Forcing profile cache synchronisation.";
                    s_logger.SystemLogger.Info(message);
                    profileManager.SynchronizeCache();
                }

                // NOTE: if profile manager cache does not contain the profile it returns null!    
                profile = profileManager[serviceId];
            }

            if (profile == null)
            {
                string message = string.Format("GetServiceProfileFromProfileManager({0}): ProfileManager returned null profile.", serviceId);
                s_logger.SystemLogger.Info(message);
            }

            return profile;
        }

        private static Profile GetServiceProfileFromLocalAgent(string serviceId, Site site)
        {
            // the agent service is just a proxy
            IAgentService agentService = GetLocalAgentService(site);

            if (agentService != null)
            {
                Profile profile = agentService.GetServiceProfile(serviceId);

                if (profile == null) 
                s_logger.SystemLogger.Info(string.Format("GetServiceProfileFromLocalAgent({0}, {1}): localAgentService.GetServiceProfile returned null, returning null.", serviceId, site != null ? site.DirectoryServiceEndpoints[0] : "null"));

                return profile;
            }

            s_logger.SystemLogger.Warn(string.Format("GetServiceProfileFromLocalAgent({0}, {1}): local AgentService unavailable, returning null.", serviceId, site != null ? site.DirectoryServiceEndpoints[0] : "null"));
            return null;
        }

        /// <summary>
        /// Key is the first directory endpoint string followed directly by the service id, so the
        /// same service id from different sites is cached separately.
        /// </summary>
        private static string GetMultiSiteUniqueKey(string serviceId, Site site)
        {
            if (site == null) throw new ArgumentNullException("site is null");
            Uri uri = site.DirectoryServiceEndpoints[0] as Uri;
            if (uri == null) throw new ArgumentNullException("DirectoryServiceEndpoints[0] is null in the received site");
            return uri.ToString() + serviceId;
        }

        /// <summary>
        /// Profiles are cached per AppDomain in "profile.cache". The cached copy's Adler-32 value
        /// is sent so the directory service can answer "in sync" without sending the profile again;
        /// -1 means there is no cached copy.
        /// </summary>
        private static Profile GetServiceProfileFromDirectoryService(string serviceId, Site site)
        {
            System.Text.StringBuilder globaProfileTest = new System.Text.StringBuilder();
            
            DebugCounter counter = new DebugCounter();
            counter.Start();

            // Read and created under a lock, so concurrent first callers share a single table.
            Hashtable cache;
            lock (s_profileCacheLock)
            {
                cache = (Hashtable)AppDomain.CurrentDomain.GetData("profile.cache");
                if (cache == null)
                {
                    cache = new Hashtable();
                    AppDomain.CurrentDomain.SetData("profile.cache", cache);
                }
            }

            // see if we already have a cached instance of the profile
            string uniqueSiteKey = GetMultiSiteUniqueKey(serviceId, site);
            Profile localProfile = cache[uniqueSiteKey] as Profile;
            long clientAdler = -1;
            bool isClientProfileInSync = false; // Query from a specific DS server which we know is also running this service. 
			                                     // So, we can assume that except in really unintended circumstances it 
												 // should be always have a profile for the service running locally.
            bool available = true;
            Profile profile = null;

            if (localProfile != null)
            {
                clientAdler = localProfile.GetAdler32Value(null);
            }
            else
            {
                string message = string.Format("GetSvcProfileFromDirSvc({0}, {1}): profile not found in cache, this could be the first request for this profile.", serviceId, site != null ? site.DirectoryServiceEndpoints[0] : "null");
                s_logger.SystemLogger.Info(message);
            }

            IDirectoryService directoryService = GetDirectoryService(site);
            if (directoryService != null)
            {
               // If no directory proxy is available, available stays true and profile null, so
               // null is returned without the "not available" path.
               profile = directoryService.GetServiceProfile(serviceId, clientAdler, out isClientProfileInSync, out available);
            }
            else
            {
                string message = string.Format("GetSvcProfileFromDirSvc({0}, {1}): DirectoryService not available", serviceId, site != null ? site.DirectoryServiceEndpoints[0] : "null");
                s_logger.SystemLogger.Warn(message);
            }

            if (!available)
            {
                string message = string.Format("GetSvcProfileFromDirSvc({0}, {1}): profile not available from DirectoryService, returning null.", serviceId, site != null ? site.DirectoryServiceEndpoints[0] : "null");
                s_logger.SystemLogger.Info(message);
                return null;
            }

            if (isClientProfileInSync)
            {
                globaProfileTest.Append("ServiceId : " + serviceId + " in sync -- Time to execute : ");
                // In sync means the cached copy is still current and is returned as is.
                profile = localProfile;
            }
            else
            {
                if (profile != null)
                {
                    // Stored under the returned profile's UniqueId, which may differ from the
                    // requested id, so later lookups by that id hit the cache.
                    uniqueSiteKey = GetMultiSiteUniqueKey(profile.UniqueId, site);
                    lock (cache.SyncRoot)
                        cache[uniqueSiteKey] = profile;
                }
                globaProfileTest.Append("ServiceId : " + serviceId + " not in sync -- Time to execute : ");
            }

            counter.Stop();
            globaProfileTest.Append(counter.TotalSeconds.ToString("f6"));

            return profile;
        }
        private static IAgentService CreateProxyForLocalAgentService(Site site)
        {
            IAgentService agentService = null;
            // there is a potential chicken-and-egg problem here:
            // we want to use the Local Agent Service, but we don't know its service id until we
            // get the Local Agent Profile which is only available through the Local Agent Service...
            // Workaround: just Activate the remoting object at the agent's endpoint under the agent's unique id.
            UriBuilder agentUriBuilder = new UriBuilder(AgentInfo.Instance.Endpoint);
            // The agent object is published under its UniqueId at its endpoint, which makes a
            // first call possible without a profile.
            agentUriBuilder.Path = AgentInfo.Instance.UniqueId;
            IAgentService tmpAgentService = SyravexActivator.GetObject(typeof(IAgentService), agentUriBuilder.ToString(), site.Identity) as IAgentService;
            if (tmpAgentService != null)
            {
                // now we have a proxy to the Agent.
                // let's do the locally-defined Profile trick
                string agentServiceId = AgentInfo.Instance.UniqueId;
                Profile agentServiceProfile = tmpAgentService.GetServiceProfile(agentServiceId);
                if (agentServiceProfile != null)
                {
                    // A proper proxy is then rebuilt from the agent's own profile; this can
                    // re-enter GetService but never GetLocalAgentService.
                    agentService = GetService(typeof(IAgentService), agentServiceProfile, site) as IAgentService;
                }
                else
                {
                    string message = string.Format("CreateProxyForLocalAgentService({0}): GetServiceProfile({1}) returned null, returning null", site.DirectoryServiceEndpoints, agentServiceId);
                    s_logger.SystemLogger.Warn(message);
                }
            }
            else
            {
                string message = string.Format("CreateProxyForLocalAgentService({0}): Activator.GetObject({1}) returned null, returning null", site, agentUriBuilder);
                s_logger.SystemLogger.Info(message);
            }
            return agentService;
        }

        private static IDirectoryService CreateProxyForDirectoryService(Site site)
        {
            IDirectoryService directoryService = null;
            // there is a potential chicken-and-egg problem here:
            // we want to use the Directory Service, but we don't know its service id until we
            // get the Directory Service Profile which is only available through the Directory Service...
            // Workaround: just Activate the remoting object knowing that the DirectoryService.xml
            // remoting config file assures that the service id is always "DirectoryService".
            UriBuilder agentBuilder = new UriBuilder(site.DirectoryServiceEndpoints[0] as Uri);
            // Fixed object name for the directory service, so no profile is needed for the first
            // call.
            agentBuilder.Path = "DirectoryService";
            IDirectoryService tmpDirectoryService = SyravexActivator.GetObject(typeof(IDirectoryService), agentBuilder.ToString(), site.Identity) as IDirectoryService;
            if (tmpDirectoryService != null)
            {
                // now we have a proxy to the Directory Service.
                // let's do the locally-defined Profile trick
                Profile profile = tmpDirectoryService.GetServiceProfile("DirectoryService");
                // A null profile here makes GetService throw ArgumentNullException.
                directoryService = GetService(typeof(IDirectoryService), profile, site) as IDirectoryService;
            }
            return directoryService;
        }

        /// <summary>
        /// This is a special case because at the time we get the DS up and running, we wont have the DS's
        /// profile available so this goes directly to the DS and gets the profile.
        /// This is only called when Site is null -> we don't have a master agent setup.
        /// </summary>
        public static Profile GetDirectoryServiceProfile(Uri uri)
        {
            Profile profile = null;
            // there is a potential chicken-and-egg problem here:
            // we want to use the Directory Service, but we don't know its service id until we
            // get the Directory Service Profile which is only available through the Directory Service...
            // Workaround: just Activate the remoting object knowing that the DirectoryService.xml
            // remoting config file assures that the service id is always "DirectoryService".
            UriBuilder agentBuilder = new UriBuilder(uri);
            agentBuilder.Path = "DirectoryService";
            // No identity is passed, unlike CreateProxyForDirectoryService.
            IDirectoryService tmpDirectoryService = SyravexActivator.GetObject(typeof(IDirectoryService), agentBuilder.ToString()) as IDirectoryService;
            if (tmpDirectoryService != null)
            {
                profile = tmpDirectoryService.GetServiceProfile("DirectoryService");
            }
            return profile;
        }

        /// <summary>
        /// Holds a proxy only after an authenticated creation; FlushCache resets it.
        /// </summary>
        private static IAgentService s_localAgentService = null;
        private static readonly object s_localAgentServiceLock = new object();

        /// <summary>
        /// Grows by one entry per distinct first directory endpoint and is never pruned.
        /// </summary>
        private static readonly Dictionary<string, IDirectoryService> s_directoryServiceCache = new Dictionary<string, IDirectoryService>();
        private static readonly object s_directoryServiceLock = new object();

        private static readonly object s_profileCacheLock = new object();

        private static IExtendedLog s_logger = GlobalLogManager.GetClassLogger();

        /// <summary>
        /// MinValue makes the first refresh in a process always force a sync.
        /// </summary>
        private static DateTime s_lastForcedProfileRefreshTime = DateTime.MinValue;
        private static object s_lastForcedProfileRefreshTimeLock = new object();

        /// <summary>
        /// Guarded by its lock for set and test; the reset in finally writes without it.
        /// </summary>
        private static bool s_refreshServiceProfileInProgress = false;
        private static object s_refreshServiceProfileInProgressLock = new object();
    }
}
