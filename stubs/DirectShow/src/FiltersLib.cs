// Stand-in for the media player's own DirectShow filters (Syravex.MediaCore.FiltersLib): the
// source filter that carries the native media source into a graph, the audio renderer and its
// enhancements, the video post processor and the adjustable system clock. They are COM objects of
// a Windows renderer that cannot be had here; these classes keep the values the player sets and
// reads (volume, balance, equalizer bands, the user play state, the clock delta) and process no
// media.
using System;
using Syravex.DirectShow;
using Syravex.MediaCoreLib;

namespace Syravex.MediaCore.FiltersLib
{
    /// <summary>Pitch compensation of the audio enhancements filter.</summary>
    public enum PitchCompensationState
    {
        Disabled = 0,
        Enabled = 1,
    }

    /// <summary>What the user asked the player to do; the video post processor adapts to it.</summary>
    public enum UserPlayState
    {
        Stopped = 0,
        StillFrame = 1,
        NormalPlaySpeed = 2,
    }

    /// <summary>Result of the dewarping library.</summary>
    public enum DewarpingStatus
    {
        BdStatusOk = 0,
        BdStatusFailed = 1,
    }

    /// <summary>Rate control of the media-gateway encoder.</summary>
    public enum VMSRateControlMethods
    {
        ConstantBitrate = 0,
        VariableBitrate = 1,
        ConstantQuality = 2,
    }

    /// <summary>Speed/quality preset of the media-gateway encoder.</summary>
    public enum VMSEncoderSettingsPresets
    {
        Default = 0,
        Fast = 1,
        Quality = 2,
    }

    /// <summary>A rectangle in normalised coordinates (0..1).</summary>
    public struct RectF
    {
        public float Left;
        public float Top;
        public float Right;
        public float Bottom;
    }

    /// <summary>One equalizer band: its frequency (Hz) and volume (-1..1).</summary>
    public struct SAudioEqualizerBand
    {
        public double Frequency;
        public double Volume;
    }

    /// <summary>The source filter of a graph: it carries the native media source.</summary>
    public interface IVMSMediaSourceFilter
    {
        IVMSMediaSource MediaSource { get; }

        /// <summary>Media time buffered for a stream, 100 ns units.</summary>
        long get_BufferFullness(uint streamIndex);

        /// <summary>How full the source's buffer is, in percent.</summary>
        double BufferFullnessPercent { get; }

        /// <summary>Statistics of what the source received, or null when it keeps none.</summary>
        object GetInputStatistics();
    }

    /// <summary>The time-shifter filter of a recorded-media graph: striding and transcoding.</summary>
    public interface IVMSTimeShifterFilter
    {
        /// <summary>Rate from which only some frames are read (negative: key frames only backwards).</summary>
        double StridingThreshold { get; set; }

        /// <summary>Passes the stream through as recorded, or transcodes it to the named quality.</summary>
        void SetBypassTranscoding(bool bypassTranscoding, string quality);

        /// <summary>Whether the stream really is passed through.</summary>
        bool ActuallyBypassingTranscoding { get; }

        /// <summary>How late the frames are, 100 ns units.</summary>
        long Lateness { get; }

        /// <summary>Average count of dropped frames.</summary>
        long AvgFrameDropped { get; }

        /// <summary>Bitrate of the input, bits per second.</summary>
        uint InputBitrate { get; }
    }

    /// <summary>Settings of the media-gateway encoder.</summary>
    public interface IVVSMediaEncoder
    {
        int Bitrate { get; set; }
        double FrameRate { get; set; }
        int KeyframeDistance { get; set; }
        int MinimumCompression { get; set; }
        int MaximumCompression { get; set; }
        VMSRateControlMethods RateControlMethod { get; set; }
        VMSEncoderSettingsPresets EncoderSettingsPreset { get; set; }
    }

    /// <summary>Statistics of the media-gateway encoder.</summary>
    public interface IVVSMediaEncoderStats
    {
        double CurrentInputFrameRate { get; }
        double CurrentOutputFrameRate { get; }
        uint CurrentOutputBitRate { get; }
    }

    /// <summary>Volume, balance, pitch compensation and equalizer of the audio path.</summary>
    public interface IVMSAudioEnhancements
    {
        double Volume { get; set; }
        double Balance { get; set; }
        PitchCompensationState PitchCompensation { get; set; }
        SAudioEqualizerBand[] AudioEqualizerParams { get; set; }
        long BufferFullness { get; }
    }

    /// <summary>The video post processor: told what the user asked the player to do.</summary>
    public interface IVMSVideoPostProcessor
    {
        void UpdateUserPlayState(UserPlayState state);
    }

    /// <summary>
    /// The source filter stand-in: holds the native source it was made with. It queues no samples,
    /// so no media time waits in it and nothing is left to fill (always 100 percent).
    /// </summary>
    public class VMSMediaSourceFilterClass : IVMSMediaSourceFilter, IBaseFilter
    {
        public VMSMediaSourceFilterClass(IVMSMediaSource mediaSource)
        {
            MediaSource = mediaSource;
        }

        public IVMSMediaSource MediaSource { get; }

        public long get_BufferFullness(uint streamIndex)
        {
            return 0;
        }

        public double BufferFullnessPercent
        {
            get { return 100; }
        }

        /// <summary>The stand-in reads no input, so it keeps no statistics.</summary>
        public object GetInputStatistics()
        {
            return null;
        }
    }

    /// <summary>The audio renderer stand-in: keeps its volume and balance.</summary>
    public class AudioRendererClass : IBasicAudio, IBaseFilter
    {
        private int m_volume;
        private int m_balance;

        public int put_Volume(int lVolume)
        {
            m_volume = Math.Max(-10000, Math.Min(0, lVolume));
            return 0;
        }

        public int get_Volume(out int plVolume)
        {
            plVolume = m_volume;
            return 0;
        }

        public int put_Balance(int lBalance)
        {
            m_balance = Math.Max(-10000, Math.Min(10000, lBalance));
            return 0;
        }

        public int get_Balance(out int plBalance)
        {
            plBalance = m_balance;
            return 0;
        }
    }

    /// <summary>The audio enhancements stand-in: keeps what is set; nothing is buffered.</summary>
    public class VMSAudioEnhancementsClass : IVMSAudioEnhancements, IBaseFilter
    {
        public double Volume { get; set; } = 1.0;
        public double Balance { get; set; }
        public PitchCompensationState PitchCompensation { get; set; }
        public SAudioEqualizerBand[] AudioEqualizerParams { get; set; } = new SAudioEqualizerBand[0];
        public long BufferFullness { get { return 0; } }
    }

    /// <summary>The video post processor stand-in: keeps the last user play state.</summary>
    public class VMSVideoPostProcessorClass : IVMSVideoPostProcessor, IBaseFilter
    {
        public UserPlayState UserPlayState { get; private set; } = UserPlayState.Stopped;

        public void UpdateUserPlayState(UserPlayState state)
        {
            UserPlayState = state;
        }
    }

    /// <summary>
    /// The system clock with an adjustable delta: UTC now in 100 ns units (FILETIME) plus the
    /// delta last set.
    /// </summary>
    public class VMSAdjustableSystemClock : IReferenceClock, IAMClockAdjust
    {
        private long m_delta;

        public int GetTime(out long pTime)
        {
            pTime = DateTime.UtcNow.ToFileTimeUtc() + System.Threading.Interlocked.Read(ref m_delta);
            return 0;
        }

        public int SetClockDelta(long rtDelta)
        {
            System.Threading.Interlocked.Exchange(ref m_delta, rtDelta);
            return 0;
        }
    }
}
