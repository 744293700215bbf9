/*
 * Checks the general helpers against a real log file. Each test instance makes its own temporary
 * folder and points global logging at a file appender there, using the pattern "%-5p %m%n". That
 * pattern pads the level to five characters, then adds a space, so WARN becomes "WARN  late" and
 * the tests can match the file text directly. Dispose removes the folder. The timer test counts
 * callback runs through an event. The configuration watcher tests run the watcher's polling loop
 * on a thread for half a second, abort it, and count the ERROR lines it logged.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using Syravex.MelroVex.Helpers;
using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.VideoSolutions.Diagnostics.Logging.Helpers;
using Syravex.VideoSolutions.Helpers;
using Syravex.VideoSolutions.Helpers.Networking;
using Xunit;

namespace Syravex.Tests.General
{
    /// <summary>
    /// The general helpers other parts call: timing logs, the named timer, the NIC questions.
    /// </summary>
    [Collection("GlobalLogging")]
    public class HelpersTests : IDisposable
    {
        /// <summary>
        /// A fresh folder per test instance, named with a 32-digit hex Guid, so tests never share a
        /// log file.
        /// </summary>
        private readonly string m_folder = Path.Combine(Path.GetTempPath(), "syravex-helpers-" + Guid.NewGuid().ToString("N"));
        private readonly string m_logFile;

        public HelpersTests()
        {
            Directory.CreateDirectory(m_folder);
            m_logFile = Path.Combine(m_folder, "test.log");
            string config = Path.Combine(m_folder, "logging.xml");
            File.WriteAllText(config,
                "<configuration><log4net>" +
                "<appender name=\"File\" type=\"Syravex.Logging.Appender.FileAppender\">" +
                "<file value=\"" + m_logFile + "\" />" +
                "<layout type=\"Syravex.Logging.Layout.PatternLayout\"><conversionPattern value=\"%-5p %m%n\" /></layout>" +
                "</appender>" +
                "<root><level value=\"INFO\" /><appender-ref ref=\"File\" /></root>" +
                "</log4net></configuration>");
            // Logging configuration is global, so each test points it at its own file. The
            // GlobalLogging collection keeps these tests from running alongside the others in that
            // collection.
            GlobalLogManager.ConfigureLogging(config);
        }

        public void Dispose()
        {
            // An IOException from the delete is swallowed, so a folder still in use may be left
            // behind.
            try { Directory.Delete(m_folder, true); } catch (IOException) { }
        }

        [Fact]
        public void ElapsedTimeLogger_PicksTheLevelByThreshold_AndAutoLoggerLogsOnDispose()
        {
            ISystemLog log = GlobalLogManager.GetLogger("Syravex.Tests.General.Timings").SystemLogger;
            ElapsedTimeLogger timings = new ElapsedTimeLogger(log, TimeSpan.FromSeconds(2), TimeSpan.FromSeconds(1), TimeSpan.FromSeconds(0.5));

            // The thresholds are 2 s, 1 s and 0.5 s. So 3 s logs ERROR, exactly 1 s still reaches
            // WARN, 0.7 s logs INFO, and 0.1 s falls under all three and logs nothing.
            timings.Log(TimeSpan.FromSeconds(3), "slow");
            timings.Log(TimeSpan.FromSeconds(1), "late");
            timings.Log(TimeSpan.FromSeconds(0.7), "noticed");
            timings.Log(TimeSpan.FromSeconds(0.1), "quick");
            // The description delegate throws. Disposing the auto logger must not let that escape,
            // and its message must not reach the log.
            using (new AutoElapsedTimeLogger(timings, () => { throw new InvalidOperationException("no desc"); }))
            {
            }

            string text = File.ReadAllText(m_logFile);
            Assert.Contains("ERROR slow took 3000 ms", text);
            Assert.Contains("WARN  late took 1000 ms", text);
            Assert.Contains("INFO  noticed took 700 ms", text);
            Assert.DoesNotContain("quick", text);
            Assert.DoesNotContain("no desc", text);
        }

        [Fact]
        public void SyravexTimer_DueTimeTracksChange_RunCallsAtOnce_DisposeStopsIt()
        {
            int calls = 0;
            using (AutoResetEvent ran = new AutoResetEvent(false))
            {
                SyravexTimer timer = new SyravexTimer(s => { Interlocked.Increment(ref calls); ran.Set(); }, null,
                    Timeout.Infinite, Timeout.Infinite, "test");
                Assert.Equal(Timeout.Infinite, timer.DueTime);

                // Run invokes the callback even though the due time is infinite.
                timer.Run();
                Assert.True(ran.WaitOne(5000));

                // DueTime then reports the new due time in milliseconds, 20 here, and the callback
                // runs once it passes.
                timer.Change(TimeSpan.FromMilliseconds(20), TimeSpan.MaxValue);
                Assert.Equal(20, timer.DueTime);
                Assert.True(ran.WaitOne(5000));

                // After Dispose the due time reads infinite again, Change returns false and no
                // further call arrives. The total stays at two: one from Run and one from the due
                // time.
                timer.Dispose();
                Assert.Equal(Timeout.Infinite, timer.DueTime);
                Assert.False(timer.Change(0, Timeout.Infinite));
                Assert.False(ran.WaitOne(200));
                Assert.Equal(2, calls);
            }
        }

        [Fact]
        public void IPHelper_BestNicForLoopbackIsLoopback_AndSubnetsAreCheckedAgainstLocalNics()
        {
            Assert.Equal("127.0.0.1", IPHelper.FindBestNIC("127.0.0.1"));
            // Two loopback addresses count as on one subnet with the local host, while an outside
            // address does not.
            Assert.True(IPHelper.AreOnSameSubnetAsLocalHost(System.Net.IPAddress.Parse("127.0.0.1"), System.Net.IPAddress.Parse("127.0.0.2")));
            Assert.False(IPHelper.AreOnSameSubnetAsLocalHost(System.Net.IPAddress.Parse("127.0.0.1"), System.Net.IPAddress.Parse("203.0.113.5")));
            // The local address list leaves out the loopback address.
            Assert.DoesNotContain(System.Net.IPAddress.Loopback, IPHelper.GetLocalIpAddresses());
        }

        [Fact]
        public void ConfigurationWatcher_NewFileWithNoSubscriber_PollsWithoutAnError()
        {
            // A null file name and no ConfigurationChanged subscriber. A new file appearing in the
            // folder must still poll without logging an error.
            ConfigurationWatcher watcher = new ConfigurationWatcher(m_folder, null);
            File.WriteAllText(Path.Combine(m_folder, "app.config"), "<configuration />");

            Assert.Equal(0, ErrorsLoggedWhilePolling(watcher));
        }

        [Fact]
        public void ConfigurationWatcher_FailingPoll_WaitsBeforeTheNextPass()
        {
            // The folder does not exist, so each pass fails. Exactly one ERROR in half a second
            // means the watcher waits after a failure rather than retrying at once.
            ConfigurationWatcher watcher = new ConfigurationWatcher(Path.Combine(m_folder, "missing"), null);

            Assert.Equal(1, ErrorsLoggedWhilePolling(watcher));
        }

        [Fact]
        public void ConfigurationWatcher_RelativeFolder_ReportsNoUnchangedFile()
        {
            File.WriteAllText(Path.Combine(m_folder, "app.config"), "<configuration />");
            // Builds a path relative to the current directory: the leading slash is dropped and
            // one "../" is added per level up to the root. From /home/u, the path /tmp/x becomes
            // ../../tmp/x.
            string relative = m_folder.TrimStart('/');
            for (string dir = Environment.CurrentDirectory; dir != "/"; dir = Path.GetDirectoryName(dir))
            {
                relative = "../" + relative;
            }
            ConfigurationWatcher watcher = new ConfigurationWatcher(relative, null);
            int changes = 0;
            watcher.ConfigurationChanged += (sender, e) => changes++;

            Assert.Equal(0, ErrorsLoggedWhilePolling(watcher));
            Assert.Equal(0, changes);
        }

        [Fact]
        public void ConfigurationWatcher_FileChangedBeforeTheFirstPoll_IsReported()
        {
            string file = Path.Combine(m_folder, "app.config");
            File.WriteAllText(file, "<configuration />");
            ConfigurationWatcher watcher = new ConfigurationWatcher(m_folder, "app.config");
            // The write time is moved a minute ahead after the watcher is built, so the first poll
            // must see the file as changed and report it once.
            File.SetLastWriteTime(file, DateTime.Now.AddMinutes(1));
            int changes = 0;
            watcher.ConfigurationChanged += (sender, e) => changes++;

            Assert.Equal(0, ErrorsLoggedWhilePolling(watcher));
            Assert.Equal(1, changes);
        }

        private int ErrorsLoggedWhilePolling(ConfigurationWatcher watcher)
        {
            // Runs the watcher's polling loop on its own thread for 500 ms, then aborts it and
            // waits up to 5 s for it to end.
            Thread poll = new Thread(watcher.DetectConfigFileChange);
            poll.Start();
            Thread.Sleep(500);
            poll.Abort();
            Assert.True(poll.Join(5000));
            // No log file means nothing was logged, counted as zero. RegexOptions.Multiline makes
            // ^ match at each line start, so only lines logged at ERROR level count.
            string text = File.Exists(m_logFile) ? File.ReadAllText(m_logFile) : "";
            return Regex.Matches(text, "^ERROR", RegexOptions.Multiline).Count;
        }
    }
}
