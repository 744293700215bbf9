/*
 * Static helpers for mobile services and the agents that manage them. Query methods run
 * ProfileManager queries with fixed category strings and return unique ids, id pairs or profiles.
 * Lookup methods fetch single profiles and log an error when none exists. GetMobilityAgentService
 * returns an agent service only when the agent is local or its private endpoint answers a ping,
 * and returns null on any failure. The local agent is the object stored in the AppDomain under
 * "mobility.agent": IsMobilityAgentLocal caches its id in a locked static field, and the
 * assignment and ownership methods use that same object. Other helpers map video inputs to cameras
 * and services, unregister services under a registration lock, and override integers from a
 * parameter table.
 */
namespace Syravex.VideoSolutions.Services.Mobility
{
    #region Using Directives

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using Syravex.VideoSolutions.Collections;
    using Syravex.VideoSolutions.Helpers.Networking;
    using Syravex.VideoSolutions.Helpers;
    using Syravex.VideoSolutions.Services.Common;
    using Syravex.VideoSolutions;
    using Syravex.VideoSolutions.Diagnostics.Logging;
    using Syravex.VideoSolutions.Diagnostics.Auditing;
    using Syravex.VideoSolutions.Diagnostics.ExceptionHandling;
    using Syravex.Video.Data.DataAccess;
    using Syravex.VideoSolutions.Security;
    using Syravex.VideoSolutions.Security.Authentication;

    #endregion

    /// <summary>
    /// Holds no instance state; the only shared state is the cached local agent id and its lock
    /// object.
    /// </summary>
    public class MobilityUtility
    {
        private static IExtendedLog s_logger = GlobalLogManager.GetLogger(typeof(MobilityUtility));
        /// <summary>
        /// Stays null until IsMobilityAgentLocal finds a local agent; after that it is never
        /// reassigned in this AppDomain.
        /// </summary>
        private static string m_localMobilityAgentUniqueId; //Will hold the public unique id of the mobility agent on the local machine.
        /// <summary>
        /// Guards the first fill of the cached id, so concurrent callers do not race to set it.
        /// </summary>
        private static Object m_localMobilityAgentUniqueIdLocker = new Object();

        /// <summary>
        /// Collects the UniqueId of each profile the agent-category query returns for this category
        /// string; no matches give an empty list. QueryMobiltyAgentProfiles and SetMobilityAgent
        /// use the same category string.
        /// </summary>
        public static List<string> QueryMobiltyAgentUniqueIds()
        {
            List<string> agentUniqueIds = new List<string>();
            foreach (Profile agentProfile in ProfileManager.GetInstance().Query(string.Format(ProfileQuery.QueryAgentCategory,
                "678CB397-C050-45e0-A676-1EFCC370F91A")))
            {
                agentUniqueIds.Add(agentProfile.UniqueId);
            }
            return agentUniqueIds;
        }

        /// <summary>
        /// Pairs the id of each profile from the query with the id in its Mobility.mobilityAgent. A
        /// profile with no Mobility section or no agent set is paired with an empty string, so the
        /// second value of a pair is never null.
        /// </summary>
        public static List<Pair<string, string>> QueryMobileServices()
        {
            List<Pair<string, string>> uniqueIdAgentUniqueIds = new List<Pair<string, string>>();
            foreach (IReadOnlyProfile mobileServiceProfile in ProfileManager.GetInstance().QueryReadOnlyProfiles(string.Format(ProfileQuery.QueryAgentCategory,
                "E6C20D3C-FE66-4ABF-938B-1DE7BC0D2702")))
            {
                string mobilityAgentId = string.Empty;
                if (mobileServiceProfile.Mobility != null && mobileServiceProfile.Mobility.mobilityAgent != null)
                {
                    mobilityAgentId = mobileServiceProfile.Mobility.mobilityAgent;
                }
                uniqueIdAgentUniqueIds.Add(new Pair<string, string>(mobileServiceProfile.UniqueId, mobilityAgentId));
            }
            return uniqueIdAgentUniqueIds;
        }

