using Syravex.MediaCoreLib;

namespace Syravex.MediaPlayer.MediaFramework.Services.MediaFoundation.Server
{
    /// <summary>
    /// The decoder settings asked for; the Media Foundation decoder is chosen when the pipeline is
    /// built, so they are kept here for it.
    /// </summary>
    public partial class MediaFrameworkMediaFoundationServerDecoderService
    {
        /// <summary>
        /// Keeps the deinterlacing mode, the deblocking filter and whether only key frames are
        /// decoded.
        /// </summary>
        public void SetDeblockingAndDeinterlacing(DeinterlacingModes deinterlacingModes, DeblockingFilters deblockingFilters, bool decodeOnlyKeyframes)
        {
            DeinterlacingMode = deinterlacingModes;
            DeblockingFilter = deblockingFilters;
            DecodeOnlyKeyframes = decodeOnlyKeyframes;
        }

        /// <summary>
        /// The deinterlacing mode asked for.
        /// </summary>
        public DeinterlacingModes DeinterlacingMode { get; private set; }

        /// <summary>
        /// The deblocking filter asked for.
        /// </summary>
        public DeblockingFilters DeblockingFilter { get; private set; }

        /// <summary>
        /// Whether only key frames are to be decoded.
        /// </summary>
        public bool DecodeOnlyKeyframes { get; private set; }
    }
}
