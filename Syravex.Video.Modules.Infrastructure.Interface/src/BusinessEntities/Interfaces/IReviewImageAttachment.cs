/*
 * A displayable attachment that exposes a read-only review image.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    public interface IReviewImageAttachment : IReviewAttachment, IReviewObject, IExtensibleObject, IDisplayable
    {
        IReviewImage Image { get; }
    }
}
