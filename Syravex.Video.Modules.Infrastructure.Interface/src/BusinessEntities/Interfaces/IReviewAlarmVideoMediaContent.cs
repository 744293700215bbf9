/*
 * Recorded media content built on an alarm video attachment, which it exposes as Attachment.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    public interface IReviewAlarmVideoMediaContent : IReviewRecordedMediaContent, IReviewPlayableMediaContent, IReviewMediaContent, IReviewContent
    {
        IReviewAlarmVideoAttachment Attachment { get; }
    }
}
