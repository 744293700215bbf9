/*
 * Declares the unit's IP settings; addresses are plain strings, so the interface itself checks no
 * format, and DHCPEnabled sits beside the static values.
 */
namespace Syravex.VideoSolutions.Adaptors.Services.VMD.Common
{
    public interface INetworkConfiguration
    {
        bool DHCPEnabled { get; set; }
        string IPAddress { get; set; }
        string HostName { get; set; }
        string SubnetMask { get; set; }
        string DefaultGateWay { get; set; }
        string PrimaryDnsServer { get; set; }
        string SecondaryDnsServer { get; set; }
    }
}
