/*
 * Declares buffering times for live and playback video; no unit given.
 */
namespace Syravex.VideoSolutions.Adaptors.Services.VMD.Common
{
    public interface IStreamingConfiguration
    {
        int LiveBufferingTime { get; set; }  
        int PlaybackBufferingTime { get; set; }       
    }
}
