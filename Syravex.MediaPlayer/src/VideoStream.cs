/*
 * Keeps a media source's video presenter tied to a window and to the stored zoom and aspect
 * settings. The zoom and aspect fields remember the last value set, so that a presenter found
 * later, when a window is assigned, gets them; while a presenter exists the getters read it
 * instead. Setting the window detaches the stream from the former window's composition before
 * joining the new one, and unloading clears the window first.
 */
using System;
using System.Drawing;
using Syravex.MediaPlayer.MediaFramework.Services.Interfaces;

namespace Syravex.MediaPlayer
{
    /// <summary>
    /// The video stream of a loaded media source: it shows its source's video presenter in the
    /// window it is given (joining the window's composition when the window keeps one) and passes
    /// zoom and aspect ratio on to the presenter.
    /// </summary>
    internal class VideoStream : MediaStream, IVideoStream
    {
        private IVideoWindow m_videoWindow;
        /// <summary>
        /// Default zoom is the rectangle (0,0,1,1); the stored value is pushed to the presenter
        /// each time a window is set.
        /// </summary>
        private RectangleF m_zoomRect = new RectangleF(0, 0, 1, 1);
        private AspectRatioMode m_aspectRatioMode = AspectRatioMode.LetterBox;

        public VideoStream(string name, MediaSource mediaSource)
            : base(name, mediaSource)
        {
        }

        private IMediaFrameworkPlayerVideoPresenterService PresenterService
        {
            // Null when the source, its service provider or the presenter service is missing; most
            // members below then fall back to stored fields, zero or null.
            get { return m_mediaSource?.MediaFrameworkServiceProvider?.PlayerVideoPresenterService; }
        }

        public IVideoPresenter VideoPresenter
        {
            get { return PresenterService?.VideoPresenter; }
        }

        public IVideoWindow VideoWindow
        {
            get { return m_videoWindow; }
            set
            {
                IVideoWindow former = m_videoWindow;
                // Setting the same window again does nothing, so the presenter is not re-pointed
                // and the composition is not touched.
                if (former == value)
                    return;
                // The former window's composition drops this stream first, so the stream leaves it
                // even when the new window is null.
                m_videoWindow = value;
                (former as IVideoStreamComposition)?.RemoveStream(this);
                if (value == null)
                    return;
                IVideoPresenter presenter = VideoPresenter;
                if (presenter != null)
                {
                    // The presenter gets the window, then the stored aspect mode and zoom, so
                    // values set while no presenter existed take effect now; the stream joins the
                    // new composition afterwards, even with no presenter.
                    presenter.SetWindow(value.VideoWindowHandle, value.TargetRect);
                    presenter.AspectMode = m_aspectRatioMode;
                    presenter.ZoomRect = m_zoomRect;
                }
                (value as IVideoStreamComposition)?.AddStream(this);
            }
        }

        public Bitmap GetCurrentFrameAsBitmap()
        {
            return VideoPresenter?.GetCurrentFrameAsBitmap();
        }

        public RectangleF ZoomRect
        {
            // Reads the presenter's value when there is one; a zoom set without a presenter is
            // only stored and returned from the field.
            get { return VideoPresenter?.ZoomRect ?? m_zoomRect; }
            set
            {
                m_zoomRect = value;
                IVideoPresenter presenter = VideoPresenter;
                if (presenter != null)
                    presenter.ZoomRect = value;
            }
        }

        /// <summary>
        /// The size the full quality stream is asked for in.
        /// </summary>
        public Size FullQualitySize { get; set; }

        public AspectRatioMode AspectRatioMode
        {
            get { return VideoPresenter?.AspectMode ?? m_aspectRatioMode; }
            set
            {
                m_aspectRatioMode = value;
                IVideoPresenter presenter = VideoPresenter;
                if (presenter != null)
                    presenter.AspectMode = value;
            }
        }

        public TimeSpan AvgTimePerFrame
        {
            get { return PresenterService?.AvgTimePerFrame ?? TimeSpan.Zero; }
        }

        /// <summary>
        /// The encoder's quality changed: the frame time is read again.
        /// </summary>
        public void EncoderQualityChanged()
        {
            PresenterService?.UpdateAvgTimePerFrame();
        }

        internal override double CalcBufferFullness()
        {
            // 0 when any link to the buffer fullness service is missing.
            return m_mediaSource?.MediaFrameworkServiceProvider?.PlayerBufferFullnessService?.CalcVideoBufferFullness() ?? 0;
        }

        internal override void Unload()
        {
            // Clearing the window takes the stream out of any composition before the base unload
            // runs.
            VideoWindow = null;
            base.Unload();
        }
    }
}
