/*
 * Maps a stream consumer's compression mode to its FourCC code, throwing for any mode that has no
 * code.
 */
namespace Syravex.Vms.CameraAdaptors.StreamConsumer.Common
{
    using System;
    using Syravex.Vms.ServiceSDK.Common;

    /// <summary>Conversions the stream consumers share.</summary>
    public static class Helpers
    {
        /// <summary>The FourCC code of a compression (FourCcConstants).</summary>
        public static string GetCodec(CompressionModeEnum compressionMode)
        {
            switch (compressionMode)
            {
                case CompressionModeEnum.H264: return FourCcConstants.V264;
                case CompressionModeEnum.Mpeg4: return FourCcConstants.VRM4;
                case CompressionModeEnum.Mjpeg: return FourCcConstants.ZJPG;
                case CompressionModeEnum.Audio: return FourCcConstants.ULAW;
                // Any other value, including a member newly added to the enum, throws instead of
                // yielding a code, so each new compression needs its own case here.
                default: throw new ArgumentOutOfRangeException("compressionMode", compressionMode, "No FourCC code.");
            }
        }
    }
}
