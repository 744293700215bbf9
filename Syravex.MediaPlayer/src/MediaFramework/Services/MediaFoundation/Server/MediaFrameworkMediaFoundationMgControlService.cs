using System;
using Syravex.Diagnostics;
using Syravex.Logging;
using Syravex.Logging.spi;
using Syravex.MediaCore.FileMediaSourceLib;
using Syravex.MediaPlayer.MediaFramework.Services.Interfaces;
using Syravex.VideoSolutions.General;

namespace Syravex.MediaPlayer.MediaFramework.Services.MediaFoundation.Server
{
    /// <summary>
    /// A mock implementation of IMediaFrameworkMediaGatewayControlService
    /// </summary>
    public class MediaFrameworkMediaFoundationMgControlService : IMediaFrameworkMediaGatewayControlService
    {
        #region Data Members

        /// <summary>
        /// Kept for symmetry with the other adapters. The methods below reach the file source
        /// through the IServiceProvider they are given, not through this field.
        /// </summary>
        private readonly MediaFrameworkMediaFoundationServerPipelineService m_mediaPipelineService;
        protected ExtendedLogWrapper m_logger = new ExtendedLogWrapper("NMI_MediaSource", string.Empty);
        private readonly int m_videoControlId;
        /// <summary>
        /// A fresh id from ContextIdGenerator for each instance. It pairs with m_videoControlId to
        /// tell ETW events of separate instances apart.
        /// </summary>
        public uint ContextId { get; }

        #endregion

        #region Constructor

        /// <summary>
        /// The constructor
        /// </summary>
        public MediaFrameworkMediaFoundationMgControlService(MediaFrameworkMediaFoundationServerPipelineService mediaPipelineService)
        {
            m_videoControlId      = mediaPipelineService.VideoControlId;
            // Assigned once in the constructor, so every log line from this instance carries the
            // same context id.
            ContextId = ContextIdGenerator.New;
            m_mediaPipelineService = mediaPipelineService;
        }
        #endregion

        #region IMediaFrameworkMediaGatewayControlService Members

        /// <summary>
        /// Sets a new striding threshold value
        /// </summary>
        /// <param name="thresholdValue">new striding threshold to be set</param>
        /// <param name="keyFrameOnlyOnReversePlayback">Indicates that when playing reverse, only Key frames will be delivered</param>
        /// <returns>string for returning back a reason for failure in setting a threshold</returns>
        public bool SetStridingThreshold(double thresholdValue, bool keyFrameOnlyOnReversePlayback)
        {
            // This overload only logs and always reports success. Both arguments have no other
            // effect.
            EtwLogger.EtwDebug(EtwMsg.MediaSource.MediaFrameworkMediaFoundationMgControlService_SetStridingThreshold, m_videoControlId, ContextId,
                                $"MediaFrameworkMediaFoundationMgControlService --> SetStridingThreshold, thresholdValue: {thresholdValue}, keyFrameOnlyOnReversePlayback: {Convert.ToInt32(keyFrameOnlyOnReversePlayback)}" );
            //KeyFrameOnlyOnReversePlayback is no longer supported on HTML5
            return true;
        }


        /// <summary>
        /// Sets a new striding threshold value
        /// </summary>
        /// <param name="strindingThreshold">The striding threshold value updated</param>
        /// <returns>string for returning back a reason for failure in setting a threshold</returns>
        public bool SetStridingThreshold(IServiceProvider serviceProvider, bool bypassTranscoding, bool passthrough, int bitsPerSecond,
                                            double maxRateNoStriding, out double strindingThreshold)
        {
            // The log text prints passthrough as 0/1 but bypassTranscoding as True/False.
            EtwLogger.EtwDebug(EtwMsg.MediaSource.MediaFrameworkMediaFoundationMgControlService_SetStridingThreshold, m_videoControlId, ContextId,
                                $"MediaFrameworkMediaFoundationMgControlService --> SetStridingThreshold, bypassTranscoding: {bypassTranscoding}, passthrough: {Convert.ToInt32(passthrough)}");
            // Assigned first so the out parameter already holds maxRateNoStriding on each early
            // return.
            strindingThreshold = maxRateNoStriding;
            // With no provider nothing is configured, and the caller gets false with the threshold
            // equal to maxRateNoStriding.
            if (serviceProvider == null) return false;
            try
            {
                // The cast through "as" turns a service of the wrong type into null, which is
                // handled the same as a missing one on the next line.
                IFileMediaSource fileMediaSource = serviceProvider.GetService(typeof(IFileMediaSource)) as IFileMediaSource;
                if (fileMediaSource == null) return false;
                // Only when bypass and passthrough are both on does the source cap its bitrate and
                // use a threshold of 1.0. Any other combination clears the cap and uses
                // maxRateNoStriding.
                if (bypassTranscoding && passthrough)
                {
                    // The int is cast to uint unchecked, so a negative bitsPerSecond wraps. For
                    // example, -1 becomes 4294967295.
                    fileMediaSource.MaxBitrate = (uint)bitsPerSecond;
                    // The chained assignment keeps the out value and the source's threshold equal.
                    fileMediaSource.StridingThreshold = strindingThreshold = 1.0;
                }
                else
                {
                    // Zero is written whenever the passthrough condition does not hold, so an
                    // earlier cap does not carry over.
                    fileMediaSource.MaxBitrate = 0;
                    fileMediaSource.StridingThreshold = strindingThreshold = maxRateNoStriding;
                }
            }
            catch (Exception e)
            {
                ((LogImpl)m_logger).Error("Exception while getting IFileMediaSource {0}", e);
            }

            // This is also reached after a caught exception, so true does not prove the source
            // took the values. The out value may already have been updated before the throw.
            return true;

        }


        /// <summary>
        /// sets bypass transcoding
        /// </summary>
        /// <param name="bypassTranscoding">should bypass transcoding</param>
        /// <param name="quality">current quality</param>
        public void SetBypassTranscoding(bool bypassTranscoding, string quality)
        {
            // This only logs, and the message text names SetStridingThreshold. The bypass flag and
            // the quality have no other effect here.
            EtwLogger.EtwDebug(EtwMsg.MediaSource.MediaFrameworkMediaFoundationMgControlService_SetBypassTranscoding, m_videoControlId, ContextId,
                                $"MediaFrameworkMediaFoundationMgControlService --> SetStridingThreshold, bypassTranscoding: {bypassTranscoding}, quality: {quality}");
        }

        #endregion
    }
}
