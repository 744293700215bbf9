/*
 * Drives the investigation search form: when the view is ready it registers the site icons, shows
 * the site clock in local time, fetches the current user on a pool thread and fills the site tree.
 * Site added and removed events keep the tree in step with the connected sites, including whether
 * the user may change its selection. Search reads the checked sites and the form fields into one
 * or more investigation filters and publishes them as a single request inside the work item.
 * OnViewReady stores the icon indices and InitializeView stores the investigation service, so tree
 * building and Search depend on those having run first.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;

using System.Collections;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.InvestigationManagement.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.UI.Controls;


namespace Syravex.Video.Modules.InvestigationManagement
{
    public partial class InvestigationSearchViewPresenter : Presenter<IInvestigationSearchView>
    {
        #region Private Properties
        /// <summary>
        /// Holds the tree image indices for connected, disconnected and group nodes. The tree
        /// builder service receives it with every node it builds, so the indices must be set in
        /// OnViewReady before any node exists.
        /// </summary>
        private SiteImageIndex m_SitesImages = SiteImageIndex.Empty;
        private delegate TreeNode[] GetCamerasHandler();
        /// <summary>
        /// The root work item's site clock, read once in InitializeView; the view shows it
        /// converted to local time.
        /// </summary>
        private DateTime m_UTCSiteTime;
        private delegate IList<IReviewSiteGroup> GetSitesHandler();
        private delegate List<IReviewUserData> GetUsersHandler();
        /// <summary>
        /// Kept in a field because the completion callback calls EndInvoke on this same delegate
        /// instead of reading it from the async state.
        /// </summary>
        private GetUsersHandler usersHandler;

        /// <summary>
        /// Taken from the work item's services in InitializeView; Search creates every filter
        /// through it.
        /// </summary>
        IInvestigationManagerService m_InvService;
        #endregion  //Private Properties

        #region Public Methods

        public override void OnViewReady()
        {
            base.OnViewReady();

            // Each AddImage call returns the index the tree uses for that image, and the index is
            // stored so later nodes point at the right icon.
            m_SitesImages.ConnectedIndex = View.Tree.AddImage("site.png", SkinManager.Instance.GetImage("site.png"));
            m_SitesImages.DisconnectedIndex = View.Tree.AddImage("siteDisconnected.png", SkinManager.Instance.GetImage("siteDisconnected.png"));
            m_SitesImages.SiteGroupIndex = View.Tree.AddImage("SiteGroup.png", SkinManager.Instance.GetImage("SiteGroup.png"));

            // Called after the indices are stored, so any site node built from here on refers to
            // registered images.
            InitializeView();
        }

        #endregion  //Public Methods

        #region Private Methods

        private void InitializeView()
        {
            m_UTCSiteTime = GetSiteTime();
            // The clock stays in UTC in the field and is converted only for display.
            View.SiteTime = ReviewHelper.Instance.DateTimeManager.ToLocalTime(m_UTCSiteTime);
            m_InvService = WorkItem.Services.Get<IInvestigationManagerService>();
            // The users call runs on a pool thread through BeginInvoke. Its empty state array is
            // never read back, and the result arrives in OnGetInvestigationUsersCompleted.
            usersHandler = new GetUsersHandler(GetInvestigationUsers);
            usersHandler.BeginInvoke(new AsyncCallback(OnGetInvestigationUsersCompleted), new object[0]);
            LoadSites();
        }

        /// <summary>
        /// The event broker delivers this on the UI thread, so the tree can be changed directly.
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

        /// <summary>
        /// With exactly one connected site, that site becomes the tree's only node, checked, and
        /// the tree is locked, so a search always has a site.
        /// </summary>
        private void SetAllowSiteSelection()
        {
            IList<IReviewSiteInformation> sites = SitesService.GetConnectedSites();
            ISitesTreeBuilderService service = WorkItem.Services.Get<ISitesTreeBuilderService>();

            // Builds one node per connected site; only the number of nodes decides what follows.
            NGTreeNode [] nodes = service.GetSiteNodes (sites, m_SitesImages, true);

            // Zero or several connected sites leave the tree's nodes untouched and unlock it;
            // exactly one replaces the whole tree with that single checked node.
            if (nodes.Length == 1)
            {
                nodes[0].Checked = true;
                View.FillSitesTree(nodes);
                View.AllowSiteSelection(false);
            }
            else
                View.AllowSiteSelection(true);
        }
        /// <summary>
        /// Builds a node for the new site alone and appends it to the tree before the lock is
        /// reconsidered.
        /// </summary>
        public void AddSite(IReviewSiteInformation site)
        {
            ISitesTreeBuilderService service = WorkItem.Services.Get<ISitesTreeBuilderService>();
            NGTreeNode [] nodes = service.GetSiteNodes (new List<IReviewSiteInformation> { site }, m_SitesImages, true );

            // The count of connected sites is taken again after the site joins the tree, so
            // locking the tree follows the current site count and a sole site replaces the tree,
            // checked.
            View.AddSitesToTree(nodes);

            SetAllowSiteSelection ();
        }
        /// <summary>
        /// The lock is worked out from the sites service's connected list first, and then the node
        /// with this ID is taken out of the tree.
        /// </summary>
        public void RemoveSite(string siteId)
        {
            SetAllowSiteSelection ();
            View.RemoveSiteFromTree(siteId);
        }
        /// <summary>
        /// Shows only the site from the sites service's own information, checked and with selection
        /// locked, so searches are tied to that site.
        /// </summary>
        private void AddLoginSite()
        {
            IReviewSiteInformation info = SitesService.GetSiteInformation();

            ISitesTreeBuilderService service = WorkItem.Services.Get<ISitesTreeBuilderService>();
            NGTreeNode node = service.GetSiteNode(info, m_SitesImages);

            node.Checked = true;
            View.FillSitesTree(new NGTreeNode[] { node});
            View.AllowSiteSelection(false);
        }


        /// <summary>
        /// Completion of an asynchronous site load. The GetSitesHandler must have been passed as
        /// the async state, since EndInvoke is called on it from there. Any exception is logged and
        /// the tree keeps its previous contents.
        /// </summary>
        private void OnSitesLoadedCompleted(IAsyncResult res)
        {
            try
            {
                GetSitesHandler handler = res.AsyncState as GetSitesHandler;

                IList<IReviewSiteGroup> sites = handler.EndInvoke(res);

                IAuthorizationManagerService authSvc = WorkItem.Services.Get<IAuthorizationManagerService>();

                // IDs of the sites where the user holds the investigation management privilege,
                // handed to the tree builder together with the site groups.
                IList<string> siteIDs = authSvc.GetAllSitesForPrivilege(ReviewPrivilegeTypes.Operations.InvestigationManagement);


                ISitesTreeBuilderService service = WorkItem.Services.Get<ISitesTreeBuilderService>();
                NGTreeNode[] nodes = service.GetSiteGroupNodes(sites, siteIDs, m_SitesImages, true);
                
                View.FillSitesTree(nodes);
                View.AllowSiteSelection(true);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Returns a list holding just the signed-in user from the user information service; if
        /// that lookup throws, the error is logged and an empty list is returned instead.
        /// </summary>
        private List<IReviewUserData> GetInvestigationUsers()
        {
            List<IReviewUserData> users = new List<IReviewUserData>();
            try
            {
                IUserInformationService usersvc = WorkItem.Services.Get<IUserInformationService>();
                ReviewUserData u = new ReviewUserData(usersvc.User.ResourceID, usersvc.User.Name);
                users.Add(u);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
            return users;
        }

        /// <summary>
        /// The completion runs on a pool thread. A failure is logged, not thrown again, so it
        /// cannot end the application from that thread.
        /// </summary>
        private void OnGetInvestigationUsersCompleted(IAsyncResult res)
        {
            try
            {
                List<IReviewUserData> users = usersHandler.EndInvoke(res);

                // The view is filled on the UI thread: until its own handle is made it cannot tell
                // that this pool thread is another one, while its combo box may already have one.
                ReviewHelper.Instance.UISyncContextControl.BeginInvoke(new GenericEventHandler(delegate { View.Users = users; }));
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }

        }

        private DateTime GetSiteTime()
        {
            // Reads the "Site" entry from the root work item's shared state; InitializeView treats
            // its SystemTime as UTC.
            IReviewSite site = WorkItem.RootWorkItem.State["Site"] as IReviewSite;
            
            return site.SystemTime;
        }

        /// <summary>
        /// Builds the investigation filters for the selected sites
        /// and fires the investigation search request.
        /// </summary>
        public void Search()
        {

            // IDs of the checked tree nodes that carry site information; group nodes and any other
            // checked items add nothing.
            string[] tempsites = GetSelectedSites();

            //Error out if we don't have a site
            if (tempsites.Length == 0)
            {
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Please select site/sites for the query "), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }


            //Error out if we have an invalid time range
            if (InValidTimeRange())
            {
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Start date cannot be greater than end date."), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // The keys are string arrays, so the dictionary compares them by reference. Each key
            // is a fresh array, so no two entries clash even when they list the same site.
            Dictionary<string[], IReviewInvestigationFilter> sitesToFilters = new Dictionary<string[],IReviewInvestigationFilter>();
           
            // CalculateStartEndTimes converts a specified range with the zone of the key's first
            // site, so dynamic mode with two or more sites and a date option gives each site its
            // own key. Example: in dynamic mode with sites A, B and C checked and last week
            // chosen, there are three filters keyed {A}, {B} and {C}; in any other case there is
            // one filter keyed {A, B, C}.
            if (ReviewHelper.Instance.DateTimeManager.TimeZoneMode == ReviewTimeZoneMode.Dynamic && tempsites.Length > 1 && !View.NoDateSelected)
            {
                foreach (string each in tempsites)
                {
                    IReviewInvestigationFilter eachInvFilter = m_InvService.NewInvestigationFilter();
                    sitesToFilters.Add(new string[]{each},eachInvFilter);
                }
            }
            else
            {
                IReviewInvestigationFilter invFilter = m_InvService.NewInvestigationFilter();
                sitesToFilters.Add(tempsites, invFilter);
            }

            foreach (KeyValuePair<string[], IReviewInvestigationFilter> each in sitesToFilters)
            {
                string[] investigationSites = each.Key;
                IReviewInvestigationFilter invFilter = each.Value;

                DateTime startTime;
                DateTime endTime;

                // Every filter gets the same times, except for a specified range in dynamic mode,
                // which depends on the key's site.
                CalculateStartEndTimes(out startTime, out endTime, investigationSites);

                //Update the filter's start and end dates
                if (startTime != DateTime.MinValue && endTime != DateTime.MaxValue)
                {
                    invFilter.StartDate = startTime;
                    invFilter.EndDate = endTime;
                }

                //Update the filter's user
                if (!String.IsNullOrEmpty(View.SelectedUser))
                {
                    invFilter.AddUserToFiltering(View.SelectedUser);
                } 
                
                //Update the filter's title
                string title = View.InvestigationTitle;
                if (!string.IsNullOrEmpty(title))
                {
                    invFilter.AddTitleToFiltering(title);
                }

                //Update the filter's keywords
                string keywords = View.InvestigationKeyword;
                if (!string.IsNullOrEmpty(keywords))
                {
                    invFilter.AddKeywordsToFiltering(keywords);
                }

                if (View.RootsOnly)
                {
                    invFilter.AddRootToFiltering();
                }
            }

            //Pass the filters for the selected sites
            InvestigationSearchEventArgs args = new InvestigationSearchEventArgs(sitesToFilters);

            // Published once with all the filters and scoped to this work item, so only
            // subscribers within it receive the request.
            WorkItem.EventTopics["InvestigationSearchRequestEvent"].Fire(this, args, WorkItem, PublicationScope.WorkItem);
        }

        /// <summary>
        /// Only a specified range is checked. Equal start and end pass, and the preset ranges
        /// always pass.
        /// </summary>
        private bool InValidTimeRange()
        {
            if (View.SpecifyDateSelected)
            {
                if (View.StartTime > View.EndTime)
                {
                    return true;
                }
            }
            return false;
        }

        private int CalculatePriority()
        {
            int priority = -1;

            return priority;
        }

        /// <summary>
        /// The first selected option wins, in the order last day, last week, last month, specified
        /// range; with none selected the MinValue and MaxValue defaults remain. Preset ranges count
        /// back from the current UTC time. A specified range is converted to UTC from the view's
        /// values, using the first site's zone in dynamic mode and the general setting otherwise.
        /// sites[0] needs a non-empty array, which Search ensures by rejecting an empty selection.
        /// </summary>
        private void CalculateStartEndTimes(out DateTime startTime, out DateTime endTime, string[] sites)
        {
            startTime = DateTime.MinValue;
            endTime = DateTime.MaxValue;
            DateTime now = DateTime.UtcNow;
           

            if (View.LastDaySelected)
            {
                startTime = now.AddDays(-1);
                endTime = now;
                ConvertToFullDaySearch(ref startTime, ref endTime);
                return;
            }

            if (View.LastWeekSelected)
            {
                startTime = now.AddDays(-7);
                endTime = now;
                ConvertToFullDaySearch(ref startTime, ref endTime);
                return;
            }

            if (View.LastMonthSelected)
            {
                startTime = now.AddMonths(-1);
                endTime = now;
                ConvertToFullDaySearch(ref startTime, ref endTime);
                return;
            }

            if (View.SpecifyDateSelected)
            {
                if (ReviewHelper.Instance.DateTimeManager.TimeZoneMode == ReviewTimeZoneMode.Dynamic)
                {
                    startTime = ReviewHelper.Instance.DateTimeManager.ToUTC(View.StartTime, sites[0]);
                    endTime = ReviewHelper.Instance.DateTimeManager.ToUTC(View.EndTime,sites[0]);
                }
                else
                {
                    startTime = ReviewHelper.Instance.DateTimeManager.ToUTC(View.StartTime);
                    endTime = ReviewHelper.Instance.DateTimeManager.ToUTC(View.EndTime);
                } 
            }
        }

        /// <summary>
        /// Clears the hour, minute and second of the start and sets those of the end to 23, 59 and
        /// 59, each on its own date. Example: with UTC now at 14:35:20, last day gives yesterday
        /// 14:35:20 to today 14:35:20, which becomes yesterday 00:00:00 to today 23:59:59.
        /// </summary>
        private void ConvertToFullDaySearch(ref DateTime startTime, ref DateTime endTime)
        {
            startTime = startTime.AddHours(-startTime.Hour);
            startTime = startTime.AddMinutes(-startTime.Minute);
            startTime = startTime.AddSeconds(-startTime.Second);

            endTime = endTime.AddHours(23 - endTime.Hour);
            endTime = endTime.AddMinutes(59 - endTime.Minute);
            endTime = endTime.AddSeconds(59 - endTime.Second);            
        }

        private string[] GetSelectedSites()
        {
            List<string> sites = new List<string>();

            foreach (NGTreeNode data in View.GetCheckedSites())
            {
                IReviewItem<IReviewSiteInformation> sitesItem = data as IReviewItem<IReviewSiteInformation>;

                if (sitesItem != null)
                {
                    sites.Add(sitesItem.Data.SiteID);
                }
            }
            return sites.ToArray();
        }

        private void OnCloseView()
        {
            //Close the view
            CloseView();
        }

        #endregion  //Private Methods

        #region Internal Methods

        internal void HelpRequested()
        {
            // Published globally with this form's help topic key, so a handler outside this work
            // item can receive it.
            WorkItem.EventTopics["HelpRequestedEvent "].Fire(this, new EventArgs<String>("Ch6SearchingforInvestigation"), WorkItem, PublicationScope.Global);            
        }

        #endregion //Internal Methods

        #region Public Properties

        /// <summary>
        /// Looked up from the work item's services on each access rather than cached.
        /// </summary>
        public ISitesManagerService SitesService
        {
            get
            {
                return WorkItem.Services.Get<ISitesManagerService>();
            }
        }
        #endregion //Public Properties
    }
}
