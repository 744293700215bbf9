using System;
using System.Collections;

namespace Syravex.VideoSolutions
{
    /// <summary>
    /// What <see cref="EndpointValidator"/> knows of the endpoints it checked, by authority
    /// ("host:port"), with the timing of its pings.
    /// </summary>
    [Serializable]
    public class EndpointInfoCollection : Hashtable
    {
        /// <summary>Seconds an endpoint found invalid is left alone before it is pinged again.</summary>
        public double EndpointValidationTimeout { get; set; } = 30;

        /// <summary>Milliseconds allowed to send a ping.</summary>
        public int PingSendTimeout { get; set; } = 500;

        /// <summary>Milliseconds a ping's reply is waited for.</summary>
        public int PingReceiveTimeout { get; set; } = 500;
    }
}
