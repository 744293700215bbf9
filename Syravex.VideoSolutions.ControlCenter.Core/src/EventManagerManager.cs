/*
 * Serves as the client-side hub for event-manager administration. Scenarios, custom event types,
 * event categories and source labels are fetched, cached and saved through an IEventManager
 * service that is looked up again on every call, while alarm procedures are edited in a local
 * container. One instance is created lazily by GetInstance, and Initialize must be called
 * afterwards to fill the navigation tree and probe the file-upload helper. The current scenario
 * and current custom event type are kept across calls, and the synchronize methods reload the
 * caches and then rebind those selections by ID. Changes reach listeners through events raised by
 * the Fire helpers, which log handler exceptions instead of passing them on.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Collections.Generic;
using System.Collections;
using System.Threading;
using System.Windows.Forms;
using Syravex.VideoSolutions.Helpers;
using Syravex.VideoSolutions.Business.Services.Common;
using Syravex.VideoSolutions.Services.Common;
using Syravex.VideoSolutions.Business.Common;
using Syravex.VideoSolutions.General;
using Syravex.VideoSolutions.Enterprise.Services.Common;
using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.VideoSolutions.ControlCenter.Workspaces;
using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.VideoSolutions.Business.Extended.Client;
using Syravex.VideoSolutions.Adaptors.Services.Vsip.Common;
using Syravex.VideoSolutions.Business.Services.Common.AlarmManagement;

namespace Syravex.VideoSolutions.ControlCenter.Core
{
    /// <summary>
    /// The inherited CreateTree and GetTree calls come from Subject, which keeps named data trees
    /// for the views to read.
    /// </summary>
    public class EventManagerManager : Subject
	{
		#region Constants
		//Must be static for loading granted permissions in creation
		public static readonly string EVENTMANAGER_TREE = "EventManagerTree";
		/// <summary>
		/// Node IDs are strings because they are assigned directly to DataNode.NodeID in LoadTree,
		/// and the display names next to them are localized assembly strings.
		/// </summary>
		public const string EVENTMANAGER_SCENARIO_ID = "0";
        public static readonly string EVENTMANAGER_SCENARIO = AssemblyStrings.UserInterface.EventManagerScenarios;
        public const string EVENTMANAGER_GENERAL_ID = "1";
        public const string EVENTMANAGER_PROCEDURES_ID = "2";
		public static readonly string EVENTMANAGER_PROCEDURES = AssemblyStrings.UserInterface.EventManagerProcedures;
		public const string EVENTMANAGER_SOURCELABELS_ID = "3";
        public static readonly string EVENTMANAGER_SOURCELABELS = AssemblyStrings.UserInterface.EventManagerCustomDescriptions;
        public const string EVENTMANAGER_CUSTOMEVENTS_ID = "4";
        public static readonly string EVENTMANAGER_CUSTOMEVENTS = AssemblyStrings.UserInterface.EventManagerCustomEventTypes;

        #endregion Constants

		#region Class members

		/// <summary>
		/// A logger for this class; service failures are logged here, and most are also shown in a
		/// message box.
		/// </summary>
		private IExtendedLog m_logger = GlobalLogManager.GetClassLogger();
		/// <summary>
		/// Holds the lazily created instance. Only GetInstance assigns it, and a failed
		/// construction leaves it null so that a later call tries again.
		/// </summary>
		private static EventManagerManager m_instance;
        /// <summary>
        /// An ID of zero or below marks a scenario that the server has not stored yet; delete,
        /// reload and synchronize code checks ID &gt; 0 before calling the service.
        /// </summary>
        private Scenario m_currentScenario = null;
        /// <summary>
        /// Carries the scenarios and the target active state that
        /// SaveCurrentMultipleScenarioSelection sends in one call.
        /// </summary>
        private MultipleScenarioSelection m_currentMultipleScenarioSelection = null;
        /// <summary>
        /// The custom event type being edited. As with scenarios, an ID of zero or below means it
        /// has not been saved.
        /// </summary>
        private EventType m_currentCustomEventType;
        /// <summary>
        /// Set to null when the upload service does not answer during Initialize, so later code
        /// must null-check it.
        /// </summary>
        private FileUploadHelper m_uploadHelper;
        /// <summary>
        /// Created stopped in the constructor; PollFileUploadStatus starts and stops it with
        /// Change.
        /// </summary>
        private SyravexTimer m_uploadTimer = null;
        /// <summary>
        /// A value of -1 means no upload is in progress. PollFileUploadStatus raises it in steps of
        /// 10 and resets it to -1 after it reaches 100.
        /// </summary>
        private int m_uploadPercentage = -1;
        /// <summary>
        /// Top-level procedures and categories keyed by ID. Every procedure editing method below
        /// does nothing, or returns a default, while this is null.
        /// </summary>
        private AlarmProcedureAndCategoryContainer m_proceduresContainer;
        /// <summary>
        /// Keyed by scenario ID and rebuilt from scratch by GetScenarios. It is null before the
        /// first load and after a load that fails early.
        /// </summary>
        private Dictionary<int, Scenario> m_scenariosCache = null;
        /// <summary>
        /// Counts down from -1 so that each unsaved scenario gets a distinct negative ID, which
        /// cannot collide with the positive IDs the server assigns.
        /// </summary>
        private int m_nextScenarioId = -1;
        /// <summary>
        /// Loaded lazily by GetEventCategories and reused until a refresh is requested; it stays
        /// null if the first fetch fails.
        /// </summary>
        private List<EventCategory> m_eventCategories;
        /// <summary>
        /// Rebuilt on every GetCustomEventTypes call. It indexes the same EventType objects that
        /// the category tree holds.
        /// </summary>
        private Dictionary<int, EventType> m_customEventTypesCache = null;

        #endregion Class members

		#region Properties
		/// <summary>
		/// Current selected scenario.
		/// </summary>
        public Scenario CurrentScenario
        {
            get { return m_currentScenario; }
            // The setter does no validation; save, delete and reload methods act on whatever
            // object is stored here.
            set { m_currentScenario = value; }
        }

        /// <summary>
        /// Views fill this before calling SaveCurrentMultipleScenarioSelection.
        /// </summary>
        public MultipleScenarioSelection CurrentMultipleScenarioSelection
        {
            get { return m_currentMultipleScenarioSelection; }
            set { m_currentMultipleScenarioSelection = value; }
        }

        /// <summary>
        /// Set by the views; the save, delete and reload methods for custom event types act on this
        /// value.
        /// </summary>
        public EventType CurrentCustomEventType
        {
            get { return m_currentCustomEventType; }
            set { m_currentCustomEventType = value; }
        }

		#endregion Properties

		#region Constructor

        /// <summary>
        /// Builds only local objects and contacts no service. Initialize does the loading and must
        /// follow construction.
        /// </summary>
        public EventManagerManager()
		{
			#region Load Tree

			// Registers the root under EVENTMANAGER_TREE. LoadTree later looks it up with GetTree
			// under the same name, so the two names must stay equal.
			CreateTree(EVENTMANAGER_TREE);
			
			#endregion Load Tree

            // Passing Timeout.Infinite as both due time and period keeps the timer from firing
            // until Change is called with real intervals.
            m_uploadTimer = new SyravexTimer(PollFileUploadStatus, null, Timeout.Infinite, Timeout.Infinite, "EventManagerManager_PollFileUploadStatus");
		}


        /// <summary>
        /// GetInstance does not call this, so the owner of the instance must call it once after
        /// creation. Running it again rebuilds the tree without duplicating nodes, because LoadTree
        /// clears the root first.
        /// </summary>
        public void Initialize()
		{
			// The tree is filled before DataInitialized(Tree) is raised, so listeners that read
			// the tree in their handler see the new nodes.
			LoadTree();

			FireDataInitialized(LoadDataType.Tree);

			m_uploadHelper = new FileUploadHelper();
            // Initialize reports whether the upload service responded; a false result discards the
            // helper rather than keeping an unusable one.
            bool fileUploadServiceInitOK = m_uploadHelper.Initialize(NextivaSDKConnector.NextivaSite);
            if (!fileUploadServiceInitOK)
            {
                this.m_logger.Warn("File Upload Service is not alive.");
                m_uploadHelper = null;
            }
            // History is only requested when the helper survived the check above; otherwise the
            // null leads to the logging block being skipped.
            Hashtable fileUploadHistory = m_uploadHelper != null ? m_uploadHelper.GetHistory() : null;
            bool startPolling = false;
            // History entries are only written to the debug log here; nothing else in the class
            // reads them.
            if (fileUploadHistory != null && fileUploadHistory.Count > 0)
            {
                m_logger.Debug(string.Format("History of file uploads has {0} entries", fileUploadHistory.Count));
                foreach (DictionaryEntry item in fileUploadHistory)
                {
                    // The fully qualified name picks the service-common TaskStatus type for the
                    // cast. A value of any other type would throw InvalidCastException here.
                    Syravex.VideoSolutions.Enterprise.Services.Common.TaskStatus fileUploadTaskStatus = (Syravex.VideoSolutions.Enterprise.Services.Common.TaskStatus)item.Value;

                    // The guard avoids building the two formatted strings when debug logging is
                    // off.
                    if (m_logger.IsDebugEnabled)
                    {
                        // Produces text such as "Running 40% (ok)- 'svc' -> file.bin", followed on
                        // the next line by the cookie and the description.
                        string fileUploadStatus = string.Format("{0} {1}% ({2})- '{3}' -> {4}", fileUploadTaskStatus.Status, fileUploadTaskStatus.Percent, fileUploadTaskStatus.Result, fileUploadTaskStatus.ServiceName, fileUploadTaskStatus.FirmwareFilename);
                        m_logger.Debug(string.Format("\t[{0}] - {1}\n{2}", fileUploadTaskStatus.Cookie.Value, fileUploadStatus, fileUploadTaskStatus.Description));
                    }
                }
            }

            if (startPolling && m_uploadTimer != null)
            {
                // Starts the timer with a 100 ms first delay and a 100 ms period, which gives
                // PollFileUploadStatus its tick rate.
                m_uploadTimer.Change(100, 100);
            }
            
		}

		/// <summary>
		/// Singleton pattern implementation
		/// </summary>
		/// <returns></returns>
		public static EventManagerManager GetInstance()
		{
			// Uses the non-throwing path, so a constructor failure is published to the UI and the
			// caller receives null.
			return GetInstance(false);
		}
        
		/// <summary>
		/// Singleton pattern implementation
		/// </summary>
		/// <returns></returns>
		public static EventManagerManager GetInstance(bool throwOnError)
		{
			// Creation happens only on the first successful call; later calls return the same
			// object.
			if (m_instance == null)
			{
				try
				{
					m_instance = new EventManagerManager();
				}
				catch (Exception e)
				{
					// Using plain throw rethrows the original exception with its stack trace
					// intact.
					if (throwOnError)
					{
						throw;
					}
					// The failure is reported through the UI exception manager, and the instance
					// is reset to null so that callers see the failure as a null result.
					UIExceptionManager.PublishNow(typeof(EventManagerManager), e);
					m_instance = null;
				}
			}

			// Can be null when construction failed and throwOnError was false.
			return m_instance;
		}

		#endregion Constructor

        #region Scenarios

        /// <summary>
        /// Returns the scenarios that use the given schedule. It returns an empty list when the
        /// service is missing or the call throws, and that failure is logged only, with no message
        /// box.
        /// </summary>
        public List<Scenario> GetScheduleUsage(int scheduleId)
        {
            List<Scenario> scenarios = new List<Scenario>();
            try
            {
                // The "as" cast turns a service object of the wrong type into null, which the
                // check below treats the same as a missing service.
                IEventManager client = ServiceFactory.GetService(typeof(IEventManager), "BusinessLogicService", NextivaSDKConnector.NextivaSite) as IEventManager;

                if (client != null)
                {
                    scenarios = client.GetScheduleUsage(scheduleId);
                }
            }
            catch (Exception e)
            {
                m_logger.Error(e);
            }
            return scenarios;
        }


        /// <summary>
        /// Replaces the scenario cache with the basic scenarios from the server and rebinds the
        /// current selection to the cached objects. Other methods such as CanRenameScenario and
        /// NextScenarioName read the cache this builds.
        /// </summary>
        public Dictionary<int, Scenario> GetScenarios()
        {
            // The old cache is dropped first. If the service lookup or GetBasicScenarios throws,
            // null is returned instead of stale data.
            m_scenariosCache = null;
            try
            {
                IEventManager client = ServiceFactory.GetService(typeof(IEventManager), "BusinessLogicService", NextivaSDKConnector.NextivaSite) as IEventManager;

                if (client != null)
                {
                    List<Scenario> result = client.GetBasicScenarios();
                    m_scenariosCache = new Dictionary<int, Scenario>();
                    foreach (Scenario item in result)
                    {
                        // The indexer overwrites rather than throwing, so a duplicate ID keeps the
                        // last scenario with that ID.
                        m_scenariosCache[item.ID] = item;
                    }
                }
                // When no client is available, an empty cache is created so that the lookups below
                // and the callers get a non-null dictionary.
                if (m_scenariosCache == null)
                {
                    m_scenariosCache = new Dictionary<int, Scenario>();
                }
                // The current scenario is swapped for the freshly loaded object with the same ID.
                // A scenario that is no longer on the server, or was never saved because it has a
                // negative ID, is deselected.
                if (this.m_currentScenario != null)
                {
                    if (m_scenariosCache.ContainsKey(this.m_currentScenario.ID))
                    {
                        this.m_currentScenario = m_scenariosCache[this.m_currentScenario.ID];
                    }
                    else
                    {
                        this.m_currentScenario = null;
                    }
                }
            }
            catch (Exception e)
            {
                m_logger.Error(e);
            }
            return m_scenariosCache;
        }


        /// <summary>
        /// Sends the current scenario to the server and replaces it with the returned object, which
        /// carries the server's view of it, including any ID assigned on first save.
        /// ScenariosModified is raised only when the server returned a scenario.
        /// </summary>
        public bool SaveCurrentScenario()
        {
            bool success = false;

            if (this.m_currentScenario != null)
            {
                try
                {
                    IEventManager client = ServiceFactory.GetService(typeof(IEventManager), "BusinessLogicService", NextivaSDKConnector.NextivaSite) as IEventManager;
                    if (client != null)
                    {
                        // A null result is treated as a failed save: the current scenario is left
                        // unchanged and no event is raised.
                        Scenario result = client.SaveScenario(this.m_currentScenario);
                        if (result != null)
                        {
                            this.m_currentScenario = result;
                            success = true;
                            FireScenariosModified();
                        }
                    }
                }
                catch (Exception e)
                {
                    m_logger.Error(e);
                    System.Windows.Forms.MessageBox.Show(e.Message);
                }
            }

            return success;
        }

        /// <summary>
        /// Applies one active or inactive state to every scenario in the current multiple selection
        /// in a single service call.
        /// </summary>
        public bool SaveCurrentMultipleScenarioSelection()
        {
            bool success = false;

            if (m_currentMultipleScenarioSelection != null)
            {
                try
                {
                    success = true;

                    IEventManager client = ServiceFactory.GetService(typeof(IEventManager), "BusinessLogicService", NextivaSDKConnector.NextivaSite) as IEventManager;
                    if (client != null)
                    {
                        // ScenariosModified is raised right after the call, whatever value the
                        // service returned.
                        success = client.SaveMultipleScenarioActiveState(m_currentMultipleScenarioSelection.Scenarios, m_currentMultipleScenarioSelection.AreActive);
                        FireScenariosModified();
                    }
                }
                catch (Exception e)
                {
                    m_logger.Error(e);
                    success = false;
                    System.Windows.Forms.MessageBox.Show(e.Message);
                }
            }

            return success;
        }

        /// <summary>
        /// Checks that no other cached scenario already has the name, ignoring case. For example,
        /// "Door" against a cached "door" with another ID gives false. The scenario's own ID is
        /// excluded so that it can keep its name, and a null cache allows any name.
        /// </summary>
        public bool CanRenameScenario(string newName, int idToExclude)
        {
            if (m_scenariosCache != null)
            {
                foreach (KeyValuePair<int, Scenario> item in m_scenariosCache)
                {
                    if (item.Key != idToExclude && item.Value.Name.ToLowerInvariant() == newName.ToLowerInvariant())
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Builds a unique name from a suggestion by adding a four-digit counter. "Scenario"
        /// becomes "Scenario 0001", or "Scenario 0002" if that name is taken. The match is exact
        /// and case-sensitive. The cache must have been loaded by GetScenarios, because the loop
        /// reads it without a null check.
        /// </summary>
        public string NextScenarioName(string nextNameSuggestion)
        {
            // The suggestion is used as a composite format string, so any other braces in it would
            // be read as format items by string.Format.
            if (!nextNameSuggestion.Contains(" {0:0000}"))
            {
                nextNameSuggestion += " {0:0000}";
            }

            // Keeps the format template, because the suggestion variable is overwritten with each
            // formatted candidate.
            string originalSugestion = nextNameSuggestion;
            int suffix = 1;

            bool foundScenarioWithThisName = false;
            do
            {
                foundScenarioWithThisName = false;
                // Formats the suffix with at least four digits: 1 gives "0001", and 12345 gives
                // "12345".
                nextNameSuggestion = string.Format(originalSugestion, suffix);
                foreach (KeyValuePair<int, Scenario> item in m_scenariosCache)
                {
                    if (item.Value.Name == nextNameSuggestion)
                    {
                        foundScenarioWithThisName = true;
                        // After a clash the suffix goes up and the whole cache is scanned again,
                        // since the dictionary is not ordered by name.
                        suffix++;
                        break;
                    }
                }
            }
            while (foundScenarioWithThisName);

            return nextNameSuggestion;
        }

        /// <summary>
        /// Deletes the current scenario on the server when it has a positive ID; an unsaved
        /// scenario is only deselected. SynchronizeAllScenarios runs afterwards even if the delete
        /// failed, which refreshes the cache and raises DataInitialized(Scenario).
        /// </summary>
        public void DeleteCurrentScenario()
        {
            if (this.m_currentScenario != null)
            {
                try
                {
                    if (this.m_currentScenario.ID > 0)
                    {
                        IEventManager client = ServiceFactory.GetService(typeof(IEventManager), "BusinessLogicService", NextivaSDKConnector.NextivaSite) as IEventManager;
                        if (client != null)
                        {
                            client.DeleteScenario(this.m_currentScenario.ID);
                            FireScenariosModified();
                        }
                    }
                    // The selection is cleared whether or not a server call was made.
                    this.m_currentScenario = null;
                }
                catch (Exception e)
                {
                    m_logger.Error(e);
                    System.Windows.Forms.MessageBox.Show(e.Message);
                }
                SynchronizeAllScenarios();
            }
        }

        /// <summary>
        /// Deletes the given scenarios with one service call per ID, skipping IDs that are zero or
        /// negative because those were never stored. If a call throws partway through, the
        /// deletions already made stay in effect, and the list is still resynchronized.
        /// </summary>
        public void DeleteMultipleScenarios(List<int> ids)
        {
            try
            {
                IEventManager client = ServiceFactory.GetService(typeof(IEventManager), "BusinessLogicService", NextivaSDKConnector.NextivaSite) as IEventManager;
                if (client != null)
                {
                    foreach (int id in ids)
                    {
                        if (id > 0)
                        {
                            client.DeleteScenario(id);
                        }
                    }
                    // The current selection is cleared whether or not it was in the deleted list.
                    this.m_currentScenario = null;
                    FireScenariosModified();
                }                
            }
            catch (Exception e)
            {
                m_logger.Error(e);
                System.Windows.Forms.MessageBox.Show(e.Message);
            }
            SynchronizeAllScenarios();
        }

        /// <summary>
        /// Reloads the current scenario with GetBasicScenario, the same call family that fills the
        /// cache. An unsaved scenario cannot be reloaded, so it is deselected instead.
        /// </summary>
        public void ReloadScenario()
        {
            if (this.m_currentScenario != null)
            {
                try
                {
                    if (this.m_currentScenario.ID > 0)
                    {
                        IEventManager client = ServiceFactory.GetService(typeof(IEventManager), "BusinessLogicService", NextivaSDKConnector.NextivaSite) as IEventManager;
                        if (client != null)
                        {
                            this.m_currentScenario = client.GetBasicScenario(this.m_currentScenario.ID);
                        }
                    }
                    else
                    {
                        this.m_currentScenario = null;
                    }
                }
                catch (Exception e)
                {
                    m_logger.Error(e);
                    System.Windows.Forms.MessageBox.Show(e.Message);
                }
            }
        }
        
        /// <summary>
        /// Replaces the current scenario with the server's GetScenario result. Unlike
        /// ReloadScenario, an unsaved scenario is left untouched here.
        /// </summary>
        public void LoadFullScenario()
        {
            if (this.m_currentScenario != null)
            {
                try
                {
                    if (this.m_currentScenario.ID > 0)
                    {
                        IEventManager client = ServiceFactory.GetService(typeof(IEventManager), "BusinessLogicService", NextivaSDKConnector.NextivaSite) as IEventManager;
                        if (client != null)
                        {
                            this.m_currentScenario = client.GetScenario(this.m_currentScenario.ID);
                        }
                    }
                }
                catch (Exception e)
                {
                    m_logger.Error(e);
                    System.Windows.Forms.MessageBox.Show(e.Message);
                }
            }
        }

        /// <summary>
        /// Returns an empty list when the service is missing or fails; a failure is also shown to
        /// the user.
        /// </summary>
        public List<ScenarioTemplateType> GetScenarioTemplateTypes()
        {
            List<ScenarioTemplateType> types = new List<ScenarioTemplateType>();
            try
            {
                IEventManager client = ServiceFactory.GetService(typeof(IEventManager), "BusinessLogicService", NextivaSDKConnector.NextivaSite) as IEventManager;

                if (client != null)
                {
                     types = client.GetScenarioTemplateTypes();
                }
            }
            catch (Exception e)
            {
                m_logger.Error(e);
                System.Windows.Forms.MessageBox.Show(e.Message);
            }
            return types;
        }

        #endregion

        #region Apply Rule

        /// <summary>
        /// Returns the cached categories and loads them from the server only on first use.
        /// </summary>
        public List<EventCategory> GetEventCategories()
        {
            return GetEventCategories(false);
        }

        /// <summary>
        /// With refresh set to true the categories are fetched again. A failed fetch keeps the
        /// previous list, which may be null if nothing was loaded before.
        /// </summary>
        public List<EventCategory> GetEventCategories(bool refresh)
        {
            if (m_eventCategories == null || refresh)
            {
                try
                {
                    IEventManager client = ServiceFactory.GetService(typeof(IEventManager), "BusinessLogicService", NextivaSDKConnector.NextivaSite) as IEventManager;

                    if (client != null)
                    {
                        m_eventCategories = client.GetEventCategories();
                    }
                }
                catch (Exception e)
                {
                    m_logger.Error(e);
                    System.Windows.Forms.MessageBox.Show(e.Message);
                }
            }
            return m_eventCategories;
        }

        #endregion

        #region Synchronize Scenario
        /// <summary>
        /// Synchronize current scenario with server
        /// </summary>
        public void SynchronizeScenario()
        {
            // Refetches the current scenario by ID with no check for unsaved IDs.
            // DataInitialized(Scenario) is raised even when there is no current scenario, so
            // listeners always get a refresh.
            if (this.m_currentScenario != null)
            {
                try
                {
                    IEventManager client = ServiceFactory.GetService(typeof(IEventManager), "BusinessLogicService", NextivaSDKConnector.NextivaSite) as IEventManager;

                    if (client != null)
                    {
                        this.m_currentScenario = client.GetScenario(this.m_currentScenario.ID);
                    }
                }
                catch (Exception e)
                {
                    m_logger.Error(e);
                    System.Windows.Forms.MessageBox.Show(e.Message);
                }
            }
            FireDataInitialized(LoadDataType.Scenario);
        }

        /// <summary>
        /// Reloads the whole scenario cache, then drops an unsaved current scenario or rebinds a
        /// saved one to its cached copy, and finally raises DataInitialized(Scenario). The delete
        /// methods call this after their work.
        /// </summary>
        public void SynchronizeAllScenarios()
        {
            try
            {
                IEventManager client = ServiceFactory.GetService(typeof(IEventManager), "BusinessLogicService", NextivaSDKConnector.NextivaSite) as IEventManager;
                if (client != null)
                {
                    // GetScenarios already rebinds or clears the current scenario against the new
                    // cache; the check below repeats that binding against the same cache.
                    GetScenarios();

                    if (this.m_currentScenario != null)
                    {
                        if (this.m_currentScenario.ID <= 0) // Is new
                        {
                            this.m_currentScenario = null;
                        }
                        else if (m_scenariosCache.ContainsKey(this.m_currentScenario.ID))
                        {
                            this.m_currentScenario = m_scenariosCache[this.m_currentScenario.ID];
                        }
                    }
                }
            }
            catch (Exception e)
            {
                m_logger.Error(e);
                System.Windows.Forms.MessageBox.Show(e.Message);
            }

            FireDataInitialized(LoadDataType.Scenario);           
        }
        #endregion

        #region Action Validation

        /// <summary>
        /// Returns false both when no scenario uses the relay and when the service is unavailable
        /// or throws, so false does not prove the relay is unused.
        /// </summary>
        public bool SomeScenariosContainResponseWithThisOutputRelay(System.Guid outputRelayID)
        {
            bool containsResponse = false;
            try
            {
                IEventManager client = ServiceFactory.GetService(typeof(IEventManager), "BusinessLogicService", NextivaSDKConnector.NextivaSite) as IEventManager;

                if (client != null)
                {
                    containsResponse = client.SomeScenariosContainResponseWithThisOutputRelay(outputRelayID);
                }
            }
            catch (Exception e)
            {
                m_logger.Error(e);
                System.Windows.Forms.MessageBox.Show(e.Message);
            }
            return containsResponse;
        }

        #endregion Action Validation

        #region Response Validation

        /// <summary>
        /// The post-decrement returns the current value and then lowers it, so calls yield -1, -2,
        /// -3 and so on. These stay apart from server IDs, which the ID &gt; 0 checks treat as
        /// saved.
        /// </summary>
        public int NextScenarioId()
        {
            return m_nextScenarioId--;
        }

        #endregion Response Validation

        #region Response

        /// <summary>
        /// Returns null when no response has that name, when the service is missing, or when the
        /// call fails.
        /// </summary>
        public AlarmResponse GetAlarmResponseByName(string name)
        {
            AlarmResponse alarmResponse = null;
            try
            {
                IEventManager client = ServiceFactory.GetService(typeof(IEventManager), "BusinessLogicService", NextivaSDKConnector.NextivaSite) as IEventManager;

                if (client != null)
                {
                    alarmResponse = client.GetAlarmResponseByName(name);
                }
            }
            catch (Exception e)
            {
                m_logger.Error(e);
                System.Windows.Forms.MessageBox.Show(e.Message);
            }
            return alarmResponse;
        }

        #endregion Response

		#region Procedure        

        public bool SaveProcedures()
        {
            IEventManager client = ServiceFactory.GetService(typeof(IEventManager), "BusinessLogicService", NextivaSDKConnector.NextivaSite) as IEventManager;

            bool success = false;
            FireDataInitialized(LoadDataType.Procedure);

            return success;
        }

        public AlarmProcedureAndCategoryContainer GetProcedures()
        {
            m_proceduresContainer = null;
            return m_proceduresContainer;
        }

        /// <summary>
        /// Returns 0 while no container is loaded; otherwise the container itself chooses the next
        /// ID.
        /// </summary>
        public int NextProcedureId()
        {
            if (m_proceduresContainer == null)
            {
                return 0;
            } 
            return m_proceduresContainer.NextId();
        }

        /// <summary>
        /// Replaces the procedure whose ID is ResourceId. Top-level procedures are searched first,
        /// then each category, and EntityChanged is raised only when a replacement happened. An
        /// unknown ID changes nothing.
        /// </summary>
        public void UpdateProcedure(int ResourceId, AlarmProcedure procedure)
        {
            if (m_proceduresContainer == null)
            {
                return;
            }
            bool found = false;
            foreach (KeyValuePair<int, AlarmProcedure> item in m_proceduresContainer.Procedures)
            {
                AlarmProcedure currentProcedure = item.Value;
               
                if (currentProcedure.Id == ResourceId)
                {
                    // The write uses ResourceId as the key after matching on the procedure's Id,
                    // which relies on the keys being procedure IDs, as AddProcedure stores them.
                    m_proceduresContainer.Procedures[ResourceId] = procedure;
                    FireEntityChanged(procedure);
                    found = true;
                    // Breaking right after the write stops the enumeration over the dictionary
                    // that was just modified.
                    break;
                }
            }

            if (!found)
            {
                foreach (KeyValuePair<int, AlarmProcedureCategory> item in m_proceduresContainer.Categories)
                {
                    AlarmProcedureCategory category = item.Value;
                    if (category.Procedures.ContainsKey(ResourceId))
                    {
                        category.Procedures[ResourceId] = procedure;
                        FireEntityChanged(procedure);
                        found = true;
                    }
                    // The check stops the category loop after the first category that held the
                    // procedure.
                    if (found)
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Replaces a category only when its ID is already present with a non-null value, so this
        /// never adds a category; EntityChanged is raised only after a replacement.
        /// </summary>
        public void UpdateProcedureCategory(int ResourceId, AlarmProcedureCategory category)
        {
            if (m_proceduresContainer == null)
            {
                return;
            }
            if (m_proceduresContainer.Categories.ContainsKey(ResourceId) && m_proceduresContainer.Categories[ResourceId] != null)
            {
                m_proceduresContainer.Categories[ResourceId] = category;
                FireEntityChanged(category);
            }
        }

        /// <summary>
        /// Removes a procedure by ID, looking at top-level procedures first and then at categories.
        /// ID 0 is ignored. A saved top-level procedure with a positive ID is kept in
        /// DeletedProcedures so that the deletion can be sent to the server later.
        /// </summary>
        public void DeleteProcedure(int ResourceId)
        {
            if (m_proceduresContainer == null)
            {
                return;
            }
            if (ResourceId == 0)
            {
                return;
            }
            bool found = false;
            if (m_proceduresContainer.Procedures.ContainsKey(ResourceId))
            {
                // Add if was saved, otherwise it doesn't need deletion
                if (ResourceId > 0)
                {
                    m_proceduresContainer.DeletedProcedures.Add(m_proceduresContainer.Procedures[ResourceId]);
                }
                m_proceduresContainer.Procedures.Remove(ResourceId);
                found = true;
            }
            if (!found)
            {
                foreach (KeyValuePair<int, AlarmProcedureCategory> item in m_proceduresContainer.Categories)
                {
                    AlarmProcedureCategory category = item.Value;
                    if (category.Procedures.ContainsKey(ResourceId))
                    {
                        // The break ends the loop over categories right after the removal.
                        category.Procedures.Remove(ResourceId);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Removes a category by ID and ignores 0. Saved categories with positive IDs are kept in
        /// DeletedCategories, while unsaved ones are just dropped. The category's procedures go
        /// with it.
        /// </summary>
        public void DeleteProcedureCategory(int ResourceId)
        {
            if (m_proceduresContainer == null)
            {
                return;
            }
            if (ResourceId == 0)
            {
                return;
            }

            if (m_proceduresContainer.Categories.ContainsKey(ResourceId))
            {
                // Add if was saved, otherwise it doesn't need deletion
                if (ResourceId > 0)
                {
                    m_proceduresContainer.DeletedCategories.Add(m_proceduresContainer.Categories[ResourceId]);
                }
                m_proceduresContainer.Categories.Remove(ResourceId);
            }
        }

        /// <summary>
        /// Adds a procedure at top level when CategoryResourceId is 0, or otherwise inside that
        /// category. It returns false for a null container, a null procedure, an unknown category
        /// or an ID already present. No change event is raised.
        /// </summary>
        public bool AddProcedure(int CategoryResourceId, AlarmProcedure procedure)
        {
            if (m_proceduresContainer == null)
            {
                return false;
            }
            if (procedure == null)
            {
                return false;
            }
            if (CategoryResourceId == 0)
            {
                if (!m_proceduresContainer.Procedures.ContainsKey(procedure.Id))
                {
                    m_proceduresContainer.Procedures[procedure.Id] = procedure;
                    return true;
                }
            }
            else
            {
                if (m_proceduresContainer.Categories.ContainsKey(CategoryResourceId))
                {
                    AlarmProcedureCategory category = m_proceduresContainer.Categories[CategoryResourceId];
                    if (!category.Procedures.ContainsKey(procedure.Id))
                    {
                        category.Procedures[procedure.Id] = procedure;
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Adds a top-level category keyed by its Id and returns false for a null container, a null
        /// category or an ID already in use.
        /// </summary>
        public bool AddProcedureCategory(AlarmProcedureCategory category)
        {
            if (m_proceduresContainer == null)
            {
                return false;
            }

            if (category == null)
            {
                return false;
            }
            if (!m_proceduresContainer.Categories.ContainsKey(category.Id))
            {
                m_proceduresContainer.Categories[category.Id] = category;
                return true;
            }

            return false;
        }

        /// <summary>
        /// A move is carried out as a delete followed by an add.
        /// </summary>
        public void MoveProcedure(AlarmProcedure procedure, AlarmProcedureCategory category)
        {
            DeleteProcedure(procedure.Id);
            // A null category maps to 0, which AddProcedure treats as the top level.
            AddProcedure(category == null ? 0 : category.Id, procedure);
        }

        /// <summary>
        /// The dictionary indexer throws KeyNotFoundException for an unknown ID, and a null
        /// container throws as well.
        /// </summary>
        public AlarmProcedureCategory GetProcedureCategory(int categoryId)
        {
            return this.m_proceduresContainer.Categories[categoryId];
        }

        /// <summary>
        /// Looks up a procedure by ID, checking top-level procedures before categories. It returns
        /// null for ID 0 or when no match is found, and it expects the container to be loaded.
        /// </summary>
        public AlarmProcedureBase GetProcedure(int entityId)
        {
            AlarmProcedure response = null;
            if (entityId == 0)
            {
                return null;
            }
            if (m_proceduresContainer.Procedures.ContainsKey(entityId))
            {
                response = m_proceduresContainer.Procedures[entityId];
            }
            else
            {
                foreach (KeyValuePair<int, AlarmProcedureCategory> item in m_proceduresContainer.Categories)
                {
                    AlarmProcedureCategory category = item.Value;
                    if (category.Procedures.ContainsKey(entityId))
                    {
                        response = category.Procedures[entityId];
                        break;
                    }
                }
            }

            return response;
        }

		/// <summary>
		/// Returns -1 while idle; during polling it returns the steps 9, 19, and so on up to 109,
		/// as produced by PollFileUploadStatus.
		/// </summary>
		public int GetProceduresUploadPercentage()
		{
			return m_uploadPercentage;
		}
        #region Synchronize Scenario
        /// <summary>
        /// Synchronize current procedure with server
        /// </summary>
        public void SynchronizeProcedures()
        {
            // Reloads the procedures and then raises DataInitialized(Procedure), so listeners
            // redraw from the reloaded container.
            GetProcedures();
            FireDataInitialized(LoadDataType.Procedure);
        }
        #endregion Synchronize Scenario


        #endregion Procedure

        #region Custom descriptions

        /// <summary>
        /// Unlike most getters here, this returns null rather than an empty list when the service
        /// is missing or fails, and the failure is only logged.
        /// </summary>
        public List<SourceLabel> GetAllSourceLabels()
        {
            List<SourceLabel> result = null;
            try
            {
                IEventManager client = ServiceFactory.GetService(typeof(IEventManager), "BusinessLogicService", NextivaSDKConnector.NextivaSite) as IEventManager;

                if (client != null)
                {
                    result = client.GetAllSourceLabels();
                }
            }
            catch (Exception e)
            {
                m_logger.Error(e);
            }
            return result;
        }

        /// <summary>
        /// Returns the service's answer, or false when the service is missing or throws; the
        /// failure is logged without a message box.
        /// </summary>
        public bool SaveSourceLabels(List<SourceLabel> sourceLabels)
        {
            bool result = false;
            try
            {
                IEventManager client = ServiceFactory.GetService(typeof(IEventManager), "BusinessLogicService", NextivaSDKConnector.NextivaSite) as IEventManager;

                if (client != null)
                {
                    result = client.SaveSourceLabels(sourceLabels);
                }
            }
            catch (Exception e)
            {
                m_logger.Error(e);
            }
            return result;
        }

        #endregion Custom descriptions

        #region Custom Event Type

        public List<EventType> GetCustomEventTypes()
        {
            return GetCustomEventTypes(false);
        }

        /// <summary>
        /// Collects the custom event types by walking two levels of the category tree: the children
        /// of each root category that are marked IsCustom, and within them every type that is not
        /// IsBuiltin. The types in the root categories themselves are not examined. The same walk
        /// rebuilds the ID cache used for renaming and reloading.
        /// </summary>
        public List<EventType> GetCustomEventTypes(bool refresh)
        {
            List<EventType> customEventTypes = new List<EventType>();
            // The cache is replaced before the fetch. If the fetch fails, the loop throws on a
            // null category list and both the returned list and the cache end up empty.
            m_customEventTypesCache = new Dictionary<int, EventType>();
            try
            {
                // The return value is ignored because the loop reads the field that this call
                // refreshes.
                GetEventCategories(refresh);
                foreach (EventCategory item in m_eventCategories)
                {
                    foreach (EventCategory child in item.Children)
                    {
                        if (child.IsCustom)
                        {
                            foreach (EventType eventType in child.EventTypes)
                            {
                                if (!eventType.IsBuiltin)
                                {
                                    customEventTypes.Add(eventType);
                                    // The cache entries are the same objects that are added to the
                                    // returned list.
                                    m_customEventTypesCache[eventType.ID] = eventType;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                m_logger.Error(e);
                System.Windows.Forms.MessageBox.Show(e.Message);
            }
            return customEventTypes;
        }

        // SDK Custom Event
        public List<EventCategory> GetPublicCustomEventCategories()
        {
            List<EventCategory> eventCategoriesList = new List<EventCategory>();
            try
            {
                StringLocalizer localizer = new StringLocalizer();
                string operationalCategoryName = localizer.Localize(@"Syravex.VideoSolutions.EventManager.Localization!UserInterface.EventCategoryNameOperationalSDK");
                string systemHealthCategoryName = localizer.Localize(@"Syravex.VideoSolutions.EventManager.Localization!UserInterface.EventCategoryNameSystemHealthSDK");

                // Categories are loaded only if they are not cached yet; this method never forces
                // a refresh.
                GetEventCategories(false);
                foreach (EventCategory item in m_eventCategories)
                {
                    foreach (EventCategory child in item.Children)
                    {
                        if (child.LocalizedName.Equals(operationalCategoryName) || child.LocalizedName.Equals(systemHealthCategoryName))
                        {
                            eventCategoriesList.Add(child);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                m_logger.Error(e);
                System.Windows.Forms.MessageBox.Show(e.Message);
            }
            return eventCategoriesList;
        }

        /// <summary>
        /// Saves the current custom event type and replaces it with the saved copy. When the server
        /// reports scenarios affected by the change, a warning lists them. EventTypesModified is
        /// raised in the finally block, so listeners hear about failed saves too.
        /// </summary>
        public bool SaveCurrentCustomEventType()
        {
            bool success = false;

            if (this.m_currentCustomEventType != null)
            {
                try
                {
                    IEventManager client = ServiceFactory.GetService(typeof(IEventManager), "BusinessLogicService", NextivaSDKConnector.NextivaSite) as IEventManager;
                    if (client != null)
                    {
                        EventTypeSaveResult result = client.SaveCustomEventType(this.m_currentCustomEventType);
                        // Success needs both a result and its EventType, so a result without a
                        // type leaves the current object unchanged.
                        if (result != null && result.EventType != null)
                        {
                            this.m_currentCustomEventType = result.EventType;
                            success = true;

                            if (result.ScenariosImpacted != null && result.ScenariosImpacted.Length > 0)
                            {
                                string message;
                                // One affected scenario uses the singular message; two or more are
                                // joined with line breaks into the plural message.
                                if (result.ScenariosImpacted.Length == 1)
                                {
                                    message = string.Format(AssemblyStrings.Warning.CustomEventImpactOneScenario, result.ScenariosImpacted[0]);
                                }
                                else
                                {
                                    message = string.Format(AssemblyStrings.Warning.CustomEventImpactManyScenarios, string.Join(Environment.NewLine, result.ScenariosImpacted));
                                }
                                System.Windows.Forms.MessageBox.Show(message, AssemblyStrings.UserInterface.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);                             
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    m_logger.Error(e);
                    System.Windows.Forms.MessageBox.Show(e.Message);
                }
                finally
                {
                    FireEventTypesModified();
                }
            }

            return success;
        }

        /// <summary>
        /// Returns null when no IDs are given, when no client is available, or when the call fails.
        /// </summary>
        public List<Scenario> GetScenariosReferencedInEventTypes(List<int> eventTypeIDs)
        {
            List<Scenario> referencedScenarios = null;
            if (eventTypeIDs != null)
            {
                try
                {
                    IEventManager client = ServiceFactory.GetService(typeof(IEventManager), "BusinessLogicService", NextivaSDKConnector.NextivaSite) as IEventManager;

                    if (client != null)
                    {
                        referencedScenarios = client.GetScenariosReferencedInEventTypes(eventTypeIDs);
                    }
                }
                catch (Exception e)
                {
                    m_logger.Error(e);
                    System.Windows.Forms.MessageBox.Show(e.Message);
                }
            }
            return referencedScenarios;
        }

        /// <summary>
        /// Deletes several custom event types in one call and returns the service's status. Success
        /// is returned when no client is available. The finally block resynchronizes the types and
        /// raises EventTypesModified even after an exception.
        /// </summary>
        public DeleteCustomEventTypeStatus DeleteMultipleCustomEventTypes(List<int> ids)
        {
            DeleteCustomEventTypeStatus status = DeleteCustomEventTypeStatus.Success;
            try
            {
                IEventManager client = ServiceFactory.GetService(typeof(IEventManager), "BusinessLogicService", NextivaSDKConnector.NextivaSite) as IEventManager;
                if (client != null)
                {
                    status = client.DeleteCustomEventTypes(ids);
                }
                // The current selection is cleared whether or not it was among the deleted IDs.
                this.m_currentCustomEventType = null;
            }
            catch (Exception e)
            {
                m_logger.Error(e);
                System.Windows.Forms.MessageBox.Show(e.Message);
            }
            finally
            {
                SynchronizeAllCustomEventTypes();
                FireEventTypesModified();
            }
            return status;
        }

        /// <summary>
        /// Deletes the current custom event type on the server if it has a positive ID; otherwise
        /// it only clears the selection. The resync in the finally block runs only when there was a
        /// current type.
        /// </summary>
        public DeleteCustomEventTypeStatus DeleteCurrentCustomEventType()
        {
            DeleteCustomEventTypeStatus status = DeleteCustomEventTypeStatus.Success;
            if (this.m_currentCustomEventType != null)
            {
                try
                {
                    if (this.m_currentCustomEventType.ID > 0)
                    {
                        IEventManager client = ServiceFactory.GetService(typeof(IEventManager), "BusinessLogicService", NextivaSDKConnector.NextivaSite) as IEventManager;
                        if (client != null)
                        {
                            status = client.DeleteCustomEventTypes(new List<int>() { this.m_currentCustomEventType.ID });
                        }
                    }
                    this.m_currentCustomEventType = null;
                }
                catch (Exception e)
                {
                    m_logger.Error(e);
                    System.Windows.Forms.MessageBox.Show(e.Message);
                }
                finally
                {
                    SynchronizeAllCustomEventTypes();
                    FireEventTypesModified();
                }
            }

            return status;
        }

        /// <summary>
        /// Refreshes the category tree and the custom type cache, drops an unsaved current type,
        /// and rebinds a saved one to its cached copy. A saved ID that is missing from the new
        /// cache keeps the old object, unlike GetScenarios, which clears it.
        /// DataInitialized(CustomEventType) is raised in every case.
        /// </summary>
        public void SynchronizeAllCustomEventTypes()
        {
            try
            {
                IEventManager client = ServiceFactory.GetService(typeof(IEventManager), "BusinessLogicService", NextivaSDKConnector.NextivaSite) as IEventManager;
                if (client != null)
                {
                    GetCustomEventTypes(true);

                    if (this.m_currentCustomEventType != null)
                    {
                        if (this.m_currentCustomEventType.ID <= 0) // Is new
                        {
                            this.m_currentCustomEventType = null;
                        }
                        else if (m_customEventTypesCache.ContainsKey(this.m_currentCustomEventType.ID))
                        {
                            this.m_currentCustomEventType = m_customEventTypesCache[this.m_currentCustomEventType.ID];
                        }
                    }
                }
            }
            catch (Exception e)
            {
                m_logger.Error(e);
            }

            FireDataInitialized(LoadDataType.CustomEventType);       
        }

        /// <summary>
        /// Reloads the current custom event type from the local cache rather than the server, and
        /// deselects unsaved types. An ID missing from the cache makes the indexer throw
        /// KeyNotFoundException, which the catch below logs and shows.
        /// </summary>
        public void ReloadCurrentCustomEventType()
        {
            if (this.m_currentCustomEventType != null)
            {
                try
                {
                    if (this.m_currentCustomEventType.ID > 0)
                    {
                        IEventManager client = ServiceFactory.GetService(typeof(IEventManager), "BusinessLogicService", NextivaSDKConnector.NextivaSite) as IEventManager;
                        if (client != null)
                        {
                            // Can use the cache because since the last loading of event categories there wasn't any removal or adding of event type
                            this.m_currentCustomEventType = m_customEventTypesCache[this.m_currentCustomEventType.ID];
                        }
                    }
                    else
                    {
                        this.m_currentCustomEventType = null;
                    }
                }
                catch (Exception e)
                {
                    m_logger.Error(e);
                    System.Windows.Forms.MessageBox.Show(e.Message);
                }
            }
        }

        /// <summary>
        /// Returns a new two-item list on each call, so callers can change their copy without
        /// affecting later calls.
        /// </summary>
        public List<EventSourceTypeIDs> GetEventSourcesForCustomEvent()
        {
            return new List<EventSourceTypeIDs>(){ EventSourceTypeIDs.ApplicationSDK,EventSourceTypeIDs.Alarm};
        }
	
        /// <summary>
        /// Applies the same case-insensitive, self-excluding name check as CanRenameScenario, but
        /// against the custom event type cache.
        /// </summary>
        public bool CanRenameCustomEventType(string newName, int idToExclude)
        {
            if (m_customEventTypesCache != null)
            {
                foreach (KeyValuePair<int, EventType> item in m_customEventTypesCache)
                {
                    if (item.Key != idToExclude && item.Value.Name.ToLowerInvariant() == newName.ToLowerInvariant())
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        #endregion Custom Event Type

        #region Load Tree

        /// <summary>
        /// Rebuilds the children of the root created in the constructor. The Scenario, source-label
        /// and custom-event nodes are added only when the user holds some EventManager
        /// administration permission; otherwise the root stays empty.
        /// </summary>
        private void LoadTree()
		{			
			DataNode dataNode = GetTree(EVENTMANAGER_TREE);
            // Clearing first keeps repeated Initialize calls from adding the same nodes twice.
            dataNode.Clear();

            if (NextivaSDKConnector.AdministrationPermissions.HasAnyPermission(AdministrationPermission.EventManager))
            {
                DataNode scenariosNode = new DataNode();
                scenariosNode.NodeName = EVENTMANAGER_SCENARIO;
                scenariosNode.NodeID = EVENTMANAGER_SCENARIO_ID;
                dataNode.AddChild(scenariosNode);

                DataNode descriptionNode = new DataNode();
                descriptionNode.NodeName = EVENTMANAGER_SOURCELABELS;
                descriptionNode.NodeID = EVENTMANAGER_SOURCELABELS_ID;
                dataNode.AddChild(descriptionNode);

                DataNode customeventNode = new DataNode();
                customeventNode.NodeName = EVENTMANAGER_CUSTOMEVENTS;
                customeventNode.NodeID = EVENTMANAGER_CUSTOMEVENTS_ID;
                dataNode.AddChild(customeventNode);
            }
		}
		#endregion Load Tree

		#region Util

        /// <summary>
        /// Tells listeners which data set changed, and for upload notifications whether an upload
        /// is still running.
        /// </summary>
        public class EventManagerDataEventArgs : EventArgs
		{
			#region Class members
			private LoadDataType m_dataType;
			private bool m_isUploading;
			#endregion Class members

			#region Constructor
			/// <summary>
			/// This constructor leaves Uploading false.
			/// </summary>
			public EventManagerDataEventArgs(LoadDataType dataType)
			{
				m_dataType = dataType;
			}

			public EventManagerDataEventArgs(LoadDataType dataType, bool isUploading)
			{
				m_dataType = dataType;
				m_isUploading = isUploading;
			}
			#endregion Constructor

			#region Properties
			public LoadDataType DataType
			{
				get
				{
					return m_dataType;
				}
			}

			public bool Uploading
			{
				get
				{
					return m_isUploading;
				}
			}
			#endregion Properties
		}

		/// <summary>
		/// Tells handlers which part of the data was reloaded; PollFileUploadStatus uses
		/// ProcedureAttachment for upload progress.
		/// </summary>
		public enum LoadDataType
		{
			Tree,
			Scenario,
			Procedure,
			ProcedureAttachment,
            CustomEventType,
		}

        /// <summary>
        /// Scenarios and AreActive are what SaveCurrentMultipleScenarioSelection sends to the
        /// server.
        /// </summary>
        public class MultipleScenarioSelection
        {
            public List<Scenario> Scenarios = new List<Scenario>();
            public bool AreActive;
            public bool AreActiveAndInactive;
        }
        

		public delegate void DataInitializedEventHandler(object sender, EventManagerDataEventArgs e);
		public delegate void FileUploadStatusChangeEventHandler(object sender, EventManagerDataEventArgs e);
        public delegate void ScenariosModifiedEventHandler();
		public delegate void EntityChangedEventHandler(object entity);
        public delegate void EventTypesModifiedEventHandler(object sender);

        /// <summary>
        /// Raised by FireDataInitialized after the tree, scenarios, procedures or custom event
        /// types are loaded or synchronized.
        /// </summary>
        public event DataInitializedEventHandler DataInitialized;
        public event EntityChangedEventHandler EntityChanged;
		public event FileUploadStatusChangeEventHandler FileUploadStatusChange;
		public event EventTypesModifiedEventHandler EventTypesModified;
        public event ScenariosModifiedEventHandler ScenariosModified;

        /// <summary>
        /// Invokes the DataInitialized handlers and logs any exception. If one handler throws, the
        /// handlers after it in the multicast list are not called.
        /// </summary>
        private void FireDataInitialized(LoadDataType type)
		{
			if (DataInitialized != null)
			{
				try
				{
					DataInitialized(this, new EventManagerDataEventArgs(type));
				}
				catch (Exception exception)
				{
					m_logger.Error(string.Format("Cannot complete notification of data change ({0}) in EventManager manager.", type), exception);
				}
			}
		}

        /// <summary>
        /// Raised after scenarios are saved or deleted; a throwing handler is logged and stops the
        /// handlers after it.
        /// </summary>
        private void FireScenariosModified()
        {
            if (ScenariosModified != null)
            {
                try
                {
                    ScenariosModified();
                }
                catch (Exception exception)
                {
                    // The exception message fills the {0} placeholder.
                    m_logger.Error(string.Format("Cannot complete notification of Scenarios Modified ({0}) in EventManager manager.", exception.Message), exception);
                }
            }
        }

        /// <summary>
        /// Raised after custom event types are saved or deleted, including failed attempts, because
        /// the callers raise it in finally blocks.
        /// </summary>
        private void FireEventTypesModified()
        {
            if (EventTypesModified != null)
            {
                try
                {
                    EventTypesModified(this);
                }
                catch (Exception exception)
                {
                    // The exception message fills the {0} placeholder.
                    m_logger.Error(string.Format("Cannot complete notification of EVent Types Modified ({0}) in EventManager manager.", exception.Message), exception);
                }
            }
        }

		/// <summary>
		/// Carries the ProcedureAttachment type and the uploading flag to handlers, logging any
		/// handler exception.
		/// </summary>
		private void FireFileUploadStatusChange(LoadDataType type, bool isUploading)
		{
			if (FileUploadStatusChange != null)
			{
				try
				{
					FileUploadStatusChange(this, new EventManagerDataEventArgs(type, isUploading));
				}
				catch (Exception exception)
				{
					m_logger.Error(string.Format("Cannot complete notification of procedure attachment upload in EventManager manager."), exception);
				}
			}
		}

        /// <summary>
        /// The entity is passed to handlers as it is, and its ToString output fills the log message
        /// if a handler throws.
        /// </summary>
        private void FireEntityChanged(object entity)
		{
			if (EntityChanged != null)
			{
				try
				{
					EntityChanged(entity);
				}
				catch (Exception exception)
				{
					m_logger.Error(string.Format("Cannot complete notification of entity change ({0}) in EventManager manager.", entity), exception);
				}
			}
		}

		/// <summary>
		/// A timer callback that moves the upload percentage forward in steps of 10 and ends when
		/// the value reaches 100. Starting from -1, the ticks give 9, 19, up to 109, and the next
		/// tick resets the value to -1 and raises FileUploadStatusChange with false. At 100 ms per
		/// tick this takes twelve ticks.
		/// </summary>
		public void PollFileUploadStatus(object state)
		{
			// The timer is stopped at once so that no further tick can start before this one
			// decides whether to schedule the next.
			m_uploadTimer.Change(Timeout.Infinite, Timeout.Infinite);

			if (m_uploadPercentage >= 100)
			{
				m_uploadPercentage = -1;
				FireFileUploadStatusChange(LoadDataType.ProcedureAttachment, false);
			}
			else
			{
				m_uploadPercentage += 10;
				// Rearms the timer only while the count is below 100, so polling stops on its own
				// after completion.
				m_uploadTimer.Change(100, 100);
			}
		}
		#endregion Util
	}
}
