/*
 * Base for attachments: a review object with a read-only Description.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    public interface IReviewAttachment : IReviewObject, IExtensibleObject
    {
        string Description { get; }
    }
}
