using System;
using System.Collections;
using Syravex.Diagnostics;

namespace Syravex.MediaPlayer
{
    /// <summary>
    /// One stream (video, audio...) of a loaded media source. Its times are the source's; its
    /// gaps are reported by the source's graph.
    /// </summary>
    internal abstract class MediaStream : IMediaStream, IMediaStreamDebugging
    {
        /// <summary>
        /// The source the stream belongs to; null once the stream is unloaded.
        /// </summary>
        protected InternalMediaSource m_mediaSource;
        private readonly MediaSource m_source;
        private readonly string m_name;
        private readonly Hashtable m_properties = new Hashtable();
        private DateTime m_endGapTime = DateTime.MinValue;
        private bool m_insideGap;

        protected MediaStream(string name, MediaSource mediaSource)
        {
            m_name = name;
            m_source = mediaSource;
            m_mediaSource = mediaSource;
            ContextId = ContextIdGenerator.New;
        }

        /// <summary>
        /// Ties the stream's traces together.
        /// </summary>
        public uint ContextId { get; }

        public string Name
        {
            get { return m_name; }
        }

        public DateTime StartTime
        {
            get { return m_source.StartTime; }
        }

        public DateTime EndTime
        {
            get { return m_source.EndTime; }
        }

        public TimeSpan Duration
        {
            get { return EndTime - StartTime; }
        }

        public Hashtable Properties
        {
            get { return m_properties; }
        }

        public event GapEnteredDelegate GapEntered;

        public event GapLeftDelegate GapLeft;

        public DateTime EndGapTime
        {
            get { return m_endGapTime; }
        }

        public bool InsideGap
        {
            get { return m_insideGap; }
        }

        public bool IsComplete
        {
            get { return m_source.IsCompleted; }
        }

        /// <summary>
        /// The graph entered a gap (no media) that ends at endGap.
        /// </summary>
        internal void OnGapEntered(DateTime endGap)
        {
            m_endGapTime = endGap;
            m_insideGap = true;
            GapEntered?.Invoke(this, endGap);
        }

        /// <summary>
        /// The graph left the gap.
        /// </summary>
        internal void OnGapLeft()
        {
            m_insideGap = false;
            GapLeft?.Invoke(this);
        }

        /// <summary>
        /// How full the stream's buffer is, in percent.
        /// </summary>
        internal abstract double CalcBufferFullness();

        /// <summary>
        /// Detaches the stream from its source.
        /// </summary>
        internal virtual void Unload()
        {
            m_mediaSource = null;
        }

        #region IMediaStreamDebugging

        public TimeSpan CurrentBufferedTime
        {
            get { return m_mediaSource?.MediaFrameworkServiceProvider?.PlayerDiagnosticsService?.CurrentBufferedTime ?? TimeSpan.Zero; }
        }

        public void GetStatistics(out TimeSpan lateness, out long avgFrameDropped)
        {
            lateness = TimeSpan.Zero;
            avgFrameDropped = 0;
        }

        public object SourceInputStatistics
        {
            get { return null; }
        }

        public TimeSpan FirstFramePresentedTime
        {
            get { return m_mediaSource?.MediaFrameworkServiceProvider?.PlayerVideoPresenterService?.FirstFramePresentedTime ?? TimeSpan.Zero; }
        }

        #endregion
    }
}
