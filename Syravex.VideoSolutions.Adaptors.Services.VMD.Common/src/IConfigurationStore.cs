/*
 * Declares a keyed store of ConfigurationItem values that also exposes typed static, network,
 * monitors and logging sections, with Save and a backup reload whose LoadBackupResults result
 * reports whether any backup existed.
 */
namespace Syravex.VideoSolutions.Adaptors.Services.VMD.Common
{
    public enum LoadBackupResults
    {
        Loaded,
        NoBackupAvailable
    }
    
    public interface IConfigurationStore
    {
        ConfigurationItem this[string key] { get; set; }
        IStaticConfiguration StaticConfiguration { get; }
        INetworkConfiguration NetworkConfiguration { get; }
        IMonitorsConfiguration MonitorsConfiguration { get; }
        ILoggingConfiguration LoggingConfiguration { get; }
        LoadBackupResults LoadBackupConfiguration();
        void Save();
        void Add(string key, ConfigurationItem item);
        ConfigurationItem Get(string key);
        bool ContainsKey(string key);
    }
}
