using Syravex.VideoSolutions.Business.Extended.Client.Interfaces;
using Syravex.VideoSolutions.ControlCenter.Shared;

namespace Syravex.VideoSolutions.ControlCenter.DataAccesslayer
{
    /// <summary>
    /// The control center's access to the managers of the client SDK site it is logged in to.
    /// </summary>
    public class ClientSdkDalManager
    {
        private static readonly ClientSdkDalManager s_instance = new ClientSdkDalManager();

        /// <summary>The manager.</summary>
        public static ClientSdkDalManager Instance
        {
            get { return s_instance; }
        }

        /// <summary>The site's manager of that ID (a GUID); null when not connected or unknown.</summary>
        public object GetManager(string managerId)
        {
            Business.Client.NextivaSite site = NextivaSDKConnector.ClientSDKSite;
            return site == null ? null : site.GetObject(managerId);
        }
    }

    /// <summary>
    /// The remote connections of the site (clients reaching it through its media gateways): the
    /// bandwidth bounds the control center checks, and the media gateway services.
    /// </summary>
    public class ClientSdkRemoteConnectionsManager
    {
        /// <summary>The least bandwidth a group's remote connections may be given (kbit/s).</summary>
        public const int MinimumGroupRemoteBandwidth = 64;

        /// <summary>The most bandwidth a group's remote connections may be given (kbit/s).</summary>
        public const int MaximumGroupRemoteBandwidth = 100000;

        /// <summary>The most bandwidth all remote connections together may take (kbit/s).</summary>
        public const int MaximumTotalRemoteBandwidth = 1000000;

        private static readonly ClientSdkRemoteConnectionsManager s_instance = new ClientSdkRemoteConnectionsManager();

        /// <summary>The total bandwidth of the remote connections changed (kbit/s).</summary>
        public delegate void RemoteConnectionsTotalBwChangedEventHandler(int totalBandwidth);

        /// <summary>Raised when the total bandwidth of the remote connections changes.</summary>
        public event RemoteConnectionsTotalBwChangedEventHandler RemoteConnectionsTotalBwChangedEvent;

        /// <summary>The manager.</summary>
        public static ClientSdkRemoteConnectionsManager Instance
        {
            get { return s_instance; }
        }

        /// <summary>The least bandwidth a group's remote connections may be given.</summary>
        public int AbsoluteMinimumGroupRemoteBandwidth
        {
            get { return MinimumGroupRemoteBandwidth; }
        }

        /// <summary>The most bandwidth a group's remote connections may be given.</summary>
        public int AbsoluteMaximumGroupRemoteBandwidth
        {
            get { return MaximumGroupRemoteBandwidth; }
        }

        /// <summary>The most bandwidth all remote connections together may take.</summary>
        public int AbsoluteMaximumTotalRemoteBandwidth
        {
            get { return MaximumTotalRemoteBandwidth; }
        }

        /// <summary>The site's configurable server services (the media gateways); null when not connected.</summary>
        public IExNextivaServiceManager NextivaServiceManager
        {
            get
            {
                Business.Client.NextivaSite site = NextivaSDKConnector.ClientSDKSite;
                return site == null ? null : site.GetManager<IExNextivaServiceManager>();
            }
        }

        /// <summary>Tells the listeners the total bandwidth of the remote connections is now <paramref name="totalBandwidth"/>.</summary>
        public void OnRemoteConnectionsTotalBandwidthChanged(int totalBandwidth)
        {
            RemoteConnectionsTotalBwChangedEventHandler handler = RemoteConnectionsTotalBwChangedEvent;
            if (handler != null)
            {
                handler(totalBandwidth);
            }
        }
    }
}
