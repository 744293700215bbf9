/*
 * Holds an RCP value as a byte buffer tagged either binary or text, and converts between that
 * buffer and big-endian integers, hex strings and encoded text. The Write and constructor paths
 * replace the buffer and set the tag, while the Append paths grow it. The Read methods take an
 * explicit position. The Adv variants share one cursor, m_index, that Advance moves forward, so
 * repeated Adv reads walk the buffer field by field. In text mode, the numeric reads treat the
 * bytes as ASCII hex digits, two characters per byte.
 */
using System;
using System.Linq;
using System.Text;
using System.Net;

namespace Syravex.Vms.CameraAdaptors.Bosch.StreamConsumer.Rcp
{
    public class RcpPayload
    {
        public RcpPayload()
        { }

        public RcpPayload(RcpPayload p)
        { }

        public RcpPayload(byte b)
        {
            WriteByte(b);
        }

        public RcpPayload(ushort s)
        {
            WriteUShort(s);
        }

        public RcpPayload(UInt32 i)
        {
            WriteUInt(i);
        }

        public RcpPayload(byte[] b)
        {
            WriteByteArray(b);
        }

        public void Reset()
        {
            m_index = 0;
        }

        /// <summary>
        /// Moves the cursor past one field and returns where that field starts. In text mode each
        /// byte takes two hex characters, so count is doubled: from index 0, BinaryAdvance(4) moves
        /// to 8 and returns 0.
        /// </summary>
        public int BinaryAdvance(int count)
        {
            if (m_type == PayloadType.TEXT)
                return Advance(m_index + count * 2);
            else
                return Advance(m_index + count);
        }

        public int Size
        {
            get
            {
                if (m_bytes == null) return 0;
                return m_bytes.Length;
            }
        }

        /// <summary>
        /// Maps one ASCII hex digit to its value by subtracting the start of its range, for example
        /// 'c' (99) minus ('a' - 10) gives 12, and 'F' gives 15. Any byte that is not a hex digit
        /// produces a meaningless value.
        /// </summary>
        private static byte HextoBin(byte b)
        {
            if (b >= 'a')
                b -= ('a' - '\x000A');
            else if (b >= 'A')
                b -= ('A' - '\x000A');
            else
                b -= (byte)'0';
            return (b);
        }

        /// <summary>
        /// Reads count hex characters starting at index and packs each pair into one byte, so "1A"
        /// becomes 0x1A (26). count is expected to be even.
        /// </summary>
        private static byte[] HextrtoBin(byte[] str, int count, int index)
        {
            int i = index;
            byte[] ret = new byte[count / 2];
            int n = 0;
            while (i < count + index)
            {
                ret[n] = (byte)((HextoBin(str[i]) << 4) + HextoBin(str[i + 1]));
                i += 2;
                ++n;
            }
            return (ret);
        }

        /// <summary>
        /// Renders each byte as two uppercase hex digits, so {0x0A, 0xFF} becomes "0AFF".
        /// </summary>
        private static string BintoHex(byte[] buf)
        {
            StringBuilder s = new StringBuilder();
            for (int i = 0; i < buf.Length; i++)
                s.Append(buf[i].ToString("X2"));
            return s.ToString();
        }

        public void AppendByteArray(byte[] b)
        {
            if (b == null)
                throw new ArgumentNullException("b", "Supplied argument is null");

            // With no buffer yet, the caller's array itself becomes the buffer rather than a copy
            // of it.
            if (m_bytes == null)
            {
                // just write 
                WriteByteArray(b);
                return;
            }

            // The size is captured before the resize because it marks the offset where the new
            // bytes are copied.
            int currentSize = Size;
            System.Array.Resize(ref m_bytes, Size + b.Length);
            System.Array.Copy(b, 0, m_bytes, currentSize, b.Length);
        }

        public void AppendUInt(UInt32 i)
        {
            // HostToNetworkOrder followed by GetBytes yields big-endian bytes on any host, so
            // appending 1 adds {0, 0, 0, 1}.
            AppendByteArray(System.BitConverter.GetBytes(
                (UInt32)IPAddress.HostToNetworkOrder((Int32)i)));
        }

        public void AppendUShort(UInt16 s)
        {
            AppendByteArray(System.BitConverter.GetBytes(
                (UInt16)IPAddress.NetworkToHostOrder((Int16)s)));
        }

        public void WriteUInt(UInt32 i)
        {
            // Stores the value as four big-endian bytes and rewinds the cursor, so 0x01020304
            // becomes {1, 2, 3, 4}.
            m_bytes = System.BitConverter.GetBytes(
                (UInt32)IPAddress.HostToNetworkOrder((Int32)i));
            m_type = PayloadType.BINARY;
            m_index = 0;
        }

        public void WriteUShort(UInt16 s)
        {
            // A 16-bit byte swap is its own inverse, so this also yields big-endian bytes: 0x1234
            // becomes {0x12, 0x34}.
            m_bytes = System.BitConverter.GetBytes(
                (UInt16)IPAddress.NetworkToHostOrder((Int16)s));
            m_type = PayloadType.BINARY;
            m_index = 0;
        }

        public void WriteByteArray(byte[] b)
        {
            // A null argument keeps the old bytes, but the tag and cursor are still reset.
            if (b != null)
            {
                m_bytes = b;
            }
            m_type = PayloadType.BINARY;
            m_index = 0;
        }

