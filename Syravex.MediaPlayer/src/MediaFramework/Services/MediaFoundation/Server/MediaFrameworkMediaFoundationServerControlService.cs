using System;
using System.Windows.Forms;
using Syravex.Diagnostics;
using Syravex.Logging;
using Syravex.MediaCore.FileMediaSourceLib;
using Syravex.MediaCore.FiltersLib;
using Syravex.MediaCoreLib;
using Syravex.MediaPlayer.MediaFramework.Services.Interfaces;
using Syravex.VideoSolutions.Business.Common;
using Syravex.VideoSolutions.Diagnostics;
using Syravex.VideoSolutions.General;
using SyravexMediaFoundationServer;
using PlaybackDirection = SyravexMediaFoundationServer.PlaybackDirection;

namespace Syravex.MediaPlayer.MediaFramework.Services.MediaFoundation.Server
{
	/// <summary>
	/// Controls playback timeline and states
	/// </summary>
	public class MediaFrameworkMediaFoundationServerControlService : IMediaFrameworkPlayerControlService
	{
		#region Data Members

		/// <summary>
		/// The server whose events drive State. It is also the source of position, rate and
		/// seekability.
		/// </summary>
		private readonly MediaServer m_mediaServer;
		protected ExtendedLogWrapper m_logger     = new ExtendedLogWrapper("NMI_MediaSource", string.Empty);
		private readonly   int                m_videoControlId;
        /// <summary>
        /// Set when Pause arrives while the server is still starting. The StartedEvent handler
        /// consumes it and issues the deferred pause.
        /// </summary>
        private          bool                 m_pauseAfterStart;
        /// <summary>
        /// Never assigned after construction, so RealRate always reports 0.
        /// </summary>
        private readonly double               m_realRate;
        /// <summary>
        /// The last state set by a command or a server event. ConvertInternalStateToState falls
        /// back to it for server states it does not map.
        /// </summary>
        private          VMPControlState      m_state;
        /// <summary>
        /// Never assigned after construction, so ReferenceTime always reports 0.
        /// </summary>
        private readonly long                 m_referenceTime;

        #endregion

        #region Constructor

        /// <summary>
        /// The constructor
        /// </summary>
        public MediaFrameworkMediaFoundationServerControlService(MediaServer mediaServer)
		{
            m_mediaServer    =  mediaServer;
            // A null server throws NullReferenceException here, before any event is hooked.
            m_videoControlId = m_mediaServer.GetVideoControlId();

            // The handlers keep State in step with the server. The server holds a reference to
            // this object through them, and nothing shown unhooks them.
            m_mediaServer.StartedEvent += m_mediaServer_StartedEvent;
            m_mediaServer.PausedEvent  += m_mediaServer_PausedEvent;
            m_mediaServer.StoppedEvent += m_mediaServer_StoppedEvent;
            m_mediaServer.ClosedEvent  += m_mediaServer_ClosedEvent;
            // Set after the handlers are attached, so a server event raised during construction
            // would have this value overwrite its state.
            m_state                     = VMPControlState.Uninitialized;

            // This is only stored and read back. Nothing in this class acts on it.
            DisableCorrectRate = true;
            m_realRate         = 0.0;
            m_referenceTime    = 0;

            // The class starts with no pause pending.
            m_pauseAfterStart = false;
        }
        #endregion

        #region MediaFramework controls

        /// <summary>
        /// This is the state of the control in the VMP world
        /// </summary>
        public VMPControlState State
        {
            get { return m_state; }
            set
            {
                // The setter performs no validation or transition check, so any state can be
                // forced from any other.
                m_state = value;

                // The instance hash code is the ETW context, to tell controls that share a video
                // control id apart.
                EtwLogger.EtwDebug(EtwMsg.MediaSource.MediaFrameworkMediaFoundationServerControlService_State_SetValue, m_videoControlId, (uint)GetHashCode(), $"set state={m_state}");
            }
        }


        /// <summary>
        /// Current Position in the playback timeline
        /// </summary>
        public long Position
        {
            get
            {
                // This is read live from the server every time and is not cached.
                return m_mediaServer.CurrentPosition;
            }
            set
            {
                // The new position is logged under the "GetValue" event id before the seek is
                // issued.
                EtwLogger.EtwFrameLog(EtwMsg.MediaSource.MediaFrameworkMediaFoundationServerControlService_Position_GetValue, m_videoControlId, value, (uint)GetHashCode());
                EtwLogger.EtwLog(EtwMsg.MediaSource.MediaFrameworkMediaFoundationServerControlService_Position_SetValue, m_videoControlId);
                // The seek is handed to the server as given. No range or seekability check is made
                // here.
                m_mediaServer.SeekPosition = value;
            }
        }


