using System.Collections;
using Syravex.MediaCoreLib;

namespace Syravex.MediaPlayer
{
    /// <summary>
    /// What a media source is made from: the native source object (its creation data, which also
    /// initiates the source), the video control it plays in, its latency and its plugins.
    /// </summary>
    public class MediaSourceCreationData : IMediaSourceCreationData
    {
        private readonly ArrayList m_plugins = new ArrayList();

        /// <summary>
        /// The native media source, once its initiator has made it.
        /// </summary>
        public IVMSMediaSource m_VMSMediaSource;

        /// <summary>
        /// Creation data for a source played in the given video control.
        /// </summary>
        public MediaSourceCreationData(IVMSMediaSourceCreationData vmsCreationData, int videoControlId)
        {
            VMSMediaSourceCreationData = vmsCreationData;
            VideoControlId = videoControlId;
            ShouldRender = true;
        }

        /// <summary>
        /// The native creation data; when it is also an IVMSMediaSourceInitiator it makes the source.
        /// </summary>
        public IVMSMediaSourceCreationData VMSMediaSourceCreationData { get; }

        /// <summary>
        /// The properties of the native creation data (null when there is none).
        /// </summary>
        public IVMSPropertySet Properties
        {
            get { return VMSMediaSourceCreationData?.PropertiesSet; }
        }

        /// <summary>
        /// The video control the source plays in (used to tie the traces together).
        /// </summary>
        public int VideoControlId { get; }

        /// <summary>
        /// Latency a live source buffers before it plays, in 100 ns units.
        /// </summary>
        public long RequestedLatency { get; set; }

        /// <summary>
        /// Whether the source's streams are rendered.
        /// </summary>
        public bool ShouldRender { get; set; }

        /// <summary>
        /// Adds a plugin (grabber, encoder, resizer...) to the source's graph.
        /// </summary>
        public void AddPlugin(IMediaSourcePlugin plugin)
        {
            lock (m_plugins)
                m_plugins.Add(plugin);
        }

        /// <summary>
        /// The plugins added so far, in the order they were added.
        /// </summary>
        public IMediaSourcePlugin[] GetPlugins()
        {
            lock (m_plugins)
                return (IMediaSourcePlugin[])m_plugins.ToArray(typeof(IMediaSourcePlugin));
        }
    }
}
