/*
 * Alarm states; WasReview is another name for the Acknowledged value.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
	public enum AlarmState
	{
		New,
		Acknowledged,
		WasReview = Acknowledged,
	}
}