        /// <summary>
        /// Copies count bytes from start into a new buffer. A null source leaves the buffer, tag
        /// and cursor unchanged.
        /// </summary>
        public void WriteByteArray(byte[] b, int start, int count)
        {
            if (b != null)
            {
                m_bytes = new byte[count];
                for (int i = 0; i < count; ++i)
                {
                    m_bytes[i] = b[start + i];
                }
                m_type = PayloadType.BINARY;
                m_index = 0;
            }
        }

        public void WriteByte(byte b)
        {
            m_bytes = new byte[1];
            m_bytes[0] = b;
            m_type = PayloadType.BINARY;
        }

        public void WriteString(string s)
        {
            // The tag becomes text even when s is null, in which case the previous bytes stay in
            // place.
            m_type = PayloadType.TEXT;
            if (s != null)
                m_bytes = System.Text.UTF8Encoding.UTF8.GetBytes(s);
        }

        public void WriteUnicode(string s)
        {
            m_type = PayloadType.TEXT;
            if (s != null)
                m_bytes = System.Text.UnicodeEncoding.Unicode.GetBytes(s);
        }

        public UInt32 ReadUIntAdv()
        {
            return (ReadUInt(BinaryAdvance(4)));
        }

        public UInt32 ReadUInt()
        {
            return (ReadUInt(0));
        }

        /// <summary>
        /// In text mode pos counts characters, and eight hex digits are decoded. In binary mode pos
        /// counts bytes, and four bytes are read as big-endian.
        /// </summary>
        public UInt32 ReadUInt(int pos)
        {
            if (m_type == PayloadType.TEXT)
            {
                byte[] retByteArray = HextrtoBin(m_bytes, 8, pos);
                return ((UInt32)(IPAddress.NetworkToHostOrder(BitConverter.ToInt32(retByteArray, 0))));

            }
            else
            {
                return ((UInt32)(IPAddress.NetworkToHostOrder(
                    BitConverter.ToInt32(m_bytes, pos))));
            }
        }

        public UInt16 ReadUShortAdv()
        {
            return (ReadUShort(BinaryAdvance(2)));
        }

        public UInt16 ReadUShort()
        {
            return (ReadUShort(0));
        }

        public UInt16 ReadUShort(int pos)
        {
            if (m_type == PayloadType.TEXT)
            {
                byte[] retByteArray = HextrtoBin(m_bytes,
                    4, pos);

                return ((UInt16)(IPAddress.NetworkToHostOrder(BitConverter.ToInt16(retByteArray, 0))));
            }

            return ((UInt16)(IPAddress.NetworkToHostOrder(
                BitConverter.ToInt16(m_bytes, pos))));
        }

        public byte[] ReadByteArray()
        {
            return m_bytes;
        }

        /// <summary>
        /// Copies count bytes from start into b, and does nothing if either array is null.
        /// </summary>
        private void ReadByteArray(byte[] b, int start, int count)
        {
            if (b != null && m_bytes != null)
            {
                for (int i = 0; i < count; ++i)
                {
                    b[i] = m_bytes[start + i];
                }
            }
        }

        /// <summary>
        /// Copies from the shared cursor and then moves it forward by count.
        /// </summary>
        public void ReadByteArrayAdv(byte[] b, int count)
        {
            ReadByteArray(b, m_index, count);
            m_index += count;
        }

        public void ReadByteArray(byte[] b, int start)
        {
            // Fills the whole of b, so b.Length decides how many bytes are read.
            ReadByteArray(b, start, b.Length);
        }

        public byte ReadByteAdv()
        {
            return (ReadByte(BinaryAdvance(1)));
        }

        public byte ReadByte()
        {
            return (ReadByte(0));
        }
        public byte ReadByte(int pos)
        {
            if (m_type == PayloadType.TEXT)
              return HextrtoBin(m_bytes, 2, pos)[0];

            else 
              return m_bytes[pos];
        }

        /// <summary>
        /// A binary payload comes back as its hex rendering, while a text payload is decoded as
        /// UTF-8.
        /// </summary>
        public string ReadString()
        {
            if (m_type == PayloadType.BINARY)
                return (BintoHex(m_bytes));
            else
                return (System.Text.UTF8Encoding.UTF8.GetString(m_bytes, 0, m_bytes.Length));
        }

        public string ReadUnicode()
        {
            if (m_type == PayloadType.BINARY)
                return (BintoHex(m_bytes));
            else
                return (System.Text.UnicodeEncoding.Unicode.GetString(m_bytes, 0, m_bytes.Length));
        }

        /// <summary>
        /// Sets the cursor to an absolute position and returns the previous one. pos may equal
        /// Size, which marks the end, but it may not go past it.
        /// </summary>
        public int Advance(int pos)
        {
            int ret = m_index;

            if (pos > Size)
                throw new IndexOutOfRangeException("Cannot exceed payload size:" + Size);

            m_index = pos;

            return (ret);
        }

        /// <summary>
        /// TEXT marks a buffer written from a string. The numeric reads then decode it as hex
        /// digits instead of raw bytes.
        /// </summary>
        enum PayloadType
        {
            BINARY,
            TEXT
        }

        #region private members

        /// <summary>
        /// Read cursor shared by the Adv methods, which is reset by most Write methods.
        /// </summary>
        int m_index;
        RcpPayload.PayloadType m_type;
        /// <summary>
        /// Null until the first write. Size reports 0 in that state.
        /// </summary>
        byte[] m_bytes;
        #endregion
    }
}
