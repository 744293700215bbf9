/*
 * Informational exception holding, in a public field, the IVideoStream that was zoomed.
 */
namespace Syravex.MediaPlayer.Exceptions
{
    public class VideoStreamZoomed : Informational
    {
        public IVideoStream m_streamZoomed;
        public VideoStreamZoomed(IVideoStream vstream)
            : base("Video Stream Was Zoomed")
        {
            m_streamZoomed = vstream;
        }
    }
}
