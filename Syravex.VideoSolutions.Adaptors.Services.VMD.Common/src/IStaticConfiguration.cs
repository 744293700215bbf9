/*
 * Declares identity and version strings for one unit: serial, model and device id, plus OS,
 * application and BIOS versions.
 */
namespace Syravex.VideoSolutions.Adaptors.Services.VMD.Common
{
    public interface IStaticConfiguration
    {
        string SerialNumber { get; set; }
        string ModelNumber { get; set; }        
        string DeviceID { get; set; }
        string OsVersion { get; set; }
        string VmdAppVersion { get; set; }
        string BiosVersion { get; set; }        
    }
}
