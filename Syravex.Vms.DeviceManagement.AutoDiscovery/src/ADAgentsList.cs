using System;
using System.Collections.Generic;
using System.Linq;

namespace Syravex.VideoSolutions.Services.AutoDiscovery
{
    /// <summary>
    /// The auto-discovery agents of the site, by the id of the computer each runs on, with the
    /// unique id each is registered under.
    /// </summary>
    public class ADAgentsList
    {
        private readonly object m_lock = new object();
        private readonly Dictionary<int, KeyValuePair<string, IAutoDiscoveryAgent>> m_agents = new Dictionary<int, KeyValuePair<string, IAutoDiscoveryAgent>>();

        /// <summary>
        /// Adds the agent of a computer, or replaces the one it had.
        /// </summary>
        /// <exception cref="ArgumentNullException"><paramref name="agent"/> is null.</exception>
        public void AddOrUpdateADAgentInList(int computerId, string uniqueId, IAutoDiscoveryAgent agent)
        {
            if (agent == null)
            {
                throw new ArgumentNullException("agent");
            }
            lock (m_lock)
            {
                m_agents[computerId] = new KeyValuePair<string, IAutoDiscoveryAgent>(uniqueId, agent);
            }
        }

        /// <summary>
        /// Removes the agent of a computer.
        /// </summary>
        public void RemoveADAgentFromList(int computerId)
        {
            lock (m_lock)
            {
                m_agents.Remove(computerId);
            }
        }

        /// <summary>
        /// The agent of a computer, or null.
        /// </summary>
        public IAutoDiscoveryAgent GetADAgent(int computerId)
        {
            lock (m_lock)
            {
                KeyValuePair<string, IAutoDiscoveryAgent> entry;
                return m_agents.TryGetValue(computerId, out entry) ? entry.Value : null;
            }
        }

        /// <summary>
        /// The ids of the computers that have an agent.
        /// </summary>
        public List<int> GetComputerIds()
        {
            lock (m_lock)
            {
                return m_agents.Keys.ToList();
            }
        }

        /// <summary>
        /// The agents' unique ids, each with the id of its computer.
        /// </summary>
        public Dictionary<string, int> GetRegisteredAgentsUIDs()
        {
            lock (m_lock)
            {
                return m_agents.ToDictionary(entry => entry.Value.Key, entry => entry.Key);
            }
        }
    }
}
