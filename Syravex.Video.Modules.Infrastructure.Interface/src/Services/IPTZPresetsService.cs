/*
 * Declares per-camera PTZ preset management: listing presets and fetching them by name or number,
 * creating, adding, updating, renaming and deleting them, and moving the camera to a preset either
 * by object or by number. Every method takes the IReviewCamera it acts on, and supported features
 * are reported as ReviewPtzPresetsCapabilities.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;

namespace Syravex.Video.Modules.Infrastructure.Interface.Services
{
    public interface IPtzPresetsService
    {
        void AddPreset(IReviewCamera camera, IReviewPreset _preset);

        void DeletePreset(IReviewCamera camera, IReviewPreset _preset);

        IList<IReviewPreset> GetAllPresets(IReviewCamera camera);

        /// <summary>
        /// Reports the number of supported presets, alongside the number-based calls
        /// GetPresetByNumber, NewPreset and GoToPresetNumber.
        /// </summary>
        int GetNumberOfSupportedPresets(IReviewCamera camera);

        IReviewPreset GetPresetByName(IReviewCamera camera, string presetName);

        IReviewPreset GetPresetByNumber(IReviewCamera camera, int presetNumber);

        ReviewPtzPresetsCapabilities GetSupportedCapabilities(IReviewCamera camera);

        void GoToPreset(IReviewCamera camera, IReviewPreset _preset);

        void GoToPresetNumber(IReviewCamera camera, int presetNumber);

        bool IsCapabilitySupported(IReviewCamera camera, ReviewPtzPresetsCapabilities capabilities);

        IReviewPreset NewPreset(IReviewCamera camera, int presetNumber);

        void UpdatePreset(IReviewCamera camera, IReviewPreset _preset);

        void RenamePreset(IReviewCamera camera, IReviewPreset _preset);
    }
}
