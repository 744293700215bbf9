using System;
using System.Collections;
using Syravex.MediaPlayer.MediaFramework.Services.Interfaces;

namespace Syravex.MediaPlayer.MediaFramework.Services.DirectShow
{
    /// <summary>
    /// The video presenter of a DirectShow graph: the graph's video renderer (none where no
    /// renderer could be made) and the frame timing.
    /// </summary>
    public class MediaFrameworkDirectShowVideoPresenterService : IMediaFrameworkPlayerVideoPresenterService
    {
        private readonly MediaFrameworkDirectShowgraphService m_graphService;
        private TimeSpan m_avgTimePerFrame;

        public MediaFrameworkDirectShowVideoPresenterService(MediaFrameworkDirectShowgraphService graphService)
        {
            m_graphService = graphService;
        }

        public IVideoPresenter VideoPresenter
        {
            get { return m_graphService?.m_videoRenderer; }
        }

        public TimeSpan AvgTimePerFrame
        {
            get
            {
                if (m_avgTimePerFrame == TimeSpan.Zero)
                    UpdateAvgTimePerFrame();
                return m_avgTimePerFrame;
            }
        }

        public TimeSpan FirstFramePresentedTime
        {
            get { return TimeSpan.Zero; }
        }

        public void Unload()
        {
            IVideoRenderer renderer = m_graphService?.m_videoRenderer;
            if (renderer != null)
            {
                m_graphService.m_videoRenderer = null;
                VideoRendererCreator.ReleaseRenderer(renderer);
            }
        }

        /// <summary>
        /// Only a graph with a video renderer can be linked to another stream.
        /// </summary>
        public bool Relink(string name, Hashtable properties)
        {
            return m_graphService?.m_videoRenderer != null;
        }

        public void Unlink(string name)
        {
        }

        public void UpdateAvgTimePerFrame()
        {
            long frameTime = m_graphService?.DsGraph?.AvgTimePerFrame ?? 0;
            m_avgTimePerFrame = TimeSpan.FromTicks(frameTime);
        }
    }
}
