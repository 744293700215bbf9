/*
 * Checks level filtering, logger naming and exception output of the global logging. It writes
 * through real loggers into a temporary rolling log file and reads the file back. The
 * configuration sets the root to WARN and one named logger to DEBUG, so each test can show both
 * what is dropped and what an inherited level lets through. It reconfigures process-wide logging,
 * so it sits in the GlobalLogging collection.
 */
using System;
using System.IO;
using Syravex.Logging.spi;
using Syravex.VideoSolutions.Diagnostics.ExceptionHandling;
using Syravex.VideoSolutions.Diagnostics.Logging;
using Xunit;

namespace Syravex.Tests.General
{
    /// <summary>
    /// The logs every part writes through: levels from a configuration file, lines in the file.
    /// </summary>
    [Collection("GlobalLogging")]
    public class LoggingTests : IDisposable
    {
        private readonly string m_folder = Path.Combine(Path.GetTempPath(), "syravex-log-" + Guid.NewGuid().ToString("N"));
        private readonly string m_logFile;

        public LoggingTests()
        {
            Directory.CreateDirectory(m_folder);
            m_logFile = Path.Combine(m_folder, "test.log");
            string config = Path.Combine(m_folder, "logging.xml");
            File.WriteAllText(config,
                "<configuration><log4net>" +
                "<appender name=\"File\" type=\"Syravex.Logging.Appender.RollingFileAppender\">" +
                "<file value=\"" + m_logFile + "\" /><maxFileSize value=\"1MB\" />" +
                "<layout type=\"Syravex.Logging.Layout.PatternLayout\"><conversionPattern value=\"%-5p %c{1} %m%n\" /></layout>" +
                "</appender>" +
                "<root><level value=\"WARN\" /><appender-ref ref=\"File\" /></root>" +
                "<logger name=\"Syravex.Tests.General.Chatty\"><level value=\"DEBUG\" /></logger>" +
                "</log4net></configuration>");
            GlobalLogManager.ConfigureLogging(config);
        }

        public void Dispose()
        {
            try { Directory.Delete(m_folder, true); } catch (IOException) { }
        }

        [Fact]
        public void Logger_WritesAtAndAboveItsLevel_AndNothingBelow()
        {
            // The logger is named after the calling class, so its lines show LoggingTests.
            IExtendedLog log = GlobalLogManager.GetClassLogger();
            // A child of the Chatty logger inherits its DEBUG level and prints as Child.
            IExtendedLog chatty = GlobalLogManager.GetLogger("Syravex.Tests.General.Chatty.Child");
            bool built = false;

            log.Info("info-line");
            // The message factory must not run while Debug is disabled, so built stays false.
            log.SystemLogger.Debug(() => { built = true; return "debug-line"; });
            log.Warn("warn-line");
            // The exception's type and message are written with the line.
            log.SystemLogger.Error("error-line", new InvalidOperationException("boom"));
            chatty.Debug("chatty-debug");

            string text = File.ReadAllText(m_logFile);
            Assert.False(log.IsInfoEnabled);
            Assert.False(built);
            Assert.DoesNotContain("info-line", text);
            Assert.DoesNotContain("debug-line", text);
            Assert.Contains("WARN  LoggingTests warn-line", text);
            Assert.Contains("ERROR LoggingTests error-line", text);
            Assert.Contains("InvalidOperationException: boom", text);
            Assert.Contains("DEBUG Child chatty-debug", text);
        }

        [Fact]
        public void ExceptionManager_PublishesAtItsLevel_ThroughTheSameLogs()
        {
            // Published without a level, it goes out as ERROR under the ExceptionManager logger.
            // The DEBUG one falls below the root WARN and is dropped.
            ExceptionManager.PublishNow(new ArgumentException("bad-arg"), "while testing");
            ExceptionManager.PublishNow(new ArgumentException("quiet"), "debug only", Level.DEBUG);

            string text = File.ReadAllText(m_logFile);
            Assert.Contains("ERROR ExceptionManager while testing", text);
            Assert.Contains("ArgumentException: bad-arg", text);
            Assert.DoesNotContain("quiet", text);
        }

        [Fact]
        public void ConfigureLogging_RejectsAnUnknownLevel_AndKeepsTheCurrentSetup()
        {
            string bad = Path.Combine(m_folder, "bad.xml");
            // LOUD is not a known level.
            File.WriteAllText(bad, "<log4net><root><level value=\"LOUD\" /></root></log4net>");

            // The failing load must leave the earlier setup in place, so a warning still reaches
            // the same file.
            Assert.Throws<FormatException>(() => GlobalLogManager.ConfigureLogging(bad));
            GlobalLogManager.GetClassLogger().Warn("still-configured");

            Assert.Contains("still-configured", File.ReadAllText(m_logFile));
        }
    }
}
