/*
 * Whether a process is running or stopped. Running is zero.
 */
namespace Syravex.VideoSolutions.Services.Common
{
	public enum ProcessExecutionState
	{

		Running,

		Stopped,
	}
}
