/*
 * Extends IMapServiceContract with map lookups in two forms: void methods that take an
 * IMultiSiteOperationContext, and methods that take a site ID and return IReviewMap results
 * directly. NewMapFilter returns the IReviewMapFilter that GetMaps and GetMapsCount accept, and
 * GetMapTileViewFromCache returns an ITile.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.Services 
{
    #region Using Directives

    using System.Collections.Generic;

    using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
    using Syravex.Video.Modules.Infrastructure.Interface.MultiSite;
    using Syravex.Video.Modules.Services.Interface;

    #endregion Using Directives

    public interface IMapManagerService : IMapServiceContract
    {
        void GetRootMaps(IMultiSiteOperationContext context);
        void GetMaps(IMultiSiteOperationContext context, IReviewMapFilter filter);

        IList<IReviewMap> GetRootMaps(string siteID);
        IReviewMap GetMapByResourceID(string siteID, string _resourceID);
        void GetMapByResourceID(IMultiSiteOperationContext context, string _resourceID);

        ITile GetMapTileViewFromCache();
        IReviewMapFilter NewMapFilter();
        void GetMapsCount(IMultiSiteOperationContext context, IReviewMapFilter filter);
    }
}
