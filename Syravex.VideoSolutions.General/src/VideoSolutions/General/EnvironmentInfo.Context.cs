using System;

namespace Syravex.VideoSolutions.General
{
    public static partial class EnvironmentInfo
    {
        /// <summary>
        /// True in the agent's process: the agent put its profile manager in the AppDomain data
        /// ("profile.manager") or the settings say so ("RunningInAgent").
        /// </summary>
        public static bool RunningInAgent
        {
            get { return AppDomain.CurrentDomain.GetData("profile.manager") is IProfileManager || ConfigurationSettings.RunningInAgent; }
        }

        /// <summary>
        /// Where this code runs relative to <paramref name="site"/>: in the agent whose endpoint
        /// answers as the site's directory service (master), in another agent, beside this
        /// machine's agent when the site is the one the settings name, else as a remote client.
        /// </summary>
        public static NextivaExecutionContext GetCurrentExecutionContext(Site site)
        {
            string agentEndpoint = AgentInfo.Instance.Endpoint;
            if (RunningInAgent)
                return agentEndpoint.Length > 0 && IsDirectoryEndpoint(site, new Uri(agentEndpoint))
                    ? NextivaExecutionContext.MasterAgent : NextivaExecutionContext.Agent;

            string directoryEndpoint = ConfigurationSettings.DirectoryServiceEndpoint;
            if (agentEndpoint.Length > 0 && directoryEndpoint.Length > 0 && IsDirectoryEndpoint(site, new Uri(directoryEndpoint)))
                return NextivaExecutionContext.Local;

            return NextivaExecutionContext.RemoteClient;
        }

        private static bool IsDirectoryEndpoint(Site site, Uri endpoint)
        {
            if (site == null) return false;
            foreach (object item in site.DirectoryServiceEndpoints)
            {
                Uri uri = item as Uri;
                if (uri != null && string.Equals(uri.Authority, endpoint.Authority, StringComparison.OrdinalIgnoreCase))
                    return true;
            }
            return false;
        }
    }
}
