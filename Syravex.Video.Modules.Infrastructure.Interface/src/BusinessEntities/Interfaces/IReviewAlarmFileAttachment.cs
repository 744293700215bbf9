/*
 * A file attachment that belongs to an alarm and reports its content type as a string.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    public interface IReviewAlarmFileAttachment : IReviewFileAttachment, IReviewAttachment, IReviewObject, IExtensibleObject, IDisplayable
    {
        IReviewAlarm Alarm { get; }

        string ContentType { get; }
    }
}
