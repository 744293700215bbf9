/*
 * Computes video and audio buffer fullness separately and exposes one overall fullness value.
 */
namespace Syravex.MediaPlayer.MediaFramework.Services.Interfaces
{
    public interface IMediaFrameworkPlayerBufferFullnessService
    {
        double CalcVideoBufferFullness();
        double CalcAudioBufferFullness();
        double BufferFullness { get; }
    }
}
