/*
 * Starts the agent process with a temporary configuration that holds only the grooming service. It
 * then checks on disk that the export groomer deletes export folders last written more than 60
 * minutes ago and keeps younger ones. The export folder comes from PlaybackServer.ini beside the
 * agent, and AgentStreamingTests starts and stops the agent. The first test also reads the part of
 * Agent.log written during its run to confirm that the groomer loaded.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Syravex.Tests.StreamingService;
using Syravex.VideoSolutions.Helpers;
using Xunit;

namespace Syravex.Tests.BusinessServer
{
    /// <summary>
    /// 048's export job groomer in the example agent's grooming service: it reads its folder from
    /// the playback server's settings the example ships (bin/PlaybackServer/PlaybackServer.ini) and
    /// removes the export folders older than its setting.
    /// </summary>
    public class ExportGroomerTests
    {
        /// <summary>The export folder the playback server's settings name, beside the agent.</summary>
        private static string ExportsFolder(string agentFolder)
        {
            // The ini sits two folders above the agent folder. Its two Export settings are joined
            // and resolved against the agent folder, and GetFullPath collapses the relative parts.
            var ini = new IniFile(Path.Combine(agentFolder, "..", "..", "PlaybackServer", "PlaybackServer.ini"));
            return Path.GetFullPath(Path.Combine(agentFolder,
                Path.Combine(ini.IniReadStringValue("Export", "VirtualDirectory"), ini.IniReadStringValue("Export", "ExportFileMergeDirectory"))));
        }

        /// <summary>
        /// A configuration folder for the grooming service alone, grooming every second, export
        /// folders kept an hour.
        /// </summary>
        private static string GroomingConfig()
        {
            // A unique folder for each call, so parallel or repeated runs never share
            // configuration files.
            string config = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "w33-groomer-" + Guid.NewGuid().ToString("N"))).FullName;
            File.WriteAllText(Path.Combine(config, "vvs.config"),
                "<agent unique.id='Agent_1'><services><wellknown profileFilename='Grooming.xml' /><adaptors /></services></agent>");
            // ConfiguredGroomers carries XML escaped as text, so it reaches the service as one
            // string; it sets up only the ExportJobs groomer, with its 60-minute limit.
            File.WriteAllText(Path.Combine(config, "Grooming.xml"),
                "<Profile><UniqueId>GroomingManagerService</UniqueId><Name>GroomingManagerService</Name>" +
                "<ReferenceType>Syravex.VideoSolutions.Enterprise.Services.GroomingManagerService, Syravex.VideoSolutions.Enterprise.Services</ReferenceType>" +
                "<Initialization><param name='GroomingInterval' type='System.Int32'>1</param><param name='ConfiguredGroomers'>" +
                "&lt;ConfiguredGroomers&gt;&lt;ExportJobs&gt;&lt;Property name='OlderThanNumberOfMinutes' value='60' /&gt;&lt;/ExportJobs&gt;&lt;/ConfiguredGroomers&gt;" +
                "</param></Initialization></Profile>");
            return config;
        }

        [Fact]
        public void GroomerInTheAgent_RemovesAnExportFolderOlderThanItsSetting_AndKeepsANewOne()
        {
            string agentFolder = AgentStreamingTests.AgentFolder();
            string exports = ExportsFolder(agentFolder);
            string config = GroomingConfig();
            string log = Path.Combine(agentFolder, "Agent.log");
            // Remembers the log's length, or 0 if there is none yet, so that only lines written
            // during this run are searched afterwards.
            long logStart = File.Exists(log) ? new FileInfo(log).Length : 0;

            // An empty registry: the other groomers find no site database and leave the tests' data alone.
            Process agent = AgentStreamingTests.StartAgent(Path.Combine(config, "vvs.config"), "MONO_REGISTRY_PATH", config);
            string old = Path.Combine(exports, "old-" + Guid.NewGuid().ToString("N"));
            string recent = Path.Combine(exports, "new-" + Guid.NewGuid().ToString("N"));
            try
            {
                Directory.CreateDirectory(old);
                // Ninety minutes exceeds the 60-minute setting, so this folder qualifies; the new
                // folder keeps the current time and must stay.
                Directory.SetLastWriteTime(old, DateTime.Now.AddMinutes(-90));
                Directory.CreateDirectory(recent);
                // Polls up to 100 × 100 ms for the groomer to remove the old folder.
                for (int i = 0; i < 100 && Directory.Exists(old); i++) Thread.Sleep(100);
                Assert.False(Directory.Exists(old), "the old export folder is still there");
                // Waits past at least one more one-second pass before checking that the new folder
                // was kept.
                Thread.Sleep(1500);
                Assert.True(Directory.Exists(recent), "the new export folder was removed");
            }
            finally
            {
                AgentStreamingTests.StopAgent(agent);
                if (Directory.Exists(recent)) Directory.Delete(recent, true);
                Directory.Delete(config, true);
            }

            string written;
            // FileShare.ReadWrite allows opening the log even if it is still held for writing;
            // reading starts at the length recorded before the run.
            using (var stream = new FileStream(log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                stream.Seek(logStart, SeekOrigin.Begin);
                written = new StreamReader(stream).ReadToEnd();
            }
            Assert.Contains("Groomer Export job Groomer loaded.", written);
            Assert.DoesNotContain("Could not initialise Export Groomer", written);
        }

        [Fact]
        public void GroomerAfterARestart_KeepsAnExportFolderWrittenBeforeItStarted_ThatIsYoungerThanItsSetting()
        {
            string agentFolder = AgentStreamingTests.AgentFolder();
            string exports = ExportsFolder(agentFolder);
            string config = GroomingConfig();

            // An export made ten minutes ago, before the service (re)started.
            string recent = Path.Combine(exports, "before-restart-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(recent);
            // Ten minutes is younger than the 60-minute setting, so the groomer must keep this
            // folder even though it existed before the agent started.
            Directory.SetLastWriteTime(recent, DateTime.Now.AddMinutes(-10));
            Process agent = AgentStreamingTests.StartAgent(Path.Combine(config, "vvs.config"), "MONO_REGISTRY_PATH", config);
            string old = Path.Combine(exports, "old-" + Guid.NewGuid().ToString("N"));
            try
            {
                Directory.CreateDirectory(old);
                Directory.SetLastWriteTime(old, DateTime.Now.AddMinutes(-90));
                for (int i = 0; i < 100 && Directory.Exists(old); i++) Thread.Sleep(100);
                Assert.False(Directory.Exists(old), "the groomer did not run");
                // Checked only after the old folder has gone, which shows at least one grooming
                // pass has run.
                Assert.True(Directory.Exists(recent), "the export folder made before the restart was removed");
            }
            finally
            {
                AgentStreamingTests.StopAgent(agent);
                if (Directory.Exists(recent)) Directory.Delete(recent, true);
                Directory.Delete(config, true);
            }
        }
    }
}
