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
    }
}
