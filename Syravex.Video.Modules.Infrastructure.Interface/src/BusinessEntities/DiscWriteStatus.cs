/*
 * Stages of a disc write, numbered 0 to 6 in the listed order.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
	public enum DiscWriteStatus
	{
		PreparingImage = 0,
		CachingImage = 1,
		WritingLeadIn = 2,
		Writing = 3,
		WritingLeadOut = 4,
		ClosingTrack = 5,
		CachingTrack = 6,
    }
}
