/*
 * Base for proxy streams that stand in for a real media stream: subclasses keep settings and push
 * them to the real stream in UpdateStream. Each reported settings change raises StreamChanged with
 * a new counter value. ProcessStreamChanged applies the settings only when the state it receives
 * matches the latest counter, so stale notifications are dropped. Most IMediaStream members return
 * fixed placeholder values.
 */
using System;
using System.Collections;
using Syravex.Logging;

namespace Syravex.MediaPlayer
{
    internal abstract class ProxyMediaStream : IMediaStream, IMediaStreamDebugging
    {
        private IMediaSource m_mediaSource;
        protected object m_syncObject = new object();
        public abstract void UpdateStream(IMediaStream msReal);
        /// <summary>
        /// Seeded from GetHashCode and incremented on each reported change. Example: with a seed of
        /// 100, two changes send 101 and then 102; a ProcessStreamChanged carrying 101 is ignored
        /// and one carrying 102 is applied.
        /// </summary>
        long m_streamChangeCounter;

        public event StreamChangedDelegate StreamChanged;

        protected void ReportStreamChanged()
        {
            // The counter only advances when a handler is attached, and exceptions thrown by
            // handlers are swallowed so that a setter never fails because of a subscriber.
            if (StreamChanged != null)
                try { StreamChanged(this, ++m_streamChangeCounter); }
                catch { }
        }

        public bool StillRelevant(object asyncState)
        {
            // A null state always counts as current; otherwise it is unboxed as a long, so callers
            // pass back exactly the value they got from StreamChanged.
            if (asyncState == null || ((long)asyncState == m_streamChangeCounter))
                return true;

            ExtendedLogWrapper.s_UtilsLogger.Warn("ProxyMediaStream.ProcessStreamChanged({0}) != {1}",
                m_streamChangeCounter.ToString(), asyncState.ToString());
            
            return false;
        }

        public void ProcessStreamChanged(IMediaStream msReal, object state)
        {
            lock (m_syncObject)
                if (StillRelevant(state))
                    UpdateStream(msReal);
        }

        public ProxyMediaStream(IMediaSource mediaSource)
        {
            m_mediaSource = mediaSource;
            m_streamChangeCounter = GetHashCode();
        }

        #region IMediaStream Members

        public TimeSpan Duration
        {
            get { return TimeSpan.FromTicks((long)0); }
        }

        public DateTime EndTime
        {
            get { return DateTime.Now; }
        }

        public string Name
        {
            get { return "ToursProxyStream"; }
        }

        public DateTime StartTime
        {
            get { return DateTime.Now; }
        }

        public Hashtable Properties
        {
            get { return null; }
        }

        public event GapEnteredDelegate GapEntered;

        public event GapLeftDelegate GapLeft;

        public DateTime EndGapTime
        {
            get { return DateTime.MinValue; }
        }

        public bool InsideGap
        {
            get { return false; }
            set { }
        }

        public bool IsComplete
        {
            get { return false; }
        }

        public TimeSpan CurrentBufferedTime
        {
            get 
            {
                //Find out what source are we wrapping behind the squares. 
                //If it is one of our internal mediasource, get its debug servce
                //- and get the amount of time the source currently buffered.
                InternalMediaSource ims = m_mediaSource as InternalMediaSource;
                // A TourMediaSource is unwrapped one level to reach its inner source; any other
                // source type, or a missing service provider, gives TimeSpan.Zero.
                if (ims == null)
                {
                    TourMediaSource tms = m_mediaSource as TourMediaSource;
                    if (tms != null)
                        ims = tms.MediaSource as InternalMediaSource;
                }

                return ims?.MediaFrameworkServiceProvider?.PlayerDiagnosticsService.CurrentBufferedTime ?? TimeSpan.Zero;
            }             
        }

        public void GetStatistics(out TimeSpan lateness, out long avgFrameDropped)
        {
            lateness = TimeSpan.Zero;
            avgFrameDropped = 0;
        }

        public object SourceInputStatistics { get { return null; } }

        public TimeSpan FirstFramePresentedTime { get { return TimeSpan.Zero; } }
        #endregion
    }
}
