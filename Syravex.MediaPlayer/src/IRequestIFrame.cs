namespace Syravex.MediaPlayer
{
    /// <summary>
    /// Allows requesting a key frame from the stream.
    /// </summary>
    public interface IRequestIFrame
    {
        /// <summary>
        /// Requests a new key frame.
        /// </summary>
        void RequestIFrame();
    }
}
