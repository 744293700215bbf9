namespace Syravex.Vms.CameraAdaptors.StreamConsumer.Common.Rtp
{
    /// <summary>
    /// An RTP packet (RFC 3550) read from a datagram: its header fields and where its payload lies
    /// (after the CSRCs and the header extension, before the padding).
    /// </summary>
    public sealed class RtpPacket
    {
        private RtpPacket()
        {
        }

        /// <summary>The datagram.</summary>
        public byte[] Data { get; private set; }

        /// <summary>The marker bit (the last packet of a frame, for video).</summary>
        public bool Marker { get; private set; }

        /// <summary>The payload type.</summary>
        public int PayloadType { get; private set; }

        /// <summary>The sequence number.</summary>
        public ushort SequenceNumber { get; private set; }

        /// <summary>The media timestamp.</summary>
        public uint Timestamp { get; private set; }

        /// <summary>The synchronization source identifier (SSRC).</summary>
        public uint Ssrc { get; private set; }

        /// <summary>Where the payload starts in <see cref="Data"/>.</summary>
        public int PayloadOffset { get; private set; }

        /// <summary>The payload's length.</summary>
        public int PayloadLength { get; private set; }

        /// <summary>The packet of that datagram; null when it is not an RTP version 2 packet with a payload.</summary>
        public static RtpPacket Parse(byte[] data, int length)
        {
            if (length < 12 || (data[0] >> 6) != 2) return null;
            int offset = 12 + 4 * (data[0] & 0x0F);
            if ((data[0] & 0x10) != 0 && length >= offset + 4)
            {
                offset += 4 + 4 * ((data[offset + 2] << 8) | data[offset + 3]);
            }
            int end = length;
            if ((data[0] & 0x20) != 0) end -= data[end - 1];
            if (offset >= end) return null;

            return new RtpPacket
            {
                Data = data,
                Marker = (data[1] & 0x80) != 0,
                PayloadType = data[1] & 0x7F,
                SequenceNumber = (ushort)((data[2] << 8) | data[3]),
                Timestamp = (uint)((data[4] << 24) | (data[5] << 16) | (data[6] << 8) | data[7]),
                Ssrc = (uint)((data[8] << 24) | (data[9] << 16) | (data[10] << 8) | data[11]),
                PayloadOffset = offset,
                PayloadLength = end - offset,
            };
        }
    }
}
