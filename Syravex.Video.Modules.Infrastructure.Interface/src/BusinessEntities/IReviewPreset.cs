/*
 * Declares a numbered preset tied to one camera.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    public interface IReviewPreset : IReviewObject, IExtensibleObject
    {
        int Number { get; set; }

        IReviewCamera Camera { get; }
    }
}
