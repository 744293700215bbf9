/*
 * Builds the full set of DirectShow-backed media framework services for one media source and hands
 * them out by type. Create first makes a graph service from the creation data, because every other
 * service is built over it. It makes the video presenter second, because the diagnostics service
 * also needs it. GetService then searches that list for the first object of the requested type and
 * logs whether one was found.
 */
using System.Collections.Generic;
using Syravex.MediaPlayer.MediaFramework.Services.DirectShow;
using Syravex.Logging;

namespace Syravex.MediaPlayer.MediaFramework.Factory
{
    public class MediaFrameworkDirectShowServiceFactory : IMediaFrameworkServiceFactory
    {
        // container for all service objects
        private List<object> m_container;
        protected ExtendedLogWrapper m_logger = new ExtendedLogWrapper("NMI_MediaSource", string.Empty);

        #region IMediaFrameworkServiceFactory Members

		/// <summary>
		/// Always reports support; no check is made.
		/// </summary>
		public bool IsTechnologySupported
		{
			get { return true; }
		}

        /// <summary>
        /// Each call replaces the previous set of services, so services handed out earlier are no
        /// longer held here.
        /// </summary>
        public void Create(MediaSourceCreationData creationData)
        {
            if (m_container == null)
            {
                m_container = new List<object>();
            }

            m_container.Clear();

            MediaFrameworkDirectShowgraphService graphService = new MediaFrameworkDirectShowgraphService(creationData);
            m_container.Add(graphService);

            MediaFrameworkDirectShowVideoPresenterService videoPresenterService;
            videoPresenterService = new MediaFrameworkDirectShowVideoPresenterService(graphService);
            m_container.Add(videoPresenterService);

            object svc;

            svc = new MediaFrameworkDirectShowControlService(graphService);
            m_container.Add(svc);

            svc = new MediaFrameworkDirectShowAudioService(graphService);
            m_container.Add(svc);

            svc = new MediaFrameworkDirectShowClockService(graphService);
            m_container.Add(svc);

            svc = new MediaFrameworkDirectShowStreamConsumerService(graphService);
            m_container.Add(svc);

            svc = new MediaFrameworkDirectShowBufferFullnessService(graphService);
            m_container.Add(svc);

            svc = new MediaFrameworkDirectShowDiagnosticsService(graphService, videoPresenterService);
            m_container.Add(svc);

            svc = new MediaFrameworkDirectShowDecoderService(graphService);
            m_container.Add(svc);

            svc = new MediaFrameworkDirectShowPanamorphicService(graphService);
            m_container.Add(svc);

            svc = new MediaFrameworkDirectShowMgControlService(graphService);
            m_container.Add(svc);
            svc = new MediaFrameworkDirectShowMgResizerService(graphService);
            m_container.Add(svc);
            svc = new MediaFrameworkDirectShowMgEncoderService(graphService);
            m_container.Add(svc);
        }


        /// <summary>
        /// Must follow Create, because m_container is null until then and Find would throw.
        /// Services are tried in the order Create added them, so when several implement T, the one
        /// added earliest is returned.
        /// </summary>
        public T GetService<T>() where T : class
        {
            T ret = (T) m_container.Find(delegate(object x)
                                             {
                                                 return x is T;
                                             });

            // A missing service gives null rather than an exception, so callers must check the
            // result.
            if (ret == null)
            {
				m_logger.Warn(" Fail to find MediaFrameworkServiceProvider DirectShow serice of type : {0}",typeof(T));
            }
			else
			{
				m_logger.Info(" success to get MediaFrameworkServiceProvider DirectShow serice of type : {0}", typeof(T));
			}

            return ret;
        }

        #endregion
    }
}
