/*
 * Video proxy that stores zoom, aspect-ratio and window settings and applies them to whichever
 * real video stream UpdateStream receives. Two holder proxies keep stable identities. The real
 * stream renders into the VideoWindowProxy, and the composition window is given the
 * MultiStreamProxy, so replacing the real stream or the window only changes what the holders wrap.
 * When a new real stream replaces an earlier one, the earlier one is moved to a dummy window on
 * the same screen. Debugging members forward to the current real stream or fall back to defaults.
 */
using System;
using System.Drawing;
using System.Threading;

namespace Syravex.MediaPlayer
{
    class ProxyVideoStream : ProxyMediaStream, IVideoStream, IVideoStreamDebugging
    {
        IVideoWindow m_actualVideoWindow;
        #region Proxies

        /// <summary>
        /// Wraps a swappable inner object; subclasses implement T by forwarding to m_object and
        /// returning defaults while it is null.
        /// </summary>
        internal abstract class ProxyHolder<T> where T : class
        {
            protected T m_object;

            public T SetObject(T obj)
            {
                // Swaps in the new object atomically and returns the previous one, which
                // UpdateStream uses to tell a first stream from a replacement.
                return Interlocked.Exchange<T>(ref m_object, obj);
            }

            // Returns the proxy itself, so callers never receive the null internal object
            public T Object { get { return this as T; } set { SetObject(value); } }

            // Used when code wants to know what the current internal object is. Returns null if there is no object
            public T Peek()
            {
                // CompareExchange with null as both the value and the comparand never changes the
                // field, so this works as an atomic read.
                return Interlocked.CompareExchange<T>(ref m_object, null, null);
            }
        }

        class MultiStreamProxy : ProxyHolder<IVideoStream>, IVideoStream
        {
            #region IVideoStream Members

            public IVideoWindow VideoWindow
            {
                get { return m_object?.VideoWindow; }
                set { if (m_object != null) m_object.VideoWindow = value; }
            }

            public Bitmap GetCurrentFrameAsBitmap()
            {
                return m_object?.GetCurrentFrameAsBitmap();
            }

            public RectangleF ZoomRect
            {
                get { return m_object?.ZoomRect ?? RectangleF.Empty; }
                set { if (m_object != null) m_object.ZoomRect = value; }
            }

            /// <summary>
            /// Kept on the proxy itself rather than forwarded to the wrapped stream.
            /// </summary>
            public Size FullQualitySize
            {
                get;
                set;
            }

            public AspectRatioMode AspectRatioMode
            {
                get { return m_object?.AspectRatioMode ?? AspectRatioMode.LetterBox; }
                set { if (m_object != null) m_object.AspectRatioMode = value; }
            }

            public TimeSpan AvgTimePerFrame
            {
                get { return m_object?.AvgTimePerFrame ?? TimeSpan.Zero; }
            }

            public IVideoPresenter VideoPresenter
            {
                get { return m_object?.VideoPresenter; }
            }

            public void EncoderQualityChanged()
            {
                m_object?.EncoderQualityChanged();
            }

            public void EnableZoom()
            {
            }

            #endregion
        }

        class VideoWindowProxy : ProxyHolder<IVideoWindow>, IVideoWindow
        {
            #region IVideoWindow Members

            public IntPtr VideoWindowHandle
            {
                get { return m_object?.VideoWindowHandle ?? IntPtr.Zero; }
            }

            public Rectangle TargetRect
            {
                get { return m_object?.TargetRect ?? Rectangle.Empty; }
                set { if (m_object != null) m_object.TargetRect = value; }
            }

            public bool Connected
            {
                get { return m_object?.Connected ?? false; }
            }

            public void InvalidateOverlay()
            {
                m_object?.InvalidateOverlay();
            }

            public void RegisterOverlay(DrawOverlayDelegate overlayClient)
            {
                m_object?.RegisterOverlay(overlayClient);
            }

            public void UnregisterOverlay()
            {
                m_object?.UnregisterOverlay();
            }

            public ILockedOverlayInfo LockOverlay(Rectangle rcArea)
            {
                return m_object?.LockOverlay(rcArea);
            }

            public void ReleaseOverlay(ILockedOverlayInfo info)
            {
                m_object?.ReleaseOverlay(info);
            }
            #endregion
        }

        /// <summary>
        /// Holds the real video stream last passed to UpdateStream; composition windows register
        /// this holder, not the real stream.
        /// </summary>
        private MultiStreamProxy m_videoStream = new MultiStreamProxy();
        /// <summary>
        /// Wraps the window assigned through VideoWindow; real streams are handed this proxy, not
        /// the window itself.
        /// </summary>
        private VideoWindowProxy m_videoWindow = new VideoWindowProxy();

        #endregion

        public ProxyVideoStream(IMediaSource source)
            : base(source)
        { }

        #region IVideoStreamDebugging Members

        double IVideoStreamDebugging.FPS
        {
            get { return (m_videoStream.Peek() as IVideoStreamDebugging)?.FPS ?? 0; }
        }

        int IVideoStreamDebugging.FramesDrawn
        {
            get { return (m_videoStream.Peek() as IVideoStreamDebugging)?.FramesDrawn ?? 0; }
        }

        /// <summary>
        /// Hides the base version, which fills in zeros: it forwards to the real stream when that
        /// supports IMediaStreamDebugging and otherwise falls back to the base zeros.
        /// </summary>
        public new void GetStatistics(out TimeSpan Latness, out long AvgFrameDropped)
        {
            IMediaStreamDebugging msDebug = m_videoStream.Peek() as IMediaStreamDebugging;
            if (msDebug == null)
                base.GetStatistics(out Latness, out AvgFrameDropped);
            else
                msDebug.GetStatistics(out Latness, out AvgFrameDropped);
        }

