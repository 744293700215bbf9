using System.Collections.Generic;
using Syravex.Logging;
using Syravex.MediaPlayer.MediaFramework.Services.MediaFoundation;
using Syravex.MediaPlayer.MediaFramework.Services.MediaFoundation.Server;
using SyravexMediaFoundationCommon;

namespace Syravex.MediaPlayer.MediaFramework.Factory
{
    /// <summary>
    /// Builds the Media Foundation playback services of one media source, over the Media
    /// Foundation player of its pipeline service, and hands them out by type. Supported where the
    /// Media Foundation platform is; the builder falls back to DirectShow otherwise.
    /// </summary>
    public class MediaFrameworkMediaFoundationServiceFactory : IMediaFrameworkServiceFactory
    {
        private readonly MediaFoundationServiceContainer m_container = new MediaFoundationServiceContainer();

        public bool IsTechnologySupported
        {
            get { return MediaFoundationPlatform.IsAvailable; }
        }

        /// <summary>
        /// Each Create replaces the services of an earlier call. The pipeline service comes first,
        /// as every other service works on it or on its player.
        /// </summary>
        public void Create(MediaSourceCreationData creationData)
        {
            m_container.Clear();
            MediaFrameworkMediaFoundationPipelineService pipelineService = new MediaFrameworkMediaFoundationPipelineService(creationData);
            SyravexMediaFoundationPlayer.MediaPlayer player = pipelineService.MediaPlayer;
            m_container.Add(pipelineService);
            m_container.Add(new MediaFrameworkMediaFoundationVideoPresenterService(pipelineService));
            m_container.Add(new MediaFrameworkMediaFoundationControlService(pipelineService));
            m_container.Add(new MediaFrameworkMediaFoundationAudioService(player));
            m_container.Add(new MediaFrameworkMediaFoundationClockService());
            m_container.Add(new MediaFrameworkMediaFoundationStreamConsumerService(pipelineService));
            m_container.Add(new MediaFrameworkMediaFoundationBufferFullnessService(player));
            m_container.Add(new MediaFrameworkMediaFoundationDiagnosticsService(player));
        }

        public T GetService<T>() where T : class
        {
            return m_container.Get<T>();
        }
    }

    /// <summary>
    /// Builds the Media Foundation media-gateway services of one pipeline kind, over the media
    /// server of the server pipeline service, and hands them out by type.
    /// </summary>
    public class MediaFrameworkMediaFoundationServerServiceFactory : IMediaFrameworkServiceFactory
    {
        private readonly MediaFoundationServiceContainer m_container = new MediaFoundationServiceContainer();

        public MediaFrameworkMediaFoundationServerServiceFactory(MfPipelineType pipelineType)
        {
            PipelineType = pipelineType;
        }

        /// <summary>The pipeline kind the services are built for.</summary>
        public MfPipelineType PipelineType { get; }

        public bool IsTechnologySupported
        {
            get { return MediaFoundationPlatform.IsAvailable; }
        }

        /// <summary>
        /// Each Create replaces the services of an earlier call. The pipeline service comes first,
        /// as every other service works on it or on its media server.
        /// </summary>
        public void Create(MediaSourceCreationData creationData)
        {
            m_container.Clear();
            MediaFrameworkMediaFoundationServerPipelineService pipelineService = new MediaFrameworkMediaFoundationServerPipelineService(creationData, PipelineType);
            m_container.Add(pipelineService);
            m_container.Add(new MediaFrameworkMediaFoundationServerControlService(pipelineService.MediaServer));
            m_container.Add(new MediaFrameworkMediaFoundationServerDiagnosticsService(pipelineService.MediaServer));
            m_container.Add(new MediaFrameworkMediaFoundationServerDecoderService(pipelineService));
            m_container.Add(new MediaFrameworkMediaFoundationServerStreamConsumerService(pipelineService));
            m_container.Add(new MediaFrameworkMediaFoundationClockService());
            m_container.Add(new MediaFrameworkMediaFoundationMgControlService(pipelineService));
            m_container.Add(new MediaFrameworkMediaFoundationMgResizerService(pipelineService));
            m_container.Add(new MediaFrameworkMediaFoundationMgEncoderService(pipelineService));
        }

        public T GetService<T>() where T : class
        {
            return m_container.Get<T>();
        }
    }

    /// <summary>
    /// The services a Media Foundation factory made, in the order they were made.
    /// </summary>
    internal sealed class MediaFoundationServiceContainer
    {
        private readonly List<object> m_services = new List<object>();
        private readonly ExtendedLogWrapper m_logger = new ExtendedLogWrapper("NMI_MediaSource", string.Empty);

        public void Clear()
        {
            m_services.Clear();
        }

        public void Add(object service)
        {
            m_services.Add(service);
        }

        /// <summary>
        /// The first service assignable to T, in the order they were added; null (with a warning)
        /// when none is.
        /// </summary>
        public T Get<T>() where T : class
        {
            T service = m_services.Find(x => x is T) as T;
            if (service == null)
                m_logger.Warn(" Fail to find MediaFrameworkServiceProvider MediaFoundation service of type : {0}", typeof(T));
            return service;
        }
    }
}
