namespace Syravex.Vms.Streaming.Common
{
    using System;
    using System.Net;

    /// <summary>
    /// The client a stream is sent to: its kind and its address.
    /// </summary>
    [Serializable]
    public class StreamDestination : IFormattable
    {
        /// <summary>
        /// A destination for the given client.
        /// </summary>
        public StreamDestination(EStreamClientType clientType, IPAddress clientIpAddress)
        {
            ClientType = clientType;
            ClientIpAddress = clientIpAddress;
        }

        /// <summary>
        /// The kind of client the stream goes to.
        /// </summary>
        public EStreamClientType ClientType { get; private set; }

        /// <summary>
        /// The client's address.
        /// </summary>
        public IPAddress ClientIpAddress { get; private set; }

        /// <summary>
        /// "client" (or no format) gives the client's kind and address, e.g. "Viewer@127.0.0.1".
        /// </summary>
        public string ToString(string format, IFormatProvider formatProvider)
        {
            if (string.IsNullOrEmpty(format) || format == "client")
            {
                return string.Format(formatProvider, "{0}@{1}", ClientType, ClientIpAddress);
            }

            throw new FormatException("Unknown StreamDestination format: " + format);
        }

        public override string ToString()
        {
            return ToString(null, null);
        }
    }
}
