/*
 * Puts the framework's play, pause, stop and seek controls on top of the Media Foundation player.
 * It tracks a framework state that commands set to a transitional value and that player events
 * later complete. Commands ask the player for its current state first. While the pipeline service
 * reports a disconnection, Play and Pause only switch the pipeline's requested run state and leave
 * the player alone. End of presentation is passed on to the pipeline service.
 */
using Syravex.Diagnostics;
using Syravex.MediaCore.FiltersLib;
using Syravex.MediaPlayer.MediaFramework.Services.Interfaces;
using Syravex.VideoSolutions.Diagnostics;
using SyravexMediaFoundationPlayer;

namespace Syravex.MediaPlayer.MediaFramework.Services.MediaFoundation
{
    public class MediaFrameworkMediaFoundationControlService : IMediaFrameworkPlayerControlService
    {
        private readonly MediaFrameworkMediaFoundationPipelineService m_pipelineService;
        private readonly SyravexMediaFoundationPlayer.MediaPlayer m_mediaPlayer;
        /// <summary>
        /// Read from the player once in the constructor and passed with each log call to identify
        /// this control.
        /// </summary>
        private readonly int m_videoControlId;
        private const ushort etwDebugClassificationLevel = 5;
        public uint ContextId { get; private set; }

        /// <summary>
        /// Set to 0 only in the constructor, so RealRate and ReferenceTime always report 0.
        /// </summary>
        private readonly double m_realRate;
        private readonly long m_referenceTime;
        private VMPControlState m_state;

        /// <summary>
        /// Needs pipelineService.MediaPlayer to be set already, because the player is read and its
        /// events are subscribed here. The handlers stay attached for the life of the player.
        /// </summary>
        public MediaFrameworkMediaFoundationControlService(MediaFrameworkMediaFoundationPipelineService pipelineService)
        {
            m_pipelineService = pipelineService;
            m_mediaPlayer = pipelineService.MediaPlayer;
            m_videoControlId = m_mediaPlayer.GetVideoControlId();
            ContextId = ContextIdGenerator.New;

            m_mediaPlayer.StartedEvent += m_mediaPlayer_StartedEvent;
            m_mediaPlayer.PausedEvent += m_mediaPlayer_PausedEvent;
            m_mediaPlayer.StoppedEvent += m_mediaPlayer_StoppedEvent;
            m_mediaPlayer.EndOfPresentationEvent += m_mediaPlayer_EndOfPresentationEvent;
            m_mediaPlayer.ClosedEvent += m_mediaPlayer_ClosedEvent;

            // Default value
            m_state = VMPControlState.Unloaded;

            DisableCorrectRate = true;
            m_realRate = 0;
            m_referenceTime = 0;
        }

        public VMPControlState State
        {
            get { return m_state; }
            set
            {
                // The value is logged together with the pipeline's property name, so every
                // transition made by a command or an event can be traced.
                m_state = value;
                EtwLogger.EtwDebug(etwDebugClassificationLevel, 245, m_videoControlId, ContextId, $"MediaFrameworkMediaFoundationControlService.State --> {PropertyName} set state={m_state}");
            }
        }

        public long Position
        {
            get
            {
                return m_mediaPlayer.CurrentPosition;
            }
            set
            {
                // Every requested position is logged, including ones that are then ignored.
                EtwLogger.EtwFrameLog(etwDebugClassificationLevel, 249, m_videoControlId, value, ContextId, m_pipelineService.IsLive ? 1 : 0);
                // Live sources are not seeked, so the request is dropped.
                if (!m_pipelineService.IsLive)
                    m_mediaPlayer.SeekPosition = value;
            }
        }

        public double Rate
        {
            get
            {
                float rate = m_mediaPlayer.Rate;
                // The log gets the rate truncated to a whole number, so a rate of 1.5 is logged as
                // 1. The caller still receives the full float.
                EtwLogger.EtwLog(etwDebugClassificationLevel, 237, m_videoControlId, ContextId, (long)rate);
                return rate;
            }
            set
            {
                EtwLogger.EtwLog(etwDebugClassificationLevel, 238, m_videoControlId, ContextId, (long)value);
                // Narrowed to float for the player, which can lose precision for values that need
                // a double.
                m_mediaPlayer.Rate = (float)value;
            }
        }

        public double RealRate
        {
            get
            {
                EtwLogger.EtwLog(etwDebugClassificationLevel, 239, m_videoControlId, ContextId, (long)m_realRate);
                return m_realRate;
            }
        }

        public bool DisableCorrectRate { get; set; }

        public bool Seekable
        {
            get
            {
                // If the player has no source characteristics yet, the source counts as not
                // seekable.
                bool isSeekable = m_mediaPlayer.SourceCharacteristics?.Seekable ?? false;
                EtwLogger.EtwLog(etwDebugClassificationLevel, 240, m_videoControlId, ContextId, isSeekable ? 1 : 0);
                return isSeekable;
            }
        }

