using System;
using System.Collections.Generic;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;

namespace Syravex.Video.Modules.Infrastructure.Library.Services
{
    /// <summary>
    /// The <see cref="ISitesTreeBuilderService"/> the shell registers in the root WorkItem: builds
    /// the site and site group nodes of the modules' trees. A site node is keyed by the site ID
    /// (the trees find it with GetNodeByKey(siteID)); a site whose session is open is shown
    /// connected and still has its content to load (the trees give it the loading child that
    /// makes its expansion load it), any other site is shown disconnected with nothing to load.
    /// </summary>
    public class SitesTreeBuilderService : ISitesTreeBuilderService
    {
        private const char PathSeparator = '\\';
        private readonly ISitesManagerService m_Sites;

        /// <summary>
        /// The builder of the sites that <paramref name="sites"/> knows, asked for whose session is open.
        /// </summary>
        public SitesTreeBuilderService(ISitesManagerService sites)
        {
            m_Sites = sites;
        }

        /// <summary>The key of the site's node: the site ID.</summary>
        public string GetSiteNodeID(IReviewSiteInformation site)
        {
            return site.SiteID;
        }

        /// <summary>
        /// The key of the group's node: the resource IDs of its parents and its own, from the root
        /// down (a root group's key is its resource ID).
        /// </summary>
        public string GetSiteGroupNodeID(IReviewSiteGroup siteGroup)
        {
            string path = siteGroup.ResourceID;
            for (IReviewSiteGroup parent = siteGroup.Parent; parent != null; parent = parent.Parent)
            {
                path = parent.ResourceID + PathSeparator + path;
            }
            return path;
        }

        /// <summary>The group's node, without its content.</summary>
        public SiteGroupTreeNode GetSiteGroupNode(IReviewSiteGroup group, SiteImageIndex siteImages)
        {
            SiteGroupTreeNode node = new SiteGroupTreeNode(GetSiteGroupNodeID(group), group, group.Name);
            FormatSiteGroupNodeAppearance(node, siteImages);
            return node;
        }

        /// <summary>The site's node, named by the site's name alone.</summary>
        public SiteTreeNode GetSiteNode(IReviewSiteInformation site, SiteImageIndex images)
        {
            return GetSiteNode(site, images, false);
        }

        /// <summary>
        /// The site's node; with <paramref name="includeCustomInfo"/> its text carries the site's
        /// custom information after the name.
        /// </summary>
        public SiteTreeNode GetSiteNode(IReviewSiteInformation site, SiteImageIndex siteImages, bool includeCustomInfo)
        {
            return GetSiteNode(site, siteImages, includeCustomInfo, ConnectedSiteIDs());
        }

        /// <summary>The groups' nodes, each holding its sub-groups and sites.</summary>
        public NGTreeNode[] GetSiteGroupNodes(IList<IReviewSiteGroup> groups, SiteImageIndex siteImages)
        {
            return GetSiteGroupNodes(groups, null, siteImages, false);
        }

        /// <summary>The groups' nodes, each holding its sub-groups and sites.</summary>
        public NGTreeNode[] GetSiteGroupNodes(IList<IReviewSiteGroup> groups, SiteImageIndex siteImages, bool includeCustomInfo)
        {
            return GetSiteGroupNodes(groups, null, siteImages, includeCustomInfo);
        }

        /// <summary>
        /// The groups' nodes, each holding its sub-groups and those of its sites that
        /// <paramref name="authorizedSites"/> names (all of them when it is null).
        /// </summary>
        public NGTreeNode[] GetSiteGroupNodes(IList<IReviewSiteGroup> groups, IList<string> authorizedSites, SiteImageIndex siteImages, bool includeCustomInfo)
        {
            ICollection<string> connected = ConnectedSiteIDs();
            List<NGTreeNode> nodes = new List<NGTreeNode>();
            foreach (IReviewSiteGroup group in groups)
            {
                nodes.Add(BuildGroup(group, authorizedSites, siteImages, includeCustomInfo, connected));
            }
            return nodes.ToArray();
        }

        /// <summary>The sites' nodes, named by the sites' names alone.</summary>
        public SiteTreeNode[] GetSiteNodes(IList<IReviewSiteInformation> sites, SiteImageIndex cameraImages)
        {
            return GetSiteNodes(sites, cameraImages, false);
        }

