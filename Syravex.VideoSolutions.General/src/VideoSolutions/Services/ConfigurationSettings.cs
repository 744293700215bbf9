using System;
using System.Configuration;

namespace Syravex.VideoSolutions
{
    /// <summary>
    /// The settings that tie a process to its site, read from the program's appSettings:
    /// "DirectoryServiceEndpoint" (the site's directory service, "tcp://host:port/"),
    /// "ProfileManagerType", "AgentEndpoint", "AgentUniqueId", "AgentId" and "RunningInAgent".
    /// </summary>
    public class ConfigurationSettings
    {
        /// <summary>The profile manager an agent uses when none was put in the AppDomain data.</summary>
        public const string DefaultProfileManagerType = "Syravex.VideoSolutions.Services.ProfileManager, Syravex.VideoSolutions.Services";

        private static ConfigurationSettings s_instance;
        private static readonly object s_lock = new object();

        private ConfigurationSettings()
        {
        }

        /// <summary>The settings of this process.</summary>
        public static ConfigurationSettings GetConfigurationSettings()
        {
            lock (s_lock)
            {
                if (s_instance == null) s_instance = new ConfigurationSettings();
                return s_instance;
            }
        }

        /// <summary>The type (assembly-qualified) whose static GetInstance gives the profile manager.</summary>
        public static string ProfileManagerType
        {
            get { return Read("ProfileManagerType") ?? DefaultProfileManagerType; }
        }

        /// <summary>The site's directory service endpoint, or an empty string when not set.</summary>
        public static string DirectoryServiceEndpoint
        {
            get { return Read("DirectoryServiceEndpoint") ?? string.Empty; }
        }

        /// <summary>The endpoint of this machine's agent, or an empty string when there is none.</summary>
        public static string AgentEndpoint
        {
            get { return Read("AgentEndpoint") ?? string.Empty; }
        }

        /// <summary>The unique id this machine's agent is published under, or an empty string.</summary>
        public static string AgentUniqueId
        {
            get { return Read("AgentUniqueId") ?? string.Empty; }
        }

        /// <summary>True in the agent's own process.</summary>
        public static bool RunningInAgent
        {
            get
            {
                bool value;
                return bool.TryParse(Read("RunningInAgent"), out value) && value;
            }
        }

        /// <summary>The number of this machine's agent in the site.</summary>
        public string AgentId
        {
            get { return Read("AgentId") ?? string.Empty; }
        }

        /// <summary>
        /// The site this process works for: the one put in the AppDomain data ("site.settings"),
        /// else one answered for by <see cref="DirectoryServiceEndpoint"/> (null when not set).
        /// </summary>
        public Site SiteInfo
        {
            get
            {
                Site site = AppDomain.CurrentDomain.GetData("site.settings") as Site;
                if (site != null) return site;
                string endpoint = DirectoryServiceEndpoint;
                return endpoint.Length == 0 ? null : Site.Create(new Uri[] { new Uri(endpoint) });
            }
        }

        private static string Read(string key)
        {
            string value = ConfigurationManager.AppSettings[key];
            return string.IsNullOrEmpty(value) ? null : value;
        }
    }

    /// <summary>This machine's agent, as the settings name it.</summary>
    public sealed class AgentInfo
    {
        private static readonly AgentInfo s_instance = new AgentInfo();

        private AgentInfo()
        {
        }

        /// <summary>The agent of this machine.</summary>
        public static AgentInfo Instance
        {
            get { return s_instance; }
        }

        /// <summary>The agent's endpoint ("tcp://host:port/"), or an empty string when there is no agent.</summary>
        public string Endpoint
        {
            get { return ConfigurationSettings.AgentEndpoint; }
        }

        /// <summary>The unique id the agent's service is published under.</summary>
        public string UniqueId
        {
            get { return ConfigurationSettings.AgentUniqueId; }
        }
    }
}
