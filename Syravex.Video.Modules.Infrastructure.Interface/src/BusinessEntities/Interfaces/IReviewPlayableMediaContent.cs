/*
 * Playable media content: a settable time zone mode plus a digital preset, as object and by ID.
 */
using Syravex.Video.Modules.Services.Interface.Data;
namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    public interface IReviewPlayableMediaContent : IReviewMediaContent
    {
        ReviewTimeZoneMode TimeZoneMode { get; set; }
        IReviewDigitalPreset DigitalPreset { get; }
        string DigitalPresetID { get; }
    }
}
