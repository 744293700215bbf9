/*
 * Runs DetectorDevices.exe under mono against an SSH server on this machine and checks its exit
 * code and the current.xml it writes. SshTarget is the class fixture: xunit makes it once before
 * these tests and disposes it after them. It waits for the file lock, starts sshd if nothing
 * answers on port 22, and ensures the account exists with a fresh password. Each test passes host,
 * user, password and a run id; exit code 0 is success and 9 is every failure case checked here.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Detector.DataManagement;
using Xunit;

namespace Syravex.Tests.Detector
{
    /// <summary>
    /// Starts this machine's sshd (Debian's openssh-server) on port 22 when none listens, and makes
    /// a throwaway account with a fresh password; both are taken away afterwards. Test runs
    /// alongside on this machine (each in its own network namespace) share its accounts and the
    /// detector's folder in /tmp, so one run at a time holds the target (a lock on a file in /tmp).
    /// </summary>
    public sealed class SshTarget : IDisposable
    {
        public const string User = "sxdetect";
        /// <summary>
        /// New for each fixture: 32 hex digits from a Guid.
        /// </summary>
        public readonly string Password = Guid.NewGuid().ToString("N");
        private readonly Process m_sshd;
        /// <summary>
        /// FileShare.ReadWrite lets other runs open the same file and wait on its byte lock.
        /// </summary>
        private readonly FileStream m_machineLock = new FileStream(Path.Combine(Path.GetTempPath(), "sxdetect.lock"), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);

        public SshTarget()
        {
            // Lock throws IOException while another process holds byte 0; this retries every 200
            // ms with no time limit.
            for (bool locked = false; !locked;)
            {
                try
                {
                    m_machineLock.Lock(0, 1);
                    locked = true;
                }
                catch (IOException)
                {
                    Thread.Sleep(200);
                }
            }
            // m_sshd stays null when an sshd already listens, so Dispose kills only one started
            // here.
            if (!Listening())
            {
                Assert.True(File.Exists("/usr/sbin/sshd"), "sshd is missing: apt-get install -y openssh-server");
                Directory.CreateDirectory("/run/sshd");
                Run("ssh-keygen", "-A");
                // -D keeps sshd in the foreground so this Process tracks it; -e sends its log to
                // standard error.
                m_sshd = Process.Start(new ProcessStartInfo("/usr/sbin/sshd", "-D -e") { UseShellExecute = false });
                // Waits at most about ten seconds and goes on even if the port still does not
                // answer.
                for (int i = 0; i < 100 && !Listening(); i++)
                    Thread.Sleep(100);
            }
            // A nonzero exit from id means the account does not exist yet.
            if (Run("id", User) != 0)
                Run("useradd", "-m -s /bin/sh " + User);
            // chpasswd reads "user:password" from standard input, so the password is not on a
            // command line.
            Run("chpasswd", null, User + ":" + Password);
        }

        public void Dispose()
        {
            Run("rm", "-rf /tmp/detection_zone");
            Run("userdel", "-r -f " + User);
            if (m_sshd != null && !m_sshd.HasExited)
                m_sshd.Kill();
            m_machineLock.Dispose();
        }

        private static bool Listening()
        {
            try
            {
                // A completed connection means something listens on port 22.
                using (var client = new TcpClient("127.0.0.1", 22))
                    return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }

        private static int Run(string file, string args, string input = null)
        {
            var info = new ProcessStartInfo(file, args ?? string.Empty) { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
            using (Process p = Process.Start(info))
            {
                // Standard input is always closed after writing, so a command that reads it sees
                // its end instead of waiting.
                p.StandardInput.Write(input ?? string.Empty);
                p.StandardInput.Close();
                p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return p.ExitCode;
            }
        }
    }

    /// <summary>DetectorDevices.exe run under Mono as its users run it.</summary>
    public class DetectorDevicesTests : IClassFixture<SshTarget>
    {
        private readonly SshTarget m_target;
        private readonly string m_folder = Path.GetDirectoryName(new Uri(typeof(DetectorDevicesTests).Assembly.CodeBase).LocalPath);

        public DetectorDevicesTests(SshTarget target)
        {
            m_target = target;
        }

        private string CurrentXml
        {
            get { return Path.Combine(m_folder, "current.xml"); }
        }

        private int RunDetector(params string[] args)
        {
            var info = new ProcessStartInfo("mono", "DetectorDevices.exe " + string.Join(" ", args))
            {
                UseShellExecute = false,
                WorkingDirectory = m_folder,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            // Lets mono resolve paths given with backslashes or differing case.
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process p = Process.Start(info))
            {
                // Both streams are drained at the same time so neither pipe can fill and hold the
                // program while the test waits up to 120 seconds.
                var output = p.StandardOutput.ReadToEndAsync();
                var errors = p.StandardError.ReadToEndAsync();
                Assert.True(p.WaitForExit(120000), "DetectorDevices did not end");
                return p.ExitCode;
            }
        }

        [Fact]
        public void Detection_over_ssh_leaves_the_device_parameters_in_current_xml()
        {
            // Deleted first so the checks read only what this run writes.
            File.Delete(CurrentXml);

            Assert.Equal(0, RunDetector("127.0.0.1", SshTarget.User, m_target.Password, "run-42"));

            var table = new ExtractedParamsDS();
            table.ReadXml(CurrentXml);
            Assert.Equal(Environment.MachineName, table.ParamsTable.FindBySectionNameParamName("Network", "Computer Name").Value);
            Assert.Equal(File.ReadAllText("/proc/sys/kernel/osrelease").Trim(), table.ParamsTable.FindBySectionNameParamName("Operating System", "Kernel").Value);
            Assert.Equal("run-42", table.ParamsTable.FindBySectionNameParamName("ExecutionGUID", "ExecutionGUID").Value);
        }

        [Fact]
        public void A_wrong_password_exits_9()
        {
            Assert.Equal(9, RunDetector("127.0.0.1", SshTarget.User, "not-" + m_target.Password, "run-43"));
        }

        [Fact]
        public void A_host_whose_key_is_not_the_one_known_for_it_exits_9()
        {
            string knownHosts = Path.Combine(m_folder, "known_hosts");
            File.WriteAllText(knownHosts, "127.0.0.1 ssh-ed25519 AAAAC3NzaC1lZDI1NTE5AAAAIOMqqnkVzrm0SdG6UOoqKLsabgH5C9okWi0dh2l9GKJl\n");
            try
            {
                Assert.Equal(9, RunDetector("127.0.0.1", SshTarget.User, m_target.Password, "run-44"));
            }
            finally
            {
                File.Delete(knownHosts);
            }
        }

        [Fact]
        public void Fewer_than_four_arguments_exit_9()
        {
            // Only three of the four arguments are given; the run id is left out.
            Assert.Equal(9, RunDetector("127.0.0.1", SshTarget.User, m_target.Password));
        }
    }
}
