using Syravex.VideoSolutions.Diagnostics;
using System.Windows.Forms;
using System;

namespace Syravex.MediaPlayer
{
	/// <summary>
	/// Delegate signature for the StateChanged event.
	/// </summary>
	public delegate void StateChangedDelegate(IMediaControl sender);

	/// <summary>
	/// Delegate signature for the StateChanging event.
	/// </summary>
	public delegate void StateChangingDelegate(IMediaControl sender);

	/// <summary>
	/// Delegate signature for the PositionChanged event.
	/// </summary>
	public delegate void PositionChangedDelegate(IMediaControl sender, DateTime NewPosition);

	/// <summary>
	/// Delegate signature for the PositionChanging event.
	/// </summary>
	public delegate void PositionChangingDelegate(IMediaControl sender, DateTime NewPosition);

	/// <summary>
	/// Delegate signature for the RateChanged event.
	/// </summary>
	public delegate void RateChangedDelegate(IMediaControl sender, double Rate);

	/// <summary>
	/// Delegate signature for the RateChanging event.
	/// </summary>
	public delegate void RateChangingDelegate(IMediaControl sender, double Rate);

	/// <summary>
	/// Delegate signature for media control messages error.
	/// </summary>
	public delegate void MessageErrorDeleagte(IMediaControl sender, IMediaSource source, IMediaControlMessage message, Exception e);

	/// <summary>
	/// Delegate signature for media control messages sent.
	/// </summary>
	public delegate void MessageSentDeleagte(IMediaControl sender, IMediaSource source, IMediaControlMessage message);

	/// <summary>
	/// Delegate signature for LongTermCode Enter event .
	/// </summary>
	public delegate void LongTermCodeEnterDelegate(IMediaControl sender);

	/// <summary>
	/// Delegate signature for LongTermCode Left event .
	/// </summary>
	public delegate void LongTermCodeLeaveDelegate(IMediaControl sender);

	/// <summary>
	/// Delegate signature for a Source loaded event .
	/// </summary>
	public delegate void SourceLoadedDeleagte(IMediaSource sender);

	/// <summary>
	/// Delegate signature for a Source unloaded event .
	/// </summary>
	public delegate void SourceUnloadedDeleagte(IMediaSource sender);

	/// <summary>
	/// A disgnetier delegate
	/// </summary>
	public delegate void SourceExceptionDeleagte(IMediaSource sender, Exception ex);

	/// <summary>
	/// Status of the media.
	/// </summary>
	public enum MediaStatus
	{
		/// <summary>
		/// No media is loaded , or it is in the loading process.
		/// </summary>
		None = 0,
		/// <summary>
		/// Media loaded sucessfully into memory
		/// </summary>
		Loaded = 1,
		/// <summary>
		/// Media loaded errored or couldn't load.
		/// </summary>
		Error = 2,
	}

	/// <summary>
	/// State of the audio pitch compensation.
	/// </summary>
	public enum PitchCompensationState
	{
		/// <summary>
		/// Pitch compensation is off.
		/// </summary>
		Disabled = 0,
		/// <summary>
		/// Pitch compensation is on.
		/// </summary>
		Enabled = 1,
	}

	/// <summary>
	/// Internal contract sources use to report back to the media control; it is separate from the
	/// public control interface.
	/// </summary>
	public interface InternalMediaControl
	{
        /// <summary>
        /// Add a source to the media control.
        /// </summary>
		void AddSource(IMediaSource ms);

		/// <summary>
		/// Counterpart of AddSource.
		/// </summary>
		void RemoveSource(IMediaSource ms);

		/// <summary>
		/// Called by a source when its media has played to the end.
		/// </summary>
		void Completed(IMediaSource ms);

        /// <summary>
        /// Notify media control that a source waas loaded successfully
        /// </summary>
        void SourceLoaded(IMediaSource ms);

		/// <summary>
		/// Counterpart of SourceLoaded.
		/// </summary>
		void SourceUnloaded(IMediaSource ms);

		/// <summary>
		/// Reports a source failure to the control instead of throwing on the source's own thread.
		/// </summary>
		void SourceException(IMediaSource ms, Exception ex);

        /// <summary>
        /// The Sync methods change the state of all sources together so they stay aligned in time.
        /// </summary>
        void SyncPlay();
        void SyncStop();
        void SyncPause();
        /// <summary>
        /// Moves every source to the same absolute position.
        /// </summary>
        void SyncSetPosition(DateTime value);

        /// <summary>
        /// When true, the control takes its starting state from the first source added instead of
        /// its own setting.
        /// </summary>
        bool AquireStateFromFirstMediaSource { get; set; }

        /// <summary>
        /// Raised when playback enters a long term code span, and LongTermCodeLeave when it leaves
        /// one.
        /// </summary>
        event LongTermCodeEnterDelegate LongTermCodeEnter;

        event LongTermCodeLeaveDelegate LongTermCodeLeave;
    }

    /// <summary>
    /// Encodes the supported media source plugin types.
    /// </summary>
    public enum MediaSourcePluginType
    {
        /// <summary>
        /// The source plugin type is unknown.
        /// </summary>
        UnknownPlugin = 0xFFFF,

        /// <summary>
        /// The media source is a grabber.
        /// </summary>
        GrabberPlugin = 0x0000,

        /// <summary>
        /// The media source is an encoder.
        /// </summary>
        EncoderPlugin = 0x0001,

        /// <summary>
        /// The media source is a resizer.
        /// </summary>
        ResizerPlugin = 0x0002,

