/*
 * Runs the setup updater's Main in a fresh temporary working folder and checks what it writes
 * there. With bootstrappers present, it expects a copy under the host name and a copy under each
 * IPv4 address, each holding a -url line for that name or address, plus a log line. With none
 * present, it expects an error box, a result of -1 and the exception in the log. The constructor
 * creates the folder and makes it current, and Dispose restores the old current directory before
 * deleting the folder.
 */
using System;
using System.IO;
using System.Net;
using System.Reflection;
using Syravex.Tests.Common;
using Xunit;

namespace Syravex.Tests.SetupUpdater
{
    public class SetupUpdaterTests : IDisposable
    {
        static readonly Type Program = Assembly.Load("SetupUpdater").GetType("SetupUpdater.Program");
        readonly string m_OldDirectory = Environment.CurrentDirectory;
        /// <summary>
        /// A new GUID per instance, and xUnit makes one instance per test, so no two tests share a
        /// folder.
        /// </summary>
        readonly string m_Folder = Path.Combine(Path.GetTempPath(), "setupupdater-" + Guid.NewGuid().ToString("N"));

        public SetupUpdaterTests()
        {
            Directory.CreateDirectory(m_Folder);
            Environment.CurrentDirectory = m_Folder;
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = m_OldDirectory;
            Directory.Delete(m_Folder, true);
        }

        [Fact]
        public void EachHostNameAndAddressGetsItsOwnConfiguredSetup()
        {
            string bootstrapper = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "setup.exe");
            // Both names are copies of the same bootstrapper: setup.exe is expected rewritten
            // under the host name folder, setup_xp.exe under each address folder.
            File.Copy(bootstrapper, "setup.exe");
            File.Copy(bootstrapper, "setup_xp.exe");

            var box = MessageBoxWatcher.Run(Program, "Main");

            Assert.Equal(0, box.Result);
            Assert.Null(box.Caption);
            string host = Dns.GetHostName();
            Assert.Contains("-url=http://" + host + "/Dranenor/Review/", File.ReadAllLines(Path.Combine(host, "setup.exe")));
            foreach (IPAddress address in Dns.GetHostEntry(host).AddressList)
            {
                if (address.AddressFamily != System.Net.Sockets.AddressFamily.InterNetwork)
                    continue;
                string folder = address.ToString().Replace(".", "");
                Assert.Contains("-url=http://" + address + "/Dranenor/Review/", File.ReadAllLines(Path.Combine(folder, "setup_xp.exe")));
            }
            Assert.Contains("File is updated for ip: " + host, File.ReadAllText("SetupUpdater.log"));
        }

        [Fact]
        public void MissingSetupGivesTheErrorBoxAndMinusOne()
        {
            // No setup.exe is copied here, so the updater can't find it and takes its error path.
            var box = MessageBoxWatcher.Run(Program, "Main");

            Assert.Equal(-1, box.Result);
            Assert.StartsWith("Setup updater error occurred.", box.Text);
            Assert.Contains("FileNotFoundException", File.ReadAllText("SetupUpdater.log"));
        }
    }
}
