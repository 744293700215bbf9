/*
 * Public static entry point that builds a TourMediaSource from the tour items, invoker and unload
 * mode, with the video control id defaulting to 0.
 */
using System.Security.Permissions;


namespace Syravex.MediaPlayer
{
    public class TourMediaSourceFactory
    {
        public static IMediaSource CreateTourMediaSource(TourMediaSourceItem[] tourItems, object asyncInvoker, 
                                            ExecutionMode unloadExecutionMode, int videoControlId = 0)
        {
            return new TourMediaSource(tourItems, asyncInvoker, unloadExecutionMode, videoControlId);
        }
    }

}
