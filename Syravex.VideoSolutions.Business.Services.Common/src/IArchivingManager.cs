/*
 * Declares a single call that applies archiving settings, including hour limits, bookmark and
 * investigation minimums, and buffer values.
 */
namespace Syravex.VideoSolutions.Business.Services.Common
{
	public interface IArchivingManager
	{
		void UpdateArchivingSettings(bool OverrideCurrentSettings, bool ApplyMin, bool ApplyMax, bool GenerateInsufficientRetentionEvent, int MinHours, int MaxHours, int BookmarksMin, int InvestigationsMin, bool UseFixedValues, int PreBuffer, int PostBuffer);
	}
}