        /// <summary>The sites' nodes, in the order given.</summary>
        public SiteTreeNode[] GetSiteNodes(IList<IReviewSiteInformation> sites, SiteImageIndex cameraImages, bool includeCustomInfo)
        {
            ICollection<string> connected = ConnectedSiteIDs();
            List<SiteTreeNode> nodes = new List<SiteTreeNode>();
            foreach (IReviewSiteInformation site in sites)
            {
                nodes.Add(GetSiteNode(site, cameraImages, includeCustomInfo, connected));
            }
            return nodes.ToArray();
        }

        /// <summary>Sets the node's text and image from the site and the node's connection status.</summary>
        public void FormatSiteNodeAppearance(SiteTreeNode node, IReviewSiteInformation site, SiteImageIndex siteImages)
        {
            FormatSiteNodeAppearance(node, site, siteImages, false);
        }

        /// <summary>
        /// Sets the node's text (with the custom information when asked) and its image: an
        /// incompatible site shows the error image, otherwise the image of the node's connection
        /// status.
        /// </summary>
        public void FormatSiteNodeAppearance(SiteTreeNode node, IReviewSiteInformation site, SiteImageIndex siteImages, bool includeCustomInfo)
        {
            node.Text = SiteText(site, includeCustomInfo);
            int image;
            if (!site.IsVersionCompatible)
            {
                image = siteImages.SiteErrorIndex;
            }
            else
            {
                switch (node.ConnectionStatus)
                {
                    case SiteConnectionStatus.Connected:
                        image = siteImages.ConnectedIndex;
                        break;
                    case SiteConnectionStatus.Disconnected:
                        image = siteImages.DisconnectedIndex;
                        break;
                    default:
                        image = siteImages.EmptyIndex;
                        break;
                }
            }
            node.LeftImageIndices = new int[] { image };
        }

        /// <summary>Gives the group's node the group image.</summary>
        public void FormatSiteGroupNodeAppearance(SiteGroupTreeNode node, SiteImageIndex siteImages)
        {
            node.LeftImageIndices = new int[] { siteImages.SiteGroupIndex };
        }

        private SiteTreeNode GetSiteNode(IReviewSiteInformation site, SiteImageIndex images, bool includeCustomInfo, ICollection<string> connected)
        {
            SiteTreeNode node = new SiteTreeNode(GetSiteNodeID(site), site, site.Name);
            node.SiteID = site.SiteID;
            if (connected.Contains(site.SiteID))
            {
                node.ConnectionStatus = SiteConnectionStatus.Connected;
                node.LoadingStatus = NodeLoadingStatus.HasUnloadedNodes;
            }
            else
            {
                node.ConnectionStatus = SiteConnectionStatus.Disconnected;
                node.LoadingStatus = NodeLoadingStatus.Completed;
            }
            FormatSiteNodeAppearance(node, site, images, includeCustomInfo);
            return node;
        }

        private SiteGroupTreeNode BuildGroup(IReviewSiteGroup group, IList<string> authorizedSites, SiteImageIndex images, bool includeCustomInfo, ICollection<string> connected)
        {
            SiteGroupTreeNode node = GetSiteGroupNode(group, images);
            if (group.Groups != null)
            {
                foreach (IReviewSiteGroup child in group.Groups)
                {
                    node.Nodes.Add(BuildGroup(child, authorizedSites, images, includeCustomInfo, connected));
                }
            }
            if (group.Sites != null)
            {
                foreach (IReviewSiteInformation site in group.Sites)
                {
                    if (authorizedSites == null || authorizedSites.Contains(site.SiteID))
                    {
                        node.Nodes.Add(GetSiteNode(site, images, includeCustomInfo, connected));
                    }
                }
            }
            return node;
        }

        private ICollection<string> ConnectedSiteIDs()
        {
            HashSet<string> ids = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (IReviewSiteInformation site in m_Sites.GetConnectedSites())
            {
                ids.Add(site.SiteID);
            }
            return ids;
        }

        private static string SiteText(IReviewSiteInformation site, bool includeCustomInfo)
        {
            if (includeCustomInfo && !string.IsNullOrEmpty(site.CustomInfo))
            {
                return site.Name + " (" + site.CustomInfo + ")";
            }
            return site.Name;
        }
    }
}
