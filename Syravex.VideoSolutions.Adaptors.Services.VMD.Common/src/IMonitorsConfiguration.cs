/*
 * Declares display settings shared across monitors: audio, aspect ratio, video and deinterlacing
 * modes, the controlling endpoint, and the list of monitors.
 */
using System.Collections.Generic;


namespace Syravex.VideoSolutions.Adaptors.Services.VMD.Common
{
    public enum VMDMonitorType { Dual_Clone, Dual_Extended };
    
    public interface IMonitorsConfiguration
    {
        int AudioOutputAssociation { get; set; }
        int AudioVolume { get; set; }
        bool KeepAspectRatio { get; set; }
        string SystemVideoMode { get; set; }
        VMDMonitorType MonitorType { get; set; }
        /// <summary>
        /// Monitors, Osd and Streaming are typed as MonitorConfiguration, OsdConfiguration and
        /// StreamingConfiguration, not as the I-prefixed interfaces, so implementers must supply
        /// those types.
        /// </summary>
        List<MonitorConfiguration> Monitors { get; set; }
        string LiveDeInterlacingMode { get; set; }
        string PlaybackDeInterlacingMode { get; set; }
        string VideoControlQualityMode { get; set; }
        string ControllingEndpoint { get; set; }
        OsdConfiguration Osd { get; set; }
        StreamingConfiguration Streaming { get; set; }
    }    
}
