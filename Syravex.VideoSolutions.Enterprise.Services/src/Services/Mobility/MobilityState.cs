/*
 * Keeps the in-memory bookkeeping for moving mobile services between agents: counters of moves and
 * failures for each service, a preferred agent for each service, and two indexes of agent and
 * service state records. The service index and the move counter table each serve as their own
 * lock. The preferred-location and failure tables share a single locker object, and the agent
 * index is read and written without any lock. Agent and service records refer to each other
 * through dictionaries keyed by unique id, and each agent also holds lists of service ids queued
 * to be released, taken back or taken temporarily.
 */
using System.Collections.Generic;
using Syravex.VideoSolutions.Services.Common;

namespace Syravex.VideoSolutions.Services.Mobility
{
    public class MobilityState
    {
        #region Public State Methods
        /// <summary>
        /// Empties only the service and agent indexes; move counts, failure counts and preferred
        /// locations keep their values across a reset.
        /// </summary>
        public void Reset()
        {
            lock (m_ServiceIndex)
            {
                m_ServiceIndex.Clear();
            }
            m_CurrentAgentIndex.Clear();
        }
        /// <summary>
        /// get the current number of moves of a given mobile service
        /// </summary>
        /// <param name="serviceUniqueId">unique id of the mobile service to get the current number of moves </param>
        /// <returns></returns>
        public int GetNumberOfMobilityMoves(string serviceUniqueId)
        {
            // The counter table is its own lock object, so reads and increments of a move count
            // are serialized against each other.
            lock (m_NumberOfMobilityMovesPerMobileService)
            {
                if (m_NumberOfMobilityMovesPerMobileService.ContainsKey(serviceUniqueId) == true)
                {
                    return m_NumberOfMobilityMovesPerMobileService[serviceUniqueId];
                }
                // A service that has never moved reports 0, so callers need not check for the key
                // first.
                return 0;
            }
        }
        /// <summary>
        /// increment the current number of moves of a given mobile service. reset the counter to 1, if the current number of moves reached the maximum val of int. 
        /// </summary>
        /// <param name="serviceUniqueId">unique id of the mobile service to get the current number of moves</param>
        public void IncrementNumberOfMobilityMoves(string serviceUniqueId)
        {
            lock (m_NumberOfMobilityMovesPerMobileService)
            {
                if (m_NumberOfMobilityMovesPerMobileService.ContainsKey(serviceUniqueId) == true)
                {
                    //check whether we add 1 to the currect value will exceed the maximum val of int.
                    int currentValue = m_NumberOfMobilityMovesPerMobileService[serviceUniqueId];
                    // A counter at int.MaxValue goes back to 1 instead of overflowing; for
                    // example, 2147483647 becomes 1, while 5 becomes 6.
                    if (currentValue < int.MaxValue)
                    {
                        currentValue++;
                    }
                    else
                    {
                        currentValue = 1;
                    }
                    //make sure the value will be reset to 1, instead of 0
                    m_NumberOfMobilityMovesPerMobileService[serviceUniqueId] = currentValue;
                }
                else
                {
                    //reset the counter to 1, if the agent/service cannot be found in the hash table.
                    m_NumberOfMobilityMovesPerMobileService[serviceUniqueId] = 1;
                }
            }
        }
        /// <summary>
        /// Get the current number of failures of a given mobile service.
        /// </summary>
        /// <param name="serviceUniqueId">unique id of the mobile service to get the current number of failure</param>
        public int GetFailureCount(string serviceUniqueId)
        {
            //lock it to protect against conflicts
            lock (m_PreferedLocationAndFailureCountLocker)
            {
                // Unknown services report 0 failures, the same value that ResetFailureCount
                // stores.
                if (m_FailureCount.ContainsKey(serviceUniqueId) == true)
                {
                    return m_FailureCount[serviceUniqueId];
                }
                return 0;
            }
        }

