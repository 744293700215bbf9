/*
 * Declares a displayable browser entry: a review object with a settable Url and a Description.
 */
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;

namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    public interface IBrowserItem : IReviewObject, IExtensibleObject, IDisplayable
    {
        string Url { get; set; }
        string Description { get; set; }
    }
}
