/*
 * Declares a numbered pattern that belongs to one camera.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    public interface IReviewPattern : IReviewObject, IExtensibleObject
    {
        int Number { get; set; }

        IReviewCamera Camera { get; }
    }
}
