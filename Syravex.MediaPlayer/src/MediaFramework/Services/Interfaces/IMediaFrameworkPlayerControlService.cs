using Syravex.VideoSolutions.Diagnostics;
using Syravex.MediaCore.FiltersLib;

namespace Syravex.MediaPlayer.MediaFramework.Services.Interfaces
{
    public interface IMediaFrameworkPlayerControlService
    {
        /// <summary>
        /// Gets or sets the state.
        /// </summary>
        /// <value>The state.</value>
        VMPControlState State { set; get; }

        /// <summary>
        /// The position of the media stream. 
        /// The valid range is from ReferenceTime down to -(BufferLen - StreamingThreshold)
        /// </summary>
        long Position { get; set; }

        /// <summary>
        /// Gets or sets the rate.
        /// </summary>
        /// <value>The rate.</value>
        double Rate { set; get; }

        /// <summary>
        /// Rate actually achieved, which can differ from the requested Rate.
        /// </summary>
        double RealRate { get; }

        /// <summary>
        /// Gets or sets a value indicating whether [disable correct rate].
        /// </summary>
        /// <value><c>true</c> if [disable correct rate]; otherwise, <c>false</c>.</value>
        bool DisableCorrectRate { set; get; }

        /// <summary>
        /// Gets a value indicating whether this instance is seekable.
        /// </summary>
        /// <value><c>true</c> if this instance is seekable; otherwise, <c>false</c>.</value>
        bool Seekable { get; }

        /// <summary>
        /// Represent the back side now time, which is stored to the buffer.
        /// </summary>
        long ReferenceTime { get; }

        /// <summary>
        /// A last frame or back play is during playback
        /// </summary>
        bool IsIntermediateStateTransitionEnabled { get; }

        /// <summary>
        /// Starts playback at the given time.
        /// </summary>
        void Play(long time);

        void Pause();

        void Stop();

        /// <summary>
        /// Seek, Step and reverse play each have a Can check, which callers query first.
        /// </summary>
        void Seek(int frames);
        bool CanSeek(int frames);
        /// <summary>
        /// Returns how many frames were actually stepped, which can be fewer than asked.
        /// </summary>
        int Step(int frames);
        bool CanPlayReverse();

        /// <summary>
        /// Aligns a newly added stream with the play time already running.
        /// </summary>
        void StreamAdded(long playTime);
        /// <summary>
        /// Maps an external clock time to a position in the stream.
        /// </summary>
        long StreamPosition(long externalTime);
        void FireCompleted();
        VMPControlState ConvertInternalStateToState();
        /// <summary>
        /// Relative and absolute conversions are inverses of each other.
        /// </summary>
        long ConvertAbsolutePositionToRelativePosition(long position);
        long ConvertRelativePositionToAbsolutePosition(long position);
        void UpdateUserPlayState(UserPlayState state);
    }
}
