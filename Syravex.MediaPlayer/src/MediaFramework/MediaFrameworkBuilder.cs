/*
 * Picks the IMediaFrameworkServiceFactory for a player from its creation data. DirectShow is the
 * default, and Media Foundation is used when the initiator asks for it. A "mediagateway"
 * application mode gets the server factory with a pipeline type. If Media Foundation reports
 * itself unsupported, the code falls back to DirectShow and writes that choice back to the
 * initiator. All selection happens in the constructor, and ContextId and the video control id tag
 * each ETW event it logs.
 */
using System;

using Syravex.Diagnostics;
using Syravex.Logging;
using Syravex.MediaCoreLib;
using Syravex.MediaPlayer.MediaFramework.Factory;
using SyravexMediaFoundationCommon;

namespace Syravex.MediaPlayer.MediaFramework
{
    public class MediaFrameworkBuilder
    {
        public MediaFrameworkBuilder(MediaSourceCreationData creationData)
        {
            ContextId = ContextIdGenerator.New;

            // This default applies when the creation data carries no IVMSMediaSourceInitiator.
            VmsMediaFrameworkType playerType = VmsMediaFrameworkType.DirectShow;

            var initiator = creationData.VMSMediaSourceCreationData as IVMSMediaSourceInitiator;
            m_videoControlId = creationData.VideoControlId;

            if (initiator != null)
                playerType = initiator.MediaFrameworkType;

            EtwLogger.EtwInfo((ushort)ETW_DEVICE_TYPE.Player, 1, m_videoControlId, ContextId, $"playerType={playerType}");
            switch (playerType)
            {
                case VmsMediaFrameworkType.DirectShow:

                    MediaFrameworkServiceFactory = new MediaFrameworkDirectShowServiceFactory();

                    break;
                case VmsMediaFrameworkType.MediaFoundation:
                    // The match is a case-insensitive substring test. For example,
                    // "Server_MediaGateway" lowers to "server_mediagateway", which contains
                    // "mediagateway", so the server factory is chosen.
                    if (initiator != null && !string.IsNullOrEmpty(initiator.ApplicationMode) && initiator.ApplicationMode.ToLower().Contains("mediagateway"))
                    {
                        EtwLogger.EtwDebug((ushort)ETW_DEVICE_TYPE.Player, 0x23E, m_videoControlId, ContextId,
                            "ApplicationMode=mediagateway");
                        var mypipelineType = PipelineType(initiator);
                        MediaFrameworkServiceFactory = new MediaFrameworkMediaFoundationServerServiceFactory(mypipelineType);
                    }
                    else
                    {
                        MediaFrameworkServiceFactory = new MediaFrameworkMediaFoundationServiceFactory();
                    }

                    // On fallback the initiator is updated, so the caller can read which framework
                    // is actually in use and the reason for the choice.
                    if (!MediaFrameworkServiceFactory.IsTechnologySupported)
                    {
                        if (initiator != null)
                        {
                            initiator.MediaFrameworkType = VmsMediaFrameworkType.DirectShow;
                            initiator.MediaFrameworkTypeDecisionReason = "MF not installed";
                        }

                        MediaFrameworkServiceFactory = new MediaFrameworkDirectShowServiceFactory();
                    }
                    break;
                // Any other framework type leaves MediaFrameworkServiceFactory null.
                // MediaFrameworkServiceProvider checks for this and stops.
                default:
                    return;
            }

            // True for either Media Foundation factory and false after a fallback to DirectShow.
            // Convert.ToInt16 logs it as 1 or 0.
            bool isMediaFramework = (
                    MediaFrameworkServiceFactory is MediaFrameworkMediaFoundationServiceFactory ||
                    MediaFrameworkServiceFactory is MediaFrameworkMediaFoundationServerServiceFactory);
            EtwLogger.EtwLog((ushort)ETW_DEVICE_TYPE.Player, (ushort)MEDIA_FRAMEWORK_EVENTS.MediaFrameworkBuilderMediaFramework, m_videoControlId, ContextId,
                Convert.ToInt16(isMediaFramework), 0);
        }

        public IMediaFrameworkServiceFactory MediaFrameworkServiceFactory
        {
            get;
        }

        /// <summary>
        /// Returns the capture pipeline unless the application mode contains "trancoder" in any
        /// letter case, in which case it returns the transcoder pipeline.
        /// </summary>
        private MfPipelineType PipelineType(IVMSMediaSourceInitiator initiator)
        {
            MfPipelineType mypipelineType = MfPipelineType.CapturePipeline;

            if (!string.IsNullOrEmpty(initiator.ApplicationMode) && initiator.ApplicationMode.ToLower().Contains("trancoder"))
                mypipelineType = MfPipelineType.TranscoderPipeline;
            #region Logging
            EtwLogger.EtwDebug((ushort)ETW_DEVICE_TYPE.Player, (ushort)MEDIA_FRAMEWORK_EVENTS.MediaFrameworkBuilderPipelineType, m_videoControlId, ContextId, $"PipelineType={mypipelineType}");
            #endregion
            return mypipelineType;
        }
        /// <summary>
        /// Each builder draws a fresh id, separate from the id held by any
        /// MediaFrameworkServiceProvider that creates it.
        /// </summary>
        public uint ContextId { get; }

        private readonly int m_videoControlId;
    }
}