        /// <summary>
        /// Overwrites or creates the entry with the given value as is, with no range check, so a
        /// negative count is stored unchanged.
        /// </summary>
        public void SetFailureCount(string serviceUniqueId, int failureCount)
        {
            //lock it to protect against conflicts
            lock (m_PreferedLocationAndFailureCountLocker)
            {
                m_FailureCount[serviceUniqueId] = failureCount;
            }
        }
        /// <summary>
        /// Increment by 1 the number of failures of a given mobile service.
        /// </summary>
        /// <param name="serviceUniqueId">unique id of the mobile service to get the current number of failure</param>
        public void IncrementFailureCount(string serviceUniqueId)
        {
            //lock it to protect against conflicts
            lock (m_PreferedLocationAndFailureCountLocker)
            {
                // A service with no entry starts at 1; a known service gets its stored count plus
                // 1, for example 3 becomes 4.
                int failureCount = 1; //in cases we didnt know, handled as if its a new server.
                if (m_FailureCount.ContainsKey(serviceUniqueId) == true)
                {
                    if (failureCount >= int.MaxValue)
                    {
                        failureCount = 50;
                    }
                    failureCount += m_FailureCount[serviceUniqueId];
                }
                m_FailureCount[serviceUniqueId] = failureCount;
            }
        }
        /// <summary>
        /// resets failure counter of service in question to 0
        /// </summary>
        /// <param name="serviceUniqueId"></param>
        public void ResetFailureCount(string serviceUniqueId)
        {
            lock (m_PreferedLocationAndFailureCountLocker)
            {
                // Only an existing entry is zeroed; an absent service stays absent, and
                // GetFailureCount still reports 0 for it.
                if (m_FailureCount.ContainsKey(serviceUniqueId))
                {
                    m_FailureCount[serviceUniqueId] = 0;
                }
            }
        }
        /// <summary>
        /// Shares the failure-count locker, so a preferred location and a failure count are never
        /// updated at the same moment by two threads.
        /// </summary>
        public string GetPreferedLocation(string serviceUniqueId)
        {
            //lock it to protect against conflicts
            lock (m_PreferedLocationAndFailureCountLocker)
            {
                if (m_PreferedLocations.ContainsKey(serviceUniqueId))
                {
                    return m_PreferedLocations[serviceUniqueId];
                }
                // Null means that no preferred agent was ever set for this service.
                return null;
            }
        }
        public void SetPreferedLocation(string serviceUniqueId, string agentUniqueId)
        {
            //lock it to protect against conflicts
            lock (m_PreferedLocationAndFailureCountLocker)
            {
                // Stores the agent id as given; a later call replaces it, and a null agent id is
                // stored like any other value.
                m_PreferedLocations[serviceUniqueId] = agentUniqueId;
            }
        }
        /// <summary>
        /// A null id adds nothing and returns null; an id that is already present gets a new, empty
        /// AgentState, which replaces the old record and drops its ownership lists.
        /// </summary>
        public AgentState AddAgent(string agentUniqueId)
        {
            if (agentUniqueId != null)
            {
                AgentState agentState = new AgentState();
                // Status is left at its default, which is Online, so a new agent appears in
                // GetOnlineMobilityAgents straight away.
                agentState.UniqueId = agentUniqueId;
                m_CurrentAgentIndex[agentUniqueId] = agentState;
                return agentState;
            }
            return null;
        }
        public List<string> GetAgentUniqueIds()
        {
            // Returns a copy of the keys, so adding or removing agents later does not change a
            // list that has already been handed out.
            return new List<string>(m_CurrentAgentIndex.Keys);
        }
        public AgentState GetAgentState(string agentUniqueId)
        {
            if (agentUniqueId != null && m_CurrentAgentIndex.ContainsKey(agentUniqueId))
            {
                return m_CurrentAgentIndex[agentUniqueId];
            }
            return null;
        }
        public ServiceState AddService(string serviceUniqueId)
        {
            if (serviceUniqueId != null)
            {
                ServiceState serviceState = new ServiceState();
                serviceState.UniqueId = serviceUniqueId;
                // The profile lookup runs before the index lock is taken; when it returns null,
                // the friendly name becomes "Unknown".
                IReadOnlyProfile service = MobilityUtility.GetReadOnlyProfile(serviceUniqueId);
                serviceState.FriendlyName = (service == null ? "Unknown" : service.FriendlyName);
                lock (m_ServiceIndex)
                {
                    // As with agents, adding an id that already exists replaces its ServiceState
                    // with a new one that has no current agents.
                    m_ServiceIndex[serviceUniqueId] = serviceState;
                }
                return serviceState;
            }
            return null;
        }
        public ServiceState GetServiceState(string serviceUniqueId)
        {
            lock (m_ServiceIndex)
            {
                if (serviceUniqueId != null && m_ServiceIndex.ContainsKey(serviceUniqueId))
                {
                    return m_ServiceIndex[serviceUniqueId];
                }
                return null;
            }
        }
        public Dictionary<string, ServiceState> ServiceStates
        {
            // Copies the dictionary under the lock; the ServiceState objects inside are the same
            // instances the index holds.
            get { lock (m_ServiceIndex) { return new Dictionary<string, ServiceState>(m_ServiceIndex); } }
        }
        public List<AgentState> AgentStates
        {
            // Copies the agent values without taking a lock.
            get { return new List<AgentState>(m_CurrentAgentIndex.Values); }
        }
        public List<AgentState> GetOnlineMobilityAgents()
        {
            List<AgentState> onlineAgents = new List<AgentState>();
            foreach (KeyValuePair<string, AgentState> entry in m_CurrentAgentIndex)
            {
                // Only Online agents are picked; Offline agents go to GetOfflineMobilityAgents, so
                // between them the two lists cover every agent.
                if (entry.Value.Status == Status.Online)
                {
                    onlineAgents.Add(entry.Value);
                }
            }
            return onlineAgents;
        }
        public List<AgentState> GetOfflineMobilityAgents()
        {
            List<AgentState> offlineAgents = new List<AgentState>();
            foreach (KeyValuePair<string, AgentState> entry in m_CurrentAgentIndex)
            {
                if (entry.Value.Status == Status.Offline)
                {
                    offlineAgents.Add(entry.Value);
                }
            }
            return offlineAgents;
        }
        #endregion
        #region Private State Variables
        /// <summary>
        /// Used both as the service index and as the lock object for every access to it.
        /// </summary>
        private Dictionary<string, ServiceState> m_ServiceIndex = new Dictionary<string, ServiceState>();
        /// <summary>
        /// Keyed by agent unique id; AddAgent and Reset change it, and the agent-related getters
        /// read it.
        /// </summary>
        private Dictionary<string, AgentState> m_CurrentAgentIndex = new Dictionary<string, AgentState>();
        /// <summary>
        /// this hash table stores the number of mobility moves of a given mobile service.
        /// </summary>
        private Dictionary<string, int> m_NumberOfMobilityMovesPerMobileService = new Dictionary<string, int>();
        private Dictionary<string, string> m_PreferedLocations = new Dictionary<string, string>();
        /// <summary>
        /// Guarded together with m_PreferedLocations by m_PreferedLocationAndFailureCountLocker.
        /// </summary>
        private Dictionary<string, int> m_FailureCount = new Dictionary<string, int>();
        /// <summary>
        /// get/set access to the  m_PreferedLocations and  m_FailureCount hash need to be protected by a mutex.
        /// </summary>
        private object m_PreferedLocationAndFailureCountLocker = new object();
        /// <summary>
        /// Online is the first member and so the default value, which a new AgentState starts with.
        /// </summary>
        public enum Status
        {
            Online,
            Offline
        };
        public class AgentState
        {
            /// <summary>
            /// -1 marks the estimate as not yet computed; EstimatedOwnershipCount fills it in on
            /// the first read.
            /// </summary>
            private long m_EstimatedMobileServiceCount = -1;
            private string m_UniqueId;
            private Status m_Status;
            private IMobilityAgent m_AgentService;
            private long m_MaximumMobileServiceCount;
            private long m_CurrentMobileServiceCount;
            /// <summary>
            /// Maps service id to the services this agent owns now; CurrentOwnershipCount is the
            /// number of its entries.
            /// </summary>
            private Dictionary<string, ServiceState> m_CurrentOwnership = new Dictionary<string, ServiceState>();
            private Dictionary<string, ServiceState> m_OriginalOwnership = new Dictionary<string, ServiceState>();
            /// <summary>
            /// The three id lists below reject duplicates when filled through their Add methods,
            /// and keep the order in which ids were added.
            /// </summary>
            private List<string> m_OwnershipToRelease = new List<string>();
            private List<string> m_OwnershipToTakeBack = new List<string>();
            private List<string> m_TemporaryOwnershipToTake = new List<string>();
            public string UniqueId
            {
                get { return m_UniqueId; }
                set { m_UniqueId = value; }
            }
            public Status Status
            {
                get { return m_Status; }
                set { m_Status = value; }
            }
            public IMobilityAgent AgentService
            {
                get { return m_AgentService; }
                set { m_AgentService = value; }
            }
            public long MaximumMobileServiceCount
            {
                get { return m_MaximumMobileServiceCount; }
                set { m_MaximumMobileServiceCount = value; }
            }
            public long CurrentMobileServiceCount
            {
                get { return m_CurrentMobileServiceCount; }
                set { m_CurrentMobileServiceCount = value; }
            }
            public long CurrentOwnershipCount
            {
                get { return m_CurrentOwnership.Count; }
            }
            public long EstimatedOwnershipCount
            {
                get
                {
                    // After the first computation the result is cached, and no member sets the
                    // field back to -1, so later reads return that first count even if the
                    // ownership changes.
                    if (m_EstimatedMobileServiceCount == -1)
                    {
                        //get the keys from the current ownership
                        List<string> keySet = new List<string>(m_CurrentOwnership.Keys);
                        //combine the two lists. (the current is not normally present in this list)	
                        foreach (string key in m_OwnershipToTakeBack)
                        {
                            if (keySet.Contains(key) == false)
                            {
                                keySet.Add(key);
                            }
                        }
                        // The count is the union of current owners and take-back ids; for example,
                        // current {A, B} and take-back {B, C} give {A, B, C}, so 3.
                        m_EstimatedMobileServiceCount = keySet.Count;
                    }
                    return m_EstimatedMobileServiceCount;
                }
            }
            public void AddToCurrentOwnership(ServiceState serviceState)
            {
                if (serviceState != null)
                {
                    // Keyed by the service's UniqueId; a state whose UniqueId is null makes the
                    // Dictionary indexer throw ArgumentNullException.
                    m_CurrentOwnership[serviceState.UniqueId] = serviceState;
                }
            }
            public void AddToOriginalOwnership(ServiceState serviceState)
            {
                if (serviceState != null)
                {
                    m_OriginalOwnership[serviceState.UniqueId] = serviceState;
                }
            }
            public Dictionary<string, ServiceState> OriginalOwnership
            {
                // Returns the live dictionary, so callers that change it change this agent's
                // record.
                get { return m_OriginalOwnership; }
            }
            public void AddToOwnershipToRelease(string serviceuniqueId)
            {
                if (serviceuniqueId != null && m_OwnershipToRelease.Contains(serviceuniqueId) == false)
                {
                    m_OwnershipToRelease.Add(serviceuniqueId);
                }
            }
            public List<string> OwnershipToRelease
            {
                get { return m_OwnershipToRelease; }
            }
            /// <summary>
            /// Skips ids that are already queued but does not skip nulls, and a null list throws
            /// when foreach starts.
            /// </summary>
            public void AddToOwnershipToTakeBack(List<string> serviceUniqueIds)
            {
                foreach (string serviceuniqueId in serviceUniqueIds)
                {
                    if (m_OwnershipToTakeBack.Contains(serviceuniqueId) == false)
                    {
                        m_OwnershipToTakeBack.Add(serviceuniqueId);
                    }
                }
            }
            public void AddToOwnershipToTakeBack(string serviceUniqueId)
            {
                if (serviceUniqueId != null && m_OwnershipToTakeBack.Contains(serviceUniqueId) == false)
                {
                    m_OwnershipToTakeBack.Add(serviceUniqueId);
                }
            }
            public List<string> OwnershipToTakeBack
            {
                get { return m_OwnershipToTakeBack; }
            }
            /// <summary>
            /// Returns the live list; GetTemporaryOwnershipToTake reads from it without removing
            /// anything.
            /// </summary>
            public List<string> TemporaryOwnershipToTake
            {
                get { return m_TemporaryOwnershipToTake; }
            }
            public void AddToTemporaryOwnershipToTake(string serviceUniqueId)
            {
                if (serviceUniqueId != null && m_TemporaryOwnershipToTake.Contains(serviceUniqueId) == false)
                {
                    m_TemporaryOwnershipToTake.Add(serviceUniqueId);
                }
            }
            /// <summary>
            /// Gets the temporary ownership to take
            /// </summary>
            /// <param name="maxItemToReturn">the max number of item to get</param>
            /// <param name="moreToCome">True if there are more item to come</param>
            /// <returns>a list of string</returns>
            public List<string> GetTemporaryOwnershipToTake(int maxItemToReturn, ref bool moreToCome)
            {
                int count = 0;
                // A negative maxItemToReturn makes count negative, and GetRange then throws
                // ArgumentOutOfRangeException.
                count = System.Math.Min(m_TemporaryOwnershipToTake.Count, maxItemToReturn);
                // The flag is only ever set to true, never cleared, so the caller must set it to
                // false before the call.
                if (m_TemporaryOwnershipToTake.Count > maxItemToReturn)
                {
                    moreToCome = true;
                }
                // Returns the first count ids as a new list; for example, 5 queued ids with a
                // maximum of 3 return the first 3 and set moreToCome.
                return m_TemporaryOwnershipToTake.GetRange(0, count);
            }
        }
        public class ServiceState
        {
            private string m_UniqueId;
            private string m_FriendlyName;
            /// <summary>
            /// Keyed by agent unique id and filled by AddToCurrentAgent; the getter hands out this
            /// same dictionary.
            /// </summary>
            private Dictionary<string, AgentState> m_CurrentAgents = new Dictionary<string, AgentState>();
            private string m_OriginalAgent;
            public string UniqueId
            {
                get { return m_UniqueId; }
                set { m_UniqueId = value; }
            }
            public string FriendlyName
            {
                get { return m_FriendlyName; }
                set { m_FriendlyName = value; }
            }
            public Dictionary<string, AgentState> CurrentAgents
            {
                get { return m_CurrentAgents; }
            }
            public void AddToCurrentAgent(AgentState agentState)
            {
                if (agentState != null)
                {
                    m_CurrentAgents[agentState.UniqueId] = agentState;
                }
            }
            public string OriginalAgent
            {
                get { return m_OriginalAgent; }
                set { m_OriginalAgent = value; }
            }
            public ServiceState Clone()
            {
                ServiceState serviceState = new ServiceState();
                // The clone gets the same CurrentAgents dictionary instance, so agents added
                // through either copy are seen by both; only the string fields are separate.
                serviceState.m_CurrentAgents = this.m_CurrentAgents;
                serviceState.m_UniqueId = this.m_UniqueId;
                serviceState.m_FriendlyName = this.m_FriendlyName;
                serviceState.m_OriginalAgent = this.m_OriginalAgent;
                return serviceState;
            }
        }
        #endregion
    }
}
