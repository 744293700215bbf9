/*
 * Handles the recorded module's site-related UI events. On closing the recorded query-time dialog
 * it checks the chosen times against daylight saving rules and saves only when nothing cancelled
 * the close. It builds context menus for site nodes in the tree and list views, and it refreshes
 * or resets site nodes on refresh and logout. Site removal is two-step: a command checks
 * `CanExecute` for "RemoveSiteRequested" and fires that topic, and a later "SiteRemoved" event
 * removes the tree node, resets the selection, and purges the site's results and recent playbacks.
 * Handlers that can arrive off the UI thread re-post themselves through `UISyncContextControl`.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.ObjectBuilder;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.Video.Modules.Recorded.BusinessEntities;
using Syravex.Video.Modules.Recorded.Interfaces;
using Syravex.Video.Modules.Recorded.UIEntities;
using Syravex.Video.Modules.Recorded.Views;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Syravex.VideoSolutions.Business.Client;
using Syravex.VideoSolutions.Business.Common;

namespace Syravex.Video.Modules.Recorded
{
    public partial class RecordedModuleController : WorkItemController
    {
        /// <summary>
        /// Event triggered when recordered dialog is closing
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [EventSubscription("RecordedDialogClosing")]
        public void OnRecordedDialogClosing(object sender, ModalWorkspaceCancelEventArgs e)
        {
            // Any exception is logged and not rethrown, so the close goes ahead with whatever
            // Cancel value was set before the failure, and Save is not reached.
            try
            {
                // Reset on every close because the flag is passed to Save below, so a value left
                // from an earlier close must not leak in. Nothing in this method sets it back to
                // true; any change comes from code it calls.
                isAmbiguous = false;

                // Only an OK result is validated. Any other result skips the checks, and the save
                // condition below also requires OK, so nothing is saved.
                if (e.DialogResult == DialogResult.OK)
                {
                    // The workstation zone is the default; Master mode replaces it with the site's
                    // master zone before any check runs.
                    IReviewTimeZoneInformation timezone = ReviewHelper.Instance.DateTimeManager.GetWorkstationTimeZone();

                    // The daylight saving checks run only when no "RecordedActiveView" state entry
                    // exists. Otherwise Save runs directly for an OK result.
                    if (RootWorkItem.State["RecordedActiveView"] == null)
                    {
                        // In Master mode the times are judged in the master time zone of the first
                        // selected camera's site.
                        if (m_RecordedQueryTime.TimeZoneMode == ReviewTimeZoneMode.Master)
                        {
                            // A missing or empty "Cameras" entry makes the indexing below throw;
                            // the outer catch logs it and Save is not called.
                            var cameras = RootWorkItem.State["Cameras"] as IList<IReviewCamera>;
                            IReviewSiteInformation site = SitesService.GetSiteInformationByResourceID(cameras[0].SiteID);

                            timezone = site.MasterTimeZone;
                        }
                        // A time is ambiguous when it falls in the hour repeated at the fall-back
                        // change. For example, 01:30 occurs twice that night, so either start or
                        // end landing there prompts the user.
                        if (ReviewHelper.Instance.DateTimeManager.IsAmbiguousDaylightSavingTime(m_RecordedQueryTime.StartTime, timezone)
                            || ReviewHelper.Instance.DateTimeManager.IsAmbiguousDaylightSavingTime(m_RecordedQueryTime.EndTime, timezone))
                        {
                            // A false result (the user did not choose save) cancels the close and
                            // keeps the dialog open.
                            bool isSaveClicked = DisplayDaylightSavingTimeDialog(timezone);

                            if (!isSaveClicked)
                            {
                                e.Cancel = true;
                            }
                        }

                        // This checks the spring-forward gap. For example, if clocks jump from
                        // 02:00 to 03:00, then 02:30 does not exist that day. The check runs even
                        // if the ambiguity prompt already cancelled, so both messages can appear.
                        if (ReviewHelper.Instance.DateTimeManager.IsOnDSTStart(m_RecordedQueryTime.LocalTime, timezone) ||
                            ReviewHelper.Instance.DateTimeManager.IsOnDSTStart(m_RecordedQueryTime.EndTimePicker.Value, timezone))
                        {
                            ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("The requested hour doesn't exist on this date (Daylight Saving Time)"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            
                            // Simulates a click so the reset button's own handler runs, then keeps
                            // the dialog open for a new choice.
                            m_RecordedQueryTime.ResetBtn.PerformClick();
                            e.Cancel = true;
                        }
                    }
                }

                // Save runs only for an OK result,
                // and only after every check has had the chance to set Cancel.
                if (e.Cancel == false && e.DialogResult == DialogResult.OK)
                {
                    // Save receives the ambiguity flag as it stands after the prompt above.
                    m_RecordedQueryTime.Presenter.Save(isAmbiguous);
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
            }
        }
                
        /// <summary>
        /// Drops the dialog reference and unregisters the query-time smart part. Removal needs the
        /// instance, so it must happen before the field is nulled.
        /// </summary>
        private void CleanRecordedDialogViews()
        {
            m_RecordedDialog = null;

            // The registration is checked by its key, but the removal is done by object reference.
            if (WorkItem.SmartParts.Contains("RecordedQueryTime"))
            {
                WorkItem.SmartParts.Remove(m_RecordedQueryTime);
            }

            m_RecordedQueryTime = null;
        }

        /// <summary>
        /// Event triggered when site's context menu is opening
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        [EventSubscription("RecordedTreeContextMenuOpening", ThreadOption.UserInterface)]
        public void OnRecordedTreeContextMenuOpening(object sender, EventArgs<NGTreeNode> args)
        {
            // Only site nodes get menu items; any other node type leaves the menu unchanged.
            SiteTreeNode treeNode = args.Data as SiteTreeNode;

            if (treeNode != null)
            {
                // An enabled site always gets Refresh. Remove is added only when multi-store is
                // supported and the node is not the login site, so the login site can never be
                // removed from this menu.
                if (treeNode.Enabled)
                {
                    // Add refresh site menu-item
                    ExtendedToolStripMenuItem menuItemRefreshSite = new ExtendedToolStripMenuItem(ReviewLocalizationManager.Instance.LocalizeString("Refresh"));
                    menuItemRefreshSite.CheckOnClick = true;
                    // This name matches the topic that `OnRefreshSiteCommand` subscribes to;
                    // "RecordedSiteRemove" below matches `OnRemoveSiteCommand`.
                    menuItemRefreshSite.EventName = "RecordedSiteRefresh";
                    menuItemRefreshSite.Image = SkinManager.Instance.GetImage("Refresh.png");
                    RecordedTreeViewServiceProp.ContextMenu.Items.Add(menuItemRefreshSite);
                                        
                    if (SitesService.IsMultiStoreSupported && treeNode.Data.SiteID != LoginSite.SiteID)
                    {
                        ExtendedToolStripMenuItem menuItemRemoveSite = new ExtendedToolStripMenuItem(ReviewLocalizationManager.Instance.LocalizeString("Remove"));
                        menuItemRemoveSite.CheckOnClick = true;
                        menuItemRemoveSite.EventName = "RecordedSiteRemove";
                        menuItemRemoveSite.Image = SkinManager.Instance.GetImage("RemoveSite.png");
                        RecordedTreeViewServiceProp.ContextMenu.Items.Add(menuItemRemoveSite);
                    }
                }
                // Site is a in a lower version and node is disabled
                else
                {
                    // A disabled node instead offers to launch review for the site's version. The
                    // label is the localized text plus the version string.
                    string version = treeNode.Data.Version.ToString();

                    ExtendedToolStripMenuItem menuItemRefreshSite = new ExtendedToolStripMenuItem(String.Format("{0} {1}", ReviewLocalizationManager.Instance.LocalizeString("launch review"), version));
                    // Tag carries the site data so the handler of "LaunchReviewLowerVersionEvent"
                    // knows which site to launch.
                    menuItemRefreshSite.Tag = treeNode.Data; 
                    menuItemRefreshSite.CheckOnClick = true;
                    menuItemRefreshSite.EventName = "LaunchReviewLowerVersionEvent";
                    RecordedTreeViewServiceProp.ContextMenu.Items.Add(menuItemRefreshSite);
                }
            }
        }

        /// <summary>
        /// Event triggered when site's context menu is opening
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        [EventSubscription("RecordedListContextMenuOpening", ThreadOption.UserInterface)]
        public void OnRecordedListContextMenuOpening(object sender, EventArgs<NGTreeNode> args)
        {
            // Same rules as the tree menu, except the list view never offers Remove.
            SiteTreeNode treeNode = args.Data as SiteTreeNode;

            if (treeNode != null)
            {
                // Site is enabled
                if (treeNode.Enabled)
                {
                    // Add refresh site menu-item
                    ExtendedToolStripMenuItem menuItem = new ExtendedToolStripMenuItem(ReviewLocalizationManager.Instance.LocalizeString("Refresh"));
                    menuItem.CheckOnClick = true;
                    menuItem.EventName = "RecordedSiteRefresh";
                    menuItem.Image = SkinManager.Instance.GetImage("Refresh.png");
                    RecordedListViewServiceProp.ContextMenu.Items.Add(menuItem);
                }
                // Site is a in a lower version and node is disabled
                else
                {
                    string version = treeNode.Data.Version.ToString();
                    ExtendedToolStripMenuItem extendedToolStripMenuItem = new ExtendedToolStripMenuItem(String.Format("{0} {1}", ReviewLocalizationManager.Instance.LocalizeString("launch review"), version));
                    extendedToolStripMenuItem.Tag = treeNode.Data;
                    extendedToolStripMenuItem.CheckOnClick = true;
                    extendedToolStripMenuItem.EventName = "LaunchReviewLowerVersionEvent";
                    RecordedListViewServiceProp.ContextMenu.Items.Add(extendedToolStripMenuItem);
                }
            }
        }
                
        /// <summary>
        /// Executed when Shortcut KeysRefreshSite
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        [EventSubscription("OnSitesRefreshed", ThreadOption.UserInterface)]
        public void OnSitesRefreshed(object sender, EventArgs<string> args)
        {
            // `BeginInvoke` is asynchronous: this call returns at once, and the method re-enters
            // on the UI thread, where `InvokeRequired` is false.
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                GenericEventHandler<object, EventArgs<string>> deleg = OnSitesRefreshed;
                ReviewHelper.Instance.UISyncContextControl.BeginInvoke(deleg, new object[] { sender, args });
            }
            else
            {
                // The event payload is used directly as the node key. Only an existing site node
                // is refreshed, but selection moves to the first root node in every case.
                string siteId = args.Data;
                SiteTreeNode node = RecordedTreeViewServiceProp.GetNodeByKey(siteId) as SiteTreeNode;
                if (node != null)
                {
                    OnRefreshSiteCommand(this, new EventArgs<NGTreeNode>(node));
                }
                RecordedTreeViewServiceProp.Select(RecordedTreeViewServiceProp.Nodes[0]);
            }
        }

        /// <summary>
        /// Executed when RefreshSiteCommand requested 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        [EventSubscription("RecordedSiteRefresh", ThreadOption.UserInterface)]
        public void OnRefreshSiteCommand(object sender, EventArgs<NGTreeNode> args)
        {
            try
            {
                // Each step below readies the node for a full reload before the selection handler
                // runs.
                SiteTreeNode siteNode = args.Data as SiteTreeNode;

                if (siteNode != null)
                {
                    // Status is reset to `NotStarted` and the connection to Connected, so the
                    // selection handler sees an unloaded, reachable site.
                    siteNode.LoadingStatus = NodeLoadingStatus.NotStarted;
                    siteNode.ConnectionStatus = SiteConnectionStatus.Connected;

                    // Old children are replaced by a single loading placeholder before the
                    // appearance update and the simulated selection.
                    RecordedTreeViewServiceProp.ClearChildren(siteNode);
                    RecordedTreeViewServiceProp.AddLoadingNode(siteNode);

                    SitesBuilder.FormatSiteNodeAppearance(siteNode, siteNode.Data, m_TreeSiteImages);
                    OnRecordedTreeNodeSelected(RecordedTreeViewServiceProp, new EventArgs<NGTreeNode>(siteNode));
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());

                // Unlike the dialog handler, a failure here is also shown to the user, not only
                // logged.
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Error occurred while refreshing site."),
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Executed when selected tile changed 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        [EventSubscription("SeletectedTileChangedEvent", ThreadOption.UserInterface)]
        public void OnSeletectedTileChangedEvent(object sender, SelectedTileChangedEventArgs args)
        {
            try
            {
                // The player is null when the new tile is not an `IPlayerTile` (or there is no
                // tile). The quick-jump checks receive that null as is.
                var player = args.NewTile as IPlayerTile;

                var tile = args.NewTile;

                m_QuickForwardMenuItem.Enabled = isEnableQuickJumpForPlayer("Quick Forward", player);
                m_QuickBackwardMenuItem.Enabled = isEnableQuickJumpForPlayer("Quick Backward", player);

                if (player != null)
                {
                    var enabled = CanExecuteAction(tile, "EnableQuickQueryItem");
                    // Enabled only for a player in `GuardTour` mode whose action check passes. For
                    // example, `GuardTour` with enabled true gives true, while any other mode
                    // gives false regardless of the check.
                    m_QuickQueryMainButton.Enabled = player.PlayMode != ContentType.GuardTour
                        ? false
                        : enabled;
                }
                else
                    m_QuickQueryMainButton.Enabled = false;
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
                // Unlike the other handlers in this class, this one rethrows after logging, so
                // callers still see the failure.
                throw;
            }

        }

        #region Site management

        /// <summary>
        /// Resets a logged-out site's node to its unloaded state. It runs on the UI thread,
        /// re-posting asynchronously when needed.
        /// </summary>
        [EventSubscription("BeforeSiteLogout", ThreadOption.UserInterface)]
        public void OnBeforeSiteLogout(object sender, EventArgs<IReviewSiteInformation> e)
        {
            try
            {
                if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
                {
                    GenericEventHandler<object, EventArgs<IReviewSiteInformation>> deleg = OnBeforeSiteLogout;
                    ReviewHelper.Instance.UISyncContextControl.BeginInvoke(deleg, new object[] { sender, e });
                }
                else
                {
                    IReviewSiteInformation loggedoutSite = e.Data;

                    // Clear old content and refresh site
                    string siteNodeKey = SitesBuilder.GetSiteNodeID(loggedoutSite);

                    NGTreeNode logoutSiteNode = RecordedTreeViewServiceProp.GetNodeByKey(siteNodeKey);

                    if (logoutSiteNode != null)
                    {
                        // The same reset as a refresh: `NotStarted`, cleared children and a
                        // loading placeholder. The connection status is left untouched here.
                        logoutSiteNode.LoadingStatus = NodeLoadingStatus.NotStarted;
                        RecordedTreeViewServiceProp.ClearChildren(logoutSiteNode);
                        RecordedTreeViewServiceProp.AddLoadingNode(logoutSiteNode);

                        // Collapse only this site node
                        logoutSiteNode.CollapseAll();

                        // The selection is cleared only when this site node itself was selected.
                        if (logoutSiteNode.IsSelected)
                        {
                            // Selection to Any
                            RecordedTreeViewServiceProp.Select(null);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Executed when RemoveAllSitesCommand requested 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        [CommandHandler("RemoveAllSites")]
        public void OnRemoveAllSitesCommand(object sender, EventArgs args)
        {
            // Iterate over connected sites other than login and fire RemoveSiteCommand on each one.
            IList<IReviewSiteInformation> connectedsites = SitesService.GetConnectedSites();

            // Entry 0 is skipped, so the first connected site (the login site) is never removed.
            // For example, with three connected sites only entries 1 and 2 are requested; with one
            // or none, nothing happens.
            if (connectedsites.Count > 1)
            {
                for (int i = 1; i < connectedsites.Count; i++)
                {
                    IReviewSiteInformation siteInfo = connectedsites[i];

                    IActionCatalogService actionCatalogService = WorkItem.RootWorkItem.Services.Get<IActionCatalogService>();

                    // Each site is checked on its own. A blocked site shows the error once per
                    // site while the others are still requested.
                    if (actionCatalogService.CanExecute("RemoveSiteRequested", WorkItem.RootWorkItem, this, siteInfo.SiteID))
                    {
                        // Removing all sites except for login site, closing all related overlays.
                        WorkItem.RootWorkItem.EventTopics["RemoveSiteRequested"].Fire(this, new EventArgs<string>(siteInfo.SiteID),
                            WorkItem, PublicationScope.Global);
                    }
                    else
                    {
                        ExtendedMessageBox.ShowMessage(
                            ReviewLocalizationManager.Instance.LocalizeString("unable to remove site while guard tour, export, unsaved investigaion, pattern recording or activity detection in progress. complete these operations and try again."),
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }

        /// <summary>
        /// Executed when RemoveSiteCommand requested 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        [CommandHandler("RemoveSiteCommand")]
        [EventSubscription("RecordedSiteRemove")]
        public void OnRemoveSiteCommand(object sender, EventArgs args)
        {
            // The event arguments are ignored; the tree's current selection decides the site. A
            // selection that is not a site node does nothing. Both the toolbar command and the
            // menu event route here.
            SiteTreeNode siteNode = RecordedTreeViewServiceProp.SelectedNode as SiteTreeNode;
            if (siteNode != null)
            {
                string siteID = siteNode.BaseData.SiteID;

                IActionCatalogService actionCatalogService = WorkItem.RootWorkItem.Services.Get<IActionCatalogService>();

                if (actionCatalogService.CanExecute("RemoveSiteRequested", WorkItem.RootWorkItem, this, siteID))
                {
                    // Firing only requests removal; the tree cleanup happens when "SiteRemoved"
                    // arrives at `OnSiteRemovedEvent`.
                    WorkItem.RootWorkItem.EventTopics["RemoveSiteRequested"].Fire(this,
                        new EventArgs<string>(siteID), WorkItem,
                        PublicationScope.Global);
                }
                else
                {
                    ExtendedMessageBox.ShowMessage(
                        ReviewLocalizationManager.Instance.LocalizeString("unable to remove site while guard tour, export, unsaved investigaion, pattern recording or activity detection in progress. complete these operations and try again."),
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Called when a Review site is removed from the recorder tree
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        [EventSubscription("SiteRemoved", ThreadOption.UserInterface)]
        public void OnSiteRemovedEvent(object sender, EventArgs<string> args)
        {
            string siteID = args.Data;
            // The payload is the removed site's ID, which is also used as its tree node key.
            SiteRemoved(siteID);
        }

        /// <summary>
        /// Looks up the login site's node in the controller's tree service but selects it in the
        /// service passed in; the caller in this class passes the same service.
        /// </summary>
        private void SetSelectionToRoot(IRecordedTreeViewService recordedTreeViewService)
        {
            NGTreeNode loginTreeNode = RecordedTreeViewServiceProp.GetNodeByKey(SitesService.GetLoginSite().SiteID);
            recordedTreeViewService.Select(loginTreeNode);
        }

        // Removes a Review site from the recorded tree
        private void SiteRemoved(string siteID)
        {
            // Uses the synchronous `Invoke`, unlike the `BeginInvoke` used elsewhere, so the
            // raising thread waits until the cleanup has finished.
            if(ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                GenericEventHandler<string> del = SiteRemoved;
                ReviewHelper.Instance.UISyncContextControl.Invoke(del, new object[] { siteID });
            }
            else
            {
                try
                {
                    // A missing node is skipped, but selection reset and data cleanup still run.
                    NGTreeNode node = RecordedTreeViewServiceProp.GetNodeByKey(siteID);

                    if (node != null)
                    {
                        RecordedTreeViewServiceProp.Remove(node);
                    }
                    SetSelectionToRoot(RecordedTreeViewServiceProp);
                    // One site or fewer left means only the login site remains, so Remove All is
                    // disabled.
                    if (SitesService.SiteCount <= 1)
                    {
                        SetToolbarRemoveAllSites(false);
                    }

                    // Search results and recent playbacks belonging to the site are purged after
                    // its tree node is gone.
                    RemoveResultsForSite(siteID);
                    RemoveRecentPlaybacksForSite(siteID);
                }
                catch (Exception ex)
                {
                    ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
                }
            }
        }

        #endregion
        
        private void RemoveRecentPlaybacksForSite(string siteID)
        {
            // Works in two passes: first it collects, then it removes. This is needed because
            // changing a `List<T>` while `foreach` enumerates it throws.
            List<NGTreeNode> removeNodeList = new List<NGTreeNode>();
            List<RecentPlaybackData> removeRecentPlaybacks = new List<RecentPlaybackData>();

            foreach (RecentPlaybackData data in m_RecentPlaybacks)
            {
                if (data.Content.SiteID == siteID)
                {
                    removeRecentPlaybacks.Add(data);
                 
                    // For each playback from the site, every node in the recent-playback view is
                    // scanned. A node matches when both site ID and resource ID match.
                    foreach (NGTreeNode node in this.RecentPlaybackService.Nodes)
                    {
                        RecordedTreeNode recordedNode = node as RecordedTreeNode;
                        if (recordedNode.Data.SiteID == data.Content.SiteID &&
                            recordedNode.Data.ResourceID == data.Content.ResourceID)
                        {
                            removeNodeList.Add(node);
                        }
                    }
                }
            }

            // Remove the nodes on site
            foreach (NGTreeNode node in removeNodeList)
            {
                // Nodes are removed from the view first, then the matching entries from the
                // backing list.
                this.RecentPlaybackService.Remove(node);
            }

            // Remove the recent playback on site
            foreach (RecentPlaybackData data in removeRecentPlaybacks)
            {
                this.m_RecentPlaybacks.Remove(data);
            }
        }

        /// <summary>
        /// Clears all the recent playback
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eArgs"></param>
        [EventSubscription("ClearAllRecentPlaybacks", ThreadOption.UserInterface)]
        public void ClearAllRecentPlaybacks(object sender, EventArgs eArgs)
        {
            // With no recent playbacks the user is not prompted at all.
            if (m_RecentPlaybacks.Count == 0)
                return;

            string message = ReviewLocalizationManager.Instance.LocalizeString("are you sure you want to clear all of the recent playbacks?");
            string title = ReviewLocalizationManager.Instance.LocalizeString("recent playbacks");

            // Only an explicit Yes clears anything.
            DialogResult result = MessageBox.Show(message, title, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
            if (result == DialogResult.Yes)
            {
                // Clear all the nodes and recent playback data
                this.RecentPlaybackService.Clear();
                // Clears both the view and the backing list, saves the now empty list, then
                // reloads the view from that data. This keeps the view, the list and the settings
                // file consistent.
                this.m_RecentPlaybacks.Clear();

                // Save the resources to settings file
                SaveRecentPlaybackToFile();

                // Refresh the tree view
                LoadRecentPlaybackData();
            }
        }
    }
}
