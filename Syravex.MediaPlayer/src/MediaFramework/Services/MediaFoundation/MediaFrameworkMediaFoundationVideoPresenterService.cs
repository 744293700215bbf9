using System;
using System.Collections;
using Syravex.Diagnostics;
using Syravex.Logging;
using Syravex.VideoSolutions.General;
using Syravex.MediaPlayer.MediaFramework.Services.Interfaces;

namespace Syravex.MediaPlayer.MediaFramework.Services.MediaFoundation
{
    /// <summary>
    /// A MediaFoundation implementation of IMediaFrameworkPlayerVideoPresenterService
    /// </summary>
    public class MediaFrameworkMediaFoundationVideoPresenterService : IMediaFrameworkPlayerVideoPresenterService
    {
        #region Data Members

        /// <summary>
        /// The presenter is fetched from this on every read and never cached, so it reflects the
        /// pipeline's current presenter.
        /// </summary>
        private readonly MediaFrameworkMediaFoundationPipelineService m_mediaPipelineService;
        /// <summary>
        /// Shares the "NMI_MediaSource" log category with the other media source adapters.
        /// </summary>
        protected ExtendedLogWrapper m_logger = new ExtendedLogWrapper("NMI_MediaSource", string.Empty);
        private readonly int m_videoControlId;

        #endregion

        #region Constructor

        /// <summary>
        /// The constructor
        /// </summary>
        public MediaFrameworkMediaFoundationVideoPresenterService(MediaFrameworkMediaFoundationPipelineService mediaPipelineService)
        {
            // A null pipeline service throws NullReferenceException here, before the constructor
            // is logged.
            m_videoControlId      = mediaPipelineService.VideoControlId;
            EtwLogger.EtwLog(EtwTraceLevel.Verbose, EtwMsg.MediaSource.MediaFrameworkMediaFoundationVideoPresenterService_Ctor, m_videoControlId);
            m_mediaPipelineService = mediaPipelineService;
        }

        #endregion

        #region IMediaFrameworkPlayerVideoPresenterService Members

        /// <summary>
        /// Returns the video presenter instance declared above as passed above as type object.
        /// The video presenter type is IVideoPresenter. This object is created within the media pipeline
        /// and is transferred to this class
        /// </summary>
        public IVideoPresenter VideoPresenter
        {
            get
            {
                // Either a missing pipeline or a pipeline with no presenter yet yields null.
                if (m_mediaPipelineService != null && m_mediaPipelineService.VideoPresenter != null)
                {
                    return m_mediaPipelineService.VideoPresenter;
                }

                return null;
            }
        }


        /// <summary>
        /// Returns avg. time consumed by a frame. As the video presenter is the one to provide 
        /// information ragarding the avg time the frame spent. it is assumed that this value is equal to 
        /// 40ms, default for a PAL based video source.
        /// </summary>
        public TimeSpan AvgTimePerFrame
        {
            // The private setter is never called, so this stays TimeSpan.Zero and not the 40 ms
            // described above.
            get; private set;
        }

        /// <summary>
        /// Returns the time at which the first frame was actually presented to the user, taking account
        /// of sample reordering and such 
        /// </summary>
        public TimeSpan FirstFramePresentedTime
        {
            // This is never set, so it stays TimeSpan.Zero.
            get; private set;
        }


        public void Unload()
        {
            // This only logs. Nothing is released.
            EtwLogger.EtwLog(EtwTraceLevel.Verbose, EtwMsg.MediaSource.MediaFrameworkMediaFoundationVideoPresenterService_Unload, m_videoControlId);
        }

        public bool Relink(string name, Hashtable properties)
        {
            EtwLogger.EtwLog(EtwTraceLevel.Verbose, EtwMsg.MediaSource.MediaFrameworkMediaFoundationVideoPresenterService_Relink, m_videoControlId);
            // Always false: no relink is performed.
            return false;
        }

        public void Unlink(string name)
        {
          // This only logs.
          EtwLogger.EtwLog(EtwTraceLevel.Verbose, EtwMsg.MediaSource.MediaFrameworkMediaFoundationVideoPresenterService_Unlink, m_videoControlId);
        }

        public void UpdateAvgTimePerFrame()
        {
            // This only logs. AvgTimePerFrame is not changed.
            EtwLogger.EtwLog(EtwTraceLevel.Verbose, EtwMsg.MediaSource.MediaFrameworkMediaFoundationVideoPresenterService_UpdateAvgTimePerFrame, m_videoControlId);
        }

        #endregion
    }
}
