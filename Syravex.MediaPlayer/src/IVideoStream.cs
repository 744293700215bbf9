using System.Drawing;
using System;

namespace Syravex.MediaPlayer
{
	/// <summary>
	/// The common interface for all renderers that controls the display of an image
	/// </summary>
	public interface IVideoStream
    {
        /// <summary>
        /// Links the stream to the window that shows it; it can be replaced while the stream
        /// exists.
        /// </summary>
        IVideoWindow VideoWindow
        {
            get;
            set;
        }

        /// <summary>
        /// Returns the latest frame as a bitmap object
        /// </summary>
        /// <returns>A bitmap object</returns>
        Bitmap GetCurrentFrameAsBitmap();

        /// <summary>
        /// When zoomed - the crop size rect
        /// </summary>
        RectangleF ZoomRect { get; set; }

        /// <summary>
        /// Set The Full Quality Stream, for cu streams, IVMSTileCUClientExt should implement the interface
        /// </summary>
        /// <remarks>
        /// Set this property before the streaming is started by calling Play().
        /// After the streaming is started you may change the required size as many 
        /// times as you like, the filter will take this into account and will
        /// stop and restart the streaming as necessary to converge on the required size.
        /// </remarks>
        Size FullQualitySize
        {
            // Per the remarks, set before Play; later changes make the filter stop and restart
            // streaming until the size is reached.
            get;
            set;
        }

        /// <summary>
        /// Get / Set the rendering aspect ratio control
        /// </summary>
        AspectRatioMode AspectRatioMode
        {
            get;
            set;
        }

        /// <summary>
        /// Get frame size in TimeSpan
        /// </summary>
        TimeSpan AvgTimePerFrame { get; }

        /// <summary>
        /// Gets the contained video presenter.
        /// </summary>
        IVideoPresenter VideoPresenter
        {
            // Gives callers direct access to the presenter for coordinate mapping and frame
            // capture.
            get;
        }

        /// <summary>
        /// Called by the VideoStreamComposition when quality has changed
        /// </summary>
        void EncoderQualityChanged();
	}
}
