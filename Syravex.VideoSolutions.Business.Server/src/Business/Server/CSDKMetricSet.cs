/*
 * Holds the client-SDK server's performance metrics and turns them into nested PropertyBag
 * snapshots. GetStatsDiagnostics collects the metric fields into one bag, with nested bags for the
 * playback, PTZ and custom-event counters. The public GetDiagnostics builds on that snapshot and
 * adds WCF query metrics and one bag per WCF session. A timer is created idle; StartMonitoring
 * arms it with a two-minute period and StopMonitoring sets both its times back to
 * Timeout.Infinite. On each tick the callback writes the stats snapshot, without the WCF data, to
 * the statistics logger through the recursive DoOutputBag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Syravex.Vms.CommonBusinessLayer;
using Syravex.VideoSolutions.Business.Server.Metrics;
using Syravex.VideoSolutions.Business.Server.WCF;
using Syravex.VideoSolutions.Collections;
using Syravex.VideoSolutions.Helpers;
using Syravex.Logging;

namespace Syravex.VideoSolutions.Business.Server
{
    /// <summary>
    /// Consolidates the set of performance monitoring metrics for the CSDK server functionality.
    /// </summary>
    internal class CSDKMetricSet
    {
        #region Members

        /// <summary>
        /// The call and event metrics below are read here through GetValue in the static
        /// GetDiagnostics helper. They become top-level entries of the stats bag, keyed by the
        /// display names passed to their constructors.
        /// </summary>
        internal readonly RateMetric CallRate = new RateMetric("ClientSDK server-side calls per second");
        internal readonly CountMetric TotalCallCount = new CountMetric("ClientSDK total server-side calls");
        internal readonly CountMetric ExecutingCallsCount = new CountMetric("ClientSDK Ongoing server-side calls");
        internal readonly MaximumMetric ConcurrentCallsMaxCount = new MaximumMetric("ClientSDK Maximum concurrent server-side calls");
        internal readonly CountMetric ExceptionCount = new CountMetric("ClientSDK Exceptions thrown back to callers");
        internal readonly CountMetric ClientSDKEventsSentCount = new CountMetric("ClientSDK Events count");
        internal readonly RateMetric ClientSDKEventsSentRate = new RateMetric("ClientSDK Events rate by second");
        internal readonly CountMetric MotionEventsSentCount = new CountMetric("ClientSDK Motion Events count");
        internal readonly RateMetric MotionEventsSentRate = new RateMetric("ClientSDK Motion Events rate by second");

        // Playback metrics
        internal readonly CountMetric PlaybackCount = new CountMetric("VM Playback current count");
        /// <summary>
        /// The current, total and maximum playback metrics are grouped under the nested "Virtual
        /// Matrix" key, not under their own names.
        /// </summary>
        internal readonly CountMetric PlaybackTotalCount = new CountMetric("VM Playback total count");
        internal readonly MaximumMetric PlaybackMaxCount = new MaximumMetric("VM Playback maximum simultaneous count");

        // PTZ metrics
        internal readonly CountMetric PtzCount = new CountMetric("PTZ Control current count");
        /// <summary>
        /// The three PTZ metrics are reported together in the nested "PTZ" bag.
        /// </summary>
        internal readonly CountMetric PtzTotalCount = new CountMetric("PTZ Control total count");
        internal readonly MaximumMetric PtzMaxCount = new MaximumMetric("PTZ Control maximum simultaneous count");

        // Custom event metrics
        internal readonly CountMetric CustomEventCount = new CountMetric("Custom events count");
        /// <summary>
        /// Reported with CustomEventCount in the nested "Custom Events" bag.
        /// </summary>
        internal readonly RateMetric CustomEventRate = new RateMetric("Custom events sent in the last minute", 60);

        /// <summary>
        /// Drives the periodic statistics dump. The constructor creates it and the monitoring
        /// control methods change its schedule.
        /// </summary>
        private SyravexTimer MonitorTimer;

        #endregion

        #region Constructor

        public CSDKMetricSet()
        {
            // Both due time and period start as Timeout.Infinite, which is the state
            // StartMonitoring looks for before it arms the two-minute schedule.
            MonitorTimer = new SyravexTimer(CSDKMetricSetMonitorThread, null,
                Timeout.Infinite, Timeout.Infinite, "CSDK_MetricSet_MonitorTimer");
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Builds the metric-only snapshot shared by the public GetDiagnostics and the monitor
        /// callback. The top level holds the nine call and event metrics, and three keyed sub-bags
        /// hold the playback, PTZ and custom-event groups.
        /// </summary>
        private PropertyBag GetStatsDiagnostics()
        {
            PropertyBag bag = GetDiagnostics(TotalCallCount, ExecutingCallsCount, ConcurrentCallsMaxCount, ExceptionCount,
                CallRate, ClientSDKEventsSentCount, ClientSDKEventsSentRate, MotionEventsSentCount, MotionEventsSentRate);
            bag.Add("Virtual Matrix", GetDiagnostics(PlaybackCount, PlaybackTotalCount, PlaybackMaxCount));
            bag.Add("PTZ", GetDiagnostics(PtzCount, PtzTotalCount, PtzMaxCount));
            bag.Add("Custom Events", GetDiagnostics(CustomEventCount, CustomEventRate));
            return bag;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Gets the diagnostic data to be logged out
        /// </summary>
        public PropertyBag GetDiagnostics()
        {
            // The stats snapshot is the base, so the WCF entries added below sit beside the metric
            // entries and the three group bags.
            PropertyBag bag = GetStatsDiagnostics();
            bag.Add("WCF Queries", PerformanceMonitoring.GetMetrics());

            // Takes one diagnostics snapshot from ContextMapper. Each of its Sessions, keyed by
            // Guid, becomes its own nested bag inside the "WCF Sessions" pool.
            WCFDiagnostics diag = ContextMapper.GetDiagnostics();
            PropertyBag pool = new PropertyBag();
            foreach (KeyValuePair<Guid, SessionDiagnostics> session in diag.Sessions)
            {
                PropertyBag sessionBag = new PropertyBag();
                sessionBag.SetDiagnosticValue("IsActive", session.Value.IsActive);
                sessionBag.SetDiagnosticValue("IsSuspended", session.Value.IsSuspended);
                sessionBag.SetDiagnosticValue("EventQueueSize", session.Value.EventQueueSize);
                sessionBag.SetDiagnosticValue("EventQueueIsProcessing", session.Value.EventQueueIsProcessing);
                sessionBag.SetDiagnosticValue("EventQueueIsSuspended", session.Value.EventQueueIsSuspended);
                // A missing WCF session id is stored as an empty string, so this key always holds
                // a string value.
                sessionBag.SetDiagnosticValue("WCFSessionID", session.Value.WCFSessionID ?? string.Empty);

                // The "Identity" sub-bag is added only when the session has an identity. Sessions
                // without one show just the six state values above.
                if (session.Value.Identity != null)
                {
                    PropertyBag identity = new PropertyBag();
                    identity.SetDiagnosticValue("ApplicationID", session.Value.Identity.ApplicationID);
                    identity.SetDiagnosticValue("ApplicationName", session.Value.Identity.ApplicationName);
                    identity.SetDiagnosticValue("ComputerName", session.Value.Identity.ComputerName);
                    identity.SetDiagnosticValue("FriendlyHostName", session.Value.Identity.FriendlyHostName);
                    identity.SetDiagnosticValue("IPAddress", session.Value.Identity.IPAddress);
                    identity.SetDiagnosticValue("IsAdministrativeSession", session.Value.Identity.IsAdministrativeSession);
                    identity.SetDiagnosticValue("IsAdministrator", session.Value.Identity.IsAdministrator);
                    identity.SetDiagnosticValue("IsAuthenticated", session.Value.Identity.IsAuthenticated);
                    identity.SetDiagnosticValue("IsSystemSession", session.Value.Identity.IsSystemSession);
                    identity.SetDiagnosticValue("SessionId", session.Value.Identity.SessionId);
                    identity.SetDiagnosticValue("Name", session.Value.Identity.Name);
                    identity.SetDiagnosticValue("UserId", session.Value.Identity.UserId);
                    sessionBag.Add("Identity", identity);
                }
                // Session keys are upper-cased Guid text, so a key printed as "3f2a...-b1" becomes
                // "3F2A...-B1" in the pool.
                pool.Add(session.Key.ToString().ToUpper(), sessionBag);
            }

            bag.Add("WCF Sessions", pool);
            return bag;
        }

        /// <summary>
        /// Turns a list of metrics into a flat bag, using each metric's name both as the key and as
        /// the description. A null array yields an empty bag, and calling it with no arguments also
        /// returns an empty bag.
        /// </summary>
        private static PropertyBag GetDiagnostics(params IMetric[] metrics)
        {
            PropertyBag bag = new PropertyBag();
            if (metrics != null)
            {
                foreach (IMetric metric in metrics)
                {
                    bag.SetDiagnosticValue(metric.Name, metric.GetValue(), metric.Name);
                }
            }
            return bag;
        }

        /// <summary>
        /// Logs a bag recursively, one log line per key, with keys sorted by the default string
        /// comparer at each level. A null bag logs nothing.
        /// </summary>
        private static void DoOutputBag(PropertyBag _bag, int _level)
        {
            if (_bag != null)
            {
                // Sorting gives a stable, readable order from one two-minute dump to the next.
                List<string> keys = _bag.Keys.Cast<string>().OrderBy(_key => _key).ToList();
                foreach (string key in keys)
                {
                    object value = _bag[key];
                    StringBuilder sbTemp = new StringBuilder();
                    // Four spaces are added per nesting level, so level 2 prefixes a key with
                    // eight spaces.
                    for (int i = 0; i < _level; ++i)
                    {
                        sbTemp.Append("    ");
                    }

                    sbTemp.Append(key);
                    // A nested bag logs its key alone as a heading, then its contents one level
                    // deeper.
                    if (value is PropertyBag)
                    {
                        BusinessLayer.StatisticsLogger.Info(sbTemp);
                        DoOutputBag((PropertyBag) value, _level + 1);
                    }
                    else
                    {
                        // A leaf is logged as key, " => ", value. For example, at level 1 a total
                        // of 5 logs as "    PTZ Control total count => 5".
                        sbTemp.Append(" => ");
                        sbTemp.Append(value);
                        BusinessLayer.StatisticsLogger.Info(sbTemp);
                    }
                }
            }
        }
        #endregion


        #region Monitoring Thread

        /// <summary>
        /// Timer callback. It ignores stateInfo, and it skips building the snapshot unless the
        /// statistics logger has Info enabled, so the metrics are not read when nothing would be
        /// logged.
        /// </summary>
        private void CSDKMetricSetMonitorThread(object stateInfo)
        {
            if (BusinessLayer.StatisticsLogger.IsInfoEnabled)
            {
                PropertyBag statsDiagnostics = GetStatsDiagnostics();
                BusinessLayer.StatisticsLogger.Info("#==============================================================================#");
                BusinessLayer.StatisticsLogger.Info("#                             ClientSDK-Stats                                  #");
                BusinessLayer.StatisticsLogger.Info("#==============================================================================#");
                // The banner lines above are written first, so level 0 keys appear directly under
                // it.
                DoOutputBag(statsDiagnostics, 0);
            }
        }
        #endregion

        #region Monitoring Control Methods

        /// <summary>
        /// Arms the timer only while its DueTime reads Timeout.Infinite, so a repeated call does
        /// not reset the schedule. When armed, the first dump is due after two minutes and then
        /// repeats every two minutes.
        /// </summary>
        public void StartMonitoring()
        {
            if (MonitorTimer.DueTime == Timeout.Infinite)
            {
                MonitorTimer.Change(TimeSpan.FromMinutes(2), TimeSpan.FromMinutes(2));
                MonitorTimer.Run();
            }
        }

        /// <summary>
        /// Puts the timer back into the Infinite state that StartMonitoring tests, so a later
        /// StartMonitoring call can arm it again.
        /// </summary>
        public void StopMonitoring()
        {
            MonitorTimer.Change(Timeout.Infinite, Timeout.Infinite);
        }

        #endregion
    }
}