        public long ReferenceTime
        {
            get
            {
                EtwLogger.EtwLog(etwDebugClassificationLevel, 241, m_videoControlId, ContextId, m_referenceTime);
                return m_referenceTime;
            }
        }

        public bool IsIntermediateStateTransitionEnabled
        {
            get { return false; }
        }

        internal string PropertyName
        {
            // Falls back to an empty string so log messages can always be formatted.
            get { return m_pipelineService?.PropertyName ?? string.Empty; }
        }

        public void Play(long time)
        {
            var state = m_mediaPlayer.GetState();
            EtwLogger.EtwDebug(etwDebugClassificationLevel, 19, m_videoControlId, ContextId, $"MediaFrameworkMediaFoundationControlService.Play --> {PropertyName} current state = {this.State} playerState={state} time={time}");

            var disconnectionState = m_pipelineService.DisconnectionState;
            // While disconnected, Play only records that running was requested, turning NotRunning
            // into Running, and does not start the player. This mirrors Pause, which turns Running
            // into NotRunning.
            if (disconnectionState != DisconnectionState.None)
            {
                EtwLogger.EtwLog(etwDebugClassificationLevel, 104, m_videoControlId, ContextId, (int)disconnectionState);
                if (disconnectionState == DisconnectionState.NotRunning)
                    m_pipelineService.DisconnectionState = DisconnectionState.Running;
                return;
            }

            // Only Starting is set here. Playing is set later by the Started event handler.
            State = VMPControlState.Starting;
            m_mediaPlayer.Play();
        }

        public void Pause()
        {
            var state = m_mediaPlayer.GetState();
            EtwLogger.EtwDebug(etwDebugClassificationLevel, 20, m_videoControlId, ContextId, $"MediaFrameworkMediaFoundationControlService.Pause --> {PropertyName} current state = {State} playerState={state}");

            // When the player is not Started, Paused or Ready, nothing is sent to it. The
            // framework state is simply marked Paused, so a pause requested before playback can
            // start is still remembered.
            if (state != MediaPlayerState.Started && state != MediaPlayerState.Paused && state != MediaPlayerState.Ready)
            {
                State = VMPControlState.Paused;
                return;
            }

            var disconnectionState = m_pipelineService.DisconnectionState;
            if (disconnectionState != DisconnectionState.None)
            {
                EtwLogger.EtwLog(etwDebugClassificationLevel, 105, m_videoControlId, ContextId, (int)disconnectionState);
                if (disconnectionState == DisconnectionState.Running)
                    m_pipelineService.DisconnectionState = DisconnectionState.NotRunning;
                return;
            }

            // Special case start is paused from the backstage
            if (state == MediaPlayerState.Paused || state == MediaPlayerState.Ready)
            {
                var position = m_mediaPlayer.SeekPosition;
                // A SeekPosition of -1 means no seek is pending. A pending seek is applied when it
                // differs from the current position, or always when the player is Ready. For
                // example, with SeekPosition 5000 and CurrentPosition 0 while Paused, AbsoluteSeek
                // runs. When Paused with no pending seek, nothing happens.
                if (position != -1 && (position != m_mediaPlayer.CurrentPosition || state == MediaPlayerState.Ready))
                {
                    State = VMPControlState.Pausing;
                    m_mediaPlayer.AbsoluteSeek();
                    return;
                }
            }
            else
            {
                // State can only be Started here, because of the early filter. Paused is set later
                // by the Paused event handler.
                if (state == MediaPlayerState.Started)
                {
                    State = VMPControlState.Pausing;
                    m_mediaPlayer.Pause();
                }
            }
        }

        public void Stop()
        {
            var state = m_mediaPlayer.GetState();
            EtwLogger.EtwDebug(etwDebugClassificationLevel, 21, m_videoControlId, ContextId, $"MediaFrameworkMediaFoundationControlService.Stop --> {PropertyName} current state = {State} playerState={state}");

            // Returns when the player is already stopped, stopping, closed or shut down, so
            // repeated Stop calls do not send a second stop to the player.
            if (state == MediaPlayerState.Closed || state == MediaPlayerState.Shutdown || state == MediaPlayerState.Stopped || state == MediaPlayerState.Stopping)
                return;

            State = VMPControlState.Stopping;

            m_mediaPlayer.Stop();
        }

        public void Seek(int frames)
        {
            EtwLogger.EtwLog(etwDebugClassificationLevel, 22, m_videoControlId, ContextId, frames);
            var disconnectionState = m_pipelineService.DisconnectionState;
            // A relative seek is not applied while the pipeline reports any disconnection state.
            if (disconnectionState != DisconnectionState.None)
            {
                EtwLogger.EtwLog(etwDebugClassificationLevel, 106, m_videoControlId, ContextId, (int)disconnectionState);
                return;
            }

            m_mediaPlayer.RelativeSeek(frames);
        }

