namespace Syravex.MediaPlayer
{
    /// <summary>
    /// Single entry point that builds a media source from its creation data, as the tour and group
    /// factories do for theirs.
    /// </summary>
    public class MediaSourceFactory
    {
        /// <summary>
        /// A new, not yet loaded source. asyncInvoker may be an AsyncInvoker to share (null: the
        /// source makes its own).
        /// </summary>
        public static IMediaSource CreateMediaSource(MediaSourceCreationData creationData, object asyncInvoker, int videoControlId = 0)
        {
            return new MediaSource(creationData, asyncInvoker as Utils.AsyncInvoker, videoControlId);
        }
    }
}
