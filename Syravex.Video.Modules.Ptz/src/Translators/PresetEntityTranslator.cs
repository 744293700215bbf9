/*
 * Converts PTZ presets between the review entity and the SDK preset. The review entity keeps the
 * SDK object in its extension data under a fixed key, and converting back returns that stored
 * object with the review name copied onto it.
 */
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Ptz.BusinessEntities;
using Syravex.VideoSolutions.Business.Client;


using Syravex.VideoSolutions.Business.Common;

namespace Syravex.Video.Modules.Ptz.Translators
{
    public class PresetEntityTranslator
    {
        #region Methods

        /// <summary>
        /// Returns null when the value, its extension data or the key is missing; otherwise the
        /// stored SDK preset itself is renamed and returned.
        /// </summary>
        public static IPreset ToNextivaPreset(IReviewPreset value)
        {
            IPreset preset = null;
            if (value != null 
                && value.ExtensionData != null 
                && value.ExtensionData.ContainsKey("NextivaPresetExtenstion"))
            {
                preset = value.ExtensionData["NextivaPresetExtenstion"] as IPreset;
                preset.Name = value.Name;
            }
            return preset;
        }//eof func

        public static IReviewPreset ToReviewPreset(IPreset value, IReviewCamera camera)
        {
            return new ReviewPreset
            {
                ResourceID = value.ResourceID,
                Name = value.Name,
                Number = value.Number,                
                Camera = camera,
                ExtensionData = { { "NextivaPresetExtenstion", value } }
            };
        }//eof func

        #endregion
    }
}
