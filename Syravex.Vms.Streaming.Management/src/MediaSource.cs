using System;
using System.Net;
using Syravex.Vms.Streaming.Common;

namespace Syravex.Vms.Streaming.Management
{
    /// <summary>
    /// A media source the streaming service knows: what it is used for, how it streams, and the
    /// multicast it is sent on.
    /// </summary>
    [Serializable]
    public class MediaSource
    {
        /// <summary>
        /// A media source.
        /// </summary>
        /// <param name="usage">What the source is used for.</param>
        /// <param name="streamingConfig">How the source streams.</param>
        /// <param name="multicastAddress">The multicast address it is sent on, or null.</param>
        /// <param name="multicastPort">The multicast port it is sent on, or null.</param>
        /// <param name="forcedTransmissionMode">The transmission mode its clients must use, or null for any.</param>
        /// <param name="multicastTtl">The time to live of its multicast packets (routers crossed).</param>
        public MediaSource(EMediaSourceUsage usage, StreamingConfig streamingConfig, IPAddress multicastAddress, ushort? multicastPort, ETransmissionMode? forcedTransmissionMode, int multicastTtl)
        {
            Usage = usage;
            StreamingConfig = streamingConfig;
            MulticastAddress = multicastAddress;
            MulticastPort = multicastPort;
            ForcedTransmissionMode = forcedTransmissionMode;
            MulticastTtl = multicastTtl;
        }

        /// <summary>Gets what the source is used for.</summary>
        public EMediaSourceUsage Usage { get; private set; }

        /// <summary>Gets how the source streams.</summary>
        public StreamingConfig StreamingConfig { get; internal set; }

        /// <summary>Gets the multicast address the source is sent on, or null.</summary>
        public IPAddress MulticastAddress { get; internal set; }

        /// <summary>Gets the multicast port the source is sent on, or null.</summary>
        public ushort? MulticastPort { get; internal set; }

        /// <summary>Gets the transmission mode the source's clients must use, or null for any.</summary>
        public ETransmissionMode? ForcedTransmissionMode { get; private set; }

        /// <summary>Gets the time to live of the source's multicast packets.</summary>
        public int MulticastTtl { get; internal set; }
    }
}
