// Stand-in for the DirectShow helper library (Syravex.DirectShow): the filter graph and the
// standard DirectShow interfaces the media player calls. DirectShow is a Windows renderer that
// cannot be had here, so the graph below draws and decodes nothing: it accepts the graph calls,
// keeps its filters, its run/pause/stop state and its stream clock (which advances at the graph's
// rate while it runs), and raises the graph events (completion, step) the player waits for.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;

namespace Syravex.DirectShow
{
    /// <summary>State of a filter graph.</summary>
    public enum FilterState
    {
        State_Stopped = 0,
        State_Paused = 1,
        State_Running = 2,
    }

    /// <summary>A filter of a graph.</summary>
    public interface IBaseFilter
    {
    }

    /// <summary>Volume and balance of an audio renderer (DirectShow units: 1/100 dB, -10000..10000).</summary>
    public interface IBasicAudio
    {
        int put_Volume(int lVolume);
        int get_Volume(out int plVolume);
        int put_Balance(int lBalance);
        int get_Balance(out int plBalance);
    }

    /// <summary>A clock that reports the time in 100 ns units.</summary>
    public interface IReferenceClock
    {
        int GetTime(out long pTime);
    }

    /// <summary>Adjusts a clock by a delta in 100 ns units.</summary>
    public interface IAMClockAdjust
    {
        int SetClockDelta(long rtDelta);
    }

    /// <summary>Steps a paused graph frame by frame.</summary>
    public interface IVideoFrameStep
    {
        int Step(int dwFrames, object pStepObject);
        int CanStep(int bMultiple, object pStepObject);
        int CancelStep();
    }

    /// <summary>Delivery statistics of a video renderer.</summary>
    public interface IQualProp
    {
        int get_FramesDroppedInRenderer(out int pcFrames);
        int get_FramesDrawn(out int pcFramesDrawn);
        int get_AvgFrameRate(out int piAvgFrameRate);
        int get_Jitter(out int iJitter);
        int get_AvgSyncOffset(out int piAvg);
        int get_DevSyncOffset(out int piDev);
    }

    /// <summary>The statistics an audio renderer reports through <see cref="IAMAudioRendererStats"/>.</summary>
    public enum AMAudioRendererStatsParam
    {
        /// <summary>How often the audio broke (ran dry).</summary>
        AM_AUDREND_STAT_PARAM_BREAK_COUNT = 1,
        /// <summary>How full the renderer's buffer is, in percent.</summary>
        AM_AUDREND_STAT_PARAM_BUFFERFULLNESS = 3,
    }

    /// <summary>Statistics of an audio renderer.</summary>
    public interface IAMAudioRendererStats
    {
        int GetStatParam(AMAudioRendererStatsParam dwParam, out int pdwParam1, out int pdwParam2);
    }

    /// <summary>COM reference helpers.</summary>
    public static class DsUtils
    {
        /// <summary>Releases a COM object (nothing to do for a managed one); returns the count left.</summary>
        public static int ReleaseCom(object obj)
        {
            return ReleaseCom(obj, 0);
        }

        /// <summary>Releases a COM object; supposedRefCount is what the caller expects to remain.</summary>
        public static int ReleaseCom(object obj, int supposedRefCount)
        {
            if (obj != null && Marshal.IsComObject(obj))
                return Marshal.ReleaseComObject(obj);
            return 0;
        }
    }

    /// <summary>Text of DirectShow HRESULTs.</summary>
    public static class DsError
    {
        /// <summary>The text of a failure code, or null when none is known.</summary>
        public static string GetErrorText(int hr)
        {
            string text = new System.ComponentModel.Win32Exception(hr).Message;
            return string.IsNullOrEmpty(text) ? null : text;
        }

        /// <summary>Looks at an exception a filter call threw; it is left to the caller's logging.</summary>
        public static void ExamineException(Exception e)
        {
            Debug.WriteLine(e);
        }
    }

    /// <summary>A graph event: its code and two parameters.</summary>
    public delegate void GraphEventDelegate(int eventCode, int param1, int param2);

    /// <summary>
    /// A filter graph: its filters, its state and its stream clock. Position is the stream time in
    /// 100 ns units; it advances at Rate while the graph runs and stops at Duration (then the graph
    /// raises EC_COMPLETE once).
    /// </summary>
    public class Graph : IDisposable
    {
        /// <summary>The graph reached the end of its media.</summary>
        public const int EC_COMPLETE = 0x01;

        private readonly List<KeyValuePair<string, object>> m_filters = new List<KeyValuePair<string, object>>();
        private readonly object m_lock = new object();
        private readonly Stopwatch m_clock = new Stopwatch();
        private readonly Timer m_endWatch;
        private FilterState m_state = FilterState.State_Stopped;
        private long m_positionAtStart;
        private double m_rate = 1.0;
        private bool m_completeSent;
        private bool m_disposed;

