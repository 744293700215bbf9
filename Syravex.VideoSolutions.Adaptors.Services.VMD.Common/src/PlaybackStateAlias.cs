// The decoder's playback state (IVMDDecoderService.GetCurrentState) is the product's playback
// state of 047.
global using PlaybackState = Syravex.VideoSolutions.Business.Common.EPlaybackState;
