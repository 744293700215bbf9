using System.Text;
using Syravex.MediaCore.FiltersLib;

namespace Syravex.MediaPlayer.MediaFramework.Services.Interfaces
{
    /// <summary>
    /// Controls the media gateway.
    /// </summary>
    public interface IMediaFrameworkMediaGatewayEncoderService
    {
        /// <summary>
        /// Gets or sets the bit rate.
        /// </summary>
        ///   <value>
        /// Bit rate, bits per second.
        /// </value>
        int Bitrate { get; set; }

        /// <summary>
        /// Gets or sets the frame rate.
        /// </summary>
        /// <value>Frames per second.</value>
        double FrameRate { get; set; }

        /// <summary>
        /// Gets or sets the keyframe distance.
        /// </summary>
        /// <value>Key frame per distance in frames.</value>
        int KeyframeDistance { get; set; }

        /// <summary>
        /// Gets or sets the minimum compression.
        /// </summary>
        /// <value>
        /// Compression Percentage of the lowest quality permitted.
        /// Valid values are 0 to 100.
        /// </value>
        int MinimumCompression { get; set; }

        /// <summary>
        /// Gets or sets the maximum compression.
        /// </summary>
        /// <value>
        /// Percentage of the highest quality permitted.
        /// Valid values are 0 to 100.
        /// </value>
        int MaximumCompression { get; set; }

        /// <summary>
        /// Gets or sets the rate control method.
        /// </summary>
        /// <value>
        /// Rate control method.
        /// </value>
        VMSRateControlMethods RateControlMethod { get; set; }

        /// <summary>
        /// Gets or sets the encoder settings preset.
        /// </summary>
        /// <value>
        /// Encoder settings preset.
        /// </value>
        VMSEncoderSettingsPresets EncoderSettingsPreset { get; set; }

        /// <summary>
        /// Gets the current input frame rate.
        /// </summary>
        /// <value>The input frame rate (frames observed per second).</value>
        string CurrentInputFrameRate { get; }

        /// <summary>
        /// Gets the current output frame rate.
        /// </summary>
        /// <value>The output frame rate (frames observed per second).</value>
        string CurrentOutputFrameRate { get; }

        /// <summary>
        /// Gets the current output bit rate.
        /// </summary>
        /// <value>The output bit rate.</value>
        string CurrentOutputBitRate { get; }

        /// <summary>
        /// Gets the performance for the codec.
        /// </summary>
        /// <value>The codec performance.</value>
        Syravex.MediaCoreLib.IVMSPerformance Performance { get; }
    }
}