        /// <summary>
        /// The frame count is ignored, and the answer comes from Seekable alone.
        /// </summary>
        public bool CanSeek(int frames)
        {
            EtwLogger.EtwLog(etwDebugClassificationLevel, 23, m_videoControlId);
            return Seekable;
        }

        /// <summary>
        /// Returns the requested count unchanged and does not move the player.
        /// </summary>
        public int Step(int frames)
        {
            EtwLogger.EtwLog(etwDebugClassificationLevel, 24, m_videoControlId);
            return frames;
        }

        public bool CanPlayReverse()
        {
            EtwLogger.EtwLog(etwDebugClassificationLevel, 25, m_videoControlId);
            return true;
        }

        public void StreamAdded(long playTime)
        {
            EtwLogger.EtwLog(etwDebugClassificationLevel, 26, m_videoControlId);
        }

        /// <summary>
        /// Always returns 0, whatever externalTime is passed.
        /// </summary>
        public long StreamPosition(long externalTime)
        {
            EtwLogger.EtwLog(etwDebugClassificationLevel, 27, m_videoControlId);
            return 0;
        }

        public void FireCompleted()
        {
            EtwLogger.EtwLog(etwDebugClassificationLevel, 28, m_videoControlId);
        }

        /// <summary>
        /// Maps the player's live state onto the framework states. Ready, Shutdown and any other
        /// state not listed keep the last recorded m_state. Closed maps to Unloaded here, while the
        /// Closed event handler records Stopped.
        /// </summary>
        public VMPControlState ConvertInternalStateToState()
        {
            var state = m_mediaPlayer.GetState();
            EtwLogger.EtwLog(etwDebugClassificationLevel, 29, m_videoControlId, ContextId, (int)state);
            switch (state)
            {
                case MediaPlayerState.Starting: return VMPControlState.Starting;
                case MediaPlayerState.Started: return VMPControlState.Playing;
                case MediaPlayerState.Pausing: return VMPControlState.Pausing;
                case MediaPlayerState.Paused: return VMPControlState.Paused;
                case MediaPlayerState.Stopping: return VMPControlState.Stopping;
                case MediaPlayerState.Stopped: return VMPControlState.Stopped;
                case MediaPlayerState.Closed: return VMPControlState.Unloaded;
                default: return m_state;
            }
        }

        public long ConvertAbsolutePositionToRelativePosition(long position)
        {
            EtwLogger.EtwLog(etwDebugClassificationLevel, 30, m_videoControlId, ContextId, position);
            // Subtracts the player's start media time. For example, with a start of 1000, an
            // absolute 1500 becomes 500. ConvertRelativePositionToAbsolutePosition reverses this.
            return position - m_mediaPlayer.GetStartMediaTime();
        }

        public long ConvertRelativePositionToAbsolutePosition(long position)
        {
            EtwLogger.EtwLog(etwDebugClassificationLevel, 31, m_videoControlId, ContextId, position);
            return m_mediaPlayer.GetStartMediaTime() + position;
        }

        public void UpdateUserPlayState(UserPlayState state)
        {
            EtwLogger.EtwLog(etwDebugClassificationLevel, 32, m_videoControlId);
        }

        /// <summary>
        /// The player's event handlers complete the transitional states set by Play, Pause and
        /// Stop.
        /// </summary>
        private void m_mediaPlayer_StartedEvent()
        {
            EtwLogger.EtwLog(etwDebugClassificationLevel, 180, m_videoControlId, ContextId);
            State = VMPControlState.Playing;
        }

        private void m_mediaPlayer_PausedEvent()
        {
            EtwLogger.EtwLog(etwDebugClassificationLevel, 181, m_videoControlId, ContextId);
            State = VMPControlState.Paused;
        }

        private void m_mediaPlayer_StoppedEvent()
        {
            EtwLogger.EtwLog(etwDebugClassificationLevel, 182, m_videoControlId, ContextId);
            State = VMPControlState.Stopped;
        }

        private void m_mediaPlayer_EndOfPresentationEvent()
        {
            EtwLogger.EtwLog(etwDebugClassificationLevel, 275, m_videoControlId, ContextId);
            m_pipelineService.OnEndOfPresentationEvent();
        }

        /// <summary>
        /// A close is recorded as Stopped, not Unloaded.
        /// </summary>
        private void m_mediaPlayer_ClosedEvent()
        {
            EtwLogger.EtwLog(etwDebugClassificationLevel, 267, m_videoControlId, ContextId);
            State = VMPControlState.Stopped;
        }
    }
}
