/*
 * Tests the stream controller monitor without timers or threads. Pool runs each queued work item
 * at once on the caller, and the private WatchControllers is invoked by reflection, so each invoke
 * is exactly one watch pass. Controller throws a timeout from IsReachable until Reachable is set.
 * SetFirstFailure writes each watched entry's FirstFailedCall, which moves the start of a failure
 * into the past instead of waiting out the expiration period.
 */
using System;
using System.Collections;
using System.Net;
using System.Reflection;
using System.Threading;
using STP.Threading;
using Syravex.Vms.Streaming.Common;
using Syravex.Vms.Streaming.Management;
using Syravex.Vms.Streaming.Management.Common;
using Syravex.Vms.Streaming.Management.ObjectModel;
using Xunit;

namespace Syravex.Tests.Streaming
{
    /// <summary>
    /// 079's StreamControllerMonitor: its period rules, and an unreachable controller reported
    /// only once its failures outlast the expiration period.
    /// </summary>
    public class StreamControllerMonitorTests
    {
        private sealed class Controller : IStreamControllerManagement
        {
            public bool Reachable;
            public bool IsReachable() { if (!Reachable) throw new TimeoutException("no answer"); return true; }
            public void Close(ECloseReason eCloseReason) { }
            public void StreamFreed() { }
            public void ReservationCompleted(ReservationCompletedArgs args) { }
        }

        private sealed class Pool : ISmartThreadPool
        {
            public IWorkItemResult QueueWorkItem(WorkItemCallback callback) { return QueueWorkItem(callback, null); }
            public IWorkItemResult QueueWorkItem(WorkItemCallback callback, object state) { callback(state); return null; }
        }

        [Fact]
        public void Constructor_RejectsPeriodsBelowTheMinimumsOrAWatchLongerThanTheExpiration()
        {
            StreamControllerMonitor.UnreachableStreamControllerDetectedDelegate handler = id => { };
            // The cases show the rules: a watch period under 30 seconds, an expiration under 2
            // minutes, or a watch period longer than the expiration is rejected, while equal
            // periods are accepted.
            Assert.Throws<ArgumentException>(() => new StreamControllerMonitor(TimeSpan.FromSeconds(29), TimeSpan.FromMinutes(2), handler, new Pool()));
            Assert.Throws<ArgumentException>(() => new StreamControllerMonitor(TimeSpan.FromSeconds(30), TimeSpan.FromSeconds(119), handler, new Pool()));
            Assert.Throws<ArgumentException>(() => new StreamControllerMonitor(TimeSpan.FromMinutes(3), TimeSpan.FromMinutes(2), handler, new Pool()));
            new StreamControllerMonitor(TimeSpan.FromMinutes(2), TimeSpan.FromMinutes(2), handler, new Pool()).Dispose();
        }

        [Fact]
        public void Watch_ReportsAControllerOnlyAfterItsFailuresOutlastTheExpiration_AndASuccessResetsThem()
        {
            var reported = 0;
            var streamId = new StreamId(Guid.NewGuid());
            using (var monitor = new StreamControllerMonitor(TimeSpan.FromSeconds(30), TimeSpan.FromMinutes(2), id => { Assert.Equal(streamId, id); reported++; }, new Pool()))
            {
                var controller = new Controller();
                monitor.Add(new Stream(new StreamInformation(streamId, new StreamDestination(EStreamClientType.Viewer, IPAddress.Loopback)), controller));
                MethodInfo watch = typeof(StreamControllerMonitor).GetMethod("WatchControllers", BindingFlags.Instance | BindingFlags.NonPublic);

                // A fresh failure is not reported on its first pass.
                watch.Invoke(monitor, new object[] { null });
                Assert.Equal(0, reported);

                // The failures began more than the expiration period ago.
                SetFirstFailure(monitor, DateTime.UtcNow - TimeSpan.FromMinutes(3));
                // Three minutes of failure exceed the two-minute expiration, so this pass reports
                // once.
                watch.Invoke(monitor, new object[] { null });
                Assert.Equal(1, reported);

                controller.Reachable = true;
                // A reachable pass resets the failure, so the failing pass that follows starts
                // over and reports nothing.
                watch.Invoke(monitor, new object[] { null });
                controller.Reachable = false;
                watch.Invoke(monitor, new object[] { null });
                Assert.Equal(1, reported);

                monitor.Remove(streamId);
                // After Remove the dictionary holds no entry, so this touches nothing, and the
                // next pass finds nothing to report.
                SetFirstFailure(monitor, null);
                watch.Invoke(monitor, new object[] { null });
                Assert.Equal(1, reported);
            }
        }

        private static void SetFirstFailure(StreamControllerMonitor monitor, DateTime? when)
        {
            // The dictionary and its values' FirstFailedCall are found by name, so renaming either
            // in the monitor breaks this helper only at run time.
            var watched = (IDictionary)typeof(StreamControllerMonitor).GetField("m_watchedControllers", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(monitor);
            foreach (object info in watched.Values)
            {
                info.GetType().GetField("FirstFailedCall").SetValue(info, when);
            }
        }
    }
}
