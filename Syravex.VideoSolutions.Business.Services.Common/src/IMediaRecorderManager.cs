/*
 * Declares one call that applies media recorder settings, such as hour limits and alert flags,
 * plus grooming enablement with an integer behavior.
 */
namespace Syravex.VideoSolutions.Business.Services.Common
{
    public interface IMediaRecorderManager
    {
        void UpdateSettings(bool OverrideCurrentSettings, bool ConfigureAsBuffer, bool ApplyMin, bool ApplyMax, bool EventHasPriority, bool EnableVideoLossAlert, bool GenerateInsufficientRetentionEvent, int MinHours, int MaxHours, bool enableGrooming, int groomingBehavior);
    }
}
