using System;
using System.Collections.Generic;
using System.Linq;
using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.VideoSolutions.Business.Services.Common;
using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.VideoSolutions.Threading;
using Syravex.VideoSolutions.Helpers;

namespace Syravex.VideoSolutions.ControlCenter.Core
{
    /// <summary>
    /// Class is handling all Cinema platform alert related functionality.
    /// </summary>
    public class SystemAlertsManager
    {
        #region SystemAlertTransactionTypes enum
        /// <summary>
        /// Enumeration will be used to describe the transactions that are taking place.
        /// </summary>
        public enum SystemAlertTransactionTypes
        {
            /// <summary>
            /// Add a new alert.
            /// </summary>
            Add,

            /// <summary>
            /// Acknowledge alert.
            /// </summary>
            Acknowledge,

            /// <summary>
            /// Unacknowledge alert.
            /// </summary>
            Unacknowledge,

            /// <summary>
            /// Close alert.
            /// </summary>
            Close,

            /// <summary>
            /// Manual alert close.
            /// </summary>
            ManualClose,

            /// <summary>
            /// Alert has been deleted.
            /// </summary>
            Deleted,

            /// <summary>
            /// Closed alert has been reopened.
            /// </summary>
            Reopen
        }
        #endregion

        private static SystemAlertsManager m_instance = null;
        private IExtendedLog m_logger = GlobalLogManager.GetClassLogger();
        private IBusinessLogicHealthCheck m_businessHCManager = null;
        private SyravexTimer m_refreshUITimer = null;
        private int m_refreshRate = 10000; // Handles update of the UI.

        private Dictionary<int?, SystemAlert> m_alertsCache = null;
        private List<DateTime> m_alertsHistoryCache = null;
        
        private List<SystemAlert> m_alertQueueForPopup = new List<SystemAlert>();
        private object m_alertQueueLock = new object();

        private Dictionary<int, SystemAlertStatistics> m_eventsStatisticsCache = null;
        private Dictionary<SystemAlertSource, SystemAlertStatistics> m_sourcesStatisticsCache = null;
        /// <summary>
        /// A value of -1 means the count has not been calculated yet. ActiveAlerts then asks the
        /// service directly, until CalculateActiveAlerts stores a summed value.
        /// </summary>
        private int m_activeAlerts = -1;

        private DeviceManager m_deviceManager;
        
        public int ActiveAlerts
        {
            // While the count is unset, each read makes a service call. A failed call yields 0.
            get { return m_activeAlerts == -1 ? GetNumberOfUnresolvedAlerts() : m_activeAlerts; }
        }

        public List<DateTime> AlertHistory
        {
            get { return m_alertsHistoryCache; }
        }

        public SystemAlertsManager()
        {
            // The constructor hooks into shared event sources for the lifetime of the process.
            // Creating it more than once would deliver each callback once per instance.
            BusinessServicesSubscriber.Instance.SystemAlertAddedEvent += new BusinessServicesSubscriber.SystemAlertAddedEventHandler(AlertAddedCallback);
            BusinessServicesSubscriber.Instance.SystemAlertsAcknowledgedEvent += new BusinessServicesSubscriber.SystemAlertsAcknowledgedEventHandler(AlertAcknowledgedCallback);
            BusinessServicesSubscriber.Instance.SystemAlertsClosedEvent += new BusinessServicesSubscriber.SystemAlertsClosedEventHandler(AlertClosedCallback);
            BusinessServicesSubscriber.Instance.SystemAlertDeletedEvent += new BusinessServicesSubscriber.SystemAlertDeletedEventHandler(AlertDeletedCallback);
            
            m_deviceManager = DeviceManager.GetInstance();
            m_deviceManager.TreeChangedEvent += new Subject.TreeChangedEventHandler(m_deviceManager_TreeChangedEvent);
            m_deviceManager.DataNodeChangedEvent += new Subject.DataNodeChangedEventHandler(m_deviceManager_DataNodeChangedEventHandler);
            m_deviceManager.DataNodeAddedEvent += new Subject.DataNodeAddedEventHandler(m_deviceManager_DataNodeAddedEventHandler);
            m_deviceManager.DataNodeDeletedEvent += new Subject.DataNodeDeletedEventHandler(m_deviceManager_DataNodeDeletedEventHandler);

            // Read the system alerts refresh rate from app config
            string refreshRateStr = System.Configuration.ConfigurationManager.AppSettings["SystemAlertsRefreshRate"];
            if (!int.TryParse(refreshRateStr, out m_refreshRate))
                m_refreshRate = 10000; // default refresh rate
        }
        
