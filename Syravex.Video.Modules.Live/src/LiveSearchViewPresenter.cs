/*
 * Fills the live search view's site drop-down tree. When the view is ready it registers three site
 * images with the tree and then loads sites in one of three ways: connected sites on a multi-store
 * system, the single login site, or root site groups fetched on a background thread. SiteAdded and
 * SiteRemoved events arrive on background threads; they change the tree and then re-evaluate
 * whether the user may choose sites. The view methods it calls marshal themselves onto the UI
 * thread, and every service is looked up from the WorkItem each time it is used.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Security.Principal;

using Microsoft.Practices.CompositeUI.EventBroker;

using Syncfusion.Windows.Forms.Tools.MultiColumnTreeView;

using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;

namespace Syravex.Video.Modules.Live
{
    public partial class LiveSearchViewPresenter : Presenter<ILiveSearchView>
    {
        /// <summary>
        /// Holds the tree's image indices; it is filled in OnViewReady, and every builder call
        /// passes it, so nodes must not be built before that.
        /// </summary>
        private SiteImageIndex m_SitesImages = SiteImageIndex.Empty;

        public override void OnViewReady()
        {
            base.OnViewReady();

            // AddImage returns each image's index in the tree, and these indices are what the
            // builder puts on the nodes.
            m_SitesImages.ConnectedIndex = View.Tree.AddImage("site.png", SkinManager.Instance.GetImage("site.png"));
            m_SitesImages.DisconnectedIndex = View.Tree.AddImage("siteDisconnected.png", SkinManager.Instance.GetImage("siteDisconnected.png"));
            m_SitesImages.SiteGroupIndex = View.Tree.AddImage("SiteGroup.png", SkinManager.Instance.GetImage("SiteGroup.png"));

            LoadSites();
        }

        /// <summary>
        /// Fills the site drop-down the way the live tree is filled: the connected sites on a
        /// multi-store system, only the login site on a single-site system, otherwise the root
        /// site groups, loaded in the background and completed by OnSitesLoadedCompleted.
        /// </summary>
        private void LoadSites()
        {
            // Multi-store fills the tree with the connected sites, then SetAllowSiteSelection
            // builds the nodes again and refills the tree if there is exactly one site.
            if (SitesService.IsMultiStoreSupported)
            {
                ISitesTreeBuilderService builder = WorkItem.Services.Get<ISitesTreeBuilderService>();
                View.FillSitesTree(builder.GetSiteNodes(SitesService.GetConnectedSites(), m_SitesImages, true));
                SetAllowSiteSelection();
            }
            else if (SitesService.SiteCount == 1)
            {
                AddLoginSite();
            }
            else
            {
                GetSitesHandler handler = SitesService.GetRootSiteGroups;
                // The delegate's BeginInvoke runs GetRootSiteGroups on a thread-pool thread; the
                // handler is passed as the state so the callback can call EndInvoke on it.
                handler.BeginInvoke(OnSitesLoadedCompleted, handler);
            }
        }

        /// <summary>
        /// In case the tree contains only 1 site, don't load anything else.
        /// only the site itself will be loaded and presented as selected.
        /// otherwise, everything will be loaded and the site will be selected
        /// </summary>
        private void SetAllowSiteSelection()
        {
            IList<IReviewSiteInformation> sites = SitesService.GetConnectedSites();
            ISitesTreeBuilderService builder = WorkItem.Services.Get<ISitesTreeBuilderService>();
            NGTreeNode[] nodes = builder.GetSiteNodes(sites, m_SitesImages, true);
            // With exactly one node it is checked, the tree is refilled and the drop-down is
            // disabled; zero or several nodes leave the drop-down enabled.
            if (nodes.Length == 1)
            {
                nodes[0].Checked = true;
                View.FillSitesTree(nodes);
                View.AllowSiteSelection(false);
            }
            else
            {
                View.AllowSiteSelection(true);
            }
        }

        public void AddSite(IReviewSiteInformation site)
        {
            ISitesTreeBuilderService builder = WorkItem.Services.Get<ISitesTreeBuilderService>();
            // Nodes for the new site are built and added before selection is re-evaluated.
            NGTreeNode[] nodes = builder.GetSiteNodes(new List<IReviewSiteInformation> { site }, m_SitesImages, true);
            // AddSitesToTree appends without clearing, so the existing nodes stay.
            View.AddSitesToTree(nodes);
            SetAllowSiteSelection();
        }

        public void RemoveSite(string siteId)
        {
            // The view also checks the last node if only one remains, before the selection rule is
            // applied here.
            View.RemoveSiteFromTree(siteId);
            SetAllowSiteSelection();
        }

        /// <summary>
        /// Background delivery means this runs off the UI thread; the view calls reach the controls
        /// through BeginInvoke.
        /// </summary>
        [EventSubscription("SiteAdded", ThreadOption.Background)]
        public void OnSiteAddedEvent(object sender, Infrastructure.Interface.EventArgs<IReviewSiteInformation> args)
        {
            AddSite(args.Data);
        }

        [EventSubscription("SiteRemoved", ThreadOption.Background)]
        public void OnSiteRemovedEvent(object sender, Infrastructure.Interface.EventArgs<string> args)
        {
            RemoveSite(args.Data);
        }

        public ISitesManagerService SitesService
        {
            // Fetched from the WorkItem on every access.
            get { return WorkItem.Services.Get<ISitesManagerService>(); }
        }
        private IAuthorizationManagerService AuthorizationService
        {
            // Used only to read which sites carry the LiveVideo privilege.
            get { return WorkItem.Services.Get<IAuthorizationManagerService>(); }
        }

        void AddLoginSite()
        {
            IReviewSiteInformation site = SitesService.GetSiteInformation();
            ISitesTreeBuilderService builder = WorkItem.Services.Get<ISitesTreeBuilderService>();
            NGTreeNode node = builder.GetSiteNode(site, m_SitesImages);
            // The single site is checked before filling, so FillSitesTree adds it to the checked
            // list and enables the search button.
            node.Checked = true;
            View.FillSitesTree(new NGTreeNode[] { node });
            View.AllowSiteSelection(false);
        }

        IReviewSite LoginSite
        {
            get { return WorkItem.RootWorkItem.State["Site"] as IReviewSite; }
        }

        void OnSitesLoadedCompleted(IAsyncResult res)
        {
            try
            {
                GetSitesHandler inv = res.AsyncState as GetSitesHandler;
                // EndInvoke rethrows any exception from GetRootSiteGroups, and the catch below
                // logs it.
                IList<IReviewSiteGroup> siteGroups = inv.EndInvoke(res);
                // The ids of sites granted the LiveVideo privilege are passed to the builder
                // together with the groups.
                IList<string> sitesIds = AuthorizationService.GetAllSitesForPrivilege(ReviewPrivilegeTypes.Operations.LiveVideo);
                ISitesTreeBuilderService builder = WorkItem.Services.Get<ISitesTreeBuilderService>();
                NGTreeNode[] nodes = builder.GetSiteGroupNodes(siteGroups, sitesIds, m_SitesImages, true);
                View.FillSitesTree(nodes);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Delegates the streaming retrieval to scheduled event
        /// </summary>
        private delegate IList<IReviewSiteGroup> GetSitesHandler();

        internal void HelpRequested()
        {
            // The view passes help requests here; the topic key is used exactly as written, and
            // "Ch2SearchingLiveVideo" is sent as the event data at global scope.
            WorkItem.EventTopics["HelpRequestedEvent "].Fire(this, new Syravex.Video.Modules.Infrastructure.Interface.EventArgs<string>("Ch2SearchingLiveVideo"), WorkItem, PublicationScope.Global);
        }
    }
}
