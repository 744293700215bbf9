/*
 * Converts between the module's review playback controller and the business-layer
 * IPlaybackController. ServiceToBusiness copies the position, absolute position and rate into a
 * new ReviewPlaybackController and stores the source controller in its extension data.
 * BusinessToService reads that entry back, so only controllers that carry it map back, and all
 * others yield null. The WorkItem given to the constructor is not kept.
 */
using Syravex.Video.Modules.Infrastructure.Library.EntityTranslators;
using BusinessEntities = Syravex.Video.Modules.Monitors.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Microsoft.Practices.CompositeUI;
using Syravex.VideoSolutions.Business.Common;

namespace Syravex.Video.Modules.Monitors.Translators
{
    public class PlaybackControllerEntityTranslator : EntityMapperTranslator<IReviewPlaybackController, VideoSolutions.Business.Common.IPlaybackController>
    {
        public PlaybackControllerEntityTranslator(WorkItem workItem)
        {
        }

        protected override VideoSolutions.Business.Common.IPlaybackController BusinessToService(IEntityTranslatorService service, IReviewPlaybackController value)
        {
            VideoSolutions.Business.Common.IPlaybackController playbackController = null;

            // A null input, no extension data, no entry under the key or an entry of another type
            // all give null.
            if (value != null &&
                value.ExtensionData != null && value.ExtensionData.ContainsKey("NextivaPlaybackControllerExtension"))
            {
                playbackController = value.ExtensionData["NextivaPlaybackControllerExtension"] as VideoSolutions.Business.Common.IPlaybackController;
            }
            return playbackController;
        }

        protected override IReviewPlaybackController ServiceToBusiness(IEntityTranslatorService service, VideoSolutions.Business.Common.IPlaybackController value)
        {
            IReviewPlaybackController item = new Syravex.Video.Modules.Monitors.BusinessEntities.ReviewPlaybackController();

            item.AbsolutePosition = value.AbsolutePosition;
            item.Position = value.Position;
            item.Rate = value.Rate;
            // Stored so that BusinessToService can hand back this same instance.
            item.ExtensionData.Add("NextivaPlaybackControllerExtension", value);
            return item;
        }
    }
}