		/// <summary>
		/// Current Rate applied for the playback. This  is in inplicit units per explicit unit of time.
		/// Implicit units are what ever user wants them to be, nothing assumed by the control as to what they are . However, 
		/// rate is always implicit in respect to explicit units.This rate is  not signed, that is rewind operation still has 
		/// positive rates.
		/// Explicit units of time are in 10,000,000th of a second (1 tick). UI DoesNot control them. So application is able to control
		/// if the rates are real time, faster or slower than real time
		/// </summary>
		public double Rate
		{
			get
			{
			    // The server stores the rate as float, so values set through this property can
			    // come back slightly different. For example, 0.1 reads back as about
			    // 0.10000000149.
			    var result = (double)m_mediaServer.Rate;
                // The cast to long truncates the rate in the log only. For example, 0.5 logs as 0
                // and -2.7 as -2.
                EtwLogger.EtwLog(EtwTraceLevel.Verbose, EtwMsg.MediaSource.MediaFrameworkMediaFoundationServerControlService_Rate_GetValue, m_videoControlId, (uint)GetHashCode(), (long)result);
				return result;
			}
			set
			{
                EtwLogger.EtwLog(EtwMsg.MediaSource.MediaFrameworkMediaFoundationServerControlService_Rate_SetValue, m_videoControlId, (uint)GetHashCode(), (long)value);
                // Narrowing to float drops precision beyond about 7 significant digits. No
                // clamping or sign check is made.
                m_mediaServer.Rate = (float)value;
            }
		}



		/// <summary>
		/// When striding is applied to higher rates, RealRate is used to report the actual rate 
		/// </summary>
        public double RealRate
        {
            get
            {
                EtwLogger.EtwLog(EtwTraceLevel.Verbose, EtwMsg.MediaSource.MediaFrameworkMediaFoundationServerControlService_RealRate_GetValue, m_videoControlId, (uint)GetHashCode(), (long)m_realRate);
                return m_realRate;
            }
        }

        /// <summary>
        /// A plain flag that is stored only. The constructor sets it to true.
        /// </summary>
        public bool DisableCorrectRate { get; set; }

        /// <summary>
        /// Indicates if playback control is capable to  support seek/replay operation over the traveled timeline.This property of the control 
        /// allows player to choose appropriate UI representation in respect to such service. In some scenarios control will be deprived of such 
        /// capabilities. For instance, a rate based control will not support seek operations. Similarly, non seekable media source will prevent control 
        /// from transition over the timeline.
        /// </summary>
        public bool Seekable
		{
			get
			{
			    // Each step is null-checked, so a missing server or missing source characteristics
			    // reads as not seekable instead of throwing.
			    bool result = m_mediaServer != null && m_mediaServer.SourceCharacteristics != null && m_mediaServer.SourceCharacteristics.Seekable;
                EtwLogger.EtwLog(EtwTraceLevel.Verbose, EtwMsg.MediaSource.MediaFrameworkMediaFoundationServerControlService_Seekable_GetValue, m_videoControlId, (uint)GetHashCode(), Convert.ToInt32(result));
                return result;
			}
		}

        /// <summary>
        /// This returns the rate at which the playback happens . It is different from rate that one attempts to
        /// set . For instance if you set rate 4.0 (like fast forward), you might really get this rate. Some implementations 
        /// will dynamically vary their capabilities as to what rates they support. This returns that rate at which the 
        /// playback is happening
        /// </summary>
        public long ReferenceTime
        {
            get
            {
                EtwLogger.EtwLog(EtwTraceLevel.Verbose, EtwMsg.MediaSource.MediaFrameworkMediaFoundationServerControlService_ReferenceTime_GetValue, m_videoControlId, (uint)GetHashCode(), m_referenceTime);
                // Always 0, because m_referenceTime is readonly and is initialized to 0.
                return m_referenceTime;
            }
        }

        /// <summary>
        /// we re-implement this operation a bit differently since after media logic decides if it
        /// supports transitioning from startup to playing states, we  have to ensure it has completed this operation by time we get into
        /// Played state in a clean way. In this implementation we  will block the player defaulting to a Not Ready state
        /// </summary>


		public bool IsIntermediateStateTransitionEnabled { get { return false; } }

		#endregion

