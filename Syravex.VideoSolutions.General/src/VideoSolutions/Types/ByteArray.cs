namespace Syravex.VideoSolutions.Types
{
    /// <summary>
    /// A reusable byte buffer and the number of its bytes that hold data: readers size it for what
    /// they are about to read and read into <see cref="Data"/>.
    /// </summary>
    public class ByteArray
    {
        private byte[] m_data;
        private int m_length;

        /// <summary>A buffer of <paramref name="size"/> bytes, all of them available.</summary>
        public ByteArray(int size)
        {
            m_data = new byte[size];
            m_length = size;
        }

        /// <summary>The buffer (at least <see cref="Length"/> bytes).</summary>
        public byte[] Data
        {
            get { return m_data; }
        }

        /// <summary>The number of bytes of <see cref="Data"/> that hold data.</summary>
        public int Length
        {
            get { return m_length; }
        }

        /// <summary>
        /// Makes <paramref name="length"/> bytes available: the buffer grows when it is smaller
        /// (its old content is not kept).
        /// </summary>
        public void SetAvailableLength(int length)
        {
            if (length > m_data.Length)
            {
                m_data = new byte[length];
            }
            m_length = length;
        }
    }
}
