/*
 * Declares registering a resource search view under a description, selecting the resource type by
 * description, and signalling that a search has completed.
 */
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

namespace Syravex.Video.Modules.Infrastructure.Interface.Services
{
    public interface ISearchViewService
    {
        void Add(string description, IResourceSearchView searchView);

        void NotifySearchCompleted();
        void SetResourceType(string description);
    }
}
