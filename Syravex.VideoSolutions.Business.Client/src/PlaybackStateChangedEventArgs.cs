using System;
using System.Runtime.InteropServices;
using Syravex.VideoSolutions.Business.Common;

namespace Syravex.VideoSolutions.Business.Client
{
    /// <summary>
    /// The video control's playback state or rate changed.
    /// </summary>
    [ComVisible(false)]
    public class PlaybackStateChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Playback is now in <paramref name="_playbackState"/> at <paramref name="_playRate"/>
        /// times normal speed.
        /// </summary>
        public PlaybackStateChangedEventArgs(EPlaybackState _playbackState, double _playRate)
        {
            PlaybackState = _playbackState;
            PlayRate = _playRate;
        }

        /// <summary>The new playback state.</summary>
        public EPlaybackState PlaybackState { get; private set; }

        /// <summary>The play rate (1 is normal speed, negative plays backwards).</summary>
        public double PlayRate { get; private set; }
    }

    /// <summary>
    /// Handles the video control's PlaybackStateChanged event.
    /// </summary>
    [ComVisible(false)]
    public delegate void PlaybackStateChangedEventHandler(object sender, PlaybackStateChangedEventArgs e);
}
