/*
 * Informational exception carrying the new video width and height, which are read back through
 * NewWidth and NewHeight and stored as given, without checks.
 */
using Syravex.MediaPlayer.Exceptions;

namespace Syravex.MediaPlayer.Exceptions
{
    public class VideoResolutionChanged : Informational
    {
        private int m_newWidth;
        private int m_newHeight;
        public VideoResolutionChanged(int newWidth, int newHeight)
            : base("VideoResolutionChanged in media source")
        {
            m_newWidth = newWidth;
            m_newHeight = newHeight;
        }
        public int NewWidth { get { return m_newWidth; } }
        public int NewHeight { get { return m_newHeight; } }
    }
}
