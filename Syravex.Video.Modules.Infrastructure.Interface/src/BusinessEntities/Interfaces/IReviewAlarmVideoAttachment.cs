/*
 * A video attachment with a read-only link to the alarm it belongs to.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    public interface IReviewAlarmVideoAttachment : IReviewVideoAttachment, IReviewAttachment, IReviewObject, IExtensibleObject, IDisplayable
    {
        IReviewAlarm Alarm { get; }
    }
}
