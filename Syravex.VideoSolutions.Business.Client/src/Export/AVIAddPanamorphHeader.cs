using System;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using Syravex.VideoSolutions.Business.Common;

namespace Syravex.VideoSolutions.Business.Client
{
    /// <summary>
    /// Writes into an exported AVI of a panomorph (360 degree) camera the header a player needs to
    /// dewarp it: a 'PNMH' chunk at the end of the file's RIFF chunk holding "key=value" lines
    /// (UTF-8): the camera's name, resource ID and lens and, for a clip seen through a digital PTZ
    /// view, the view's name, each pane's position (pan;tilt;zoom) and the preset's name.
    /// </summary>
    [ComVisible(false)]
    public class AVIAddPanamorphHeader
    {
        /// <summary>The chunk that holds the header.</summary>
        internal const string ChunkID = "PNMH";

        /// <summary>
        /// Adds the header of <paramref name="camera"/> to the AVI file <paramref name="file"/>.
        /// </summary>
        public void AddHeader(string file, ICamera camera)
        {
            AddHeader(file, camera, null, null, null);
        }

        /// <summary>
        /// Adds the header of <paramref name="camera"/>, seen through the view
        /// <paramref name="viewName"/> at <paramref name="positions"/> (the preset
        /// <paramref name="presetName"/>), to the AVI file <paramref name="file"/>.
        /// </summary>
        public void AddHeader(string file, ICamera camera, string viewName, IPtzPosition[] positions, string presetName)
        {
            StringBuilder header = new StringBuilder();
            header.Append("Camera=").Append(camera.Name).Append('\n');
            header.Append("CameraID=").Append(camera.ResourceID).Append('\n');
            header.Append("Lens=").Append(camera.LensTechnology).Append('\n');
            if (viewName != null)
            {
                header.Append("View=").Append(viewName).Append('\n');
            }
            for (int i = 0; positions != null && i < positions.Length; i++)
            {
                header.AppendFormat(CultureInfo.InvariantCulture, "Position{0}={1};{2};{3}\n", i, positions[i].Pan, positions[i].Tilt, positions[i].Zoom);
            }
            if (presetName != null)
            {
                header.Append("Preset=").Append(presetName).Append('\n');
            }
            long riffEnd;
            using (FileStream stream = File.OpenRead(file))
            {
                riffEnd = AviRiff.ReadRiffEnd(stream);
            }
            AviRiff.AppendToRiff(file, riffEnd, AviRiff.Chunk(ChunkID, Encoding.UTF8.GetBytes(header.ToString())));
        }
    }
}