        /// <summary>
        /// Returns the query result for the same category as QueryMobiltyAgentUniqueIds as Profile
        /// objects instead of ids.
        /// </summary>
        public static LinkedList QueryMobiltyAgentProfiles()
        {
            return ProfileManager.GetInstance().Query(string.Format(ProfileQuery.QueryAgentCategory,
                "678CB397-C050-45e0-A676-1EFCC370F91A"));
        }

        /// <summary>
        /// Read-only profiles for the same category that QueryMobileServices uses.
        /// </summary>
        public static IList<IReadOnlyProfile> QueryMobileServicesProfiles()
        {
            return ProfileManager.GetInstance().QueryReadOnlyProfiles(string.Format(ProfileQuery.QueryAgentCategory,
                "E6C20D3C-FE66-4ABF-938B-1DE7BC0D2702"));
        }

        /// <summary>
        /// Returns null after logging an error when no profile exists for the id, so callers must
        /// check the result.
        /// </summary>
        public static Profile GetProfile(string uniqueId)
        {
            Profile agentProfile = ProfileManager.GetInstance().GetProfile(uniqueId, true);
            if (agentProfile == null)
            {
                LogWrapper.Error(s_logger.SystemLogger, "Unable to find profile for service {0}.", uniqueId);
            }
            return agentProfile;
        }

        /// <summary>
        /// Same as GetProfile but returns the read-only view, with the same null result and error
        /// log when nothing is found.
        /// </summary>
        public static IReadOnlyProfile GetReadOnlyProfile(string uniqueId)
        {
            IReadOnlyProfile agentProfile = ProfileManager.GetInstance().GetReadOnlyProfile(uniqueId, true);
            if (agentProfile == null)
            {
                LogWrapper.Error(s_logger.SystemLogger, "Unable to find profile for service {0}.", uniqueId);
            }
            return agentProfile;
        }

        /// <summary>
        /// Never returns null: a missing profile gives a placeholder built from the id, so the id
        /// abc gives "Unkwnown: (abc)".
        /// </summary>
        public static string GetFriendlynameFromReadOnlyProfile(string uniqueId)
        {
            IReadOnlyProfile agentProfile = ProfileManager.GetInstance().GetReadOnlyProfile(uniqueId, true);
            if (agentProfile != null)
            {
                return agentProfile.FriendlyName;
            }

            LogWrapper.Error(s_logger.SystemLogger, "Unable to find profile for service {0}.", uniqueId);
            return String.Format("Unkwnown: ({0})", uniqueId);
        }

        /// <summary>
        /// Returns null when the agent is remote and either its profile is missing or the ping
        /// fails. Any exception, such as a malformed endpoint URI, is swallowed and also gives
        /// null.
        /// </summary>
        public static IMobilityAgent GetMobilityAgentService(string mobilityAgentUniqueId)
        {
            IMobilityAgent mobileAgent = null;
            try
            {
                bool isAgentReachable = false;

                //If local, no need to ping.
                if (MobilityUtility.IsMobilityAgentLocal(mobilityAgentUniqueId))
                {
                    isAgentReachable = true;
                    LogWrapper.Debug(s_logger.SystemLogger, "No need to ping {0} since it is local.", mobilityAgentUniqueId);
                }
                else
                {
                    // A remote agent is checked through the host and port of its private endpoint
                    // before its service is requested.
                    Profile mobilityAgentProfile = ProfileManager.GetInstance().GetProfile(mobilityAgentUniqueId);
                    if (mobilityAgentProfile != null)
                    {
                        Uri agentUri = new Uri(mobilityAgentProfile.Endpoints.GetPrivateEndpoint().destination);
                        // Only a true ping result marks the agent reachable; a failed ping is
                        // logged at debug level and leads to a null result.
                        if (NextivaPingSender.Send(agentUri.Host, agentUri.Port, 1000, 1000, 2))
                        {
                            isAgentReachable = true;
                            LogWrapper.Debug(s_logger.SystemLogger, "Ping to {0} succeeded.", mobilityAgentUniqueId);
                        }
                        else
                        {
                            LogWrapper.Debug(s_logger.SystemLogger, "Ping to {0} failed.", mobilityAgentUniqueId);
                        }
                    }
                    else
                    {
                        LogWrapper.Warn(s_logger.SystemLogger, "Unable to get profile for service {0}.", mobilityAgentUniqueId);
                    }
                }

                if (isAgentReachable)
                {
                    //If we reach this part of the code, it means the mobility agent is local or its private endpoint is reachable, so we should be able to talk to
                    //that endpoint to get the service that it represents.
                    mobileAgent = ServiceFactory.GetService(typeof(IMobilityAgent), mobilityAgentUniqueId) as IMobilityAgent;                    
                }
            }
            catch (Exception)
            {
                mobileAgent = null;
            }                    
            return mobileAgent;
        }

