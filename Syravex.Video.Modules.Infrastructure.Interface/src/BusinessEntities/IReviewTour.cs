/*
 * Declares a displayable tour as a list of tour items. The list is get-only, so callers edit its
 * contents rather than replace it.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    using System.Collections.Generic;
    using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

    public interface IReviewTour : IReviewObject, IExtensibleObject, IDisplayable
    {
        IList<IReviewTourItem> Items { get; }
    }
}
