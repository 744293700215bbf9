/*
 * Declares how site and site-group entities are turned into tree nodes for display, and how the
 * IDs of those nodes are built. Every node builder and formatter takes a SiteImageIndex, so node
 * images come from an image set the caller supplies. The overloads differ by an includeCustomInfo
 * flag and, for group lists, by a list of authorized site strings.
 */
using System.Collections.Generic;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;

namespace Syravex.Video.Modules.Infrastructure.Interface.Services
{
    /// <summary>
    /// This service purpose is to convert IReviewSite and IReviewSiteGroup entity into UI SiteNode and SiteGroup node.
    /// </summary>
    public interface ISitesTreeBuilderService
    {
        /// <summary>
        /// Build site node ID
        /// </summary>
        string GetSiteNodeID(IReviewSiteInformation site);

        /// <summary>
        /// Build site group node ID
        /// </summary>
        string GetSiteGroupNodeID(IReviewSiteGroup siteGroup);

		SiteGroupTreeNode GetSiteGroupNode( IReviewSiteGroup group,SiteImageIndex siteImages );
        
        SiteTreeNode GetSiteNode( IReviewSiteInformation site, SiteImageIndex images );

		SiteTreeNode GetSiteNode( IReviewSiteInformation site, SiteImageIndex siteImages, bool includeCustomInfo );

		/// <summary>
		/// Group lists come back typed as the base NGTreeNode, not SiteGroupTreeNode, so a caller
		/// needing group-node members has to cast.
		/// </summary>
		NGTreeNode[] GetSiteGroupNodes( IList<IReviewSiteGroup> groups, SiteImageIndex siteImages );

		NGTreeNode[] GetSiteGroupNodes( IList<IReviewSiteGroup> groups, SiteImageIndex siteImages, bool includeCustomInfo );

		/// <summary>
		/// The authorized sites arrive as plain strings; how they are matched against the groups'
		/// sites is left to the implementation.
		/// </summary>
		NGTreeNode[] GetSiteGroupNodes( IList<IReviewSiteGroup> groups, IList<string> authorizedSites, SiteImageIndex siteImages, bool includeCustomInfo );

		SiteTreeNode[] GetSiteNodes( IList<IReviewSiteInformation> sites, SiteImageIndex cameraImages );

		SiteTreeNode[] GetSiteNodes(IList<IReviewSiteInformation> sites, SiteImageIndex cameraImages, bool includeCustomInfo);
		
		/// <summary>
		/// Works on a node the caller already holds and returns nothing, unlike GetSiteNode, which
		/// produces a new node.
		/// </summary>
		void FormatSiteNodeAppearance( SiteTreeNode node, IReviewSiteInformation site, SiteImageIndex siteImages );

		void FormatSiteNodeAppearance(SiteTreeNode node, IReviewSiteInformation site, SiteImageIndex siteImages, bool includeCustomInfo);

		void FormatSiteGroupNodeAppearance( SiteGroupTreeNode node, SiteImageIndex siteImages );
    }
}
