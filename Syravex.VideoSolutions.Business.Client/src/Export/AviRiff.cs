using System;
using System.IO;
using System.Text;

namespace Syravex.VideoSolutions.Business.Client
{
    /// <summary>
    /// What the export post-processing reads from an AVI file: where its first RIFF chunk ends and
    /// the codec and frame size of its video stream ('strh' handler and 'strf' BITMAPINFOHEADER).
    /// </summary>
    internal sealed class AviVideoStream
    {
        /// <summary>File offset just past the first RIFF chunk.</summary>
        public long RiffEnd;

        /// <summary>The stream header's handler FOURCC.</summary>
        public string Handler;

        /// <summary>The format's compression FOURCC (four NULs for uncompressed frames).</summary>
        public string Compression;

        /// <summary>Frame width in pixels.</summary>
        public int Width;

        /// <summary>Frame height in pixels.</summary>
        public int Height;

        /// <summary>
        /// The codec: the compression FOURCC, or the handler when the frames are uncompressed;
        /// upper case, without trailing blanks.
        /// </summary>
        public string Codec
        {
            get
            {
                string code = Compression.Trim('\0').Length > 0 ? Compression : Handler;
                return code.Trim('\0', ' ').ToUpperInvariant();
            }
        }
    }

    /// <summary>
    /// Reads and extends RIFF/AVI files: chunks are a FOURCC, a little-endian size and the data,
    /// padded to an even length; a LIST chunk's data starts with its list type.
    /// </summary>
    internal static class AviRiff
    {
        /// <summary>
        /// The first video stream of the AVI file in <paramref name="_stream"/>, or null when it
        /// has none; a file that is no AVI throws <see cref="InvalidDataException"/>.
        /// </summary>
        public static AviVideoStream ReadVideoStream(Stream _stream)
        {
            AviVideoStream video = new AviVideoStream { RiffEnd = ReadRiffEnd(_stream) };
            BinaryReader reader = new BinaryReader(_stream, Encoding.ASCII);
            return Walk(reader, 12, Math.Min(video.RiffEnd, _stream.Length), video) ? video : null;
        }

        /// <summary>
        /// The file offset just past the first RIFF chunk of the AVI file in
        /// <paramref name="_stream"/>; a file that is no AVI throws <see cref="InvalidDataException"/>.
        /// </summary>
        public static long ReadRiffEnd(Stream _stream)
        {
            BinaryReader reader = new BinaryReader(_stream, Encoding.ASCII);
            _stream.Position = 0;
            if (_stream.Length < 12 || ReadFourCC(reader) != "RIFF")
            {
                throw new InvalidDataException("The file is not a RIFF file.");
            }
            long riffEnd = 8 + (long)reader.ReadUInt32();
            if (ReadFourCC(reader) != "AVI ")
            {
                throw new InvalidDataException("The file is not an AVI file.");
            }
            return riffEnd;
        }

        /// <summary>
        /// Walks the chunks between <paramref name="_start"/> and <paramref name="_end"/>, going
        /// into the header lists; true once a video stream's format was read.
        /// </summary>
        private static bool Walk(BinaryReader _reader, long _start, long _end, AviVideoStream _video)
        {
            string streamType = null;
            string handler = null;
            long position = _start;
            while (position + 8 <= _end)
            {
                _reader.BaseStream.Position = position;
                string id = ReadFourCC(_reader);
                long size = _reader.ReadUInt32();
                long data = position + 8;
                if (id == "LIST" && size >= 4)
                {
                    string type = ReadFourCC(_reader);
                    if ((type == "hdrl" || type == "strl") && Walk(_reader, data + 4, Math.Min(data + size, _end), _video))
                    {
                        return true;
                    }
                }
                else if (id == "strh" && size >= 8)
                {
                    streamType = ReadFourCC(_reader);
                    handler = ReadFourCC(_reader);
                }
                else if (id == "strf" && streamType == "vids" && size >= 20)
                {
                    _reader.ReadUInt32();
                    _video.Width = _reader.ReadInt32();
                    _video.Height = Math.Abs(_reader.ReadInt32());
                    _reader.ReadUInt32();
                    _video.Compression = ReadFourCC(_reader);
                    _video.Handler = handler;
                    return true;
                }
                position = data + size + (size & 1);
            }
            return false;
        }

        /// <summary>
        /// Puts <paramref name="_chunk"/> at the end of the file's first RIFF chunk (which ends at
        /// <paramref name="_riffEnd"/>) and grows that chunk's size; what follows it (further RIFF
        /// chunks of a large file) moves up. Players skip chunks they do not know.
        /// </summary>
        public static void AppendToRiff(string _fileName, long _riffEnd, byte[] _chunk)
        {
            long length = new FileInfo(_fileName).Length;
            if (_riffEnd >= length)
            {
                using (FileStream file = new FileStream(_fileName, FileMode.Open, FileAccess.ReadWrite))
                {
                    file.Position = length;
                    file.Write(_chunk, 0, _chunk.Length);
                    WriteRiffSize(file, length + _chunk.Length - 8);
                }
                return;
            }
            string temporary = _fileName + ".tmp";
            using (FileStream source = File.OpenRead(_fileName))
            using (FileStream target = File.Create(temporary))
            {
                Copy(source, target, _riffEnd);
                target.Write(_chunk, 0, _chunk.Length);
                Copy(source, target, length - _riffEnd);
                WriteRiffSize(target, _riffEnd + _chunk.Length - 8);
            }
            File.Delete(_fileName);
            File.Move(temporary, _fileName);
        }

        /// <summary>
        /// A chunk <paramref name="_id"/> holding <paramref name="_data"/>, padded to an even length.
        /// </summary>
        public static byte[] Chunk(string _id, byte[] _data)
        {
            using (MemoryStream stream = new MemoryStream())
            using (BinaryWriter writer = new BinaryWriter(stream))
            {
                writer.Write(Encoding.ASCII.GetBytes(_id));
                writer.Write((uint)_data.Length);
                writer.Write(_data);
                if ((_data.Length & 1) != 0)
                {
                    writer.Write((byte)0);
                }
                writer.Flush();
                return stream.ToArray();
            }
        }

        /// <summary>
        /// A LIST chunk of type <paramref name="_type"/> holding <paramref name="_chunks"/>.
        /// </summary>
        public static byte[] List(string _type, params byte[][] _chunks)
        {
            using (MemoryStream data = new MemoryStream())
            {
                data.Write(Encoding.ASCII.GetBytes(_type), 0, 4);
                foreach (byte[] chunk in _chunks)
                {
                    data.Write(chunk, 0, chunk.Length);
                }
                return Chunk("LIST", data.ToArray());
            }
        }

        /// <summary>
        /// <paramref name="_text"/> as a NUL-terminated string (UTF-8).
        /// </summary>
        public static byte[] ZString(string _text)
        {
            return Encoding.UTF8.GetBytes((_text ?? string.Empty) + "\0");
        }

        private static string ReadFourCC(BinaryReader _reader)
        {
            return Encoding.ASCII.GetString(_reader.ReadBytes(4));
        }

        private static void WriteRiffSize(Stream _file, long _size)
        {
            _file.Position = 4;
            _file.Write(BitConverter.GetBytes((uint)_size), 0, 4);
        }

        private static void Copy(Stream _source, Stream _target, long _count)
        {
            byte[] buffer = new byte[81920];
            while (_count > 0)
            {
                int read = _source.Read(buffer, 0, (int)Math.Min(buffer.Length, _count));
                if (read <= 0)
                {
                    break;
                }
                _target.Write(buffer, 0, read);
                _count -= read;
            }
        }
    }
}
