using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Syravex.VideoSolutions.Diagnostics;
using Syravex.DirectShow;
using System.Collections;
using Syravex.Logging;
using Syravex.MediaPlayer;

namespace Syravex.MediaPlayer
{
    /// <summary>
    /// Supporst VideoPresent operations
    /// </summary>
    public interface IVideoPresenter : IDisposable
    {
        /// <summary>
        /// Sets the Zoom rectangle.
        /// </summary>
        RectangleF ZoomRect { get; set; }

        /// <summary>
        /// Controls how the video is fitted into the target rectangle when window and video aspect
        /// ratios differ.
        /// </summary>
        AspectRatioMode AspectMode { get; set;  }

        /// <summary>
        /// Sets a new window handle to draw all the images to
        /// </summary>
        /// <param name="window">A window handle</param>
        void SetWindowFast(IntPtr window);

        /// <summary>
        /// Unlike SetWindowFast, this also takes the target rectangle, so the drawing area is set
        /// together with the window.
        /// </summary>
        void SetWindow(IntPtr window , Rectangle targetRec);

        /// <summary>
        /// Repaints the video into the device context
        /// </summary>
        /// <param name="window">The window handle where the video will drawn</param>
        /// <param name="hdc">The device context</param>
        void RepaintVideo(IntPtr window, IntPtr hdc);

        /// <summary>
        /// Maps native video coordinates to client coordinates; the result is written through the
        /// ref list, so callers pass a list to fill.
        /// </summary>
        void NativeVideoToClient(IList<PointF> ptNV, ref IList<Point> client);
        /// <summary>
        /// Inverse of NativeVideoToClient; output points are floating point because native
        /// positions can fall between pixels.
        /// </summary>
        void ClientToNativeVideo(IList<Point> client, ref IList<PointF> ptNV);

        /// <summary>
        /// Bounds of the drawn video inside the window, which can differ from TargetRect when the
        /// aspect ratio is kept.
        /// </summary>
        Rectangle VideoBounds
        {
            get;
        }

        /// <summary>
        /// Get the Target Rectangle of Sub-presenter
        /// </summary>
        Rectangle TargetRect
        {
            get;
        }

        /// <summary>
        /// Returns the bitmap image associated with the current video
        /// </summary>
        /// <returns></returns>
        Bitmap GetCurrentFrameAsBitmap();

        /// <summary>
        /// Lock a portion of bitmap associated with the current video.
        /// If successful, should unlock by calling ReleaseOverlay
        /// </summary>
        ILockedOverlayInfo LockOverlay(Rectangle lockedArea);

        /// <summary>
        /// Release locked portion of the video overlay.
        /// </summary>
        void ReleaseOverlay(ILockedOverlayInfo info);

        /// <summary>
        /// Gets/sets the dimensions of the video image.
        /// </summary>
        Size VideoSize
        {
            get;
        }

        /// <summary>
        /// Gets the device picture aspect ratio
        /// </summary>
        Size AspectSize
        {
            get;
        }

        /// <summary>
        /// Callers should check this before LockOverlay, since not every presenter can give overlay
        /// access.
        /// </summary>
        bool SupportsOverlay
        {
            get;
        }

        /// <summary>
        /// Set the Active/Inactive state of Presenter
        /// </summary>
        bool Active { set; }

        /// <summary>
        /// Write-only; holds the zoom rectangle to apply once the stream connects again.
        /// </summary>
        RectangleF ZoomRectOnReconnect { set; }
        /// <summary>
        /// Current Presented Timestamp
        /// </summary>
        TimeSpan PresentedTime { get;}
	}
}
