/*
 * Ties a preset to its camera and site as a review object.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    public interface IReviewDigitalPresetItem : IReviewObject, IExtensibleObject
    {
        IReviewCamera Camera { get; }

        IReviewPreset Preset { get; }

        IReviewSite Site { get; }
    }
}
