/*
 * Records a watched clip: who watched it and when, the camera, the Start to End range, the
 * continuous-playback setting and a digital preset id. Only WatchedBy is settable.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    using System;

    public interface IRecentPlaybackObject : IReviewAttachment, IReviewObject, IExtensibleObject, IDisplayable
    {
        DateTime WatchedTime { get; }

        IReviewUserData WatchedBy { get; set; }

        IReviewCamera Camera { get; }

        DateTime End { get; }

        DateTime Start { get; }

        bool ContinuousPlayback { get; }

        string DigitalPresetID { get; }
    }
}
