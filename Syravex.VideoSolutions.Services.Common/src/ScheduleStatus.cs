/*
 * Schedule status. Unknown is -1, so zero means Disable.
 */
namespace Syravex.VideoSolutions.Services.Common
{
	public enum ScheduleStatus
	{

		Unknown = -1,

		Disable = 0,

		Enable = 1,
	}
}
