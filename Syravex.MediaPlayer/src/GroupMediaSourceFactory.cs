/*
 * A single static entry point wraps an array of sources, together with ai and a control id, in a
 * MediaSourceGroup.
 */
namespace Syravex.MediaPlayer
{
    public class GroupMediaSourceFactory
    {
        public static IMediaSource CreateGroupMediaSource(IMediaSource[] source, object ai, int videoControlId )
        {
            return new MediaSourceGroup(source, ai, videoControlId);
        }
    }
}