        public Bitmap GetCurrentFrameAsBitmap()
        {
            // Returns whatever the OnGetCurrentFrameAsBitmap subscriber supplies, or null when
            // there is none.
            return OnGetCurrentFrameAsBitmap?.Invoke();
        }

        public event GetCurrentFrameAsBitmapDeleagte OnGetCurrentFrameAsBitmap;

        #endregion

        #region IVideoStream Members

        public IVideoWindow VideoWindow
        {
            get { lock(m_syncObject) return m_actualVideoWindow;  }
            set 
            {
                lock (m_syncObject)
                {
                    // The MultiStreamProxy is removed from the previous composition window before
                    // the switch, so that window stops holding it.
                    if (m_actualVideoWindow != null)
                    {
                        IVideoStreamComposition isc = m_actualVideoWindow as IVideoStreamComposition;
                        if (isc != null)
                            isc.RemoveStream(m_videoStream.Object);
                    }

                    m_actualVideoWindow = value;
                    // Real streams already given the window proxy keep it, and it now forwards to
                    // the new window.
                    m_videoWindow.Object = m_actualVideoWindow;
                    ReportStreamChanged();

                    // Registration waits until a real stream is known; before that, the first
                    // UpdateStream adds the proxy.
                    if (value != null && m_videoStream.Peek() != null)
                        (value as IVideoStreamComposition).AddStream(m_videoStream.Object);
                }
            }
        }

        public IVideoPresenter VideoPresenter
        {
            // m_videoStream is always set, so this gives the real stream's presenter, or null
            // while no real stream is held.
            get { return m_videoStream?.VideoPresenter; }
        }

        public void EnableZoom()
        {
        }

        public TimeSpan AvgTimePerFrame
        {
            get { return TimeSpan.Zero; }
        }

        /// <summary>
        /// Defaults to the rectangle at the origin with width and height 1.
        /// </summary>
        RectangleF m_zoomParams = new RectangleF(0.0f, 0.0f, 1.0f, 1.0f);
        public RectangleF ZoomRect
        {
            get
            {
                lock (m_syncObject)
                    return m_zoomParams;
            }
            set
            {
                lock (m_syncObject)
                {
                    m_zoomParams = value;
                    ReportStreamChanged();
                }
            }
        }

        #endregion

        public Size FullQualitySize { get; set; }

        AspectRatioMode m_aspectRatioMode;
        public AspectRatioMode AspectRatioMode
        {
            get { lock (m_syncObject) return m_aspectRatioMode; }
            set 
            {
                lock (m_syncObject)
                {
                    m_aspectRatioMode = value;
                    ReportStreamChanged();
                }
            }
        }

        bool m_EncoderQualityChanged = false;
        public void EncoderQualityChanged()
        {
            // Only records the request; the next UpdateStream forwards it once and clears the
            // flag.
            m_EncoderQualityChanged = true;
        }

        public override void UpdateStream(IMediaStream mediaStream)
        {
            lock (m_syncObject)
            {
                IVideoStream video = mediaStream as IVideoStream;
                video.ZoomRect = ZoomRect;
                video.AspectRatioMode = AspectRatioMode;

                if (m_EncoderQualityChanged)
                {
                    m_EncoderQualityChanged = false;
                    video.EncoderQualityChanged();
                }

                // Without a window, the real stream is detached and the held stream is left as it
                // was.
                if (m_videoWindow.Peek() == null)
                {
                    video.VideoWindow = null;
                    return;
                }

                IVideoStreamComposition isc = VideoWindow as IVideoStreamComposition;

                // Setting the real stream's window, swapping the held stream and registering with
                // the composition all happen while holding the composition's StreamsSyncRoot.
                lock (isc.StreamsSyncRoot)
                {
                    video.VideoWindow = m_videoWindow.Object;
                    IVideoStream oldVideo = m_videoStream.SetObject(video);
                    // For the first real stream the proxy is registered with the composition; when
                    // the same stream arrives again nothing more is done.
                    if (oldVideo == null)
                        isc.AddStream(m_videoStream.Object);
                    else if (oldVideo != video)
                        lock (oldVideo)
                        {
                            //If we were not the first video being shown in this window, we need to move the
                            // previous one to the dummy window, and move the composite window to us - to prevent
                            // it from sending it notifications, etc.
                            VideoStream.DummyVideoWindow dummyWindow;
                            VideoStream.DummyVideoWindow.GetDummyWindowOnSameScreen(oldVideo.VideoWindow, out dummyWindow);
                            oldVideo.VideoPresenter.SetWindowFast(dummyWindow.Impl.VideoWindowHandle);
                        }
                }
            }
        }

        #region IVideoStreamDebugging Members

        int IVideoStreamDebugging.FramesDropped
        {
            get
            {
                return (m_videoStream.Peek() as IVideoStreamDebugging)?.FramesDropped ?? 0;
            }
        }

        int IVideoStreamDebugging.Jitter
        {
            get
            {
                return (m_videoStream.Peek() as IVideoStreamDebugging)?.Jitter ?? 0;
            }
        }

        int IVideoStreamDebugging.DevSyncOffset
        {
            get
            {
                return (m_videoStream.Peek() as IVideoStreamDebugging)?.DevSyncOffset ?? 0;
            }
        }

        public DateTime CurrentPosition
        {
            get
            {
                // With no real stream held, the current time is reported.
                return (m_videoStream.Peek() as IVideoStreamDebugging)?.CurrentPosition ?? DateTime.Now;
            }
        }

        public void SimulateSizeChange(Size s)
        {
            IVideoStreamDebugging vsd = m_videoStream.Peek() as IVideoStreamDebugging;
            if (vsd != null)
                vsd.SimulateSizeChange(s);
        }

        #endregion
    }
}