        /// <summary>
        /// Same check as the string overload, but it starts from a profile already in hand. No
        /// profile lookup is done, and the service is requested with the profile itself. A null
        /// profile throws inside the try and ends as a null result.
        /// </summary>
        public static IMobilityAgent GetMobilityAgentService(Profile agentProfile)
        {
            IMobilityAgent mobileAgent = null;
            try
            {
                bool isAgentReachable = false;
                
                //If local, no need to ping.
                if (MobilityUtility.IsMobilityAgentLocal(agentProfile.UniqueId))
                {
                    isAgentReachable = true;
                    LogWrapper.Debug(s_logger.SystemLogger, "No need to ping {0} since it is local.", agentProfile.UniqueId);
                }
                else
                {
                    Uri agentUri = new Uri(agentProfile.Endpoints.GetPrivateEndpoint().destination);
                    if (NextivaPingSender.Send(agentUri.Host, agentUri.Port, 1000, 1000, 2))
                    {
                        isAgentReachable = true;
                        LogWrapper.Debug(s_logger.SystemLogger, "Ping to {0} succeeded.", agentProfile.UniqueId);
                    }
                    else
                    {
                        LogWrapper.Debug(s_logger.SystemLogger, "Ping to {0} failed.", agentProfile.UniqueId);
                    }
                }

                if (isAgentReachable)
                {
                    //If we reach this part of the code, it means the mobility agent is local or its private endpoint is reachable, so we should be able to talk to
                    //that endpoint to get the service that it represents.
                    mobileAgent = ServiceFactory.GetService(typeof(IMobilityAgent), agentProfile) as IMobilityAgent;
                }
            }
            catch (Exception)
            {
                mobileAgent = null;
            }
            return mobileAgent;
        }

        /// <summary>
        /// Case-sensitive comparison of the given id with the cached id of the local agent. While
        /// the cache is still null, any non-null id compares unequal, so the agent is treated as
        /// remote.
        /// </summary>
        public static bool IsMobilityAgentLocal(string mobilityAgentId)
        {
            bool isLocal = false;

            //Populate the m_localMobilityAgentUniqueId if required.
            lock (m_localMobilityAgentUniqueIdLocker)
            {
                // The AppDomain lookup runs again on every call until the stored agent is also an
                // IService; after that the cached id is reused.
                if (m_localMobilityAgentUniqueId == null)
                {
                    //The code will be run per service and so the program will be able to determine the identity and thus the agent of the local service.
                    IMobilityAgent agentService = (IMobilityAgent)AppDomain.CurrentDomain.GetData("mobility.agent");
                    if (agentService != null)
                    {
                        IService svc = agentService as IService;
                        if (svc != null)
                        {
                            m_localMobilityAgentUniqueId = svc.Profile.UniqueId;
                        }
                    }
                }
            }

            // The comparison runs outside the lock; the field only changes once, from null to a
            // value.
            if (String.Compare(m_localMobilityAgentUniqueId, mobilityAgentId) == 0)
            {
                isLocal = true;
            }

            return isLocal;
        }

        /// <summary>
        /// Returns the camera id for a video input GUID string, or -1 when the string is not a
        /// valid GUID or the lookup throws. Creating the data-access object happens before the try,
        /// so a failure there reaches the caller.
        /// </summary>
        public static int GetAssociatedCameraIds(string videoInputUniqueId)
        {
            int associatedGUID = -1;
            
            Syravex.Video.Data.DataAccess.AudioVideo videoInput = new Syravex.Video.Data.DataAccess.AudioVideo(Security.GetAuthenticationToken());
            try
            {
                associatedGUID = videoInput.GetCameraIDFromVideoInputGUID(new Guid(videoInputUniqueId));
            }
            catch (Exception)
            {
                associatedGUID = -1;
            }
            return associatedGUID;
        }

