/*
 * Exercises the install helpers against real files and the machine itself: merging config files
 * and editing app settings in XML files written to a temporary folder, local-machine data
 * protection, and the list of enabled network addresses. Each test writes its input with Write,
 * calls one helper and checks both its return value and what ended up on disk or in the returned
 * string.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using InstallDotNetHelper;
using Xunit;

namespace Syravex.Tests.InstallDotNetHelper
{
    /// <summary>
    /// xUnit makes a new instance for each test, so every test gets its own empty folder, which
    /// Dispose deletes along with everything in it.
    /// </summary>
    public class InstallHelpersTests : IDisposable
    {
        readonly string m_Folder = Path.Combine(Path.GetTempPath(), "installhelpers-" + Guid.NewGuid().ToString("N"));
        readonly ConfigFileHelpers m_Config = new ConfigFileHelpersClass();

        public InstallHelpersTests() { Directory.CreateDirectory(m_Folder); }

        public void Dispose() { Directory.Delete(m_Folder, true); }

        string Write(string name, string xml)
        {
            string path = Path.Combine(m_Folder, name);
            File.WriteAllText(path, xml);
            return path;
        }

        [Fact]
        public void MergeAddsKeptAdaptorsAndIdThenRemovesTheUpgradeFile()
        {
            string clean = Write("vvs.config", "<agent><services><adaptors><adaptor name='Axis' /></adaptors></services></agent>");
            string upgrade = Write("vvs.old", "<agent unique.id='42'><services><adaptors><adaptor name='Axis' /><adaptor name='Bosch' /></adaptors></services></agent>");

            Assert.True(m_Config.MergeConfigFiles(clean, upgrade));

            string merged = File.ReadAllText(clean);
            Assert.Contains("unique.id=\"42\"", merged);
            // Splitting on "Axis" and dropping the first piece leaves one piece per occurrence, so
            // Single proves that Axis, which is in both files, is written only once.
            Assert.Single(merged.Split(new[] { "Axis" }, StringSplitOptions.None).Skip(1));
            Assert.Contains("Bosch", merged);
            Assert.False(File.Exists(upgrade));
            // The first merge deleted the upgrade file, so merging again reports false.
            Assert.False(m_Config.MergeConfigFiles(clean, upgrade));
        }

        [Fact]
        public void AppSettingIsUpdatedAndReadBackAndAMissingKeyIsReported()
        {
            string config = Write("app.config", "<configuration><appSettings><add key='SitePort' value='8080' /></appSettings></configuration>");

            Assert.True(m_Config.UpdateConfigurationsAppSettings(config, "SitePort", "8090"));
            string value = null;
            Assert.True(m_Config.GetConfigurationsAppSettings(config, "SitePort", ref value));
            Assert.Equal("8090", value);
            Assert.False(m_Config.UpdateConfigurationsAppSettings(config, "Missing", "1"));
            // Reading from a file with no appSettings section throws ConfigurationErrorsException
            // instead of returning false.
            Assert.Throws<ConfigurationErrorsException>(() => m_Config.GetConfigurationsAppSettings(Write("bare.config", "<configuration />"), "SitePort", ref value));
        }

        [Fact]
        public void ProtectedDataRoundTripsAndCutsAtNul()
        {
            var protection = new DataProtectionInstaller();
            // Decryption returns the text only up to the first NUL, so the trailing "junk" is
            // lost.
            string secret = protection.LocalMachineEncryptData("pass\0junk");
            Assert.NotEqual("pass", secret);
            Assert.Equal("pass", protection.LocalMachineDecryptData(secret));
        }

        [Fact]
        public void ProtectedDataNeedsTheHelpersEntropy_AndAValueProtectedWithoutItStillReads()
        {
            var protection = new DataProtectionInstaller();
            byte[] secret = Convert.FromBase64String(protection.LocalMachineEncryptData("pass"));
            // Unprotect without entropy fails, so the helper's encryption adds entropy of its own.
            // The next two lines show that its decryption still reads an older value protected
            // with none.
            Assert.Throws<CryptographicException>(() => ProtectedData.Unprotect(secret, null, DataProtectionScope.LocalMachine));
            string stored = Convert.ToBase64String(ProtectedData.Protect(Encoding.Unicode.GetBytes("old"), null, DataProtectionScope.LocalMachine));
            Assert.Equal("old", protection.LocalMachineDecryptData(stored));
        }

        [Fact]
        public void EnabledInterfacesListTheEthernetAddresses()
        {
            // The list is passed by ref and appended to, so its existing text stays at the front.
            string list = "kept;";
            Assert.True(new NetworkHelpersClass().GetEnabledNetworkInterfaces(ref list));
            Assert.StartsWith("kept;", list);
            var ethernet = NetworkInterface.GetAllNetworkInterfaces()
                .Where(n => n.NetworkInterfaceType == NetworkInterfaceType.Ethernet)
                .SelectMany(n => n.GetIPProperties().UnicastAddresses)
                .Where(a => a.Address.AddressFamily == AddressFamily.InterNetwork);
            // Every IPv4 address of an Ethernet interface must appear followed by a semicolon, and
            // the loopback address must not appear.
            foreach (var address in ethernet)
                Assert.Contains(address.Address + ";", list);
            Assert.DoesNotContain("127.0.0.1", list);
        }
    }
}