        public Graph()
        {
            m_endWatch = new Timer(CheckEnd, null, Timeout.Infinite, Timeout.Infinite);
        }

        /// <summary>Raised for every event the graph (or a filter through Notify) posts.</summary>
        public event GraphEventDelegate GraphEvent;

        /// <summary>Length of the media in 100 ns units; 0 for a live (endless) source.</summary>
        public long Duration { get; set; }

        /// <summary>The filters added, in order.</summary>
        public IList<object> Filters
        {
            get { lock (m_lock) return m_filters.ConvertAll(f => f.Value); }
        }

        /// <summary>Adds a filter under a name.</summary>
        public void AddFilter(object filter, string name)
        {
            lock (m_lock)
                m_filters.Add(new KeyValuePair<string, object>(name, filter));
        }

        /// <summary>Removes a filter.</summary>
        public void RemoveFilter(object filter)
        {
            lock (m_lock)
                m_filters.RemoveAll(f => ReferenceEquals(f.Value, filter));
        }

        /// <summary>The first filter that implements T, or default.</summary>
        public T FindInterface<T>()
        {
            lock (m_lock)
                foreach (var f in m_filters)
                    if (f.Value is T)
                        return (T)f.Value;
            return default(T);
        }

        /// <summary>The graph's state.</summary>
        public FilterState State
        {
            get { lock (m_lock) return m_state; }
        }

        /// <summary>Starts (or resumes) the graph.</summary>
        public virtual void Run()
        {
            lock (m_lock)
            {
                CheckNotDisposed();
                if (m_state == FilterState.State_Running)
                    return;
                m_state = FilterState.State_Running;
                m_clock.Restart();
                m_endWatch.Change(50, 50);
            }
        }

        /// <summary>Pauses the graph, keeping its position.</summary>
        public virtual void Pause()
        {
            lock (m_lock)
            {
                CheckNotDisposed();
                m_positionAtStart = CurrentPosition;
                m_clock.Reset();
                m_state = FilterState.State_Paused;
                m_endWatch.Change(Timeout.Infinite, Timeout.Infinite);
            }
        }

        /// <summary>Stops the graph, keeping its position.</summary>
        public virtual void Stop()
        {
            lock (m_lock)
            {
                if (m_disposed)
                    return;
                m_positionAtStart = CurrentPosition;
                m_clock.Reset();
                m_state = FilterState.State_Stopped;
                m_endWatch.Change(Timeout.Infinite, Timeout.Infinite);
            }
        }

        /// <summary>Stream time in 100 ns units.</summary>
        public long CurrentPosition
        {
            get
            {
                lock (m_lock)
                {
                    long position = m_positionAtStart;
                    if (m_state == FilterState.State_Running)
                        position += (long)(m_clock.Elapsed.Ticks * m_rate);
                    if (Duration > 0)
                        position = Math.Max(0, Math.Min(position, Duration));
                    return position;
                }
            }
            set
            {
                lock (m_lock)
                {
                    m_positionAtStart = Duration > 0 ? Math.Max(0, Math.Min(value, Duration)) : value;
                    m_completeSent = false;
                    if (m_state == FilterState.State_Running)
                        m_clock.Restart();
                }
            }
        }

        /// <summary>Playback rate (negative plays backwards).</summary>
        public double Rate
        {
            get { lock (m_lock) return m_rate; }
            set
            {
                lock (m_lock)
                {
                    m_positionAtStart = CurrentPosition;
                    if (m_state == FilterState.State_Running)
                        m_clock.Restart();
                    m_rate = value;
                }
            }
        }

        /// <summary>Posts an event to the graph's listeners.</summary>
        public void Notify(int eventCode, int param1, int param2)
        {
            GraphEvent?.Invoke(eventCode, param1, param2);
        }

        private void CheckEnd(object state)
        {
            bool send = false;
            lock (m_lock)
            {
                if (m_disposed || m_state != FilterState.State_Running || Duration <= 0 || m_completeSent)
                    return;
                long position = CurrentPosition;
                if ((m_rate > 0 && position >= Duration) || (m_rate < 0 && position <= 0))
                {
                    m_completeSent = true;
                    send = true;
                }
            }
            if (send)
                Notify(EC_COMPLETE, 0, 0);
        }

        private void CheckNotDisposed()
        {
            if (m_disposed)
                throw new ObjectDisposedException("Graph");
        }

        public void Dispose()
        {
            lock (m_lock)
            {
                if (m_disposed)
                    return;
                m_disposed = true;
                m_state = FilterState.State_Stopped;
                m_filters.Clear();
            }
            m_endWatch.Dispose();
        }
    }
}
