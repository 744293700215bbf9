using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Syravex.MediaPlayer
{
	/// <summary>
	/// An interface used by renderer to manage a union of video streams
	/// </summary>
	public interface IVideoStreamComposition
    {
        /// <summary>
        /// Adds a video stream to the composition.
        /// </summary>
        /// <param name="pStream">The video stream to add</param>
        void AddStream(IVideoStream pStream);

        /// <summary>
        /// Removes a video stream to the collection
        /// </summary>
        /// <param name="pStream">THe video stream to remove</param>
        void RemoveStream(IVideoStream pStream);

        /// <summary>
        /// Get the collection of video streams in the compositing
        /// </summary>
        IEnumerable<IVideoStream> VideoStreams { get; }

        /// <summary>
        /// Get mapped native position/Video-stream pair from client position.
        /// </summary>
        void HitTest(IList<Point> client, out IList<IVideoStreamPointMapper> videoStreams);

        /// <summary>
        /// Use this lock on streamscollection changes.
        /// </summary>
        object StreamsSyncRoot { get; }
    }
}
