using System;
using Syravex.VideoSolutions.Property.StandardStreamingAttributes;

namespace Syravex.VideoSolutions.Enterprise.Services.Common
{
    /// <summary>
    /// The kind of data a pin or connector carries, by name (e.g. "video"); "*" stands for any.
    /// Two stream types are compatible when their names are equal (case aside) or one is "*".
    /// </summary>
    [Serializable]
    public class StreamType
    {
        /// <summary>An unknown stream type (empty name).</summary>
        public StreamType() : this(null)
        {
        }

        /// <summary>The stream type of that name; null gives the unknown (empty) type.</summary>
        public StreamType(string type)
        {
            Type = type ?? string.Empty;
        }

        /// <summary>The name of the type.</summary>
        public string Type { get; private set; }

        /// <summary>True when the two types match (equal names, or one is any).</summary>
        public static bool IsCompatible(StreamType first, StreamType second)
        {
            if (first == null || second == null) return false;
            return first.Type == StreamAttributes.DataType.Any || second.Type == StreamAttributes.DataType.Any ||
                   string.Equals(first.Type, second.Type, StringComparison.OrdinalIgnoreCase);
        }

        public override bool Equals(object obj)
        {
            StreamType other = obj as StreamType;
            return other != null && string.Equals(Type, other.Type, StringComparison.OrdinalIgnoreCase);
        }

        public override int GetHashCode()
        {
            return Type.ToUpperInvariant().GetHashCode();
        }

        public override string ToString()
        {
            return Type;
        }
    }

    /// <summary>
    /// How data goes between two pins, written "codec\transport\protocol\cast" (e.g.
    /// "RTSPGenericH264\rtp\udp\unicast"); a "*" part stands for any value of that part. Two
    /// transports are compatible when each part matches.
    /// </summary>
    [Serializable]
    public class DataTransport
    {
        private const int PartCount = 4;
        private readonly string[] m_parts;

        /// <summary>The transport of that text; null or missing parts stand for any.</summary>
        public DataTransport(string transport)
        {
            Transport = transport ?? StreamAttributes.Protocol.Any;
            string[] given = Transport.Split('\\');
            m_parts = new string[Math.Max(PartCount, given.Length)];
            for (int i = 0; i < m_parts.Length; i++)
                m_parts[i] = i < given.Length && given[i].Length > 0 ? given[i] : "*";
        }

        /// <summary>The transport's text.</summary>
        public string Transport { get; private set; }

        /// <summary>True when the transport is multicast (its cast part says so).</summary>
        public bool IsMulticast
        {
            get { return string.Equals(m_parts[PartCount - 1], "multicast", StringComparison.OrdinalIgnoreCase); }
        }

        /// <summary>True when this transport can carry the given one: each part matches.</summary>
        public bool Supports(DataTransport other)
        {
            return IsCompatible(this, other);
        }

        /// <summary>True when each part of the two transports is equal (case aside) or any.</summary>
        public static bool IsCompatible(DataTransport first, DataTransport second)
        {
            if (first == null || second == null) return false;
            int count = Math.Max(first.m_parts.Length, second.m_parts.Length);
            for (int i = 0; i < count; i++)
            {
                string a = i < first.m_parts.Length ? first.m_parts[i] : "*";
                string b = i < second.m_parts.Length ? second.m_parts[i] : "*";
                if (a != "*" && b != "*" && !string.Equals(a, b, StringComparison.OrdinalIgnoreCase)) return false;
            }
            return true;
        }

        public override bool Equals(object obj)
        {
            DataTransport other = obj as DataTransport;
            return other != null && string.Equals(Transport, other.Transport, StringComparison.OrdinalIgnoreCase);
        }

        public override int GetHashCode()
        {
            return Transport.ToUpperInvariant().GetHashCode();
        }

        public override string ToString()
        {
            return Transport;
        }
    }
}
