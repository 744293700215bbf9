// Stand-in for the agent's profile manager (the agent host's library, not rebuilt): the profiles
// of the services this agent hosts, kept in memory. The agent is the site's only directory here,
// so its cache is the whole directory.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Syravex.VideoSolutions.Collections;

namespace Syravex.VideoSolutions.Services
{
    /// <summary>
    /// The agent's profiles: each service's profile set by the agent or by the service itself; a
    /// query is an XPath predicate on a profile's XML (see <see cref="ProfileQuery"/>).
    /// </summary>
    public sealed class ProfileManager : MarshalByRefObject, IProfileManager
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

        /// <summary>The profile of the agent itself; the hosting agent of every profile set here.</summary>
        public Profile AgentProfile { get; set; }

        /// <summary>Keeps <paramref name="profile"/>, replacing the one of the same unique ID.</summary>
        public void SetProfile(Profile profile)
        {
            lock (m_profiles)
            {
                m_profiles[profile.UniqueId] = profile;
            }
        }

        /// <summary>Forgets the profile <paramref name="uniqueId"/>.</summary>
        public void RemoveProfile(string uniqueId)
        {
            lock (m_profiles)
            {
                m_profiles.Remove(uniqueId);
            }
        }

        /// <inheritdoc/>
        public Profile this[string uniqueId]
        {
            get { return GetProfile(uniqueId); }
        }

        /// <summary>Nothing to bring up to date: this agent's cache is the site's directory.</summary>
        public void SynchronizeCache()
        {
        }

        /// <inheritdoc/>
        public LinkedList Query(string query)
        {
            LinkedList result = new LinkedList();
            result.AddRange(Matching(query).ToList());
            return result;
        }

        /// <inheritdoc/>
        public ICollection GetProfiles(string query)
        {
            return Matching(query).ToList();
        }

        /// <inheritdoc/>
        public IList<IReadOnlyProfile> QueryReadOnlyProfiles(string query)
        {
            return Matching(query).Cast<IReadOnlyProfile>().ToList();
        }

        /// <inheritdoc/>
        public Profile GetProfile(string uniqueId)
        {
            Profile profile;
            lock (m_profiles)
            {
                return uniqueId != null && m_profiles.TryGetValue(uniqueId, out profile) ? profile : null;
            }
        }

        /// <inheritdoc/>
        public Profile GetProfile(string uniqueId, bool synchronize)
        {
            return GetProfile(uniqueId);
        }

        /// <inheritdoc/>
        public IReadOnlyProfile GetReadOnlyProfile(string uniqueId)
        {
            return GetProfile(uniqueId);
        }

        /// <inheritdoc/>
        public IReadOnlyProfile GetReadOnlyProfile(string uniqueId, bool synchronize)
        {
            return GetProfile(uniqueId);
        }

        /// <summary>The agent's own profile for a profile it holds; null for one it does not hold.</summary>
        public Profile GetHostingAgentProfile(string uniqueId)
        {
            return GetProfile(uniqueId) != null ? AgentProfile : null;
        }

        /// <summary>Keeps the agent alive in other domains as long as the agent runs.</summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        private IEnumerable<Profile> Matching(string query)
        {
            List<Profile> profiles;
            lock (m_profiles)
            {
                profiles = m_profiles.Values.ToList();
            }
            foreach (Profile profile in profiles)
            {
                XmlDocument document = new XmlDocument();
                document.LoadXml(profile.ToXml());
                if (document.SelectSingleNode("/*[" + query + "]") != null)
                {
                    yield return profile;
                }
            }
        }
    }
}
