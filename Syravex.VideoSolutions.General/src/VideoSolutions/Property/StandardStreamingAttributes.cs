namespace Syravex.VideoSolutions.Property.StandardStreamingAttributes
{
    /// <summary>
    /// The attributes of a stream in a connector's or pin's connection information. Each
    /// attribute's <c>Name</c> is its key there. Transports are written
    /// "codec\transport\protocol\cast" and stream types by name; "*" stands for any value of a part.
    /// </summary>
    public static class StreamAttributes
    {
        /// <summary>The kind of data carried (video, audio...).</summary>
        public static class DataType
        {
            /// <summary>The key.</summary>
            public const string Name = "StreamAttributes.DataType";
            /// <summary>Any stream type.</summary>
            public const string Any = "*";
        }

        /// <summary>The transport the data goes over.</summary>
        public static class Protocol
        {
            /// <summary>The key.</summary>
            public const string Name = "StreamAttributes.Protocol";
            /// <summary>Any transport.</summary>
            public const string Any = "*\\*\\*\\*";
            /// <summary>Any multicast transport.</summary>
            public const string Multicast = "*\\*\\*\\multicast";
        }

        /// <summary>Which way the data flows through a pin or connector.</summary>
        public static class Direction
        {
            /// <summary>The key.</summary>
            public const string Name = "StreamAttributes.Direction";
            /// <summary>Data comes in (a consumer).</summary>
            public const int In = 1;
            /// <summary>Data goes out (a provider).</summary>
            public const int Out = 2;
        }
    }

    /// <summary>The attributes of a pin in its connection information.</summary>
    public static class PinAttributes
    {
        /// <summary>Milliseconds a connection is waited for.</summary>
        public static class ConnectionTimeout
        {
            /// <summary>The key.</summary>
            public const string Name = "PinAttributes.ConnectionTimeout";
        }

        /// <summary>True for a pin shared by several consumers.</summary>
        public static class IsVirtualPin
        {
            /// <summary>The key.</summary>
            public const string Name = "PinAttributes.IsVirtualPin";
        }
    }

    /// <summary>The network attributes of a connection.</summary>
    public static class NetworkAttributes
    {
        /// <summary>The local address data is received on.</summary>
        public static class LocalIPAddress
        {
            /// <summary>The key.</summary>
            public const string Name = "NetworkAttributes.LocalIPAddress";
        }

        /// <summary>The multicast group a stream is sent to.</summary>
        public static class MulticastIPAddress
        {
            /// <summary>The key.</summary>
            public const string Name = "NetworkAttributes.MulticastIPAddress";
        }

        /// <summary>The port a stream is sent to.</summary>
        public static class StreamingPort
        {
            /// <summary>The key.</summary>
            public const string Name = "NetworkAttributes.StreamingPort";
        }
    }
}
