using Syravex.MediaCoreLib;

namespace Syravex.MediaPlayer
{
    /// <summary>
    /// A grabber plugin of a media source: the callback the media framework hands each sample to
    /// (for example to save the stream to disk).
    /// </summary>
    public class MediaSourceSampleGrabberPlugin : IMediaSourcePlugin
    {
        public MediaSourceSampleGrabberPlugin(IVMSMediaGrabberCB mediaGrabberCB)
        {
            MediaGrabberCB = mediaGrabberCB;
        }

        /// <summary>
        /// The callback that receives the samples.
        /// </summary>
        public IVMSMediaGrabberCB MediaGrabberCB { get; }

        public MediaSourcePluginType Type
        {
            get { return MediaSourcePluginType.GrabberPlugin; }
        }
    }
}
