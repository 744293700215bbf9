/*
 * Searches alarms for the current investigation's site within a user-chosen time range, lists them
 * in the view's checked list, and attaches the checked ones to the investigation. SearchAlarms
 * checks the privilege, replaces any earlier multi-site operation context, builds a filter and
 * starts an asynchronous GetAlarms call. Per-site results arrive in SearchAlarmsResultAvailable
 * and accumulate in m_AlarmList. SearchAlarmsOperationCompleted then tears down the context and
 * hands that list to OnAlarmSearchDone, which moves onto the view's UI thread to fill the list.
 * FinishAlarms turns checked LBAlarmItem entries into attachments and fires an event with matching
 * tree nodes. OnViewReady must run first, since it creates m_AlarmList and reads the site ID.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.Practices.CompositeUI.EventBroker;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.InvestigationManagement.Entities;
using Syravex.Video.Modules.InvestigationManagement.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.MultiSite;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using System.Windows.Forms;

namespace Syravex.Video.Modules.InvestigationManagement
{
    public class AlarmAttachmentViewPresenter : Presenter<IAlarmAttachmentView>
    {
        private IInvestigationManagerService m_InvServ;
        /// <summary>
        /// Set in OnViewReady from the controller's current investigation and used for every
        /// local/UTC time conversion in this presenter.
        /// </summary>
        private string m_CurrentSiteID;
        /// <summary>
        /// Context of the running search, or null when none is active; replaced at each new search
        /// and cleared by the completion handler.
        /// </summary>
        private IMultiSiteOperationContext m_AlarmSearchOpeartionContext = null;

        /// <summary>
        /// Collects alarms across all result events of one search; cleared at the start of each
        /// search and passed as-is to OnAlarmSearchDone.
        /// </summary>
        private IList<IReviewAlarm> m_AlarmList;

        public ISitesManagerService SitesService
        {
            // Looked up from the work item's services on every access, not cached.
            get { return WorkItem.Services.Get<ISitesManagerService>(); }
        }

        public override void  OnViewReady()
        {
            base.OnViewReady();
            // Assumes the work item is a ControlledWorkItem of InvestigationModuleController; any
            // other work item makes this cast yield null and the next line throw.
            InvestigationModuleController controller = (WorkItem as ControlledWorkItem<InvestigationModuleController>).Controller;
            m_CurrentSiteID = controller.CurrentInvestigation.SiteID;
            m_AlarmList = new List<IReviewAlarm>();

            UpdateTimeDisplay();
        }

        private void UpdateTimeDisplay()
        {
            // Starts from the machine's UTC clock; in configured-site mode it is replaced by the
            // site's own system time and converted with that site's zone.
            DateTime currentTime = DateTime.UtcNow;
            // If we're in configured site mode, we need to convert the server time to the site time
            if (ReviewHelper.Instance.DateTimeManager.TimeZoneMode == ReviewTimeZoneMode.ConfiguredSites)
            {
                currentTime = SitesService.GetSiteSystemTime(m_CurrentSiteID);
                View.InitControlTimes(ReviewHelper.Instance.DateTimeManager.ToLocalTime(currentTime, m_CurrentSiteID));
            }
            else
            {
                View.InitControlTimes(ReviewHelper.Instance.DateTimeManager.ToLocalTime(currentTime));
            }
        }

        public void OnCloseView()
        {
            CloseView();
        }

        public void FinishAlarms()
        {
            // With nothing checked, no attachment is created, no event fires and the list is left
            // untouched.
            if (View.AlarmsList.CheckedItems.Count > 0)
            {
                AddAlarms();
            }
        }

        private void AddAlarms()
        {
            m_InvServ = WorkItem.Services.Get<IInvestigationManagerService>();
            IAlarmManagerService domainService = WorkItem.Services.Get<IAlarmManagerService>();

            // The investigation comes from the root work item's state rather than the controller,
            // and its SiteID is used for each new attachment.
            IReviewInvestigation alarmInvestigation = WorkItem.RootWorkItem.State["CurrentInvestigation"] as IReviewInvestigation;

            IList<IReviewInvestigationAttachmentTreeNode> attachmentList = new List<IReviewInvestigationAttachmentTreeNode>();

            foreach (Object Item in View.AlarmsList.CheckedItems)
            {
                // Entries that are not LBAlarmItem, such as the "no matching" placeholder text,
                // are skipped.
                LBAlarmItem Node = Item as LBAlarmItem;
                if (Node != null)
                {
                    IReviewInvestigationAlarmAttachment attachment = m_InvServ.NewInvestigationAlarmAttachment(Node.Alarm, alarmInvestigation.SiteID);
                    alarmInvestigation.InvestigationAttachments.Add(attachment);

                    InvestigationModuleController controller = (WorkItem as ControlledWorkItem<InvestigationModuleController>).Controller;
                    ReviewInvestigationAlarmAttachmentTreeNode attachmentNode = new ReviewInvestigationAlarmAttachmentTreeNode(attachment, controller.InvestigationImageIndex);
                    attachmentList.Add(attachmentNode);
                }
            }

            InvestigationAttachmentsAddedEventArgs args = new InvestigationAttachmentsAddedEventArgs(attachmentList, alarmInvestigation);
            // Fired even if every checked entry was skipped, in which case the attachment list is
            // empty.
            WorkItem.EventTopics["InvestigationAttachmentsAddedEvent"].Fire(this, args, WorkItem, PublicationScope.WorkItem);

            // After attaching, the list is emptied and hidden, so a new search is needed to add
            // more.
            View.AlarmsList.Items.Clear();
            View.ShowChklist(false);
        }

        public void SearchAlarms(DateTime startTime, DateTime endTime)
        {
            // Clearing first keeps results of a previous search from mixing into this one.
            m_AlarmList.Clear();
            View.AlarmsList.Items.Clear();

            // Check that the search alarm action can be executed
            ControlledWorkItem<InvestigationModuleController> controlledWorkItem = WorkItem as ControlledWorkItem<InvestigationModuleController>;
            // Without the privilege the method returns with the list already cleared, and without
            // showing the list or enabling Cancel.
            if (!controlledWorkItem.Controller.ActionCatalogService.CanExecute("PriviligeAlarms", WorkItem, controlledWorkItem.Controller.CurrentInvestigation.SiteID, null))
            {
                return;
            }

            View.ShowChklist(true);
            View.CancelButton.Enabled = true;
            // Destroy existing multisite context
            if (m_AlarmSearchOpeartionContext != null)
            {
                m_AlarmSearchOpeartionContext.OnResultAvailable -= new MultiSiteResultAvailableEventHandler(SearchAlarmsResultAvailable);
                m_AlarmSearchOpeartionContext.OnOperationCompleted -= new MultiSiteOperationCompletedEventHandler(SearchAlarmsOperationCompleted);
                m_AlarmSearchOpeartionContext.Dispose();
                m_AlarmSearchOpeartionContext = null;
            }

            // Create new multisite context
            string[] siteIDs = { controlledWorkItem.Controller.CurrentInvestigation.SiteID };
            m_AlarmSearchOpeartionContext = ReviewMultiSiteHelper.CreateOperationContext(siteIDs);
            m_AlarmSearchOpeartionContext.OnResultAvailable += new MultiSiteResultAvailableEventHandler(SearchAlarmsResultAvailable);
            m_AlarmSearchOpeartionContext.OnOperationCompleted += new MultiSiteOperationCompletedEventHandler(SearchAlarmsOperationCompleted);
            IAlarmManagerService alarmManagerService = WorkItem.RootWorkItem.Services.Get<IAlarmManagerService>();
            IReviewAlarmFilter alarmFilter = alarmManagerService.NewAlarmFilter();
            // The user's times are local to the current site and are converted to UTC before
            // filtering.
            DateTime startUTC = ReviewHelper.Instance.DateTimeManager.ToUTC(startTime, m_CurrentSiteID);
            DateTime endUTC = ReviewHelper.Instance.DateTimeManager.ToUTC(endTime, m_CurrentSiteID);
            alarmFilter.AddTimestampToFiltering(startUTC, endUTC);
            alarmFilter.AddTimestampToSorting(ReviewSortingDirections.Ascending);
            alarmFilter.SearchIsClosed = false;
            alarmFilter.SearchIsOpened = false;
            // Caps the server result at 5000 alarms.
            alarmFilter.MaximumNumberOfReturnedObjects = 5000;
            // Returns before results arrive; the handlers above run later, possibly on another
            // thread.
            alarmManagerService.GetAlarms(m_AlarmSearchOpeartionContext, alarmFilter);
        }

        // This method is called after the search has been completed for all alarms and has retrieved the results 
        // of the search in an event args class
        void SearchAlarmsOperationCompleted(object sender, MultiSiteOperationCompletedEventArgs e)
        {
            // Destroy the multisite operation context
            if (m_AlarmSearchOpeartionContext != null)
            {
                m_AlarmSearchOpeartionContext.OnResultAvailable -= new MultiSiteResultAvailableEventHandler(SearchAlarmsResultAvailable);
                m_AlarmSearchOpeartionContext.OnOperationCompleted -= new MultiSiteOperationCompletedEventHandler(SearchAlarmsOperationCompleted);
                m_AlarmSearchOpeartionContext.Dispose();
                m_AlarmSearchOpeartionContext = null;
            }
            // Passes whatever was collected, which is empty if the site returned an error.
            OnAlarmSearchDone(m_AlarmList);
        }

        // This method is called after the search for the alarms for a site has finished and there is a result
        void SearchAlarmsResultAvailable(object sender, MultiSiteResultAvailableEventArgs e)
        {
            IMultiSiteExecutionResult resultInterface = e.Result;
            if (resultInterface != null)
            {
                // An error result is logged and reported, and its alarms are not added; completion
                // is still relied on to finish the UI update.
                if (resultInterface.Exception != null)
                {
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, resultInterface.Exception.ToString());
                    ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Error occurred while searching alarms."), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return; // We do not signal the cancel operation, as it's an actual error at the server management object layer
                }
                
                // If everything is OK at this point, add the alarms to the current view
                IList<IReviewAlarm> filteredAlarms = resultInterface.Result as IList<IReviewAlarm>;
                foreach (IReviewAlarm alarm in filteredAlarms)
                {
                    m_AlarmList.Add(alarm);
                }
            }
        }

        /// <summary>
        /// Lets OnAlarmSearchDone re-post itself to the UI thread through BeginInvoke.
        /// </summary>
        public delegate void OnAlarmsSearchDoneHandler(IList<IReviewAlarm> alarmList);

        private void OnAlarmSearchDone(IList<IReviewAlarm> alarmList)
        {
            try
            {
                AlarmAttachmentView view = View as AlarmAttachmentView;
                // Completion can arrive on a worker thread; BeginInvoke queues the same call on
                // the view's thread and returns at once, and that second call takes the else
                // branch.
                if(view.InvokeRequired)
                {
                    OnAlarmsSearchDoneHandler alarmsDone = new OnAlarmsSearchDoneHandler(OnAlarmSearchDone);
                    view.BeginInvoke(alarmsDone, alarmList);
                }
                else
                {
                    View.CancelButton.Enabled = false;
                    View.ShowLoadingAlarmsLabel(false);                   
                    // An empty result shows a localized placeholder string instead of alarm items,
                    // and Select All is disabled since there is nothing to select.
                    if (alarmList.Count == 0)
                    {
                        string noAttachemenMatches = ReviewLocalizationManager.Instance.LocalizeString("no matching alarm(s) found");
                        View.AlarmsList.Items.Add(noAttachemenMatches);
                        View.SelectAllAlarms.Enabled = false;
                    }
                    else
                    {
                        View.SelectAllAlarms.Enabled = true;

                        foreach (IReviewAlarm ia in alarmList)
                        {
                            View.AlarmsList.Items.Add(new LBAlarmItem(ia));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while filling the list is shown to the user and logged rather than
                // propagated to the caller.
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString(ex.Message), MessageBoxButtons.OK, MessageBoxIcon.Error);
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        internal void SearchAlarmsCancel()
        {
            if (m_AlarmSearchOpeartionContext != null)
            {
                // Only requests cancellation; detaching and disposing the context is left to the
                // completion handler.
                m_AlarmSearchOpeartionContext.Cancel();
            }

            // The list is cleared at once, without waiting for the cancelled search to finish.
            View.AlarmsList.Items.Clear();
        }

    }

    public class LBAlarmItem
    {
        /// <summary>
        /// Null when built with the parameterless constructor; ToString reads it without checking.
        /// </summary>
        public IReviewAlarm Alarm;

        public LBAlarmItem() { }
        
        public LBAlarmItem(IReviewAlarm alarm)
        {
            Alarm = alarm;
        }

        public override string ToString()
        {
            // The list shows each alarm as "<site-local timestamp> -- <description>", with the
            // time converted using the alarm's own site ID.
            return string.Format("{0} -- {1}", ReviewHelper.Instance.DateTimeManager.ToLocalTime(Alarm.Timestamp, Alarm.SiteID).ToString(), Alarm.Description);
        }
    }
}