        #region Media control operations
        /// <summary>
        /// This is a request to initiate playback. We will specify what time we want playback to start
        /// in respect to playback timeline. This time will preferably align with GOP boundary(all decodes
        /// will be removed). However, it will likely be backed down a few frames to accommodate getting primed for
        /// decodes. Since we expect time stamps to be in sequence over the B-Frames even after B-Frames are reordered, 
        /// we are ok in Audio-Video sync.We need to make sure we either treat the frames which were played before primed
        /// correctly (ie they dont go out of sequence). This is why this time value must align with individual Group of Picture(GOP)
        /// boundaries
        /// The Play operation MUST put us in Running State, if something goes wrong before that, we need to go into error reporting state
        /// </summary>
        /// <param name="time">Time at which play needs to begin.Action will be determined by current state</param>
        public void Play(long time)
        {
            // The server state is read only for the log, and Play is issued whatever that state
            // is.
            MediaPlayerState playerState = m_mediaServer.GetState();

            EtwLogger.EtwDebug(EtwMsg.MediaSource.MediaFrameworkMediaFoundationServerControlService_Play, m_videoControlId, (uint)GetHashCode(),
                                $"current state = {State} playerState={playerState} time={time}");

            // This is set before Play so a StartedEvent raised during the call can move State on
            // to MediaStarted.
            State = VMPControlState.MediaStarting;
            // The time argument is not passed on. Playback resumes from the server's current
            // position.
            m_mediaServer.Play();
		}


        /// <summary>
        /// This request issued only when we are ready running state, so we have to decide whether to create the sink or release
        /// it, depending on pause behavior. Before going into Paused state, we will complete all remaining frames in the graph
        /// which is why we  have to be running in asynchronous mode and not block when in paused state
        /// </summary>

        public void Pause()
		{
		    MediaPlayerState playerState = m_mediaServer.GetState();
            EtwLogger.EtwLog(EtwTraceLevel.Verbose, EtwMsg.MediaSource.MediaFrameworkMediaFoundationServerControlService_Pause, m_videoControlId, (uint)GetHashCode(), (int)State, (int)playerState);
			// Only a started or starting server gets a real pause. Any other server state just
			// reports Ready to the player.
			switch (playerState) 
			{
				case MediaPlayerState.MediaStarted:
                case MediaPlayerState.MediaStarting:
                    // While still starting, the pause is deferred: the flag is set and Play is
                    // reissued, and the StartedEvent handler then calls Pause again.
                    if (playerState == MediaPlayerState.MediaStarting)
                    {
                        m_pauseAfterStart = true;
                        m_mediaServer.Play();
                    }
                    else if (playerState == MediaPlayerState.MediaStarted)
                    {
                        // This becomes MediaPaused only when the server raises PausedEvent.
                        State = VMPControlState.MediaStarted;
                        m_mediaServer.Pause();
                    }

                    break;
                default: 
                    // No server call is made in this branch, so the server state is left as it
                    // was.
                    State = VMPControlState.Ready;
                    break;
			}
            
        }

        /// <summary>
        /// We make a minor difference between stop and pause and defer this work to later stage in the state machine
        /// to be implemented.
        /// </summary>
        public void Stop()
		{
            MediaPlayerState playerState = m_mediaServer.GetState();
            EtwLogger.EtwDebug(EtwMsg.MediaSource.MediaFrameworkMediaFoundationServerControlService_Stop, m_videoControlId, (uint)GetHashCode(),
                                 $"current state = {State} playerState={playerState}");

            // This relies on the numeric order of MediaPlayerState: every value from MediaStopped
            // through MediaPlayToEndOfStream counts as already stopped. Reordering that enum
            // changes which states skip the stop.
            if (playerState  == MediaPlayerState.Uninitialized||
                (playerState >= MediaPlayerState.MediaStopped && playerState<=MediaPlayerState.MediaPlayToEndOfStream ))
                return;
            // Set before the call so that StoppedEvent, which sets Ready, is the last write.
            State = VMPControlState.Stopping;

            m_mediaServer.Stop();
            
		}
		/// <summary>
		/// Currently this is not servicing any real operation since we are leaving video_divrotate frame back/forward navigational
		/// work  and video_move_to_time operations to bookmarking and time machine operations respectively. After further investigation,
        /// we will or will not decide to implement this method
		/// </summary>
		/// <param name="frames">Delta amount of frames to seek forward/backward</param>
        public void Seek(int frames)
        {
            // This only logs. The frame delta is ignored.
            EtwLogger.EtwLog(EtwTraceLevel.Verbose, EtwMsg.MediaSource.MediaFrameworkMediaFoundationServerControlService_Seek, m_videoControlId);
        }

