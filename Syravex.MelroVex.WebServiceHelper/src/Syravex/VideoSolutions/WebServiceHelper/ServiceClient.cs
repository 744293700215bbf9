namespace Syravex.VideoSolutions.WebServiceHelper
{
    using schemas.syravex.com._2010._04._12.NextivaWS;

    /// <summary>
    /// WCF client of a site's NextivaWS core service (<see cref="global::IService"/>); it holds the
    /// operations the server side calls on another site.
    /// </summary>
    public class ServiceClient : System.ServiceModel.ClientBase<global::IService>
    {
        /// <summary>
        /// Creates a client that talks to <paramref name="remoteAddress"/> over <paramref name="binding"/>.
        /// </summary>
        public ServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
                base(binding, remoteAddress)
        {
        }

        /// <summary>
        /// Opens a session with an authentication token; the returned session ID goes in the
        /// session header of the later calls.
        /// </summary>
        public LoginInfo TokenLogin(byte[] authenticationToken)
        {
            return base.Channel.TokenLogin(authenticationToken);
        }

        /// <summary>
        /// Closes the session named by the call's session header.
        /// </summary>
        public void Logout()
        {
            base.Channel.Logout();
        }

        /// <summary>
        /// Returns the site's cameras that match <paramref name="filter"/> (null: all cameras).
        /// </summary>
        public CameraInfo[] GetCameraInfo(CameraInfo filter)
        {
            return base.Channel.GetCameraInfo(filter);
        }

        /// <summary>
        /// Returns the site's monitors that match <paramref name="filter"/> (null: all monitors).
        /// </summary>
        public MonitorInfo[] GetMonitorInfo(MonitorInfo filter)
        {
            return base.Channel.GetMonitorInfo(filter);
        }
    }
}
