using System;
using Syravex.MediaPlayer.MediaFramework.Services.Interfaces;
using Syravex.VideoSolutions.General;

namespace Syravex.MediaPlayer
{
    /// <summary>
    /// Configuration parameters.
    /// At any point in time a media stream (MediaPlayerStream) has
    /// a buffer that contains MMTimeframes.
    /// The configuration parameters affects how long time it will take
    /// from Play() until the system starts reading media data, and how
    /// large this buffer is and when packets are sent to the server.
    /// </summary>
    public class Configuration
    {
        #region OverrideConfigKeys

        #region Waiting and Timeouts

        // milliseconds
        internal const int TimeToWaitBetweenPollingTimeOfStreamState = 50;

        // milliseconds
        internal const int TimeToWaitBetweenPollingBufferFullness = 50;

        // one millisecond in 100 nanosecond units
        private const long OneMillisecondIn100NanoUnits = 10000;

        // Min wait before play is 100ms
        internal const long MinWaitTimeBeforePlay = 100 * OneMillisecondIn100NanoUnits; //100 ms

        // Default latency before play is 100ms
        internal const long DefaultLatency = 100 * OneMillisecondIn100NanoUnits; //100 ms

        // Let the system seek 400ms into the future when adding a new source dynamically
        // using AppendMediaFile() while playing.
        internal const long FutureSeekWhenAddingWhilePlaying = 400 * OneMillisecondIn100NanoUnits; //400 ms

        /// <summary>
        /// Not const, so these timeouts can be changed at run time; the values are in milliseconds.
        /// </summary>
        internal static int TimeOutForIntermidiateState = 15 * 1000; //15 seconds
        internal static int TimeOutForStateCompletion = 15 * 1000; //15 seconds
        internal static int TimeOutForReachBufferFullness = 2 * 1000; //2 seconds

        #endregion Waiting and Timeouts

        #region Stream buffering
        /// <summary>
        /// Minimal amount of buffering before starting to play, in case of live based media, regardless of latency
        /// </summary>
        internal static TimeSpan DefaultMinBufferDurationBeforePlay = TimeSpan.FromMilliseconds(30);
        /// <summary>
        /// Amount of buffering after play, in case of live based media
        /// </summary>
        internal static TimeSpan DefaultBufferDurationAfterPlay = TimeSpan.FromMilliseconds(30);

        #endregion Stream buffering

        #endregion OverrideConfigKeys

        #region Rendering

        // This setting allows rendering of individual streams (including visual annotations)
        public static VideoRendererType VideoRendererFirstPriority = VideoRendererType.VMR9VVR;

        // This setting allows rendering of individual streams.
        //  Unfortunately, VMR7 does not support d3d11 hw acceleration
        public static VideoRendererType VideoRendererSecondPriority = VideoRendererType.Legacy;

        // This setting is actually used when we will render a composite video stream
        //   (with a special annotation stream rendering in "VMR9VVR" mode)
        public static VideoRendererType VideoRendererThirdPriority = VideoRendererType.VMR7;

        /// <summary>
        /// Determine if all parsers (like FLV parser) will be used when looking for filter to decode the media
        /// (or whether it will be limited to the WhiteList)
        /// </summary>
        public static bool SearchDirectShowFiltersInWhiteListOnly = false;

        /// <summary>
        /// Public static and writable, so any caller can change it while the player runs.
        /// </summary>
        public static bool LegacyRendererShowOverlayAlways = false;

#region GPU related

        /// <summary>
        /// Per vendor GPU usage limits, read as percentages; Nvidia has a higher limit than AMD and
        /// Intel.
        /// </summary>
        public static int MaxGpuUsage_Nvidia = 85;

        public static int MaxGpuUsage_AMD = 75;

        public static int MaxGpuUsage_Intel = 75;

#endregion GPU related

        /// <summary>
        /// False by default, so the Media Foundation path is not offered on Windows 7 unless this
        /// is changed.
        /// </summary>
        public static bool MFSupportWin7 = false;

        /// <summary>
        /// Compared with the Windows 10 version number; 1703 is the lowest accepted.
        /// </summary>
        public static int MFMinimalWin10Version = 1703;


        #endregion

        #region Seeks related

        /// <summary>
        /// Used in the determination of two seeks (the seek interval) are in close proximity.
        /// </summary>
        public static int DelayBetweenSeekInMsLowWatermark = 5;

        /// <summary>
        ///  in ms - any delay between sequential seeks that is [in the range] 
        ///  DelayBetweenSeekInMsLowWatermark - DelayBetweenSeekInMsHighWatermark will cause the player to
        ///  slow down the seek frequency to fit with "encoding" speed  
        /// </summary>
        public static int DelayBetweenSeekInMsHighWatermark = 300;

        #endregion Seeks related

        #region H265

        /// <summary>
        /// NVidia generations known to not supporting GPU H265 decoding
        /// </summary>
        public static string NvidiaUnsupportedH265GpuDecoding = "Crush,C5,C6,C7,G7,G8,G9,GT,GF,GK,GM1,GM200,GM204,GM208B,ION,MCP,NV";

        /// <summary>
        /// Intel architectures known to not supporting GPU H265 decoding
        /// </summary>
        public static string IntelUnsupportedH265GpuDecoding = "Cantiga,Clarkdale,Arrandale,Sandybridge,Ivybridge,Haswell,Broadwell";

        #endregion
    }
}