        public static SystemAlertsManager Instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = new SystemAlertsManager();
                }
                return m_instance;
            }
        }

        private IBusinessLogicHealthCheck GetBusinessHealthCheckManager()
        {
            // The service is looked up lazily and kept once found. A null result is not stored, so
            // the next call retries the lookup.
            if (m_businessHCManager == null)
            {
                m_businessHCManager = ServiceFactory.GetService(typeof(IBusinessLogicHealthCheck), "BusinessLogicService", NextivaSDKConnector.NextivaSite) as IBusinessLogicHealthCheck;
                if (m_businessHCManager == null)
                {
                    // Callers dereference the result directly. After this log, the
                    // NullReferenceException that follows is caught by their own handlers.
                    m_logger.Error("Error getting IBusinessLogicHealthCheck service.  Null returned");
                }
            }
            return m_businessHCManager;
        }

        #region Nodes Modified Callback
        /// <summary>
        /// Callback triggered when a node generating events has been added to the Physical or Logical tree in the Control Center.
        /// </summary>
        /// <param name="treeName">The tree that was modified due to the node change.</param>
        private void m_deviceManager_TreeChangedEvent(string treeName)
        {
            // Only the logical and physical trees affect which sources can raise alerts. Changes
            // to other trees are ignored.
            if ((treeName == DeviceManager.LOGICAL) ||
                (treeName == DeviceManager.PHYSICAL))
            {
                m_logger.Debug("Calling SourcesModified callback of SystemAlertsManager.");
                if (SourcesModified != null)
                {
                    SourcesModified();
                }
            }
        }
        
        private void m_deviceManager_DataNodeChangedEventHandler(object sender, DataNodeChangedEventArgs e)
        {
            // The device manager passes the tree name as the sender, so every node change is
            // treated like a change to that whole tree.
            string treeType = (string)sender;
            m_deviceManager_TreeChangedEvent(treeType);
        }

        private void m_deviceManager_DataNodeDeletedEventHandler(object sender, DataNodeDeletedEventArgs e)
        {
            string treeType = (string)sender;
            m_deviceManager_TreeChangedEvent(treeType);
        }

        private void m_deviceManager_DataNodeAddedEventHandler(object sender, DataNodeAddedEventArgs e)
        {
            string treeType = (string)sender;
            m_deviceManager_TreeChangedEvent(treeType);
        }
        #endregion

        #region Business callbacks for alert changes.
        
        /// <summary>
        /// Businesss callback from SystemAlertAddedEvent.
        /// </summary>
        /// <param name="newAlert">New Alert</param>
        private void AlertAddedCallback(SystemAlert newAlert)
        {
            // Enqueuing and the display check share one lock with the timer callback. Because of
            // this, an alert cannot be added between a display and the Clear that follows it.
            lock (m_alertQueueLock)
            {
                m_alertQueueForPopup.Add(newAlert);

                //Launch the timer to call the Action Alert window display, if not already active.
                CallAlertMessageDisplay();
            }

            //Update UI that new alert has been added.
            if (OnAlertsModified != null)
                OnAlertsModified (new List<SystemAlertTransactionItem> {new SystemAlertTransactionItem (newAlert, SystemAlertTransactionTypes.Add)});

            // The count is adjusted only when someone listens to OnAlertCountModified and
            // IncreaseCount is non-zero. With no listener, the delta is dropped rather than
            // stored.
            if ((OnAlertCountModified != null) && (newAlert.IncreaseCount != 0))
            {
                if (m_activeAlerts != -1)
                    m_activeAlerts += newAlert.IncreaseCount;
                OnAlertCountModified();
            }
        }

        /// <summary>
        /// Businesss callback from SystemAlertsAcknowledgedEvent
        /// </summary>
        /// <param name="alerts">List of alert objects</param>
        /// <param name="acknowledge">If true acknowledge alerts, if false, unacknowledge alerts.</param>
        private void AlertAcknowledgedCallback (List<SystemAlert> alerts, bool acknowledge)
        {
            List<SystemAlertTransactionItem> alertTransactionList = new List<SystemAlertTransactionItem>();
            SystemAlertTransactionItem item;

            foreach (SystemAlert alert in alerts)
            {
                // Each alert in the batch gets the same transaction type, decided once by the
                // acknowledge flag.
                item = new SystemAlertTransactionItem (alert, (acknowledge)
                    ? SystemAlertTransactionTypes.Acknowledge
                    : SystemAlertTransactionTypes.Unacknowledge);
                alertTransactionList.Add(item);
            }
           
            if (OnAlertsModified != null)
                OnAlertsModified (alertTransactionList);

            // Modify alert count of there is an increase associated with the alerts.
            SendCountModifiedEvent (alerts);
        }

        /// <summary>
        /// Businesss callback from SystemAlertsClosedEvent.
        /// </summary>
        /// <param name="alerts">List of alert objects</param>
        /// <param name="close">If true close alert, if false, reopen alert.</param>
        /// <param name="manual">If true, alert is manually closed, close == false</param>
        private void AlertClosedCallback (List<SystemAlert> alerts, bool close, bool manual)
        {
            List<SystemAlertTransactionItem> alertTransactionList = new List<SystemAlertTransactionItem>();
            SystemAlertTransactionItem item;

            foreach (SystemAlert alert in alerts)
            {
                // The manual flag takes precedence. A manual close is always reported as
                // ManualClose, whatever the close flag holds; otherwise the close flag tells a
                // close from a reopen.
                item = new SystemAlertTransactionItem (alert, (manual) ? 
                    SystemAlertTransactionTypes.ManualClose : (close) ? SystemAlertTransactionTypes.Close : SystemAlertTransactionTypes.Reopen);
                alertTransactionList.Add(item);
            }

            if (OnAlertsModified != null)
                OnAlertsModified(alertTransactionList);

            // Modify alert count of there is an increase associated with the alerts.
            SendCountModifiedEvent (alerts);
        }

        /// <summary>
        /// Businesss callback from SystemAlertDeletedEvent.
        /// </summary>
        /// <param name="deletedAlerts">List of alert objects</param>
        private void AlertDeletedCallback (List<SystemAlert> deletedAlerts)
        {
            List<SystemAlertTransactionItem> alertTransactionList = new List<SystemAlertTransactionItem>();
            SystemAlertTransactionItem item;

            foreach (SystemAlert alert in deletedAlerts)
            {
                item = new SystemAlertTransactionItem (alert, SystemAlertTransactionTypes.Deleted);
                alertTransactionList.Add(item);
            }

            if (OnAlertsModified != null)
                OnAlertsModified(alertTransactionList);

            // Modify alert count of there is an increase associated with the alerts.
            SendCountModifiedEvent(deletedAlerts);
        }

        /// <summary>
        /// Sends count modified event to update the active alert total.
        /// </summary>
        /// <param name="alerts">List of alerts with active increase counts.</param>
        private void SendCountModifiedEvent (List<SystemAlert> alerts)
        {
            // The deltas are summed so a batch raises at most one count event. For example,
            // increases of +1, +1 and -1 give a single change of +1, and a net 0 raises nothing.
            int count = 0;

            foreach (SystemAlert alert in alerts)
            {
                count += alert.IncreaseCount;
            }

            // As with added alerts, m_activeAlerts only moves while a count listener is attached.
            if ((OnAlertCountModified != null) && (count != 0))
            {
                if (m_activeAlerts != -1)
                    m_activeAlerts += count;
                OnAlertCountModified();
            }
        }

        private void CalculateActiveAlerts()
        {
            // The active count is rebuilt from scratch as the sum of AlertsToProcess over every
            // event type in the latest statistics. This replaces any value built from incremental
            // deltas.
            m_activeAlerts = 0;
            foreach (SystemAlertStatistics stat in m_eventsStatisticsCache.Values)
            {
                m_activeAlerts += stat.AlertsToProcess;
            }
        }
        #endregion

        #region SystemAlertsManagerEvents

        /// <summary>
        /// Handler used to notify every time system alerts are fetched.
        /// </summary>
        /// <param name="alerts">Alerts fetched, null if an error has occured.</param>
        public delegate void NewAlertsFetchedEventHandler(Dictionary<int?, SystemAlert> alerts);
        public event NewAlertsFetchedEventHandler NewAlertsFetched;

        /// <summary>
        /// Handler used to notify when alert history is fetched.
        /// </summary>
        /// <param name="alertEntries">Entries to display in the alert history, null if an error has occured.</param>
        public delegate void NewAlertHistoryFetchedEventHandler(List<DateTime> alertEntries);
        public event NewAlertHistoryFetchedEventHandler NewAlertHistoryFetched;
        
        /// <summary>
        /// Handler used to report the transactions occuring with alerts.
        /// </summary>
        public delegate void AlertModifiedEventHandler(List<SystemAlertTransactionItem> transactions);
        public event AlertModifiedEventHandler OnAlertsModified;

        /// <summary>
        /// Handler used to report the number of active alerts in the system.
        /// </summary>
        public delegate void AlertCountModificationHandler();
        public event AlertCountModificationHandler OnAlertCountModified;

        public delegate void AlertMessageDisplayEventHandler(List<SystemAlert> alerts);
        public event AlertMessageDisplayEventHandler OnAlertMessageDisplay;

        /// <summary>
        /// Handler used to report that the set of sources generating alerts has changed.
        /// </summary>
        public delegate void SourcesModifiedEventHandler();
        public event SourcesModifiedEventHandler SourcesModified;
        
        #endregion
        
        #region Functions to notify user of active alerts
        /// <summary>
        /// Fires the UI's OnAlertMessageDisplay event if it is has not already been triggered in the past m_refreshRate milliseconds.
        /// This is intended to avoid multiple user popups in a short time span if there are multiple alerts 
        /// </summary>
        private void CallAlertMessageDisplay()
        {
            if (OnAlertMessageDisplay != null)
            {
                // A popup is shown at once only when no throttle period is running: either no
                // timer exists yet, or the last one was stopped with Timeout.Infinite. Otherwise
                // the alert stays queued until the running timer fires. For example, with a rate
                // of 10000, an alert at 0 s shows right away, while alerts at 3 s and 7 s are
                // shown together at 10 s.
                if (m_refreshUITimer == null || // Timer has been fired for the first time since application start
                    m_refreshUITimer.DueTime == -1) // Timer has already been fired and window was displaying alert to user
                {
                    // Each new throttle period gets a fresh timer. Its callback stops it after the
                    // first tick, so the next alert can start a new period.
                    m_refreshUITimer = new SyravexTimer(RefreshTreeUICallback, null, m_refreshRate, m_refreshRate, "SystemAlertsManager_RefreshTreeUICallback");

                    // This is the first time a client has received an event from this SAM instance, send the user notification
                    DoCallMessageDisplay();
                }
            }
        }

        /// <summary>
        /// This fires when m_refreshUITimer expires.
        /// </summary>
        /// <param name="state">Timer state</param>
        public void RefreshTreeUICallback(object state)
        {
            // Stopping the timer makes DueTime -1, which lets CallAlertMessageDisplay start a new
            // period on the next alert.
            m_refreshUITimer.Change(System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite); //Stop timer.

            //Call Alert display window.
            DoCallMessageDisplay();
        }

        private void DoCallMessageDisplay()
        {
            // This is also reached from AlertAddedCallback while it already holds this lock. That
            // works because C# locks are re-entrant on the same thread.
            lock (m_alertQueueLock)
            {
                // An empty queue raises no popup, so a timer tick with nothing pending is silent.
                if (m_alertQueueForPopup.Count > 0)
                {
                    //Call the 'Yellow' Alert Window.
                    OnAlertMessageDisplay(m_alertQueueForPopup);
                    m_alertQueueForPopup.Clear();
                }
            }
        }
        #endregion // Functions to notify user of active alerts

        #region Service call wrappers
        public Dictionary<int, string> GetSystemAlertSeverities()
        {
            Dictionary<int, string> severities = new Dictionary<int, string>();

            try
            {
                // On failure, the empty dictionary created above is returned instead of null.
                severities = GetBusinessHealthCheckManager().GetSystemAlertSeverities();
            }
            catch (Exception e)
            {
                m_logger.Error(e);
            }

            return severities;
        }

        public void StartGetSystemAlerts(SystemAlertsFilter filter)
        {
            try
            {
                // A filter that excludes every open/closed state or every acknowledgement state
                // cannot match anything. The result is reported straight away, without a service
                // call.
                if (filter.OpenClosedStatus == SystemAlertsFilter.OpenClosedStates.None ||
                    filter.AcknowledgementStatus == SystemAlertsFilter.AcknowledgementStates.None)
                {
                    // Filter will return 0 results, no business call needs to be made
                    if (NewAlertsFetched != null)
                        NewAlertsFetched(null); // pass back null to indicate error
                }
                else
                {
                    // The fetch runs on a pool thread, and NewAlertsFetched is raised from that
                    // thread. Windows Forms handlers must marshal to the UI thread themselves.
                    ThreadPool.Instance.QueueOneShotTask(new STP.Threading.WorkItemCallback(GetSystemAlertsAsync), filter);
                }
            }
            catch (Exception e)
            {
                m_logger.Error(e);
            }
        }

        /// <summary>
        /// Get system alerts for the grid based upon input criteria limits in the filter.
        /// </summary>
        /// <param name="objFilter">Filter passed by subscriber to limit the alert object print.</param>
        private object GetSystemAlertsAsync(object objFilter)
        {
            try
            {
                SystemAlertsFilter filter = (SystemAlertsFilter)objFilter;
                // The cache is replaced with each fetch, so it always reflects the filter used
                // most recently.
                m_alertsCache = GetBusinessHealthCheckManager().GetSystemAlerts(filter);
                m_logger.Debug("SystemAlertsManager making a call to GetSystemAlerts");

                if (NewAlertsFetched != null)
                    NewAlertsFetched(m_alertsCache);
            }
            catch (Exception e)
            {
                if (NewAlertsFetched != null)
                    NewAlertsFetched(null); // null indicates an error has occured
                m_logger.Error(e);
            }
            return null;
        }

        public void StartGetAlertHistory(SystemAlertsFilter filter)
        {
            try
            {
                // This is raised on a pool thread, like the alerts fetch.
                ThreadPool.Instance.QueueOneShotTask(new STP.Threading.WorkItemCallback(GetAlertHistoryAsync), filter);
            }
            catch (Exception e)
            {
                m_logger.Error(e);
            }
        }

        private object GetAlertHistoryAsync(object objFilter)
        {
            try
            {
                SystemAlertsFilter filter = (SystemAlertsFilter)objFilter;
                // Unlike the alerts fetch, a failure here raises no event. Subscribers simply
                // never hear back, and AlertHistory keeps its last value.
                m_alertsHistoryCache = GetBusinessHealthCheckManager().GetAlertHistory(filter);
                m_logger.Debug("SystemAlertsManager making a call to GetAlertHistory");

                if (NewAlertHistoryFetched != null)
                    NewAlertHistoryFetched(m_alertsHistoryCache);
            }
            catch (Exception e)
            {
                m_logger.Error(e);
            }
            return null;
        }

        public Dictionary<int, SystemAlertStatistics> GetSystemAlertsCountByEventType(SystemAlertsFilter filter)
        {
            try
            {
                // If the service call throws, the previous statistics are kept and returned, and
                // the active count is left unchanged.
                m_eventsStatisticsCache = GetBusinessHealthCheckManager().GetSystemAlertsCountByEventType(filter);
                m_logger.Debug("SystemAlertsManager making a call to GetSystemAlertsCountByEventType");
                CalculateActiveAlerts();
            }
            catch (Exception e)
            {
                m_logger.Error(e);
            }

            return m_eventsStatisticsCache;
        }

        public Dictionary<SystemAlertSource, SystemAlertStatistics> GetSystemAlertsCountBySource(SystemAlertsFilter filter)
        {
            try
            {
                // On failure this returns the previous cached result, which is null before the
                // first successful call.
                m_sourcesStatisticsCache = GetBusinessHealthCheckManager().GetSystemAlertsCountBySource(filter);
                m_logger.Debug("SystemAlertsManager making a call to GetSystemAlertsCountBySource");
            }
            catch (Exception e)
            {
                m_logger.Error(e);
            }

            return m_sourcesStatisticsCache;
        }

        public int GetNumberOfUnresolvedAlerts()
        {
            int alertCount = 0;
            try
            {
                // A failed call is reported as 0 unresolved alerts.
                alertCount = GetBusinessHealthCheckManager().GetNumberOfUnresolvedAlerts();
            }
            catch (Exception e)
            {
                m_logger.Error(e);
            }

            return alertCount;
        }

        public void AcknowledgeSystemAlerts(List<int> systemAlertIDs)
        {
            try
            {
                GetBusinessHealthCheckManager().AcknowledgeSystemAlerts(systemAlertIDs);
            }
            catch (Exception e)
            {
                m_logger.Error(e);
            }
        }

        public void UnacknowledgeSystemAlerts(List<int> systemAlertIDs)
        {
            try
            {
                GetBusinessHealthCheckManager().UnacknowledgeSystemAlerts(systemAlertIDs);
            }
            catch (Exception e)
            {
                m_logger.Error(e);
            }
        }

        public void CloseSystemAlerts(List<int> systemAlertIDs)
        {
            try
            {
                // Closing from the client is always a manual close on the service side.
                GetBusinessHealthCheckManager().ManualCloseSystemAlerts(systemAlertIDs);
            }
            catch (Exception e)
            {
                m_logger.Error(e);
            }
        }

        /// <summary>
        /// This property has no exception handling, unlike the other wrappers. Service errors reach
        /// the caller.
        /// </summary>
        public int SystemAlertRetentionTime
        {
            set
            {
                GetBusinessHealthCheckManager().SetSystemAlertRetentionTime(value);
            }
            get
            {
                return GetBusinessHealthCheckManager().GetSystemAlertRetentionTime();
            }
        }

        public SiteComponent GetComponentsTopology(bool refresh)
        {           
            ServicesManager manager = ServicesManager.GetInstance();
            if (manager != null)
                return manager.GetComponentsTopology(refresh);
            else
                return null;           
        }

        #endregion
    }

    /// <summary>
    /// Class is used to report transactions back to the UI.  Transactions are called
    /// when problem states change or alerts are acknowledged / closed.
    /// 
    /// Transactions are generally initiated using a four step process:
    /// 1 - Service performs an action on alert and logs it to database.
    /// 2 - Business broadcasts a callback to SystemAlertsManager.
    /// 3 - SAM constructs transaction item and broadcasts OnAlertsModified callback.
    /// 4 - Subscribers to the OnAlertsModified callback report transactions
    ///     on any open alert windows.
    /// </summary>
    public class SystemAlertTransactionItem
    {
        /// <summary>
        /// Public constructor.
        /// </summary>
        /// <param name="alert">The alert that was modified.</param>
        public SystemAlertTransactionItem (SystemAlert alert, SystemAlertsManager.SystemAlertTransactionTypes transaction)
        {
            Alert = alert;
            Transaction = transaction;
        }

        /// <summary>
        /// This constructor leaves Alert null, so consumers must check before use.
        /// </summary>
        public SystemAlertTransactionItem (SystemAlertsManager.SystemAlertTransactionTypes transaction)
        {
            this.Transaction = transaction;
        }

        /// <summary>
        /// Holds the transaction that occured on the particular alert.
        /// </summary>
        public SystemAlertsManager.SystemAlertTransactionTypes Transaction { get; set; }

        /// <summary>
        /// Holds the alert that was modified.
        /// </summary>
        public SystemAlert Alert { get; set; }
    }
}