        /// <summary>
        /// The media source is a video decoder.
        /// </summary>
        DecoderPlugin = 0x0003,

        /// <summary>
        /// The media source is a video post processor.
        /// </summary>
        VideoPostProcessorPlugin = 0x0004,
    };

    /// <summary>
    /// Internal per-source contract the media control uses to drive each source within a
    /// synchronised group.
    /// </summary>
    public interface InternalMediaSource
    {
        /// <summary>
        /// State as the source itself reports it; StateChanged fires on every change.
        /// </summary>
        VMPControlState State { get; }

		/// <summary>
		/// Absolute wall-clock position, matching the DateTime positions used in the public events.
		/// </summary>
		DateTime Position { get; set; }

		/// <summary>
		/// Disconnected, BufferFullness and IsCompleted are read-only status the control checks
		/// before it syncs sources.
		/// </summary>
		bool Disconnected  { get;}
		double BufferFullness { get;}
		bool IsCompleted { get;}

		/// <summary>
		/// Gets the media framework service provider that contains the media framework services of the media source.
		/// </summary>
		/// <remarks>
		/// available only after the media source has been added to the media control.
		/// </remarks>
		Syravex.MediaPlayer.MediaFramework.MediaFrameworkServiceProvider MediaFrameworkServiceProvider
		{
			// Per the remarks, null or unusable until the source has been added to the media
			// control.
			get;
		}

        /// <summary>
        /// Playback rate; the control sets the same rate on each source.
        /// </summary>
        double Rate { get; set; }

		/// <summary>
		/// Takes a shared clock start time so every source in a group starts against the same
		/// reference.
		/// </summary>
		void Play(long ClockStartTime);
        void Pause();
        void Stop();
        

        /// <summary>
        /// Delivers a generic message to the source's graph.
        /// </summary>
        void SendMessage(MediaSourceGenericMessage msg);

        /// <summary>
        /// Drains queued graph messages, while DeliverAvailableGraphMessages delivers only what is
        /// already queued.
        /// </summary>
        void DrainGraphMessages();

        /// <summary>
        /// Stops loading or playback right away, unlike the ordered Stop.
        /// </summary>
        void Abort();

		void DeliverAvailableGraphMessages();

		event SourceStateChangedDelegate StateChanged;
		event SourcePositionChangedDelegate PositionChanging;
		event SourcePositionChangedDelegate PositionChanged;
		event SourceBufferingFinishedDelegate BufferingComplete;

		/// <summary>
		/// Lets outside code raise the source exception event through the source itself.
		/// </summary>
		void Fire_SourceException(Exception ex);

        /// <summary>
        /// Tells the source the group is ready to move to the started state.
        /// </summary>
        void ReadyToTransferStateToStarted();

        /// <summary>
        /// Time of the sample the video renderer is showing now.
        /// </summary>
        DateTime VideoRendererTime { get; }
        /// <summary>
        /// Forces a check of the source's private clock instead of relying on the shared one.
        /// </summary>
        bool ForceCheckPrivateClock { get; set; }
	}

	/// <summary>
	/// Selects the media stack: MF for Media Foundation, DS for DirectShow.
	/// </summary>
	public enum PlayerType
	{
		MF,
		DS
	}

    /// <summary>
    /// Delegate signature to be called whenever a new media source has been created.
    /// </summary>
    /// <param name="sender">The calling MediaSource.</param>
    /// <param name="ms">The newly created MediaStream.</param>
    public delegate void NewStreamAddedDeleagte(IMediaSource sender, IMediaStream ms);

    /// <summary>
    /// A state changed delegate signature.
    /// </summary>
    /// <param name="from">Current state</param>
    /// <param name="to">Target state.</param>
    public delegate void SourceStateChangedDelegate(VMPControlState from, VMPControlState to);
    /// <summary>
    /// Position changed delegate.
    /// </summary>
    /// <param name="where"></param>
    public delegate void SourcePositionChangedDelegate(DateTime where);
    /// <summary>
    /// Buffering complete
    /// </summary>
    /// <param name="param">Free parameter</param>
    public delegate void SourceBufferingFinishedDelegate(IMediaSource sender, object param);

	/// <summary>
	/// Internal notification that a stream changed; state is an opaque value passed through to the
	/// handler.
	/// </summary>
	internal delegate void StreamChangedDelegate(IMediaStream ms, object state);

    /// <summary>
    /// The supported video renderers types.
    /// </summary>
    public enum VideoRendererType
    {
		/// <summary>
		/// Video Mixing Renderer 7 (VMR7)
		/// </summary>
        VMR7 = 0,

		/// <summary>
		/// Video Mixing Renderer 9 (VMR9)
		/// </summary>
        VMR9 = 1,

		/// <summary>
		/// Video Mixing Renderer 9 with Overlay Mixer 2 mode
		/// </summary>
        VMR9VVR = 2,

		/// <summary>
		/// Included for potential due, but is not supported.
		/// </summary>
		NULLRenderer = 4,

		/// <summary>
		/// EVR Renderer, same as Enhance Video Renderer (EVR)
		/// </summary>
        Legacy = 8,

		/// <summary>
		/// Discorage to use - will be deprecated soon.
		/// </summary>
        Panamorph = 16,

		/// <summary>
		/// No renderer present.
		/// </summary>
		None = 32
    }

	/// <summary>
	/// The supported overlay types.
	/// </summary>
	public enum OverlayType
	{
		/// <summary>
		/// Draws over the renderer window.
		/// </summary>
		Window,
		/// <summary>
		/// Draws over the video.
		/// </summary>
		Video
	}

}
