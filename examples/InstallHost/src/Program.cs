/*
 * Main runs a sample upgrade against the helper classes, all in one folder. It writes a clean
 * config and an upgrade copy that adds a unique.id and a second adaptor, merges them and prints
 * the result. It then sets an app setting and reads it back, round-trips a passphrase through data
 * protection and prints the enabled network interfaces.
 */
namespace InstallHost
{
    using System;
    using System.IO;
    using InstallDotNetHelper;

    /// <summary>
    /// Does what an installer does with the helpers during an upgrade: merges the kept
    /// configuration into the clean one, updates and reads an app setting, protects a passphrase
    /// and lists the enabled network interfaces.
    /// </summary>
    static class Program
    {
        static int Main(string[] args)
        {
            // The folder is the first argument, else a subfolder of the temp folder;
            // CreateDirectory leaves an existing folder as it is.
            string folder = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "InstallHost");
            Directory.CreateDirectory(folder);
            string clean = Path.Combine(folder, "vvs.config");
            string upgrade = Path.Combine(folder, "vvs.config.upgrade");
            // Both files are rewritten on each run, so every run starts from the same inputs.
            File.WriteAllText(clean, "<agent><services><adaptors><adaptor name='Axis' /></adaptors></services></agent>");
            File.WriteAllText(upgrade, "<agent unique.id='1234'><services><adaptors><adaptor name='Axis' /><adaptor name='Bosch' /></adaptors></services></agent>");

            ConfigFileHelpers config = new ConfigFileHelpersClass();
            Console.WriteLine("Merged: {0}", config.MergeConfigFiles(clean, upgrade));
            // Reading the clean file back shows its contents as the merge left them.
            Console.WriteLine(File.ReadAllText(clean));

            string appConfig = Path.Combine(folder, "MSS.Agent.config");
            File.WriteAllText(appConfig, "<configuration><appSettings><add key='SitePort' value='8080' /></appSettings></configuration>");
            config.UpdateConfigurationsAppSettings(appConfig, "SitePort", "8090");
            string port = null;
            // The value comes back through the ref argument, which C# requires to be assigned
            // beforehand, hence port starts as null.
            config.GetConfigurationsAppSettings(appConfig, "SitePort", ref port);
            Console.WriteLine("SitePort: {0}", port);

            var protection = new DataProtectionInstaller();
            string secret = protection.LocalMachineEncryptData("passphrase");
            // The protected text and its decryption are printed side by side to show the round
            // trip.
            Console.WriteLine("Protected: {0} -> {1}", secret, protection.LocalMachineDecryptData(secret));

            string nics = string.Empty;
            new NetworkHelpersClass().GetEnabledNetworkInterfaces(ref nics);
            Console.WriteLine("Enabled interfaces: {0}", nics);
            // The exit code is 0 whatever the helpers returned.
            return 0;
        }
    }
}
