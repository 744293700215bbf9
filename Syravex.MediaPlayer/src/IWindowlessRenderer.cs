/*
 * Internal wrapper around a windowless video renderer: it is handed a renderer object through
 * Initialize and is then driven by get/set pairs for aspect mode, source and target rectangles,
 * and border color.
 */
using System;
using System.Drawing;
using Syravex.MediaPlayer;
using Syravex.DirectShow;

namespace Syravex.MediaPlayer
{
    internal interface IWindowlessRenderer : IDisposable
    {
        void Initialize(Object renderer);

        void SetAspectRatioMode(AspectRatioMode mode);
        void GetAspectRatioMode(out AspectRatioMode mode);

        /// <summary>
        /// Outputs the native frame size and, separately, its aspect-ratio width and height.
        /// </summary>
        void GetNativeVideoSize(out int width, out int height, out int ARWidth, out int ARHeight);

        void SetVideoPosition(ref Rectangle src, ref Rectangle targetRec);
        void GetVideoPosition(out Rectangle src, out Rectangle targetRec);

        void GetBorderColor(out Color bc);

        void SetBorderColor(Color bc);

        void RepaintVideo(IntPtr windowHandle, IntPtr hdc);

        void SetVideoClippingWindow(IntPtr windowHandle);

        void GetCurrentImage(out IntPtr lpDib);

        /// <summary>
        /// A successful lock is expected to be undone by passing the returned info to
        /// ReleaseOverlay.
        /// </summary>
        ILockedOverlayInfo LockOverlay(Rectangle rect);

        void ReleaseOverlay(ILockedOverlayInfo info);

        bool SupportsOverlay { get; }

        bool Active { set; }
    }
}
