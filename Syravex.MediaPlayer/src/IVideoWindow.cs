using System;
using Syravex.MediaPlayer.VideoRendering;
using Syravex.DirectShow;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;

namespace Syravex.MediaPlayer
{
	/// <summary>
	/// This interface allows different parts of the system that controls of media source, 
	/// to show/hide the video stream associated with it without knowing which presenter it is.
	/// Also it allows to manage the dispayed bitmap of the video stream, zoom rect, full quality size, and
	/// other aspect of the video streaming with relative abstaction.
	/// </summary>
	public interface IVideoWindow
	{
        /// <summary>
        /// Handle of the window the video is drawn into.
        /// </summary>
        IntPtr VideoWindowHandle { get;}

        /// <summary>
        /// Overlay and lock calls depend on a connected stream.
        /// </summary>
        bool Connected { get; }

        /// <summary>
        /// Asks for the overlay to be redrawn, for example after the registered overlay delegate's
        /// data changes.
        /// </summary>
        void InvalidateOverlay();

        /// <summary>
        /// Register a delegate handling overlay drawing
        /// </summary>
        /// <param name="overlayClient"></param>
        void RegisterOverlay(DrawOverlayDelegate overlayClient);

        /// <summary>
        /// UnRegister a delegate handling overlay drawing
        /// </summary>
        void UnregisterOverlay();

        /// <summary>
        /// Lock an area in the current bitmap. If successful, should call ReleaseOverlay to unlock.
        /// </summary>
        /// <param name="rect"></param>
        /// <returns></returns>
        ILockedOverlayInfo LockOverlay(Rectangle rect);

        /// <summary>
        /// Release specific area lock in the current bitmap.
        /// </summary>
        /// <param name="info"></param>
        void ReleaseOverlay(ILockedOverlayInfo info);

        /// <summary>
        /// Get/Set target rectangle ( of Usercontrol)
        /// </summary>
        Rectangle TargetRect
        {
            get;
            set;
        }
    }
}
