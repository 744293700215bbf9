using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Syravex.VideoSolutions.Business.Client
{
    /// <summary>
    /// Turns an exported clip into a generic AVI: it reads the codec of the file's video stream;
    /// a clip compressed in one of the product's own formats (SM4, SJPG, the product's MPEG-4)
    /// cannot be played without the product's codec and throws the matching exception, so the
    /// caller keeps the product's AVI. Any other clip is labelled with its title and export time
    /// (the AVI's INFO list: INAM and ICRD).
    /// </summary>
    [ComVisible(false)]
    public class AVIConvertor
    {
        /// <summary>
        /// How the export time is written (a .NET date and time format); the general format when
        /// empty.
        /// </summary>
        public string DateTimeFormat { get; set; }

        /// <summary>
        /// The clip's title (the camera's name, and the site's when asked for).
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Converts the AVI file <paramref name="fileName"/> in place.
        /// </summary>
        public void ConvertFile(string fileName)
        {
            AviVideoStream video;
            using (FileStream file = File.OpenRead(fileName))
            {
                video = AviRiff.ReadVideoStream(file);
            }
            if (video == null)
            {
                throw new InvalidDataException(string.Format("The file {0} holds no video stream.", fileName));
            }
            string codec = video.Codec;
            if (codec.StartsWith("SM4", StringComparison.Ordinal))
            {
                throw new CannotExportSM4Compression(fileName);
            }
            if (codec == "SJPG")
            {
                throw new CannotExportSJPG_4CIFCompression(fileName);
            }
            if (codec == "VRM4")
            {
                throw new CannotExportMPEG4_4CIFCompression(fileName);
            }
            string exported = File.GetLastWriteTime(fileName).ToString(string.IsNullOrEmpty(DateTimeFormat) ? "G" : DateTimeFormat);
            byte[] info = AviRiff.List("INFO",
                AviRiff.Chunk("INAM", AviRiff.ZString(Title)),
                AviRiff.Chunk("ICRD", AviRiff.ZString(exported)));
            AviRiff.AppendToRiff(fileName, video.RiffEnd, info);
        }
    }
}
