/*
 * Groups the four sections as settable properties of the non-I types, whereas IConfigurationStore
 * exposes them read-only as interfaces.
 */
namespace Syravex.VideoSolutions.Adaptors.Services.VMD.Common
{
    public interface IVmdConfiguration
    {
        StaticConfiguration StaticConfiguration { get; set; }
        NetworkConfiguration NetworkConfiguration { get; set; }
        MonitorsConfiguration MonitorsConfiguration { get; set; }
        LoggingConfiguration LoggingConfiguration { get; set; }
    }
}
