/*
 * Assembles the framework services for one media source. MediaFrameworkBuilder picks the factory,
 * Create is called on it with the same creation data, and then each service interface is fetched
 * once and cached in a read-only property. If no factory was chosen, the constructor returns early
 * and every service property stays null. Start, failure and completion of Create are logged to ETW
 * under this provider's ContextId.
 */
using Syravex.Diagnostics;
using Syravex.MediaCoreLib;
using Syravex.MediaPlayer.MediaFramework.Factory;
using Syravex.MediaPlayer.MediaFramework.Services.Interfaces;

namespace Syravex.MediaPlayer.MediaFramework
{
    public sealed class MediaFrameworkServiceProvider
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="creationData">MediaSourceCreationData</param>
        public MediaFrameworkServiceProvider(MediaSourceCreationData creationData)
        {
            // This id is separate from the builder's own ContextId, so the builder's events and
            // the provider's events log under different ids.
            ContextId = ContextIdGenerator.New;

            MediaFrameworkBuilder mediaFrameworkBuilder = new MediaFrameworkBuilder(creationData);
            ServiceFactory = mediaFrameworkBuilder.MediaFrameworkServiceFactory;

            // The factory is null only when the builder's switch reached its default case.
            if (ServiceFactory == null)
            {
                return;
            }
            #region Logging
            EtwLogger.EtwLog((ushort)ETW_DEVICE_TYPE.Player, (ushort)MEDIA_FRAMEWORK_EVENTS.MediaFrameworkServiceProviderCreateCalledStart,creationData.VideoControlId, ContextId,0,0);
            #endregion
            // Exceptions from Create are logged as warnings and swallowed. The service lookups
            // below still run against the factory, whatever state Create left it in.
            try
            {
                ServiceFactory.Create(creationData);
            }
            catch (System.Exception err)
            {
                #region Logging
                EtwLogger.EtwWarning((ushort)ETW_DEVICE_TYPE.Player, (ushort)MEDIA_FRAMEWORK_EVENTS.MediaFrameworkServiceProviderCreateCalledFail, creationData.VideoControlId, ContextId, $"Fail to create Service Factory:\n{err}");
                #endregion
            }

            #region Logging
            EtwLogger.EtwLog((ushort)ETW_DEVICE_TYPE.Player, (ushort)MEDIA_FRAMEWORK_EVENTS.MediaFrameworkServiceProviderCreateCalled, creationData.VideoControlId, ContextId, 0, 0);
            #endregion

            // Each GetService result is stored without a check, so null handling is up to the
            // callers of these properties.
            PlayerCoreService = ServiceFactory.GetService<IMediaFrameworkPlayerCoreService>();
            PlayerControlService = ServiceFactory.GetService<IMediaFrameworkPlayerControlService>();
            PlayerBufferFullnessService = ServiceFactory.GetService<IMediaFrameworkPlayerBufferFullnessService>();
            PlayerDiagnosticsService = ServiceFactory.GetService<IMediaFrameworkPlayerDiagnosticsService>();
            PlayerVideoPresenterService = ServiceFactory.GetService<IMediaFrameworkPlayerVideoPresenterService>();
            PlayerAudioService = ServiceFactory.GetService<IMediaFrameworkPlayerAudioService>();
            PlayerClockService = ServiceFactory.GetService<IMediaFrameworkPlayerClockService>();
            PlayerStreamConsumerService = ServiceFactory.GetService<IMediaFrameworkPlayerStreamConsumerService>();
            PlayerDecoderService = ServiceFactory.GetService<IMediaFrameworkPlayerDecoderService>();
            PlayerPanamorphicService = ServiceFactory.GetService<IMediaFrameworkPlayerPanamorphicService>();
            MediaGatewayControlService = ServiceFactory.GetService<IMediaFrameworkMediaGatewayControlService>();
            MediaGatewayResizerService = ServiceFactory.GetService<IMediaFrameworkMediaGatewayResizerService>();
            MediaGatewayEncoderService = ServiceFactory.GetService<IMediaFrameworkMediaGatewayEncoderService>();
        }

        public IMediaFrameworkPlayerCoreService PlayerCoreService { get; }

        public IMediaFrameworkPlayerControlService PlayerControlService { get; }

        public IMediaFrameworkPlayerBufferFullnessService PlayerBufferFullnessService { get; }

        public IMediaFrameworkPlayerDiagnosticsService PlayerDiagnosticsService { get; }

        public IMediaFrameworkPlayerVideoPresenterService PlayerVideoPresenterService { get; }

        public IMediaFrameworkPlayerAudioService PlayerAudioService { get; }

        /// <summary>
        /// The only service with a public setter, so callers can replace the clock after
        /// construction.
        /// </summary>
        public IMediaFrameworkPlayerClockService PlayerClockService { get; set; }

        /// <summary>
        /// This one has a private setter, while the other services are fixed once the constructor
        /// finishes.
        /// </summary>
        public IMediaFrameworkPlayerStreamConsumerService PlayerStreamConsumerService { get; private set; }

        public IMediaFrameworkPlayerDecoderService PlayerDecoderService { get; }

        public IMediaFrameworkPlayerPanamorphicService PlayerPanamorphicService { get; }

        public IMediaFrameworkMediaGatewayControlService MediaGatewayControlService { get; }

        public IMediaFrameworkMediaGatewayResizerService MediaGatewayResizerService { get; }

        public IMediaFrameworkMediaGatewayEncoderService MediaGatewayEncoderService { get; }

        public uint ContextId { get; }

        /// <summary>
        /// Kept private, so consumers reach the services only through the properties above.
        /// </summary>
        private IMediaFrameworkServiceFactory ServiceFactory { get; }
    }
}
