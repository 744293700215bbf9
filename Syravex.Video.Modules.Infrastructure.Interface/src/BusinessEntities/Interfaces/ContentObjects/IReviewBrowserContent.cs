using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces.ContentObjects
{
    /// <summary>
    /// Web page content shown in a tile.
    /// </summary>
    public interface IReviewBrowserContent : IReviewMediaContent
    {
    }
}
