/*
 * Builds and maintains the sites tree of the recorded search view. OnViewReady registers three
 * site images on the view's tree and keeps their indices in m_SitesImages, which is passed to each
 * tree-builder call here, then starts site loading. Site groups arrive through an asynchronous
 * delegate. Its completion callback, OnSitesLoadedCompleted, turns them into group nodes together
 * with the site ids returned for the RecordedVideo privilege, and fills the view. Later SiteAdded
 * and SiteRemoved broker events add or remove single sites and recompute whether the drop-down is
 * locked to a sole connected site.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;
using Syravex.Video.Modules.Infrastructure.Library;


namespace Syravex.Video.Modules.Recorded
{
    public partial class RecordedSearchViewPresenter : Presenter<IRecordedSearchView>
    {
        #region Members

        /// <summary>
        /// Starts empty; OnViewReady sets the three indices before it calls LoadSites.
        /// </summary>
        private SiteImageIndex m_SitesImages = SiteImageIndex.Empty;
        /// <summary>
        /// Signature of the site-loading delegate. OnSitesLoadedCompleted expects an instance of it
        /// as the async state so it can call EndInvoke.
        /// </summary>
        delegate IList<IReviewSiteGroup> GetSitesHandler();
        #endregion //Members

        #region Public Methods

        public override void OnViewReady()
        {
            base.OnViewReady();

            // The images are added before LoadSites so that the nodes built afterwards can carry
            // these indices.
            m_SitesImages.ConnectedIndex = View.Tree.AddImage("site.png", SkinManager.Instance.GetImage("site.png"));
            m_SitesImages.DisconnectedIndex = View.Tree.AddImage("siteDisconnected.png", SkinManager.Instance.GetImage("siteDisconnected.png"));
            m_SitesImages.SiteGroupIndex = View.Tree.AddImage("SiteGroup.png", SkinManager.Instance.GetImage("SiteGroup.png"));

            LoadSites();
        }

        #endregion //Public Methods

        #region Private Methods

        /// <summary>
        /// Exactly one connected site becomes the tree's only node, checked, and locks the site
        /// drop-down. Any other count, including zero, unlocks it.
        /// </summary>
        private void SetAllowSiteSelection()
        {

            IList<IReviewSiteInformation> con = SitesService.GetConnectedSites();
            ISitesTreeBuilderService treeService = WorkItem.Services.Get<ISitesTreeBuilderService>();
            NGTreeNode[] nodes = treeService.GetSiteNodes(con, m_SitesImages, true);
            if (nodes.Length == 1)
            {
                nodes[0].Checked = true;
                View.FillSitesTree(nodes);
                View.AllowSiteSelection(false);
            }
            else
                View.AllowSiteSelection(true);
        }

        public void AddSite(IReviewSiteInformation site)
        {
            ISitesTreeBuilderService treeService = WorkItem.Services.Get<ISitesTreeBuilderService>();
            // The single site is wrapped in a list so the same multi-site builder call can be
            // used.
            NGTreeNode[] nodes = treeService.GetSiteNodes(new List<IReviewSiteInformation>() { site }, m_SitesImages, true);
            // The selection lock is recomputed from the service's connected sites after the tree
            // changes, so a sole connected site replaces the tree, checked.
            View.AddSitesToTree(nodes);
            SetAllowSiteSelection();
        }

        public void RemoveSite(string siteId)
        {
            // The lock is recomputed before the node is removed. The view's removal then checks
            // the last remaining node if only one is left.
            SetAllowSiteSelection();
            View.RemoveSiteFromTree(siteId);
        }

        #region Event Handlers

        /// <summary>
        /// ThreadOption.UserInterface has the event broker call this on the UI thread.
        /// </summary>
        [EventSubscription("SiteAdded", ThreadOption.UserInterface)]
        public void OnSiteAddedEvent(object sender, EventArgs<IReviewSiteInformation> args)
        {
            AddSite(args.Data);
        }

        [EventSubscription("SiteRemoved", ThreadOption.UserInterface)]
        public void OnSiteRemovedEvent(object sender, EventArgs<string> args)
        {
            RemoveSite(args.Data);
        }

        #endregion //Event Handlers

        private void AddLoginSite()
        {
            // The login site becomes the tree's only node, checked, and the drop-down is locked to
            // it.
            IReviewSiteInformation site = SitesService.GetSiteInformation();            
            ISitesTreeBuilderService treeService = WorkItem.Services.Get<ISitesTreeBuilderService>();
            NGTreeNode node = treeService.GetSiteNode(site, m_SitesImages);
            node.Checked = true;

            View.FillSitesTree(new NGTreeNode[] { node });
            View.AllowSiteSelection(false);
        }

        private void OnSitesLoadedCompleted(IAsyncResult res)
        {
            try
            {
                // EndInvoke is called on the same delegate that began the call, taken back from
                // AsyncState. It rethrows any exception raised during loading, and the catch below
                // logs it.
                GetSitesHandler handler = res.AsyncState as GetSitesHandler;
                IList<IReviewSiteGroup> SiteGroups = handler.EndInvoke(res);
                IList<string> sites = AuthorizationService.GetAllSitesForPrivilege(ReviewPrivilegeTypes.Operations.RecordedVideo);

                //fill tree
                ISitesTreeBuilderService treeService = WorkItem.Services.Get<ISitesTreeBuilderService>();
                NGTreeNode[] Nodes = treeService.GetSiteGroupNodes(SiteGroups, sites, m_SitesImages, true);
                View.FillSitesTree(Nodes);
            }
            catch (Exception ex)
            {
                // Failures are only logged, so the tree keeps whatever it showed before, such as
                // the loading item.
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
            }
        }

        #endregion //Private Methods

        #region Public Properties

        private IAuthorizationManagerService AuthorizationService
        {
            // Each access looks the service up again from the work item's services.
            get { return WorkItem.Services.Get<IAuthorizationManagerService>(); }
        }
        
        public ISitesManagerService SitesService
        {
            get { return WorkItem.Services.Get<ISitesManagerService>(); }
        }

        #endregion //Public Properties

        #region Private Methods

        internal void HelpRequested()
        {
            // Published globally with the help topic string as its payload. The topic name,
            // trailing space included, is the exact key a subscriber must use.
            WorkItem.EventTopics["HelpRequestedEvent "].Fire(this, new EventArgs<string>("Ch2SearchingRecordedVideo"), WorkItem, PublicationScope.Global);
        }

        #endregion        //Private Methods      
    }
}
