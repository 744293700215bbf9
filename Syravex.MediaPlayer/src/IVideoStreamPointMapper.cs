using System.Drawing;
using System.Collections.Generic;

namespace Syravex.MediaPlayer
{
    /// <summary>
    /// class containing points from client , mapped
    /// to native image points in a specific video stream
    /// ( for quad view, there will be 4 such streams )
    /// </summary>
    public interface IVideoStreamPointMapper
    {
        /// <summary>
        /// Kept in the same order as ClientPos, so each native point matches the client point at
        /// the same index.
        /// </summary>
        IList<PointF> NativeVideoPos { get; set; }
        IVideoStream Stream { get; }
        IList<Point> ClientPos { get; set; }

    }
}
