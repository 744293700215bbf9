/*
 * Callback that reports status for a schedule, coverage and detail.
 */
namespace Syravex.VideoSolutions.Services.Common
{
	public delegate void OnScheduleEventNotify (int scheduleId, int coverageId, int detailId, Syravex.VideoSolutions.Services.Common.ScheduleStatus status, object context);
}
