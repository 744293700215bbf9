/*
 * Declares a parameterless action delegate and the sync/async choice used by IMediaSource Load and
 * Unload.
 */
using System.Windows.Forms;
using Syravex.VideoSolutions.Diagnostics;

namespace Syravex.MediaPlayer
{
    internal delegate void ActionDelegate();
    
    public enum ExecutionMode
	{
		Sync,
		Async
	}


}
