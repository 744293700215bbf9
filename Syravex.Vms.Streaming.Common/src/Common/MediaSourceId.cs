namespace Syravex.Vms.Streaming.Common
{
    using System;

    /// <summary>
    /// Identifies a media source by its encoder's GUID; two ids with the same value are equal.
    /// </summary>
    [Serializable]
    public sealed class MediaSourceId : IEquatable<MediaSourceId>
    {
        private readonly Guid m_value;

        /// <summary>
        /// An id for the encoder with the given GUID.
        /// </summary>
        public MediaSourceId(Guid value)
        {
            m_value = value;
        }

        /// <summary>
        /// The encoder's GUID.
        /// </summary>
        public Guid Value
        {
            get { return m_value; }
        }

        /// <summary>
        /// True when the other id has the same value.
        /// </summary>
        public bool Equals(MediaSourceId other)
        {
            return !ReferenceEquals(other, null) && m_value == other.m_value;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as MediaSourceId);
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
