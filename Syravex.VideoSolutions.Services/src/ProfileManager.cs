using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using Syravex.VideoSolutions.Collections;
using LinkedList = Syravex.VideoSolutions.Collections.LinkedList;

namespace Syravex.VideoSolutions.Services
{
    /// <summary>
    /// The agent's cache of the site's service profiles: the profiles of the services the agent
    /// hosts (set as they register) and of the others it was told of. Queries are the paths of
    /// <see cref="ProfileQuery"/>, evaluated over each profile's XML.
    /// </summary>
    public sealed class ProfileManager : IProfileManager
    {
        private static readonly ProfileManager s_instance = new ProfileManager();
        private readonly Dictionary<string, Profile> m_profiles = new Dictionary<string, Profile>(StringComparer.OrdinalIgnoreCase);

        private ProfileManager()
        {
        }

        /// <summary>The agent's profile manager.</summary>
        public static ProfileManager GetInstance()
        {
            return s_instance;
        }

        /// <summary>Adds or replaces the profile of its unique id.</summary>
        public void SetProfile(Profile profile)
        {
            if (profile == null) throw new ArgumentNullException("profile");
            lock (m_profiles) m_profiles[profile.UniqueId] = profile;
        }

        /// <summary>Removes the profile of that unique id; false when there was none.</summary>
        public bool RemoveProfile(string uniqueId)
        {
            lock (m_profiles) return m_profiles.Remove(uniqueId);
        }

        /// <summary>The cached profile of that unique id, or null.</summary>
        public Profile this[string uniqueId]
        {
            get { return GetProfile(uniqueId); }
        }

        /// <summary>The cache is the agent's own: there is nothing newer to fetch.</summary>
        public void SynchronizeCache()
        {
        }

        /// <summary>The profiles matching a query.</summary>
        public LinkedList Query(string query)
        {
            return new LinkedList(Match(query));
        }

        /// <summary>The profiles matching a query.</summary>
        public ICollection GetProfiles(string query)
        {
            return Match(query);
        }

        /// <summary>The profiles matching a query, to read.</summary>
        public IList<IReadOnlyProfile> QueryReadOnlyProfiles(string query)
        {
            return Match(query).ConvertAll<IReadOnlyProfile>(p => p);
        }

        /// <summary>The profile of that unique id, or null.</summary>
        public Profile GetProfile(string uniqueId)
        {
            if (uniqueId == null) return null;
            lock (m_profiles)
            {
                Profile profile;
                return m_profiles.TryGetValue(uniqueId, out profile) ? profile : null;
            }
        }

        /// <summary>The profile of that unique id; the cache is always current.</summary>
        public Profile GetProfile(string uniqueId, bool synchronize)
        {
            return GetProfile(uniqueId);
        }

        /// <summary>The profile of that unique id to read, or null.</summary>
        public IReadOnlyProfile GetReadOnlyProfile(string uniqueId)
        {
            return GetProfile(uniqueId);
        }

        /// <summary>The profile of that unique id to read; the cache is always current.</summary>
        public IReadOnlyProfile GetReadOnlyProfile(string uniqueId, bool synchronize)
        {
            return GetProfile(uniqueId);
        }

        /// <summary>The profile of the agent that hosts that service: the cached profile of this agent's unique id.</summary>
        public Profile GetHostingAgentProfile(string uniqueId)
        {
            return GetProfile(uniqueId) == null ? null : GetProfile(AgentInfo.Instance.UniqueId);
        }

        private List<Profile> Match(string query)
        {
            List<Profile> all;
            lock (m_profiles) all = new List<Profile>(m_profiles.Values);
            if (string.IsNullOrEmpty(query)) return all;
            return all.FindAll(profile =>
            {
                XmlDocument document = new XmlDocument();
                document.LoadXml(profile.ToXml());
                return (bool)document.CreateNavigator().Evaluate("boolean(/*[" + query + "])");
            });
        }
    }
}
