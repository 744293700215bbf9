/*
 * Delegate type that takes one string and returns a bool.
 */
namespace Syravex.Video.Modules.Player
{
	public delegate bool OnUpdateConfigFile(string str);
}
