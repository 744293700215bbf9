/*
 * Sets deinterlacing, deblocking and keyframe-only decoding in one call, reports codec
 * performance, and accepts a motion callback through a write-only property.
 */
namespace Syravex.MediaPlayer.MediaFramework.Services.Interfaces
{
    public interface IMediaFrameworkPlayerDecoderService
    {

        void SetDeblockingAndDeinterlacing(Syravex.MediaCoreLib.DeinterlacingModes deinterlacingModes, Syravex.MediaCoreLib.DeblockingFilters deblockingFilters, bool decodeOnlyKeyframes);
        Syravex.MediaCoreLib.IVMSPerformance Performance { get; }
        Syravex.MediaCoreLib.IVVSMediaDecoderMotionCallback SetDecoderCallbacks { set; }
    }
}
