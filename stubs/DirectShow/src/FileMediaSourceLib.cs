// Stand-in for the file media source's type library (Syravex.MediaCore.FileMediaSourceLib): the
// interface through which the player limits how fast a recorded file is read. The file source is
// a COM object of the Windows media core; a native source that offers this interface is read at
// the bitrate set here.
namespace Syravex.MediaCore.FileMediaSourceLib
{
    /// <summary>Reading limits of a recorded (file) media source.</summary>
    public interface IFileMediaSource
    {
        /// <summary>Highest bitrate the file is read at (bits per second, 0: no limit).</summary>
        uint MaxBitrate { get; set; }

        /// <summary>Playback rate from which the source skips frames (striding).</summary>
        double StridingThreshold { get; set; }
    }
}
