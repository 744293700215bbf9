/*
 * Part of the module controller that removes a site's search results and exposes the services and
 * shared state the controller uses. Most service properties ask WorkItem.Services on every read,
 * while the four recorded view services are looked up once and cached in fields, and the workspace
 * service comes from the root work item. RemoveResultsForSite walks the list search service's top
 * nodes and removes the camera, map and bookmark nodes that belong to the given site.
 */
using System.Collections.Generic;
using System.Diagnostics;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;

using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.Constants;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Library.Services;
using Syravex.Video.Modules.Infrastructure.UI.Controls;

using Syravex.Video.Modules.Recorded.Constants;
using Syravex.Video.Modules.Recorded.Interfaces;
using Syravex.Video.Modules.Recorded.Services;

using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using System.Windows.Forms;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;


namespace Syravex.Video.Modules.Recorded
{
    /// <summary>
    /// Handles Initialize and Runstated Events of Recorded Module.
    /// </summary>
   public partial class RecordedModuleController:WorkItemController
    {
        /// <summary>
        /// Matching nodes are gathered first and removed in a second loop, since removing inside
        /// the index loop would shift later nodes down and skip the one that moves into the freed
        /// index. Nodes of any other type stay, and SiteID is compared by string value, so a null
        /// siteID matches only nodes whose SiteID is null.
        /// </summary>
        private void RemoveResultsForSite(string siteID)
        {
            try
            {
                List<NGTreeNode> nodes = new List<NGTreeNode>();

                // Example: nodes camera of site "A", map of site "B", bookmark of site "A" with
                // siteID "A" collect the first and third; the map stays.
                for (int i = 0; i < RecordedListSearchServiceProp.Nodes.Count; i++)
                {
                    if (RecordedListSearchServiceProp.Nodes[i] is ReviewTreeNode<IReviewCamera>
                        && ((RecordedListSearchServiceProp.Nodes[i] as ReviewTreeNode<IReviewCamera>).BaseData.SiteID == siteID))
                    {
                        nodes.Add(RecordedListSearchServiceProp.Nodes[i]);
                    }
                    else if (RecordedListSearchServiceProp.Nodes[i] is ReviewTreeNode<IReviewMap>
                        && ((RecordedListSearchServiceProp.Nodes[i] as ReviewTreeNode<IReviewMap>).BaseData.SiteID == siteID))
                    {
                        nodes.Add(RecordedListSearchServiceProp.Nodes[i]);
                    }
                    else if (RecordedListSearchServiceProp.Nodes[i] is ReviewTreeNode<IReviewBookmark>
                        && ((RecordedListSearchServiceProp.Nodes[i] as ReviewTreeNode<IReviewBookmark>).BaseData.SiteID == siteID))
                    {
                        nodes.Add(RecordedListSearchServiceProp.Nodes[i]);
                    }
                }

                foreach (NGTreeNode node in nodes)
                {
                    RecordedListSearchServiceProp.Remove(node);
                }
            }
            catch
            {
                // Any exception during the scan or a removal is logged with the site id and
                // swallowed; removals made before the failure stay done.
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "Error while Removing Search result for site:" + siteID);
            }
        }
       
         #region Module Services

        /// <summary>
        /// Gets Synchronization Manager.
        /// </summary>
        public IPlayerSynchronizationManagerService SynchronizationManagerService
        {
            get
            {
                // Looked up on each read with nothing cached; SitesService, SitesBuilder and
                // AuthorizationService work the same way.
                return WorkItem.Services.Get<IPlayerSynchronizationManagerService>();
            }
        }

        /// <summary>
        /// Gets Tree Site Images.
        /// </summary>
        public SiteImageIndex TreeSiteImages
        {
            // Has a setter as well as a getter and stores the value in m_TreeSiteImages with no
            // checks; ListSiteImages works the same way.
            get { return m_TreeSiteImages; }
            set { m_TreeSiteImages = value; }
        }


        /// <summary>
        /// Gets Sites Service.
        /// </summary>
        public ISitesManagerService SitesService
        {
            get
            {
                return this.WorkItem.Services.Get<ISitesManagerService>();
            }
        }

        /// <summary>
        /// Gets Sites Builder.
        /// </summary>
        ISitesTreeBuilderService SitesBuilder
        {
            get
            {
                return this.WorkItem.Services.Get<ISitesTreeBuilderService>();
            }
        }

        /// <summary>
        /// Gets List Site Images.
        /// </summary>
        public SiteImageIndex ListSiteImages
        {
            get { return m_ListSiteImages; }
            set { m_ListSiteImages = value; }
        }


        /// <summary>
        /// Gets Recorded Tree View Service Prop.
        /// </summary>
        IRecordedTreeViewService RecordedTreeViewServiceProp
        {
            get
            {
                // Looked up on first read and cached; a null lookup is not kept, so the next read
                // tries again. The list, search and list search service properties follow the same
                // pattern.
                if (m_RecordedTreeViewService == null)
                {
                    m_RecordedTreeViewService = WorkItem.Services.Get<IRecordedTreeViewService>();
                }
                return m_RecordedTreeViewService;
            }
        }

        /// <summary>
        /// Gets Recorded List View Service Prop.
        /// </summary>
        IRecordedListViewService RecordedListViewServiceProp
        {
            get
            {
                if (m_RecordedListViewService == null)
                {
                    m_RecordedListViewService = WorkItem.Services.Get<IRecordedListViewService>();
                }
                return m_RecordedListViewService;
            }
        }

        /// <summary>
        /// Gets Recorded Search View Service Prop.
        /// </summary>
        IRecordedSearchViewService RecordedSearchViewServiceProp
        {
            get
            {
                if (m_RecordedSearchViewService == null)
                {
                    m_RecordedSearchViewService = WorkItem.Services.Get<IRecordedSearchViewService>();
                }
                return m_RecordedSearchViewService;
            }
        }


        /// <summary>
        /// Gets Recorded List Search Service Prop.
        /// </summary>
        IRecordedListSearchService RecordedListSearchServiceProp
        {
            get
            {
                if (m_RecordedListSearchService == null)
                {
                    // RemoveResultsForSite reads Nodes through this property, so its first call
                    // triggers this lookup.
                    m_RecordedListSearchService = WorkItem.Services.Get<IRecordedListSearchService>();
                }
                return m_RecordedListSearchService;
            }
        }
        
           /// <summary>
        /// Gets Authorization Service.
        /// </summary>
        IAuthorizationManagerService AuthorizationService
        {
            get { return WorkItem.Services.Get<IAuthorizationManagerService>(); }
        }
        

        /// <summary>
        /// Gets Login Site.
        /// </summary>
        private IReviewSite LoginSite
        {
            // Read from the root work item's "Site" state entry; the as cast gives null when the
            // entry is missing or holds another type.
            get { return this.WorkItem.RootWorkItem.State["Site"] as IReviewSite; }
        }

         /// <summary>
        /// Gets the Work Space
        /// </summary>
        private IWorkSpaceService WorkSpaceService
        {
            get
            {
                if (m_workSpaceService == null)
                {
                    // Comes from the root work item's services, not this controller's WorkItem,
                    // and is cached after the first non-null lookup.
                    m_workSpaceService = WorkItem.RootWorkItem.Services.Get<IWorkSpaceService>();
                }
                return m_workSpaceService;
            }
        }

       #endregion
    }
}
