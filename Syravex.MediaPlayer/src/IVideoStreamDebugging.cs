/*
 * Read-only playback counters and the current position of a video stream, plus a hook that feeds
 * it a simulated size change.
 */
using System.Drawing;
using System;
using System.Windows.Forms;

namespace Syravex.MediaPlayer
{
    public interface IVideoStreamDebugging
    {
        double FPS { get; }
        int FramesDrawn { get; }
        int FramesDropped { get; }
        int Jitter { get; }
        int DevSyncOffset { get; }
        DateTime CurrentPosition { get; }

        void SimulateSizeChange(Size s); 
    }
}
