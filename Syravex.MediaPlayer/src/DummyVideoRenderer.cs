/*
 * Supplies a video renderer registered for VideoRendererType.None that displays nothing. It hands
 * the VMR base class a null first argument and a windowless renderer whose setters ignore their
 * input and whose getters report fixed values. Callers can drive it through the usual
 * windowless-renderer calls without a window, except GetCurrentImage, which throws.
 */
using System;

using Syravex.DirectShow.Interfaces;

using System.Drawing;

namespace Syravex.MediaPlayer
{
    /// <summary>
    /// Video renderer that renders nothing
    /// </summary>
    [VideoRenderer(VideoRendererType.None)]
    internal class DummyVideoRenderer : VMRVideoRendererBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DummyVideoRenderer()
            : base(null, new DummyWindowlessRenderer())
        {
        }

        /// <summary>
        /// Holds no fields, so nothing passed to a setter here is ever read back.
        /// </summary>
        internal class DummyWindowlessRenderer : IWindowlessRenderer
        {
           public DummyWindowlessRenderer()
           {
           }

           ~DummyWindowlessRenderer()
           {
           }

           #region IWindowlessRenderer Members
           public void Initialize(object renderer)
           {
           }

           public void SetAspectRatioMode(AspectRatioMode mode)
           {
           }

           public void GetAspectRatioMode(out AspectRatioMode mode)
           {
               // Always reports Stretched, whatever SetAspectRatioMode received.
               mode = AspectRatioMode.Stretched;
           }

           public void GetNativeVideoSize(out int width, out int height, out int ARWidth, out int ARHeight)
           {
               // Reports a 1 by 1 native size with a 1:1 aspect ratio, so every dimension is
               // nonzero.
               width = height = ARWidth = ARHeight = 1;
           }

           public void SetVideoPosition(ref Rectangle src, ref Rectangle targetRec)
           {
           }

           public void GetVideoPosition(out Rectangle src, out Rectangle targetRec)
           {
               // Returns the same fixed 352 by 288 rectangle for both source and target, because
               // SetVideoPosition stores nothing.
               src = Rectangle.FromLTRB(0, 0, 352, 288);
               targetRec = src;
           }

           public void GetBorderColor(out Color bc)
           {
               bc = Color.Black;
           }

           public void SetBorderColor(Color bc)
           {
           }

           public void RepaintVideo(IntPtr windowHandle, IntPtr hdc)
           {
           }

           public void SetVideoClippingWindow(IntPtr windowHandle)
           {
           }

           #region IWindowlessRenderer Members


           public bool Active
           {
               set
               {
               }
           }

           #endregion

            public void Dispose()
            {
                // No state is held, so disposing only stops the empty finalizer from running.
                GC.SuppressFinalize(this);
            }
#endregion
            public void GetCurrentImage(out IntPtr lpDib)
            {
                // Unlike the other members this one fails, so any caller that grabs a frame must
                // handle NotImplementedException.
                throw new NotImplementedException("NullRenderer.GetCurrentImage");
            }

            /// <inheritdoc />
            public ILockedOverlayInfo LockOverlay(Rectangle rcArea)
            {
                return LockedOverlayInfo.Zero;
            }

            /// <inheritdoc />
            public void ReleaseOverlay(ILockedOverlayInfo info)
            {
                // static instance does nothing
            }

            public bool SupportsOverlay
            {
                get
                {
                    // Matches LockOverlay returning LockedOverlayInfo.Zero, since no overlay
                    // surface exists.
                    return false;
                }
            }
        }
    }
}
