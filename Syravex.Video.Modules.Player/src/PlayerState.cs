/*
 * Two playback states with fixed values: Playing is 0 and Paused is 1.
 */
namespace Syravex.Video.Modules.Player
{
	public enum PlayerState
	{
		Playing = 0,
		Paused = 1
	}
}