        public bool CanSeek(int frames)
        {
            EtwLogger.EtwLog(EtwTraceLevel.Verbose, EtwMsg.MediaSource.MediaFrameworkMediaFoundationServerControlService_CanSeek, m_videoControlId);
            // Always false, which agrees with Seek doing nothing.
            return false;
        }
        /// <summary>
        /// See comments for Seek API
        /// </summary>
        /// <param name="frames">absolute amount of frames</param>
        /// <returns>Actual Frame</returns>
        public int Step(int frames)
        {
            EtwLogger.EtwLog(EtwTraceLevel.Verbose, EtwMsg.MediaSource.MediaFrameworkMediaFoundationServerControlService_Step, m_videoControlId);
            // This echoes the request back as the actual frame, with no stepping done.
            return frames;
        }



        /// <summary>
        /// In its current implementation, this information is redundant as Rate is inherently signed value in our implementation
        /// Earlier implementation separated rate and direction as two separate variables
        /// </summary>
        /// <returns></returns>
        public bool CanPlayReverse()
        {
            EtwLogger.EtwLog(EtwTraceLevel.Verbose, EtwMsg.MediaSource.MediaFrameworkMediaFoundationServerControlService_CanPlayReverse, m_videoControlId);
            // Always true, because the rate is signed and reverse is expressed through it.
            return true;
        }
        #endregion

        #region Fire Operations
        /// <summary>
        /// This is called most likely by MediaSource.ControlNode when it has created the new stream
        /// </summary>
        /// <param name="playTime">absolute time at which new stream was issued</param>
        public void StreamAdded(long playTime)
        {
            // This only logs. playTime is ignored.
            EtwLogger.EtwLog(EtwTraceLevel.Verbose, EtwMsg.MediaSource.MediaFrameworkMediaFoundationServerControlService_StreamAdded, m_videoControlId);
        }


        /// <summary>
        /// Stream time if that is going to represent time in a stream(as opposed to time in a row of streams)
        /// needs to know how the stream is being played back causing asynchronous callbacks at various times. These
        /// callbacks in turn are asynchronous in actual implementation. Calculations done will be this methods will
        /// determine stream positions.We will call backs on Stream player for this to happen if we are flushing
        /// ie discontinuing a indefinitely long stream. IF a stream is terminating (discontinuing means design/say
        /// callbacks error , unable to recover, we will just send an abrupt status of the graph, defering stream teardown to service/agent)
        /// </summary>
        /// <param name="externalTime">global stream time to be converted into stream relative time</param>
        /// <returns>stream time</returns>
        public long StreamPosition(long externalTime)
        {
            EtwLogger.EtwLog(EtwTraceLevel.Verbose, EtwMsg.MediaSource.MediaFrameworkMediaFoundationServerControlService_StreamPosition, m_videoControlId);
            // Always 0, whatever externalTime is.
            return 0;
        }


        /// <summary>
        /// End State always assume seekable. You get to this stage usually after discontinuing the stream (at stream boundaries only) displaying the
        /// last frame. If this becomes an interior stream which gets spliced after, we  leave playback at this state. 
        /// IF the movement is in forward direction, just to keep the player from being stuck (for example, stream ends suddenly and
        /// playback is over last frame and is still considered running), we will Seek to Beginning of playing stream in a
        /// paused state. This will at least make the player look alive.
        /// </summary>
        public void FireCompleted()
        {
            // This only logs. No seek or state change happens on completion.
            EtwLogger.EtwLog(EtwTraceLevel.Verbose, EtwMsg.MediaSource.MediaFrameworkMediaFoundationServerControlService_FireCompleted, m_videoControlId);
        }
        #endregion

        #region State machine

        //
        // Convert from actual states for the media stack into states that
        // VMP uses. Since the state machine is really binary in its operations
        // it can only handle transitions based on states it understood to be valid
        // when conceived . The other reason this
        // conversion is needed is that States used within the lower levels of media pipeline
        // are not same as ones that VMP State machine expected. Thus that mapping is done here 
        // between them
        //
        /// <summary>
        /// This is State conversion function used by all controls being served
        /// </summary>
        /// <returns></returns>
        public VMPControlState ConvertInternalStateToState()
        {

            // The server state is read fresh on each call, and the cached State is not consulted
            // first.
            MediaPlayerState playerState = m_mediaServer.GetState();
            EtwLogger.EtwLog(EtwTraceLevel.Verbose, EtwMsg.MediaSource.MediaFrameworkMediaFoundationServerControlService_ConvertInternalStateToState, m_videoControlId, (uint)GetHashCode(), (long)playerState);

            switch (playerState)
            {
                // End of stream maps to Completed, while the server's own stopped and stopping
                // states map one to one.
                case MediaPlayerState.MediaPlayToEndOfStream:
                    return VMPControlState.Completed;
                case MediaPlayerState.MediaStarted:
                    return VMPControlState.Started;
                case MediaPlayerState.MediaPaused:
                    return VMPControlState.Paused;
                case MediaPlayerState.MediaStopped:
                    return VMPControlState.Stopped;
                case MediaPlayerState.MediaStopping:
                    return VMPControlState.Stopping;
                case MediaPlayerState.MediaStarting:
                    return VMPControlState.MediaStarting;
                case MediaPlayerState.Uninitialized:
                    return VMPControlState.Uninitialized;
                // Server states with no mapping, paused-type values included, keep whatever State
                // last held instead of being guessed.
                default: 
                    return State;
            }
        }