        /// <summary>
        /// Maps a camera id to its video input GUID and then walks up to that input's top-most
        /// ancestor profile. Returns null when the camera has no video input (Guid.Empty) or when
        /// the lookup throws.
        /// </summary>
        public static string GetAssociatedServiceRep(int cameraId)
        {
            string serviceUniqueId = null;
            Syravex.Video.Data.DataAccess.CamerasDM cameras = new Syravex.Video.Data.DataAccess.CamerasDM(Security.GetAuthenticationToken());
            try
            {
                Guid uniqueId = cameras.GetCameraVideoInputGUID(cameraId);
                if (uniqueId != Guid.Empty)
                {
                    // The GUID is passed as an upper-case string, the default ToString form run
                    // through ToUpperInvariant, before it is used as a profile id.
                    serviceUniqueId = GetAncestor(uniqueId.ToString().ToUpperInvariant());
                }
            }
            catch (Exception)
            {
                serviceUniqueId = null;
            }
            return serviceUniqueId;
        }        

        /// <summary>
        /// Follows Parent links recursively until a profile has no parent, has an empty parent, or
        /// cannot be found, and returns the last id reached. Example: for C whose parent is B,
        /// whose parent is A with no parent, the result is A; if C itself is not found, C is
        /// returned.
        /// </summary>
        private static string GetAncestor(string serviceUniqueId)
        {
            string top = serviceUniqueId; //failsafe

            // An empty id is returned as it is, without a profile lookup.
            if (top.Length > 0)
            {
                Profile parent = ProfileManager.GetInstance().GetProfile(serviceUniqueId);
                if ((parent != null) && (parent.Parent != null) && (parent.Parent.Length > 0))
                {
                    top = GetAncestor(parent.Parent);
                }
            }

            return top;
        }

        /// <summary>
        /// The method will set the locally running agent to the provided device profile
        /// </summary>
        /// <param name="prof">the profile to set</param>
        public static void SetMobilityAgentUsingLocalAgent(Profile prof)
        {
            // Every failing branch only logs an error and leaves the profile unchanged.
            if (prof != null)
            {
                // Only profiles of type MOBILE are given an agent.
                if (prof.Mobility.type == eMobility.MOBILE)
                {
                    //Connect to the local Mobility Agent
                    IMobilityAgent agent = (IMobilityAgent)AppDomain.CurrentDomain.GetData("mobility.agent");

                    if (agent != null)
                    {
                        IService svc = agent as IService;
                        // The agent id comes from the agent's read-only profile, unlike
                        // SetMobilityAgentIdToProfile, which asks the agent for GetUniqueId.
                        if (svc != null && svc.ReadOnlyProfile != null)
                        {
                            string mobileProfId = svc.ReadOnlyProfile.UniqueId;
                            if (mobileProfId != null)
                            {
                                prof.Mobility.mobilityAgent = mobileProfId;
                                s_logger.SystemLogger.Debug(String.Format("Device '{0}' will be managed by '{1}'",
                                    prof.FriendlyName, prof.Mobility.mobilityAgent));
                            }
                            else
                            {
                                s_logger.SystemLogger.Error(String.Format("Unable to determine the MobilityAgent service to use for '{0}'.", prof.UniqueId));
                            }
                        }
                        else
                        {
                            s_logger.SystemLogger.Error("SetMobilityAgent - unable to retrieve local MobilityAgent [point 1].");
                        }
                    }
                    else
                    {
                        s_logger.SystemLogger.Error("SetMobilityAgent - unable to retrieve local MobilityAgent [point 2].");
                    }
                }
                else
                {
                    s_logger.SystemLogger.Error(String.Format("SetMobilityAgent - Service '{0}' is not mobile.", prof.UniqueId));
                }
            }
            else
            {
                s_logger.SystemLogger.Error("SetMobilityAgent received a null profile.");
            }

        }

