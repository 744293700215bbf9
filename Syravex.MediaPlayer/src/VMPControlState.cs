namespace Syravex.MediaPlayer
{
    /// <summary>
    /// Values are numbered by declaration order from None as zero, so inserting or reordering
    /// members changes every stored or compared number.
    /// </summary>
    public enum VMPControlState
    {
        /// <summary>
        /// No playback
        /// </summary>
        None,
        /// <summary>
        /// The playback is about to stop.
        /// </summary>
        Stopping,
        /// <summary>
        /// The playback has stopped.
        /// </summary>
        Stopped,
        /// <summary>
        /// The playback is about to pause.
        /// </summary>
        Pausing,
        /// <summary>
        /// The playback is paused.
        /// </summary>
        Paused,
        /// <summary>
        /// The playback is about to start playing.
        /// </summary>
        Starting,
        /// <summary>
        /// The playback has started playing.
        /// </summary>
        Started,
        /// <summary>
        /// The graph runs: the name the media framework services give to <see cref="Started"/>.
        /// </summary>
        Playing = Started,
        /// <summary>
        /// The graph is between playing and paused (a pause under way while playing).
        /// </summary>
        PlayPaused,
        /// <summary>
        /// The graph is between paused and playing (a play under way while paused).
        /// </summary>
        PausePlayed,
        /// <summary>
        /// No media is open in the player.
        /// </summary>
        Unloaded,
        /// <summary>
        /// The media pipeline is not built yet.
        /// </summary>
        Uninitialized,
        /// <summary>
        /// The media pipeline is built and can start.
        /// </summary>
        Ready,
        /// <summary>
        /// The media pipeline is starting.
        /// </summary>
        MediaStarting,
        /// <summary>
        /// The media pipeline has started.
        /// </summary>
        MediaStarted,
        /// <summary>
        /// The media pipeline is paused.
        /// </summary>
        MediaPaused,
        /// <summary>
        /// The media has played to its end.
        /// </summary>
        Completed,
    }
}
