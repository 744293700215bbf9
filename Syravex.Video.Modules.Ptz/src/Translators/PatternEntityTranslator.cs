/*
 * Converts PTZ patterns between the review entity and the SDK pattern. The review entity keeps the
 * SDK object in its extension data under a fixed key, so converting back returns that same stored
 * object with the review name written onto it.
 */
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Ptz.BusinessEntities;
using Syravex.VideoSolutions.Business.Client;
using Syravex.VideoSolutions.Business.Common;


namespace Syravex.Video.Modules.Ptz.Translators
{
    public class PatternEntityTranslator
    {
        #region Methods

        /// <summary>
        /// Returns null when the value, its extension data or the key is missing. The rename
        /// changes the stored SDK object itself, so anything holding that object sees the new name.
        /// </summary>
        public static IPattern ToNextivaPattern(IReviewPattern value)
        {
            IPattern pattern = null;
            if (value != null 
                && value.ExtensionData != null 
                && value.ExtensionData.ContainsKey("NextivaPatternExtenstion"))
            {
                pattern = value.ExtensionData["NextivaPatternExtenstion"] as IPattern;
                // update the pattern with new name. 
                pattern.Name = value.Name;
            }
            return pattern;
        }//eof func

        /// <summary>
        /// The SDK pattern is stored in ExtensionData so that ToNextivaPattern can return it later.
        /// </summary>
        public static IReviewPattern ToReviewPattern(IPattern value, IReviewCamera camera)
        {
            return new ReviewPattern
            {
                ResourceID = value.ResourceID,
                Name = value.Name,
                Camera = camera,
                Number = value.Number,
                ExtensionData = {{"NextivaPatternExtenstion", value}}
            };
        }//eof func

        #endregion
    }//eof class
}
