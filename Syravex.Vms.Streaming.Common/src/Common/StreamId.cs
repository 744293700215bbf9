namespace Syravex.Vms.Streaming.Common
{
    using System;

    /// <summary>
    /// Identifies one stream; two ids with the same value are equal, so an id can key a dictionary.
    /// </summary>
    [Serializable]
    public sealed class StreamId : IEquatable<StreamId>
    {
        private readonly Guid m_value;

        /// <summary>
        /// An id for the given value.
        /// </summary>
        public StreamId(Guid value)
        {
            m_value = value;
        }

        /// <summary>
        /// The id's value.
        /// </summary>
        public Guid Value
        {
            get { return m_value; }
        }

        /// <summary>
        /// True when the other id has the same value.
        /// </summary>
        public bool Equals(StreamId other)
        {
            return !ReferenceEquals(other, null) && m_value == other.m_value;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as StreamId);
        }

        public override int GetHashCode()
        {
            return m_value.GetHashCode();
        }

        public override string ToString()
        {
            return m_value.ToString();
        }
    }
}