        /// <summary>
        /// The method will set the correct mobility agent to the provided device profile based on the generator's mobility agent
        /// </summary>
        /// <param name="prof">the profile to set</param>
        /// <param name="generatorId">the generator to use when setting the mobility agent</param>
        public static void SetMobilityAgent(Profile prof, string generatorId)
        {
            // Picks the agent on the same endpoint as the generator: the query combines the agent
            // category string with the destination of the generator's private endpoint. Each
            // failure point logs a numbered error and leaves prof unchanged.
            if (prof != null && generatorId != null)
            {
                if (prof.Mobility.type == eMobility.MOBILE)
                {
                    Profile generatorProfile = ProfileManager.GetInstance().GetProfile(generatorId);
                    if (generatorProfile != null)
                    {
                        LinkedList agents = ProfileManager.GetInstance().Query(String.Format(
                            ProfileQuery.QueryAgentCategoryEndpoint,
                            "678CB397-C050-45e0-A676-1EFCC370F91A",
                            generatorProfile.Endpoints.GetPrivateEndpoint().destination));
                        if (agents != null && agents.Count > 0)
                        {
                            // When several agents match, only the first in the query's order is
                            // used; an entry that is not a Profile counts as no agent.
                            Profile agent = agents[0] as Profile;
                            if (agent != null)
                            {
                                string mobileProfId = agent.UniqueId;
                                if (mobileProfId != null)
                                {
                                    prof.Mobility.mobilityAgent = mobileProfId;
                                    s_logger.SystemLogger.Debug(String.Format("Device '{0}' will be managed by '{1}'",
                                        prof.FriendlyName, prof.Mobility.mobilityAgent));
                                }
                                else
                                {
                                    s_logger.SystemLogger.Error(String.Format("Unable to determine the MobilityAgent service to use for '{0}'.", prof.UniqueId));
                                }
                            }
                            else
                            {
                                s_logger.SystemLogger.Error(String.Format("SetMobilityAgent - unable to retrieve MobilityAgent on same machine as {0} [point 1].", generatorId));
                            }
                        }
                        else
                        {
                            s_logger.SystemLogger.Error(String.Format("SetMobilityAgent - unable to retrieve MobilityAgent on same machine as {0} [point 2].", generatorId));
                        }
                    }
                    else
                    {
                        s_logger.SystemLogger.Error(String.Format("SetMobilityAgent - unable to retrieve MobilityAgent on same machine as {0} [point 3].", generatorId));
                    }
                }
                else
                {
                    s_logger.SystemLogger.Error(String.Format("SetMobilityAgent - Service '{0}' is not mobile.", prof.UniqueId));
                }

            }
            else
            {
                s_logger.SystemLogger.Error("SetMobilityAgent received received invalid parameters.");
            }

        }

        /// <summary>
        /// Throws when the profile cannot be found; GetProfile has already logged the error by
        /// then.
        /// </summary>
        internal static void UnregisterService(string uniqueId, bool unregisterChild, bool unregisterState, bool removeProfile, MobilityOwnershipType type)
        {
            Profile profile = GetProfile(uniqueId);
            if (profile != null)
            {
                UnregisterService(profile, unregisterChild, unregisterState, removeProfile, type);
            }
            else
            {
                throw new Exception(String.Format("Failed to UnregisterService because we cannot find profile for {0}", uniqueId));
            }
        }

        /// <summary>
        /// The registration lock for the profile's id is held for the whole unregister call, and
        /// the using block releases it even if that call throws. Permanent ownership goes through
        /// UnregisterService; every other ownership type goes through UnregisterTemporaryService.
        /// </summary>
        internal static void UnregisterService(Profile profile, bool unregisterChild, bool unregisterState, bool removeProfile, MobilityOwnershipType type)
        {
            
            using (ServiceRegistrationLock locker = new ServiceRegistrationLock(profile.UniqueId))
            {
                if (type == MobilityOwnershipType.Permanent)
                {
                    ServiceManager.Instance.UnregisterService(
                       profile, unregisterChild, unregisterState, removeProfile);
                }
                else
                {
                    ServiceManager.Instance.UnregisterTemporaryService(
                       profile, unregisterChild, unregisterState, removeProfile);
                }
            }                               
        }

