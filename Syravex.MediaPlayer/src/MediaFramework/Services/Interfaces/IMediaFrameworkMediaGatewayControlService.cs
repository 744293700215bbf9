using System;

namespace Syravex.MediaPlayer.MediaFramework.Services.Interfaces
{
    /// <summary>
    /// Controls the media gateway.
    /// </summary>
    public interface IMediaFrameworkMediaGatewayControlService
    {
        /// <summary>
        /// Sets the threshold (in rate units) above which rates should begin to receive third and successive striding or fast forward modifications.
        /// </summary>
        /// <param name="thresholdValue">Threshold</param>
        /// <param name="keyFrameOnlyOnReversePlayback">True if binary search is enabled</param>
        /// <returns></returns>
        bool SetStridingThreshold(double thresholdValue, bool keyFrameOnlyOnReversePlayback);
        /// <summary>
        /// Overload that derives the threshold from the transport settings and returns it in the
        /// out parameter.
        /// </summary>
        bool SetStridingThreshold(IServiceProvider serviceProvider, bool bypassTranscoding, bool passthrough, int bitsPerSecond, double maxRateNoStriding, out double strindingThreshold);
        /// <summary>
        /// Turns transcoding bypass on or off at the given quality.
        /// </summary>
        void SetBypassTranscoding(bool bypassTranscoding, string quality);
    }
}
