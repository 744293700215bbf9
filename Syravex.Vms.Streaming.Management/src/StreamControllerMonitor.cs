/*
 * Watches a set of stream controllers by calling IsReachable on each one at intervals, and reports
 * any controller whose calls have kept failing for longer than an expiration period. Add and
 * Remove share a lock-guarded dictionary, keyed by stream id, with the timer callback. On each
 * tick, WatchControllers copies the dictionary and probes every entry through
 * IsStreamControllerReachable. That method records when the current run of failures began and how
 * many failures it holds, then asks IsExpired whether the run has lasted too long. Expired
 * controllers are passed to the caller's delegate on a separate thread pool, so the probing loop
 * does not wait for the handler to run.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using STP.Threading;
using Syravex.Vms.Streaming.Common;
using Syravex.Vms.Streaming.Management.Common;
using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.VideoSolutions.Helpers;
using Syravex.Vms.Streaming.Management.ObjectModel;

namespace Syravex.Vms.Streaming.Management
{
    /// <summary>
    /// This class provides a StreamController monitoring capability. It detects unexpected shutdowns and failures of StreamControllers --> possibly due to deadlock in cases like
    /// <para>  - X509 certificate validation</para>
    /// <para>  - various waits (SemaphoreSlim, Task.wait,...)</para>
    /// <para>Every WatchPeriod it inspects state of all watched StreamControllers using IsReachable call.</para>
    /// <para>If the IsReachable call statys unreachable for entire ExpirationPeriod then UnreachableStreamControllerDetectedDelegate is invoked to allow taking some action.</para>
    /// </summary>
    internal class StreamControllerMonitor : IDisposable
    {
        private static readonly IExtendedLog SLogger = GlobalLogManager.GetClassLogger();

        /// <summary>
        /// Lower bounds that the constructor enforces on the two periods it is given.
        /// </summary>
        private static readonly TimeSpan MinimumWatchPeriod = TimeSpan.FromSeconds(30);
        private static readonly TimeSpan MinimumExpirationPeriod = TimeSpan.FromMinutes(2);

        /// <summary>
        /// How often to inspect (call IsReachable) on watched controllers.
        /// </summary>
        private TimeSpan WatchPeriod { get; set; }

        /// <summary>
        /// How long IsReachable calls should return errors before watched controller declared unreachable and <see cref="UnreachableStreamControllerDetectedDelegate"/> is invoked.
        /// </summary>
        private TimeSpan ExpirationPeriod { get; set; }

        private bool Disposed { get; set; }

        private readonly SyravexTimer m_watchTimer;
        private readonly ISmartThreadPool m_notificationsThreadPool;
        private readonly UnreachableStreamControllerDetectedDelegate m_unreachableStreamControllerDetectedHandler;

        /// <summary>
        /// Holds one entry per stream id. Every read or write from Add, Remove and the snapshot in
        /// WatchControllers is wrapped in m_watchedControllersLock.
        /// </summary>
        private readonly Dictionary<StreamId, StreamControllerInfo> m_watchedControllers = new Dictionary<StreamId, StreamControllerInfo>();
        private readonly object m_watchedControllersLock = new object();

        /// <summary>
        /// A single instance, restarted for each probe, that times one IsReachable call at a time.
        /// </summary>
        private readonly Stopwatch m_stopWatch = new Stopwatch();

        /// <summary>
        /// Mutable per-controller failure state, updated only by IsStreamControllerReachable.
        /// </summary>
        private class StreamControllerInfo
        {
            /// <summary>
            /// UTC time of the first failure in the current run of consecutive failures; it is null
            /// after a successful call and before the first probe.
            /// </summary>
            public DateTime? FirstFailedCall;
            /// <summary>
            /// Consecutive failures in the current run. It is reset to zero on success and appears
            /// only in log messages.
            /// </summary>
            public uint IsReachableFailureCount;
            public StreamInformation StreamInformation { get; set; }
            public IStreamControllerManagement StreamController { get; set; }
        }

        public delegate void UnreachableStreamControllerDetectedDelegate(StreamId streamId);

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="watchPeriod">How often to inspect (call IsReachable) on watched controllers.</param>
        /// <param name="expirationPeriod">How long IsReachable calls should return errors before watched controller declared unreachable and <see cref="unreachableStreamControllerHandler"/> is invoked.</param>
        /// <param name="unreachableStreamControllerHandler">Handler to invoke when a watched controller is declared unreachable.</param>
        /// <param name="notificationsThreadpool">Used to invoke the <see cref="unreachableStreamControllerHandler"/>.</param>
        public StreamControllerMonitor(TimeSpan watchPeriod, TimeSpan expirationPeriod, UnreachableStreamControllerDetectedDelegate unreachableStreamControllerHandler, ISmartThreadPool notificationsThreadpool)
        {
            // Checks run in order, so for example watchPeriod=45s with expirationPeriod=60s passes
            // the first check and fails the second one.
            if (watchPeriod < MinimumWatchPeriod)
            {
                throw new ArgumentException("Watch period must be at least 30 seconds.", "watchPeriod");
            }

            if (expirationPeriod < MinimumExpirationPeriod)
            {
                throw new ArgumentException("Expiration period must be at least 2 minutes.", "expirationPeriod");
            }

            // Equal periods are accepted, because only a watch period strictly larger than the
            // expiration period is rejected.
            if (watchPeriod > expirationPeriod)
            {
                throw new ArgumentException("Watch period must be smaller than expiration period; ideally it should even be at least 2 times smaller.");
            }

            if (unreachableStreamControllerHandler == null)
            {
                throw new ArgumentNullException("unreachableStreamControllerHandler");
            }

            if (notificationsThreadpool == null)
            {
                throw new ArgumentNullException("notificationsThreadpool");
            }

            WatchPeriod = watchPeriod;
            ExpirationPeriod = expirationPeriod;

            m_unreachableStreamControllerDetectedHandler = unreachableStreamControllerHandler;
            m_notificationsThreadPool = notificationsThreadpool;

            InfoLog(null, "Starting monitoring timer, watchPeriod={0}, expirationPeriod={1}", WatchPeriod, ExpirationPeriod);
            // The first pass is due after one WatchPeriod. The period of TimeSpan.MaxValue,
            // together with the Change call at the end of each pass, means the next pass is
            // scheduled only after the current one finishes.
            m_watchTimer = new SyravexTimer(WatchControllers, null, WatchPeriod, TimeSpan.MaxValue, "StreamControllerMonitor_WatchControllers");
        }

        #endregion Constructor

        #region Dispose

        /// <summary>
        /// Dispose of object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose of the object.
        /// </summary>
        /// <param name="disposing">True if explicitly being disposed of. False if being finalized.</param>
        protected virtual void Dispose(bool disposing)
        {
            try
            {
                if (Disposed == false)
                {
                    // The flag is set before the cleanup runs, so a second Dispose does nothing.
                    // From then on, Add and Remove throw ObjectDisposedException.
                    Disposed = true;

                    if (disposing == true)
                    {
                        m_watchTimer.Dispose();
                        m_watchedControllers.Clear();
                    }
                }
            }
            catch (Exception e)
            {
                SLogger.SystemLogger.Error("Dispose failed due to ex=" + e);
            }
        }

        #endregion Dispose

        /// <summary>
        /// Adds the stream controller of the given stream.
        /// </summary>
        /// <param name="stream">Stream that belongs to a controller to add.</param>
        public void Add(Stream stream)
        {
            if (Disposed)
            {
                throw new ObjectDisposedException("StreamControllerMonitor");
            }

            // A fresh info object starts with no failure history, so adding a stream again resets
            // its failure run.
            var sci = new StreamControllerInfo
            {
                StreamInformation = stream.StreamInformation,
                StreamController = stream.StreamController
            };

            lock (m_watchedControllersLock)
            {
                // The indexer replaces any existing entry with the same id instead of throwing as
                // Dictionary.Add would.
                m_watchedControllers[sci.StreamInformation.Id] = sci;
            }

            DebugLog(sci.StreamInformation, "Start monitoring stream controller.");
        }

        /// <summary>
        /// Removes the stream controller of the given stream.
        /// </summary>
        /// <param name="streamId">Id of the stream whose controller to remove.</param>
        public void Remove(StreamId streamId)
        {
            if (Disposed)
            {
                throw new ObjectDisposedException("StreamControllerMonitor");
            }

            StreamControllerInfo sci;
            lock (m_watchedControllersLock)
            {
                // An id that is not being watched is only logged, not treated as an error.
                if (!m_watchedControllers.TryGetValue(streamId, out sci))
                {
                    DebugLog(null, "Remove: No item found for streamId=" + streamId);
                    return;
                }

                m_watchedControllers.Remove(streamId);
            }

            DebugLog(sci.StreamInformation, "Stop monitoring stream controller.");
        }

        /// <summary>
        /// Called back by <see cref="m_watchTimer"/> to check reachability of watched controllers. 
        /// </summary>
        /// <param name="context">Not used.</param>
        private void WatchControllers(object context)
        {
            try
            {
                // Returns early when nothing is watched, skipping the lock and the array
                // allocation.
                int count = m_watchedControllers.Count;
                if (count == 0)
                {
                    return;
                }

                StreamControllerInfo[] sciArray;
                lock (m_watchedControllersLock)
                {
                    // The entries are copied under the lock so that the probes, which may be slow,
                    // run without holding it. A controller removed during a pass can therefore
                    // still be probed in that pass.
                    sciArray = new StreamControllerInfo[m_watchedControllers.Count];
                    m_watchedControllers.Values.CopyTo(sciArray, 0);
                }

                foreach (var sci in sciArray)
                {
                    var reachable = IsStreamControllerReachable(sci);

                    if (!reachable)
                    {
                        // Nothing resets FirstFailedCall except a successful call. A controller
                        // that stays expired is therefore reported again on every pass, so the
                        // handler can be called repeatedly for the same stream.
                        AsyncInvokeUnreachableStreamControllerDetected(sci.StreamInformation);
                    }
                }
            }
            finally
            {
                // Re-arming in finally keeps monitoring alive even if a pass throws partway
                // through.
                m_watchTimer.Change(WatchPeriod, TimeSpan.MaxValue);
            }
        }

        /// <summary>
        /// Checks if the given stream controller is reachable.
        /// </summary>
        /// <param name="sci">The controller to check.</param>
        /// <returns></returns>
        private bool IsStreamControllerReachable(StreamControllerInfo sci)
        {
            // Returns true on success and also on failures that are still within ExpirationPeriod.
            // It returns false only once the current failure run is older than ExpirationPeriod.
            try
            {
                DebugLog(sci.StreamInformation, "Calling IsReachable on controller.");
                m_stopWatch.Restart();

                sci.StreamController.IsReachable();
                // A single success clears the whole failure run.
                sci.FirstFailedCall = null;
                sci.IsReachableFailureCount = 0;

                return true;
            }
            catch (Exception e)
            {
                // Only the first failure of a run sets the timestamp, so the age is measured from
                // the start of the run.
                if (sci.FirstFailedCall == null)
                {
                    sci.FirstFailedCall = DateTime.UtcNow;
                }

                sci.IsReachableFailureCount++;
                InfoLog(sci.StreamInformation, "Call to stream controller's IsReachable failed (count={0}) due to ex={1}; {2}", sci.IsReachableFailureCount, e.GetType().Name, e.Message);

                // Example with watchPeriod=30s and expirationPeriod=2min: if the first failure is
                // at t=0, the failures at t=30s to t=120s are only logged, because 120s is not
                // greater than 2min. The failure at about t=150s returns false, and the actual
                // times drift by how long each pass takes.
                if (IsExpired(sci))
                {
                    WarnLog(sci.StreamInformation, "Stream controller is declared unreachable, failureCount={0} expirationPeriod={1}.", sci.IsReachableFailureCount, ExpirationPeriod);

                    return false;
                }

                return true;
            }
            finally
            {
                m_stopWatch.Stop();

                // Each probe is timed on its own, and calls slower than 10 seconds are logged as a
                // warning whether they succeeded or failed.
                if (m_stopWatch.Elapsed > TimeSpan.FromSeconds(10))
                {
                    WarnLog(sci.StreamInformation, "IsReachable check took {0} seconds", m_stopWatch.Elapsed.TotalSeconds);
                }
            }
        }

        private bool IsExpired(StreamControllerInfo sci)
        {
            DateTime utcNow = DateTime.UtcNow;
            // If FirstFailedCall is null, the lifted subtraction yields null and the comparison
            // below is false. The test is strictly greater than, so a run exactly ExpirationPeriod
            // old has not expired.
            TimeSpan? howLong = utcNow - sci.FirstFailedCall;
            TimeSpan expirationPeriod = ExpirationPeriod;

            return howLong > expirationPeriod;
        }

        /// <summary>
        /// Asynchronously invokes the <see cref="m_unreachableStreamControllerDetectedHandler"/> delegate.
        /// </summary>
        /// <param name="streamInformation">The stream ID to pass to the delegate.</param>
        private void AsyncInvokeUnreachableStreamControllerDetected(StreamInformation streamInformation)
        {
            // The StreamInformation is passed as the work item state and unpacked in
            // InvokeUnreachableStreamControllerDetected.
            m_notificationsThreadPool.QueueWorkItem(InvokeUnreachableStreamControllerDetected, streamInformation);
        }

        private object InvokeUnreachableStreamControllerDetected(object state)
        {
            // State of any other type is ignored and the handler is not called.
            StreamInformation streamInformation = state as StreamInformation;
            if (streamInformation == null)
            {
                return null;
            }

            try
            {
                DebugLog(streamInformation, "--> InvokeUnreachableStreamControllerDetected");
                // The handler receives only the stream id, not the controller or its failure
                // history.
                m_unreachableStreamControllerDetectedHandler(streamInformation.Id);
                DebugLog(streamInformation, "<-- InvokeUnreachableStreamControllerDetected");
            }
            catch (Exception e)
            {
                // Exceptions from the handler are logged here as warnings instead of propagating
                // into the thread pool.
                WarnLog(streamInformation, "InvokeUnreachableStreamControllerDetected: delegate threw ex=" + e);
            }

            return null;
        }

        #region Logging
        
        /// <summary>
        /// Every message tied to a stream is prefixed with its id and its destination.
        /// </summary>
        const string LogPrefixFormat = "[SI={0} CT={1}] ";
        
        private static string GetPrefix(StreamInformation streamInformation)
        {
            // A null StreamInformation gives an empty prefix, which is used for messages not tied
            // to one stream.
            if (streamInformation != null)
            {
                return string.Format(LogPrefixFormat, streamInformation.Id, streamInformation.Destination.ToString("client", null));
            }

            return "";
        }

        private static void DebugLog(StreamInformation streamInformation, string format, params object[] args)
        {
            // Checking the level first skips the formatting work when debug output is off. The
            // other level helpers follow the same pattern.
            if (SLogger.SystemLogger.IsDebugEnabled)
            {
                SLogger.SystemLogger.Debug(GetPrefix(streamInformation) + string.Format(format, args));
            }
        }

        private static void InfoLog(StreamInformation streamInformation, string format, params object[] args)
        {
            if (SLogger.SystemLogger.IsInfoEnabled)
            {
                SLogger.SystemLogger.Info(GetPrefix(streamInformation) + string.Format(format, args));
            }
        }

        private static void WarnLog(StreamInformation streamInformation, string format, params object[] args)
        {
            if (SLogger.SystemLogger.IsWarnEnabled)
            {
                SLogger.SystemLogger.Warn(GetPrefix(streamInformation) + string.Format(format, args));
            }
        }

        /// <summary>
        /// Error-level variant with the same prefix and level check.
        /// </summary>
        private static void ErrorLog(StreamInformation streamInformation, string format, params object[] args)
        {
            if (SLogger.SystemLogger.IsErrorEnabled)
            {
                SLogger.SystemLogger.Error(GetPrefix(streamInformation) + string.Format(format, args));
            }
        }

        #endregion Logging
    }
}
