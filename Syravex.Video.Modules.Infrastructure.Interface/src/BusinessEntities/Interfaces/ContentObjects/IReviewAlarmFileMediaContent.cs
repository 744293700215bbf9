/*
 * Defines file media content that also exposes an alarm image attachment.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces.ContentObjects
{
    public interface IReviewAlarmFileMediaContent : IReviewFileMediaContent
    {
        IReviewAlarmImageAttachment Attachment { get; }
    }
}
