using System.Drawing;

namespace Syravex.MediaPlayer
{
    /// <summary>
    /// this interface identifies subscribers to a video encoder, so that controls suchs as zoom or video encoding can be changed 
    /// </summary>
    public interface IVideoEncoder
    {
       
        /// <summary>
        /// Returns true if video currently zoomed
        /// </summary>
        bool IsZooming
        {
            // Read-only here; implementers decide when zoom is active, callers only observe it.
            get;
        }

        /// <summary>
        /// Returns true if video currently zoomed - add the ZoomRect, so that encoder can send zoom rect to the server  
        /// </summary>
        /// 
        RectangleF ZoomRect { set; get; }

        /// <summary>
        /// Asks filter to encode the video with the new size
        /// </summary>
        /// <param name="size"></param>
        Size TileSize { get; set; }

        /// <summary>
        /// Sets if we sending full quality on pause
        /// </summary>
        bool SendFullQualityOnPause { set; }
    }
}
