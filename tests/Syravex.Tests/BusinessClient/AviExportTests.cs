/*
 * Runs AVIConvertor over two minimal AVI files written to the temp folder, one per codec FourCC.
 * One codec is refused without the file being touched; the other gets the title written into it.
 * The helpers build the RIFF tree from the bottom up: Chunk wraps bytes with an id and a size, and
 * List wraps chunks in a LIST of a given type. WriteAvi nests strh and strf under strl and strl
 * under hdrl, then puts an empty movi list after it.
 */
using System;
using System.IO;
using System.Text;
using Syravex.VideoSolutions.Business.Client;
using Xunit;

namespace Syravex.Tests.BusinessClient
{
    /// <summary>
    /// The export post-processing over AVI files: the codec check of the generic AVI conversion.
    /// </summary>
    public class AviExportTests
    {
        [Fact]
        public void ProprietaryCodecThrowsAndGenericOneIsLabelled()
        {
            string sm4 = WriteAvi("SM4 ");
            string mjpg = WriteAvi("MJPG");
            try
            {
                AVIConvertor convertor = new AVIConvertor { Title = "Entrance - Site 1", DateTimeFormat = "yyyy-MM-dd" };
                long before = new FileInfo(sm4).Length;
                Assert.Throws<CannotExportSM4Compression>(() => convertor.ConvertFile(sm4));
                // The refused file keeps its length, so the codec is checked before anything is
                // written.
                Assert.Equal(before, new FileInfo(sm4).Length);

                convertor.ConvertFile(mjpg);
                byte[] converted = File.ReadAllBytes(mjpg);
                // After conversion the RIFF size at offset 4 still equals the file length minus
                // the 8-byte RIFF header.
                Assert.Equal(converted.Length - 8, BitConverter.ToInt32(converted, 4));
                string text = Encoding.ASCII.GetString(converted);
                Assert.Contains("INFOINAM", text);
                // The title is stored after an INFO list's INAM id and ends with a NUL.
                Assert.Contains("Entrance - Site 1\0", text);
            }
            finally
            {
                File.Delete(sm4);
                File.Delete(mjpg);
            }
        }

        /// <summary>
        /// A one-stream AVI (no frames) whose video is compressed with <paramref name="_fourCC"/>.
        /// </summary>
        private static string WriteAvi(string _fourCC)
        {
            // The strh stream header starts with fccType "vids" followed by the codec as
            // fccHandler; every other field stays 0.
            byte[] strh = new byte[56];
            Encoding.ASCII.GetBytes("vids" + _fourCC).CopyTo(strh, 0);
            // A 40-byte BITMAPINFOHEADER: biSize 40, width 352, height 240, and biCompression at
            // offset 16 holding the same FourCC.
            byte[] strf = new byte[40];
            BitConverter.GetBytes(40).CopyTo(strf, 0);
            BitConverter.GetBytes(352).CopyTo(strf, 4);
            BitConverter.GetBytes(240).CopyTo(strf, 8);
            Encoding.ASCII.GetBytes(_fourCC).CopyTo(strf, 16);
            byte[] strl = List("strl", Chunk("strh", strh), Chunk("strf", strf));
            byte[] hdrl = List("hdrl", Chunk("avih", new byte[56]), strl);
            byte[] movi = List("movi");
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".avi");
            using (MemoryStream body = new MemoryStream())
            {
                body.Write(Encoding.ASCII.GetBytes("AVI "), 0, 4);
                body.Write(hdrl, 0, hdrl.Length);
                body.Write(movi, 0, movi.Length);
                File.WriteAllBytes(path, Chunk("RIFF", body.ToArray()));
            }
            return path;
        }

        private static byte[] List(string _type, params byte[][] _chunks)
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
        /// The id takes 4 ASCII bytes, then the data length follows as a 32-bit int in
        /// BitConverter's byte order. No pad byte is added, and every block of data built here has
        /// an even length.
        /// </summary>
        private static byte[] Chunk(string _id, byte[] _data)
        {
            byte[] chunk = new byte[8 + _data.Length];
            Encoding.ASCII.GetBytes(_id).CopyTo(chunk, 0);
            BitConverter.GetBytes(_data.Length).CopyTo(chunk, 4);
            _data.CopyTo(chunk, 8);
            return chunk;
        }
    }
}