        /// <summary>
        ///  If The container implementation over which this control is built provide with its own 
        ///  notion of absolute position in the playback timeline, this method converts it into
        ///  sample position. Usually before this conversion is done, we did our best to rid the timelines
        ///  of discontinuities.
        /// </summary>
        /// <param name="position"></param>
        /// <returns>Sample position</returns>
        public long ConvertAbsolutePositionToRelativePosition(long position)
        {
            EtwLogger.EtwLog(EtwTraceLevel.Verbose, EtwMsg.MediaSource.MediaFrameworkMediaFoundationServerControlService_ConvertAbsolutePositionToRelativePosition, m_videoControlId);
            // Identity mapping: absolute and relative positions share one timeline here.
            return position;
        }


        /// <summary>
        /// Converts sample position to container (VMP) recognized position on the playback 
        /// timeline.
        /// </summary>
        /// <param name="position"></param>
        /// <returns>Absolute Position</returns>
        public long ConvertRelativePositionToAbsolutePosition(long position)
        {
            EtwLogger.EtwLog(EtwTraceLevel.Verbose, EtwMsg.MediaSource.MediaFrameworkMediaFoundationServerControlService_ConvertRelativePositionToAbsolutePosition, m_videoControlId);
            // Identity mapping, the inverse of ConvertAbsolutePositionToRelativePosition.
            return position;
        }

        #endregion

        /// <summary>
        /// This only logs. The user play state is not stored.
        /// </summary>
        public void UpdateUserPlayState(UserPlayState state)
        {
            EtwLogger.EtwLog(EtwTraceLevel.Verbose, EtwMsg.MediaSource.MediaFrameworkMediaFoundationServerControlService_UpdateUserPlayState, m_videoControlId);
        }




        /// <summary>
        /// This runs on whatever thread the server raises the event on. m_pauseAfterStart and State
        /// have no lock.
        /// </summary>
        void m_mediaServer_StartedEvent()
        {
            
            EtwLogger.EtwLog(EtwTraceLevel.Verbose, EtwMsg.MediaSource.MediaFrameworkMediaFoundationServerControlService_StartedEvent, m_videoControlId, (uint)GetHashCode());

            // Set before the pending pause is handled, so the Pause call below sees the server as
            // started.
            State = VMPControlState.MediaStarted;

            if (m_pauseAfterStart)
            {
                // This is cleared before calling Pause, so a Pause that finds the server still
                // starting can set it again without looping on a stale flag.
                m_pauseAfterStart = false;
                Pause();
            }
        }

        void m_mediaServer_PausedEvent()
        {
            
            EtwLogger.EtwLog(EtwTraceLevel.Verbose, EtwMsg.MediaSource.MediaFrameworkMediaFoundationServerControlService_PausedEvent, m_videoControlId, (uint)GetHashCode());
            // Unlike the mapping in ConvertInternalStateToState, this reports MediaPaused rather
            // than Paused.
            State = VMPControlState.MediaPaused;
        }

        void m_mediaServer_StoppedEvent()
        {
            EtwLogger.EtwLog(EtwTraceLevel.Verbose, EtwMsg.MediaSource.MediaFrameworkMediaFoundationServerControlService_StoppedEvent, m_videoControlId, (uint)GetHashCode());

            // Stopped and Closed both return the control to Ready, so the player can play again.
            State = VMPControlState.Ready;

        }

        void m_mediaServer_ClosedEvent()
        {
            EtwLogger.EtwLog(EtwTraceLevel.Verbose, EtwMsg.MediaSource.MediaFrameworkMediaFoundationServerControlService_ClosedEvent, m_videoControlId, (uint)GetHashCode());

            // This matches the StoppedEvent handler: a closed server also reports Ready.
            State = VMPControlState.Ready;
        }
    }
}
