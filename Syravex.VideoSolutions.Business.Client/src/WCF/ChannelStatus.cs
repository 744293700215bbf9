using System.Xml.Serialization;
using System.ServiceModel;
using Syravex.VideoSolutions;
using Syravex.VideoSolutions.Business.Client.WCF;

namespace Syravex.VideoSolutions.Business.Client.WCF
{
    /// <summary>
    /// Status of the connection to the server.
    /// </summary>
    internal enum ChannelStatus
    {
        /// <summary>
        /// Not connected.
        /// </summary>
        NotConnected,

        /// <summary>
        /// Connected.
        /// </summary>
        Connected,

        /// <summary>
        /// Reconnecting (in process of establishing a session).
        /// </summary>
        Reconnecting,

        /// <summary>
        /// Logout has been initiated, but not all resources have been released.
        /// </summary>
        Logout
    }

}
