using System;
using System.Drawing;

namespace Syravex.MediaPlayer.VideoRendering
{
    /// <summary>
    /// Raised when the video has to be repainted into a window.
    /// </summary>
    public delegate void RepaintVideoEventHandler(IntPtr windowHandle);

    /// <summary>
    /// Raised when an overlay bitmap has to be shown.
    /// </summary>
    public delegate void ShowOverlayBitmapEventHandler(IntPtr bitmap);

    /// <summary>
    /// Raised when overlay pixels have to be shown.
    /// </summary>
    public delegate void ShowOverlayEventHandler(IntPtr scan0, int width, int height, int stride);

    /// <summary>
    /// Raised when the target window has been set.
    /// </summary>
    public delegate void WindowIsSetEventHandler(IntPtr windowHandle, Rectangle rc);
}