        /// <summary>
        /// Replaces val only when the key exists and its string form parses as an Int32; otherwise
        /// val keeps its default. Example: with val 10, a value of "30" sets val to 30, while "abc"
        /// or a missing key leaves 10. A null logger only skips the log lines.
        /// </summary>
        internal static void OverrideVariableUsingParams(Hashtable parameters, ref int val, String valuename, ISystemLog logger)
        {
            int parsedValue;
            if (parameters.ContainsKey(valuename) && Int32.TryParse(parameters[valuename].ToString(), out parsedValue))
            {
                if (logger != null)
                {
                    LogWrapper.Info(logger, "Overriding default value for {0}, new={1}, default={2}.", valuename, parsedValue, val);
                }
                val = parsedValue;
            }
            else
            {
                if (logger != null)
                {
                    LogWrapper.Info(logger, "Using default value for {0}={1}.", valuename ,val);
                }
            }
        }

        /// <summary>
        /// Takes the id from GetUniqueId of the agent stored in the AppDomain and, unlike the other
        /// setters, does not check the mobility type. A missing agent only logs a warning.
        /// </summary>
        public static void SetMobilityAgentIdToProfile(Profile profile)
        {
            IMobilityAgent mobilityAgent = (IMobilityAgent)AppDomain.CurrentDomain.GetData("mobility.agent");
            if (mobilityAgent != null)
            {
                profile.Mobility.mobilityAgent = mobilityAgent.GetUniqueId();
                s_logger.SystemLogger.Debug(string.Format("Mobility Agent ID {0} was set to profile {1}.",
                    profile.Mobility.mobilityAgent,
                    profile.FriendlyName));
            }
            else
            {
                s_logger.SystemLogger.Warn("Could not set mobility Agent Id to profile. Cannot find MobilityAgent service.");
            }
        }

        /// <summary>
        /// Delegates to the local agent only for MOBILE profiles. A null profile, any other type,
        /// or a missing agent is logged as a warning and ignored.
        /// </summary>
        public static void MobilitySetOriginalOwnership(Profile profile)
        {
            if (profile == null)
            {
                s_logger.SystemLogger.Warn("Could not set mobility original ownership. Profile is null");
                return;
            }

            if (profile.Mobility.type == eMobility.MOBILE)
            {
                IMobilityAgent mobilityAgent = (IMobilityAgent)AppDomain.CurrentDomain.GetData("mobility.agent");
                if (mobilityAgent != null)
                { 
                    mobilityAgent.SetOriginalOwnership(profile);
                }
                else
                {
                    s_logger.SystemLogger.Warn("Could not set mobility original ownership. Cannot find MobilityAgent service.");
                }
            }
            else
            {
                s_logger.SystemLogger.Warn("Could not set mobility original ownership. Mobility type not supported."); 
            }
        }

        /// <summary>
        /// Counterpart of MobilitySetOriginalOwnership: it calls RemoveOriginalOwnership on the
        /// same local agent, under the same checks and with the same warnings.
        /// </summary>
        public static void MobilityRemoveOriginalOwnership(Profile prof)
        {
            if (prof == null)
            {
                s_logger.SystemLogger.Warn("Could not remove mobility original ownership. Profile is null");
                return;
            }

            if (prof.Mobility.type == eMobility.MOBILE)
            {
                //Connect to the local Mobility Agent
                IMobilityAgent agent = (IMobilityAgent)AppDomain.CurrentDomain.GetData("mobility.agent");

                if (agent != null)
                {
                    agent.RemoveOriginalOwnership(prof);
                }
                else
                {
                    s_logger.SystemLogger.Warn("Could not remove mobility original ownership. Cannot find MobilityAgent service.");
                }
            }
            else
            {
                s_logger.SystemLogger.Warn("Could not remove mobility original ownership. Mobility type not supported."); 
            }
        }       
    }
}
