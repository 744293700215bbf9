/*
 * Declares the public playback contracts: a control that drives media sources, the sources and
 * their streams, audio and equalizer controls, plugins, control messages and debugging views. It
 * also declares the delegates for buffering, completion, error and gap-skip events. An
 * IMediaControl lists its sources in MediaSources, and each IMediaSource points back through its
 * settable Control and lists its streams in Streams. Loading and unloading take an ExecutionMode,
 * and streams report gaps through GapEntered and GapLeft.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Syravex.VideoSolutions.Diagnostics;

namespace Syravex.MediaPlayer
{
	#region Delegates
	public delegate void BufferingStartedDelegate(IMediaControl sender);
	/// <summary>
	/// Passes the source that reported progress alongside the control, so a control with several
	/// sources can tell which one is buffering.
	/// </summary>
	public delegate void BufferingDelegate(IMediaControl sender, IMediaSource reporter, double percentage);
	public delegate void BufferingFinishedDelegate(IMediaControl sender);
	public delegate void CompletedDelegate(IMediaControl sender, IMediaSource source);
	/// <summary>
	/// Passes both the failing source and the exception it raised.
	/// </summary>
	public delegate void ErrorDelegate(IMediaControl sender, IMediaSource source, Exception e);
	public delegate void GapSkipReadyDelegate(IMediaControl sender);
	public delegate void GapSkipDoneDelegate(IMediaControl sender);
	#endregion
		
	#region Interfaces
	public interface IMediaControl
	{
		/// <summary>
		/// Untyped list; the interface does not enforce the element type.
		/// </summary>
		ArrayList MediaSources { get; }		
		DateTime Position { get; set; }
		void SeekVideoFrames(int frames);		
		double Rate { get; set; }
		VMPControlState State { get; }
		DateTime StartTime { get; }
		DateTime EndTime { get; }
		TimeSpan Duration { get; }

		void Play();
		void Pause();
		void Stop();

		event BufferingStartedDelegate BufferingStarted;
		event BufferingDelegate Buffering;
		event BufferingFinishedDelegate BufferingFinished;
		event StateChangingDelegate StateChanging;
		event StateChangedDelegate StateChanged;
		event PositionChangingDelegate PositionChanging;
		event PositionChangedDelegate PositionChanged;
		event RateChangingDelegate RateChanging;
		event RateChangedDelegate RateChanged;
		event CompletedDelegate Completed;
		event ErrorDelegate Error;
	}
		
	public interface IMediaSource
	{		
		Hashtable Properties { get; }
		bool StillRecording { get; }		
		bool Seekable { get; }
		bool IsLive { get; }
		MediaStatus Status { get; }
				
		/// <summary>
		/// Settable, so a control can be attached to a source after the source exists.
		/// </summary>
		IMediaControl Control
		{
			get; set;
		}
	
		DateTime StartTime { get; }
		DateTime InternalPosition { get; }
		DateTime EndTime { get; }
		ArrayList Streams { get; }

		// Metadata::Playertype decison API's
		PlayerType? PlayerType { get; }
		string PlayerTypeDecisionReason { get; }
		string PlayerDecodingBy { get; }
        string ApplicationMode { get; }
			
		// Will load media and connect to streams
		void Load(ExecutionMode mode);
		uint ContextId { get; }
		// Will unload media that was previously loaded
		void Unload(ExecutionMode mode);

		#region Events
		event SourceLoadedDeleagte SourceLoaded; 
		event SourceUnloadedDeleagte SourceUnloaded;
		event SourceExceptionDeleagte SourceException;
		event NewStreamAddedDeleagte NewStreamAdded;
		#endregion
	}
		
	/// <summary>
	/// Follows the Begin/End asynchronous pattern: EndLoading takes the IAsyncResult returned by
	/// BeginLoading, and callback and obj are the usual completion callback and caller state.
	/// </summary>
	public interface IMediaSourceAsyncLoading
	{		
		IAsyncResult BeginLoading(AsyncCallback callback, object obj);
		void EndLoading(IAsyncResult ar);	
		void Close();
	}
	
	public interface IMediaSourceGroup
	{
		IMediaSource MediaSource { get; }
	}

	public interface IMediaStream
	{
		string Name {get;}
		DateTime StartTime { get; }
		DateTime EndTime { get; }
		TimeSpan Duration { get; }
		Hashtable Properties { get; }
		event GapEnteredDelegate GapEntered;
		event GapLeftDelegate GapLeft;
		/// <summary>
		/// Exposes as properties the gap state that the GapEntered and GapLeft events announce.
		/// </summary>
		DateTime EndGapTime {get;}
		bool InsideGap {get;}
		bool IsComplete { get; }
	}

	public interface IMediaStreamDebugging
	{
		TimeSpan CurrentBufferedTime { get; }
		/// <summary>
		/// Returns its two figures through out parameters rather than a result object.
		/// </summary>
		void GetStatistics(out TimeSpan lateness, out long avgFrameDropped);
		object SourceInputStatistics
		{
			get; 
		}
		TimeSpan FirstFramePresentedTime { get; }
		
	}
	public interface IMediaSourceCreationData
	{
		bool ShouldRender { get;  set; }	
		void AddPlugin(IMediaSourcePlugin plugin);	
	}


	public interface IAudioStream
	{
		double Volume { get; set; }
		double Balance { get; set; }
        IEqualizer Equalizer {get;}
        PitchCompensationState PitchCompensation { get; set; }
	}
	
	public interface IAudioStreamDebugging
	{
		ushort RendererBufferFullness { get; }
		uint BreakCount { get; }
		TimeSpan Jitter { get; }
		TimeSpan BufferFullness { get; }
		bool VerifyIfPlaying(int ms);
	}
	
	public interface IOverlayControl
	{
		void OnPaintEx(PaintEventArgs e, bool bDrawingOnVMR);
	}

	

	/// <summary>
	/// Bands are looked up by frequency through the indexer and removed by band reference;
	/// IEnumerable lets callers walk all bands.
	/// </summary>
	public interface IEqualizer : IEnumerable
	{
		IEqualizerBand AddBand(double Frequency, double Volume);
		void RemoveBand(IEqualizerBand band);
		IEqualizerBand this[double Frequency] {get;}
	}

	public interface IEqualizerBand{
		double Frequency {get;}
		double Volume {get;set;}
	}

	public interface IMediaSourcePlugin
	{
		MediaSourcePluginType Type {get;}
	}

	/// <summary>
	/// The outcome of SendMessage arrives through the MessageSent and MessageError events rather
	/// than a return value.
	/// </summary>
	public interface IMediaControlMessages
	{
		event MessageSentDeleagte MessageSent;
		event MessageErrorDeleagte MessageError;
		void SendMessage(IMediaControlMessage obj); 
	}
	public interface IMediaControlMessage
	{
		object Object { get; set;}
	}
	#endregion
}
