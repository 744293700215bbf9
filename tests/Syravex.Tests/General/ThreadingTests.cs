/*
 * Checks how the operation tracker limits, counts and blocks concurrent work. It also checks that
 * the process exit watcher raises its event when a watched process dies. The watcher test starts a
 * real sleep process, so it needs a sleep command on the path.
 */
using System;
using System.Diagnostics;
using System.Threading;
using Syravex.Diagnostics;
using Syravex.VideoSolutions.General.Exceptions;
using Syravex.VideoSolutions.General.Threading;
using Xunit;

namespace Syravex.Tests.General
{
    /// <summary>Operation counting of the servers, and watching a process for its exit.</summary>
    public class ThreadingTests
    {
        [Fact]
        public void TrackerAnswersBusyPastItsLimitAndBlocksWhenAsked()
        {
            // Allows at most one running operation.
            ConcurrentOperationsTracker tracker = new ConcurrentOperationsTracker(1);
            IDisposable first = tracker.StartOperation();
            Assert.Throws<ServerBusyException>(() => tracker.StartOperation());
            first.Dispose();
            // Disposing the same handle twice is tolerated, and a new operation can still start
            // afterwards.
            first.Dispose();
            tracker.StartOperation().Dispose();

            InvalidOperationException closing = new InvalidOperationException("closing");
            IDisposable running = tracker.StartOperation();
            // The running operation ends on a pool thread after 100 ms, which the wait below has
            // to outlast.
            ThreadPool.QueueUserWorkItem(_ => { Thread.Sleep(100); running.Dispose(); });
            // Waits until no operation runs, then makes every new start throw the given exception
            // instance until the returned handle is disposed.
            using (tracker.WaitAndBlockFurtherOperations(closing))
            {
                Assert.Equal(0, tracker.RunningOperations);
                Assert.Same(closing, Assert.Throws<InvalidOperationException>(() => tracker.StartOperation()));
            }
            // Disposing that handle lets operations start again.
            tracker.StartOperation().Dispose();
        }

        [Fact]
        public void WatcherTellsWhenTheProcessStops()
        {
            using (Process process = Process.Start(new ProcessStartInfo("sleep", "30") { UseShellExecute = false }))
            using (ManualResetEvent stopped = new ManualResetEvent(false))
            using (ProcessExitWatcher watcher = new ProcessExitWatcher(process.Id))
            {
                watcher.ProcessStopped += (s, e) => stopped.Set();
                // No event comes while the process is still sleeping.
                Assert.False(stopped.WaitOne(400));
                process.Kill();
                Assert.True(stopped.WaitOne(5000));
            }
        }
    }
}
