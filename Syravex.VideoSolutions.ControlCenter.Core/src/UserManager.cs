/*
 * Keeps in-memory caches of security groups, users, keyboards, workstations, recipient groups,
 * privilege trees, sites, alarm responses and alarm monitor groups, and offers lookups, creation,
 * membership changes, saves and deletes on top of them. Initialize clears the caches and starts
 * LoadData on a background thread; LoadData obtains the SDK managers, fills a temporary
 * AlarmDataProvider from SDK managers and business-logic services, then assigns every cache in one
 * block under m_lock and raises DataLoadedEvent. The Reload methods refresh a subset the same way,
 * but only while no load thread is running. Edits call the back end first, then update the cache
 * and raise EntityCreated, EntityChanged or EntityDeleted, so listeners only hear about changes
 * the back end accepted.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Collections;
using System.Configuration;
using System.Xml;
using System.Windows;
using System.IO;

using Syravex.VideoSolutions;
using Syravex.VideoSolutions.Resources;
using Syravex.VideoSolutions.Business.Common;
using Syravex.VideoSolutions.Business.Extended.Client;
using Syravex.VideoSolutions.Business.Extended.Client.Interfaces;
using Syravex.VideoSolutions.Business.Services.Common;
using IMonitor = Syravex.VideoSolutions.Business.Services.Common.IMonitor;
using Syravex.VideoSolutions.Enterprise.Services.Common;
using Syravex.VideoSolutions.Services.Common;
using Syravex.VideoSolutions.Collections;
using Syravex.VideoSolutions.ControlCenter.UI.Framework.Common;
using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.VideoSolutions.ControlCenter.DataAccesslayer;
using Syravex.VideoSolutions.ControlCenter.Workspaces;
using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.VideoSolutions.Security.ACL;
using Syravex.VideoSolutions.VirtualMatrix.Services;
using Syravex.VideoSolutions.Adaptors.Services.Vsip.Common;
using AssemblyStrings = Syravex.VideoSolutions.ControlCenter.Workspaces.AssemblyStrings;

namespace Syravex.VideoSolutions.ControlCenter.Core
{
	/// <summary>
	/// Reached through the lazily created Instance, though the constructor is public. Entities
	/// created here get Manager set to this object, which GetGroups and GetMembers later use.
	/// </summary>
	public class UserManager : ISubject
	{
		/// <summary>
		/// Handler signatures for the events below; the entity events carry whichever group, user,
		/// keyboard, workstation or recipient group was affected.
		/// </summary>
		public delegate void OnEntityCreated(HierarchicalEntity entity);
		public delegate void OnEntityChanged(HierarchicalEntity entity);
		public delegate void OnEntityDeleted(HierarchicalEntity entity);
		public delegate void OnDataLoaded(bool success);
		public delegate void OnIntelliStreamTreeChangedEvent(string treeName);
		public delegate void OnRemoteConnectionsTotalBwChangedEvent(int totalBandwidth);
		public delegate void OnMultiSiteDataChangedEvent();

		/// <summary>
		/// Raised after LoadData and after each Reload method; false means a required collection
		/// failed. When LoadData runs through Initialize, handlers run on the loading thread, and
		/// during the Reload methods they run while m_lock is held.
		/// </summary>
		public event OnDataLoaded DataLoadedEvent;
		public event OnEntityCreated EntityCreatedEvent;
		public event OnEntityChanged EntityChangedEvent;
		public event OnEntityDeleted EntityDeletedEvent;
		public event OnIntelliStreamTreeChangedEvent IntelliStreamTreeChangedEvent;
		/// <summary>
		/// Relays the event of ClientSdkRemoteConnectionsManager, to which the constructor
		/// subscribes FireRemoteConnectionsTotalBwChanged.
		/// </summary>
		public event OnRemoteConnectionsTotalBwChangedEvent RemoteConnectionsTotalBwChangedEvent;
		public event OnMultiSiteDataChangedEvent MultiSiteDataChangedEvent;

		private static IExtendedLog m_logger = GlobalLogManager.GetClassLogger();

		/// <summary>
		/// SDK managers stay null until the first LoadData calls InitializeSdkManagers;
		/// ReloadKeyboards and the Generate methods test some of them for null before use.
		/// </summary>
		private IExSecurityGroupManager m_sdkGroupManager;
		private IExKeyboardManager m_sdkKeyboardManager;
		private IExUserManager m_sdkUserManager;
		private IExPrivilegeManager m_sdkPrivilegeManager;
		private IPrivilegeManager m_sdkBasePrivilegeManager;
		private IExExternalGroupManager m_sdkExternalGroupManager;

		/// <summary>
		/// Static, so every UserManager shares them; each constructor call looks them up again and
		/// overwrites them, and a lookup that fails leaves the previous value.
		/// </summary>
		private static IDirectoryService m_directoryService = null;
		private static ISiteManagement m_siteManagement = null;
		private static IEventManager m_eventManagerService = null;

		private static UserManager m_instance = null;
		/// <summary>
		/// Creates the instance on first access; the constructor already performs the three service
		/// lookups.
		/// </summary>
		public static UserManager Instance
		{
			get
			{
				if (m_instance == null)
				{
					m_instance = new UserManager();
				}

				return m_instance;
			}
		}

		/// <summary>
		/// Both bounds are read live from ClientSdkRemoteConnectionsManager on every access,
		/// nothing is cached here.
		/// </summary>
		public int MinGroupBandwidth
		{
			get { return ClientSdkRemoteConnectionsManager.Instance.AbsoluteMinimumGroupRemoteBandwidth; }
		}

		public int MaxGroupBandwidth
		{
			get { return ClientSdkRemoteConnectionsManager.Instance.AbsoluteMaximumGroupRemoteBandwidth; }
		}

		/// <summary>
		/// Cache key of the one unsaved recipient group that GenerateRecipientGroup puts into
		/// m_recipientGroupsCache; -1 until one is generated. CancelChanges and the next
		/// GenerateRecipientGroup remove that entry.
		/// </summary>
		private int m_temporaryRecipientGroupId = -1;

		/// <summary>
		/// Default limits; InitializeSystemLimits overwrites each one only when the settings
		/// service returns a value for it.
		/// </summary>
		private int m_maxGroups = 200;

		private int m_maxUsers = 1000;

		private int m_maxWorkstations = 200;
		private int m_maxRecipientGroups = 300;
		private int m_maxFiltersPerRecipientGroup = 20;

		/// <summary>
		/// Raw user collection from the last LoadData, kept so GetLoggedMemeber can match logins
		/// against the SDK objects.
		/// </summary>
		private DataObjectCollection sdkUsers;

		/// <summary>
		/// False from Initialize until LoadData finishes its locked block; GetKeyboardGroups uses
		/// it to decide whether to load synchronously.
		/// </summary>
		private bool m_dataAvailable = false;
		/// <summary>
		/// Keyboards, users and groups are keyed by the entity Id string (the SDK resource ID);
		/// workstations and recipient groups by integer ids; sites by Guid.
		/// </summary>
		private Dictionary<string, KeyboardSecurityEntity> m_keyboardsCache = null;
		private Dictionary<string, UserSecurityEntity> m_usersCache = null;
		private Dictionary<string, GroupSecurityEntity> m_groupsCache = null;
		private Dictionary<int, WorkstationEntity> m_workstationsCache = null;
		/// <summary>
		/// Privilege trees rooted at Privilege.Root, one child per top-level SDK privilege; users
		/// and groups share the first tree, keyboards use the second.
		/// </summary>
		private Node<Privilege> m_userOrGroupPrivilegesCache = null;
		private Node<Privilege> m_keyboardPrivilegesCache = null;
		private Dictionary<int, RecipientGroupEntity> m_recipientGroupsCache = null;
		private Dictionary<int, NextivaAlarmResponse> m_alarmScenariosCache = null;
		private Dictionary<Guid, NextivaSite> m_sitesCache = null;
		private Dictionary<int, VMAlarmMonitorGroup> m_monitorGroupsCache = null;
		private SecurityComponentsFactory m_securityComponentsFactory = null;

		/// <summary>
		/// Guards the replacement of the caches and the lookups; Monitor is reentrant, so methods
		/// holding it may call other methods that lock it again.
		/// </summary>
		private object m_lock = new object();
		/// <summary>
		/// Thread started by Initialize; LoadData sets it back to null when it ends, and the Reload
		/// methods do nothing while it is non-null and not stopped.
		/// </summary>
		private Thread m_dataLoading;

		/// <summary>
		/// Filled on first LoadedMember access; it stays null, and is looked up again next time,
		/// while no match is found.
		/// </summary>
		private UserSecurityEntity m_LoggedMember;

		/// <summary>
		/// The constructor.
		/// </summary>
		public UserManager()
		{
			// A failed service lookup is published and leaves the static field as it was, so later
			// calls through a null service throw and are caught by those callers.
			StdFormatter.MethodEnter("UserManager ctr.", null);

			FindDirectoryService();
			FindSiteManagementService();
			FindEventService();

			ClientSdkRemoteConnectionsManager.Instance.RemoteConnectionsTotalBwChangedEvent += FireRemoteConnectionsTotalBwChanged;

			StdFormatter.MethodLeave("UserManager ctr.", null);
		}

		public void Initialize()
		{
			StdFormatter.MethodEnter("UserManager.Initialize", null);
			bool lockTaken = false;

			// A new load starts only when none exists or the previous thread has stopped;
			// otherwise the request is only logged.
			if (m_dataLoading == null || m_dataLoading.ThreadState == ThreadState.Stopped)
			{
				try
				{
					Monitor.Enter(m_lock, ref lockTaken);

					// Limits are read before the caches are cleared so IsMax checks use the latest
					// maxima once data arrives.
					InitializeSystemLimits();

					m_dataLoading = new Thread(LoadData);
					m_dataLoading.Name = "Load Groups and Members";
					m_dataLoading.IsBackground = true;
					// Clearing under the lock makes readers see null caches and IsDataAvailable
					// false until the new load swaps its results in.
					m_dataAvailable = false;
					m_keyboardsCache = null;
					m_usersCache = null;
					m_groupsCache = null;
					m_workstationsCache = null;
					m_recipientGroupsCache = null;
					m_alarmScenariosCache = null;
					m_sitesCache = null;
					m_monitorGroupsCache = null;
					m_userOrGroupPrivilegesCache = null;
					m_keyboardPrivilegesCache = null;

					// The thread starts while this method still holds m_lock, so LoadData blocks
					// at its own Monitor.Enter until the finally below releases it.
					m_dataLoading.Start();
				}
				finally
				{
					if (lockTaken) { Monitor.Exit(m_lock); }
				}
			}
			else
			{
				m_logger.Info("A request for Initializing the UserManager was made while another one is ongoing; ignored.");
			}

			StdFormatter.MethodLeave("UserManager.Initialize", null);
		}

		public void ReloadKeyboards()
		{
			StdFormatter.MethodEnter("UserManager.ReloadKeyboards", null);

			// Needs a keyboard manager from an earlier LoadData; before the first load it only
			// logs.
			if (m_sdkKeyboardManager != null && (m_dataLoading == null || m_dataLoading.ThreadState == ThreadState.Stopped))
			{
				Dictionary<string, KeyboardSecurityEntity> keyboards;
				DataObjectCollection sdkKeyboards;
				bool dataLoadOk;
				bool lockTaken = false;
				try
				{
					Monitor.Enter(m_lock, ref lockTaken);

					keyboards = new Dictionary<string, KeyboardSecurityEntity>();
					// Loads into a fresh dictionary, which then replaces the cache whether or not
					// loading worked, so a failure leaves an empty or partial cache rather than
					// the old one.
					sdkKeyboards = this.LoadKeyboards(ref keyboards);

					dataLoadOk = (sdkKeyboards != null);
					if (!dataLoadOk)
					{
						m_logger.Error("User manager could not properly load keyboards.");
					}

					m_keyboardsCache = keyboards;
					// Fired while m_lock is held; handlers on this thread can still call locked
					// lookups because the lock is reentrant.
					FireDataLoadedEvent(dataLoadOk);
				}
				finally
				{
					if (lockTaken) { Monitor.Exit(m_lock); }
				}
			}
			else
			{
				m_logger.Info("A request for Initializing the UserManager was made while another one is ongoing; ignored.");
			}

			StdFormatter.MethodLeave("UserManager.ReloadKeyboards", null);
		}

		public void ReloadMonitorGroups()
		{
			StdFormatter.MethodEnter("UserManager.ReloadMonitorGroups", null);

			if (m_dataLoading == null || m_dataLoading.ThreadState == ThreadState.Stopped)
			{
				bool lockTaken = false;
				try
				{
					Monitor.Enter(m_lock, ref lockTaken);

					// The provider carries the current caches because RecipientGroupEntity
					// receives it when built; monitor groups are loaded first so the recipient
					// groups get the fresh ones.
					AlarmDataProvider dataProvider = new AlarmDataProvider();
					Dictionary<int, RecipientGroupEntity> recipientGroups = new Dictionary<int, RecipientGroupEntity>();

					dataProvider.AllUsers = m_usersCache;
					dataProvider.AllSecurityGroups = m_groupsCache;
					dataProvider.AllWorkstations = m_workstationsCache;
					dataProvider.AllAlarmScenarios = m_alarmScenariosCache;
					dataProvider.AllSites = m_sitesCache;

					LoadAlarmMonitorGroups(ref dataProvider.AllAlarmMonitorGroups);
					// LoadRecipientGroups has no catch of its own; a service exception leaves
					// through the finally, which releases the lock, and both caches keep their old
					// values.
					LoadRecipientGroups(ref recipientGroups, dataProvider);

					bool dataLoaded = dataProvider.AllAlarmMonitorGroups != null;

					if (!dataLoaded)
					{
						m_logger.Error("User manager could not properly load monitor groups.");
					}

					// Both caches are replaced together so recipient groups never point at a
					// monitor-group cache older than the one they were built from.
					m_monitorGroupsCache = dataProvider.AllAlarmMonitorGroups;
					m_recipientGroupsCache = recipientGroups;

					FireDataLoadedEvent(dataLoaded);
				}
				finally
				{
					if (lockTaken) { Monitor.Exit(m_lock); }
				}
			}
			else
			{
				m_logger.Info("A request for Initializing the UserManager was made while another one is ongoing; ignored.");
			}

			StdFormatter.MethodLeave("UserManager.ReloadMonitorGroups", null);
		}

		public void ReloadRecipientGroups()
		{
			StdFormatter.MethodEnter("UserManager.ReloadRecipientGroups", null);

			if (m_dataLoading == null || m_dataLoading.ThreadState == ThreadState.Stopped)
			{
				bool lockTaken = false;
				try
				{
					Monitor.Enter(m_lock, ref lockTaken);

					// Same as ReloadMonitorGroups, except the monitor groups come from the
					// existing cache instead of being fetched again.
					AlarmDataProvider dataProvider = new AlarmDataProvider();
					Dictionary<int, RecipientGroupEntity> recipientGroups = new Dictionary<int, RecipientGroupEntity>();

					dataProvider.AllUsers = m_usersCache;
					dataProvider.AllSecurityGroups = m_groupsCache;
					dataProvider.AllWorkstations = m_workstationsCache;
					dataProvider.AllAlarmScenarios = m_alarmScenariosCache;
					dataProvider.AllSites = m_sitesCache;
					dataProvider.AllAlarmMonitorGroups = m_monitorGroupsCache;

					LoadRecipientGroups(ref recipientGroups, dataProvider);

					m_recipientGroupsCache = recipientGroups;
					// Always reports success; an exception from LoadRecipientGroups skips this
					// call and leaves the method.
					FireDataLoadedEvent(true);
				}
				finally
				{
					if (lockTaken) { Monitor.Exit(m_lock); }
				}
			}
			else
			{
				m_logger.Info("A request for Initializing the UserManager was made while another one is ongoing; ignored.");
			}
			StdFormatter.MethodLeave("UserManager.ReloadRecipientGroups", null);
		}

		public void ReloadSelectedGroup(GroupSecurityEntity group)
		{
			// Does not fetch anything; raising EntityChanged is what makes listeners refresh their
			// view of the group.
			FireEntityChanged(group);
		}

		private void ReloadGroup(GroupSecurityEntity group)
		{
			// Fetches the group's current server state by resource ID; when the SDK returns null
			// the entity is left untouched.
			IExSecurityGroup newSDKGroup = m_sdkGroupManager.GetSecurityGroupByResourceID(group.Id);
			if (newSDKGroup != null)
			{
				// Reset runs before the new SDK object is attached, so the entity's local state is
				// discarded and then rebuilt on the server copy.
				group.Reset();
				group.SDKGroup = newSDKGroup;
			}
		}

		public void OnIntelliStreamTreeChanged(string treeName)
		{
			FireIntelliStreamTreeChanged(treeName);
		}

		public void OnMultiSiteDataChanged(Object entity)
		{
			// The entity argument is not passed on; the event has no parameters.
			FireMultiSiteDataChanged();
		}

		public int RemoteConnectionsTotalBandwidth
		{
			// Reads the absolute maximum total remote bandwidth from
			// ClientSdkRemoteConnectionsManager on every access.
			get { return ClientSdkRemoteConnectionsManager.Instance.AbsoluteMaximumTotalRemoteBandwidth; }
		}

		private DataObjectCollection LoadGroups(ref Dictionary<string, GroupSecurityEntity> groups)
		{
			// Fills the caller's dictionary and returns the raw SDK collection, or null when the
			// SDK call throws; LoadData treats null as a failed load.
			DataObjectCollection sdkGroups = null;

			try
			{
				// Retrieves all Nextiva with all Internal and External groups the current user have permissions to see
				// Notice that the ClientSDK return the user's credentials. If the user doesn't have access to some SITEs
				// they will *NEVER* be in the cache
				sdkGroups = m_sdkGroupManager.GetAllSecurityGroups();

				// Lets loop throw the GROUPs.
				if (sdkGroups != null)
				{
					foreach (IExSecurityGroup sdkGroup in sdkGroups)
					{
						GroupSecurityEntity group = new GroupSecurityEntity(sdkGroup);
						group.Manager = this;
						group.Persisted = true;
						// Add throws on a duplicate Id; the catch below publishes it and the
						// non-null collection is still returned, so the caller sees success with a
						// partial dictionary.
						groups.Add(group.Id, group);
					}

					m_logger.Info(string.Format("Loaded {0} groups from Client SDK", sdkGroups.Count));
				}
			}
			catch (Exception e)
			{
				UIExceptionManager.PublishNow(this, e);
			}

			return sdkGroups;
		}

		private DataObjectCollection LoadUsers(ref Dictionary<string, UserSecurityEntity> users)
		{
			// Local variable that shadows the sdkUsers field; LoadData assigns the returned
			// collection to the field.
			DataObjectCollection sdkUsers = null;

			try
			{
				// Retrieves all Nextiva with all their associated with roles USERs the current user have permissions to see
				// Notice that the ClientSDK return the user's credentials. If the user doesn't have access to some SITEs
				// they will *NEVER* be in the cache
				sdkUsers = m_sdkUserManager.GetAllUsers();

				// Lets loop throw the USERs.
				if (sdkUsers != null)
				{
					foreach (IExUser sdkUser in sdkUsers)
					{
						UserSecurityEntity user = new UserSecurityEntity(sdkUser);
						user.Manager = this;
						user.Persisted = true;
						// Same duplicate-Id rule as LoadGroups: an Add failure is published and
						// the partial dictionary is kept.
						users.Add(user.Id, user);
					}

					m_logger.Info(string.Format("Loaded {0} users from Client SDK", sdkUsers.Count));
				}
			}
			catch (Exception e)
			{
				UIExceptionManager.PublishNow(this, e);
			}

			return sdkUsers;
		}

		private DataObjectCollection LoadKeyboards(ref Dictionary<string, KeyboardSecurityEntity> keyboards)
		{
			// Keyboards follow the same pattern as groups and users; ReloadKeyboards and LoadData
			// both judge success by this return value being non-null.
			DataObjectCollection sdkKeyboards = null;

			try
			{
				// Retrieves all keyboards the current user have permissions to see
				// Notice that the ClientSDK return the user's credentials. If the user doesn't have access to some SITEs
				// they will *NEVER* be in the cache
				sdkKeyboards = m_sdkKeyboardManager.GetAllKeyboards();

				// Lets loop throw the KEYBOARDs.
				if (sdkKeyboards != null)
				{
					foreach (IExKeyboard sdkKeyboard in sdkKeyboards)
					{
						KeyboardSecurityEntity keyboard = new KeyboardSecurityEntity(sdkKeyboard);
						keyboard.Manager = this;
						keyboard.Persisted = true;
						keyboards.Add(keyboard.Id, keyboard);
					}

					m_logger.Info(string.Format("Loaded {0} keyboards from Client SDK", sdkKeyboards.Count));
				}
			}
			catch (Exception e)
			{
				UIExceptionManager.PublishNow(this, e);
			}

			return sdkKeyboards;
		}

		private Node<Privilege> LoadPrivileges(Type entityType)
		{
			Node<Privilege> privileges = null;

			try
			{
				// Any type other than KeyboardSecurityEntity, including groups and users, asks the
				// privilege manager with the enum's zero value.
				SecurityObjectTypes securityObjectType = 0;

				if (entityType.Equals(typeof(KeyboardSecurityEntity)))
				{
					securityObjectType = SecurityObjectTypes.Keyboard;
				}

				List<Node<ExPrivilegeWrapper>> privilegesWrappers = m_sdkPrivilegeManager.GetPossiblePrivileges(securityObjectType);

				if (privilegesWrappers != null)
				{
					// The root exists as soon as the SDK answers, so an exception thrown while
					// building a subtree returns a non-null but partial tree.
					privileges = new Node<Privilege>(Privilege.Root);
					int count = 0;
					foreach (Node<ExPrivilegeWrapper> privilegesWrapper in privilegesWrappers)
					{
						// Top-level subtrees start with isParentComponent false; only a
						// ComponentGroup node turns the flag on for its subtree.
						Node<Privilege> tempPrivilege = BuildTree(privilegesWrapper, false);
						privileges.Children.Add(tempPrivilege);
						// The logged total adds each top-level node's Count, not the number of
						// child nodes added here.
						count += privilegesWrapper.Count;
					}

					m_logger.Info(string.Format("Loaded {0} privileges from Client SDK for '{1}'", count, entityType));
				}
			}
			catch (Exception e)
			{
				UIExceptionManager.PublishNow(this, e);
			}

			return privileges;
		}

		private void LoadWorkstations(ref Dictionary<int, WorkstationEntity> workstations)
		{
			// Clears the dictionary it is given and has no catch, so service errors reach the
			// caller; LoadData wraps this call in its own try.
			workstations.Clear();

			List<WorkstationData> data = m_eventManagerService.GetAllWorkstations();
			if (data != null)
			{
				foreach (WorkstationData dataItem in data)
				{
					WorkstationEntity item = new WorkstationEntity(dataItem);
					item.Manager = this;
					item.Persisted = true;
					// Keyed by UniqueId; a duplicate throws out of the method and leaves the
					// dictionary partly filled.
					workstations.Add(item.UniqueId, item);
				}

				m_logger.Info(string.Format("Loaded {0} workstation(s) from Event Manager service.", workstations.Count));
			}
		}

		private void LoadRecipientGroups(ref Dictionary<int, RecipientGroupEntity> recipientGroups, IAlarmDataProvider dataProvider)
		{
			recipientGroups.Clear();

			List<RecipientGroupData> data = null;

			data = m_eventManagerService.GetAllRecipientGroups();

			if (data != null)
			{
				foreach (RecipientGroupData dataItem in data)
				{
					// Each entity receives the provider with the other caches, which is why
					// LoadData builds recipient groups only after everything else.
					RecipientGroupEntity item = new RecipientGroupEntity(dataItem, dataProvider);
					item.Manager = this;
					item.Persisted = true;
					recipientGroups.Add(dataItem.Id, item);
				}

				m_logger.Info(string.Format("Loaded {0} recipient group(s) from Event Manager service.", recipientGroups.Count));
			}
		}

		private void LoadSites(ref Dictionary<Guid, NextivaSite> sites)
		{
			// A new dictionary is assigned before the try, so the caller always gets a non-null
			// dictionary, empty or partial on failure.
			sites = new Dictionary<Guid, NextivaSite>();

			try
			{
				// If the service cannot be cast to IBusinessLogic, bl is null and the resulting
				// exception is caught and logged below.
				IBusinessLogic bl = ServiceFactory.GetService(typeof(IBusinessLogic), "BusinessLogicService", NextivaSDKConnector.NextivaSite) as IBusinessLogic;
				List<SiteInfo> allSites = bl.GetAllSites();
				foreach (SiteInfo item in allSites)
				{
					NextivaSite siteItem = new NextivaSite(item.Guid, item.Name);
					sites.Add(siteItem.Guid, siteItem);
				}

				m_logger.Info(string.Format("Loaded {0} site(s) from Business Logic service.", sites.Count));
			}
			catch (Exception ex)
			{
				m_logger.Error("Cannot load all the Sites from DB.", ex);
			}
		}

		private void LoadAlarmResponses(ref Dictionary<int, NextivaAlarmResponse> alarms)
		{
			// Same pattern as LoadSites: the by-ref dictionary is always replaced, so
			// GetAllAlarmScenarios(true) never leaves the cache null.
			alarms = new Dictionary<int, NextivaAlarmResponse>();

			try
			{
				List<AlarmResponse> scenarios = m_eventManagerService.GetAllAlarmResponseNames();
				foreach (AlarmResponse scenario in scenarios)
				{
					// Each response is keyed by its BaseResponse ID; a repeated ID throws from Add
					// and ends the loop at the catch.
					NextivaAlarmResponse alarm = new NextivaAlarmResponse(((BaseResponse)scenario).ID.Value, scenario.Name, false);

					alarms.Add(alarm.Id, alarm);
				}

				m_logger.Info(string.Format("Loaded {0} alarm name(s) from Business Logic (EventManager) service.", alarms.Count));
			}
			catch (Exception ex)
			{
				m_logger.Error("Cannot load all the Alarm Responses from DB.", ex);
			}
		}

		/// <summary>
		/// Loads the alarm monitor groups from the Business Logic (Monitor) service.
		/// </summary>
		/// <param name="monitorGroups"></param>
		public void LoadAlarmMonitorGroups(ref Dictionary<int, VMAlarmMonitorGroup> monitorGroups)
		{
			// Always replaced before the try, so callers receive a non-null dictionary even when
			// the Monitor service fails.
			monitorGroups = new Dictionary<int, VMAlarmMonitorGroup>();

			try
			{
				IMonitor m = ServiceFactory.GetService(typeof(IMonitor), "BusinessLogicService", NextivaSDKConnector.NextivaSite) as IMonitor;

				foreach (VMAlarmMonitorGroup monitor in m.GetAlarmMonitorGroups())
				{
					monitorGroups.Add(monitor.Id, monitor);
				}

				m_logger.Info(string.Format("Loaded {0} alarm monitor group(s) from Business Logic (Monitor) service.", monitorGroups.Count));
			}
			catch (Exception ex)
			{
				m_logger.Error("Cannot load all the Alarm Monitor Groups from DB.", ex);
			}
		}

		/// <summary>
		/// Loads the groups, members, privileges, workstations, alarm data and sites into the caches.
		/// </summary>
		public void LoadData()
		{
			m_logger.Debug(StdFormatter.MethodEnter("UserManager.LoadData", null));

			bool success = false;
			bool lockTaken = false;

			try
			{
				try
				{
					// When started by Initialize, this waits until Initialize releases m_lock,
					// which it does right after starting the thread.
					Monitor.Enter(m_lock, ref lockTaken);

					// SDK managers are obtained on the first load only; a load whose group manager
					// lookup failed tries again next time.
					InitializeSdkManagers();

					// Collects the partial results; only after all loaders finish are they copied
					// into the caches, so a failure halfway never leaves mixed old and new data.
					AlarmDataProvider dataProvider = new AlarmDataProvider();

					// The field is set here and also read by GetLoggedMemeber, which calls
					// LoadData itself when it is null.
					sdkUsers = LoadUsers(ref dataProvider.AllUsers);

					Dictionary<string, KeyboardSecurityEntity> keyboards = new Dictionary<string, KeyboardSecurityEntity>();
					DataObjectCollection sdkKeyboards = LoadKeyboards(ref keyboards);

					DataObjectCollection sdkGroups = LoadGroups(ref dataProvider.AllSecurityGroups);
					Node<Privilege> groupPrivileges = LoadPrivileges(typeof(GroupSecurityEntity));
					Node<Privilege> keyboardPrivileges = LoadPrivileges(typeof(KeyboardSecurityEntity));
					// Workstations and recipient groups have no catch in their loaders, so each
					// gets its own here; the other loaders catch internally.
					try
					{
						LoadWorkstations(ref dataProvider.AllWorkstations);
					}
					catch (Exception ex)
					{
						m_logger.Error("Cannot load all the Workstations.", ex);
					}
					LoadAlarmResponses(ref dataProvider.AllAlarmScenarios);
					LoadSites(ref dataProvider.AllSites);
					LoadAlarmMonitorGroups(ref dataProvider.AllAlarmMonitorGroups);

					Dictionary<int, RecipientGroupEntity> recipientGroups = new Dictionary<int, RecipientGroupEntity>();
					try
					{
						// Runs after workstations, alarm responses, sites and monitor groups
						// because each RecipientGroupEntity receives the filled provider.
						LoadRecipientGroups(ref recipientGroups, dataProvider);
					}
					catch (Exception ex)
					{
						m_logger.Error("Cannot load all the Recipient Groups.", ex);
					}

					// Only the SDK-backed sets decide success; workstations, sites, alarm data,
					// monitor groups and recipient groups can fail without turning it false.
					success = sdkGroups != null && sdkUsers != null && sdkKeyboards != null && groupPrivileges != null && keyboardPrivileges != null;
					if (!success)
					{
						m_logger.Error(
							"User manager could not properly load groups and members/privileges: " +
							string.Format(
								"groups {0}, users {1}, keyboards {2}, grpPrivileges {3}, kbrdPrivileges {4}",
								sdkGroups != null ? "OK" : "<null>",
								sdkUsers != null ? "OK" : "<null>",
								sdkKeyboards != null ? "OK" : "<null>",
								groupPrivileges != null ? "OK" : "<null>",
								keyboardPrivileges != null ? "OK" : "<null>"));
					}

					// Every cache is assigned, even from a failed load, so the caches hold
					// whatever was gathered rather than the previous data.
					m_groupsCache = dataProvider.AllSecurityGroups;
					m_usersCache = dataProvider.AllUsers;
					m_keyboardsCache = keyboards;
					m_workstationsCache = dataProvider.AllWorkstations;
					m_recipientGroupsCache = recipientGroups;
					m_userOrGroupPrivilegesCache = groupPrivileges;
					m_keyboardPrivilegesCache = keyboardPrivileges;
					m_sitesCache = dataProvider.AllSites;
					m_alarmScenariosCache = dataProvider.AllAlarmScenarios;
					m_monitorGroupsCache = dataProvider.AllAlarmMonitorGroups;

					m_dataAvailable = true;
				}
				finally
				{
					if (lockTaken) { Monitor.Exit(m_lock); }
				}
			}
			catch (Exception e)
			{
				// Catches what the inner block lets through, such as an exception from
				// InitializeSdkManagers; success then stays false.
				m_logger.Error(this, e);
			}
			finally
			{
				// Runs on every path, so listeners always get exactly one DataLoadedEvent per
				// LoadData, and clearing m_dataLoading lets the next Initialize or Reload proceed;
				// this also happens when LoadData is called directly.
				FireDataLoadedEvent(success);
				m_dataLoading = null;
			}

			m_logger.Debug(StdFormatter.MethodLeave("UserManager.LoadData", null));
		}

		private Node<Privilege> BuildTree(Node<ExPrivilegeWrapper> node, bool isParentComponent)
		{
			// UniqueID must parse as a Guid; a FormatException here propagates up to
			// LoadPrivileges, which publishes it.
			Guid privilegeID = new Guid(node.Data.Value.UniqueID);
			// A node is a component privilege when it is the ComponentGroup node or any node below
			// one. Example: A (false) > ComponentGroup (true) > X (true, inherited).
			bool isComponent = privilegeID.CompareTo(ACLPrivilegeTypes.ComponentGroup) == 0 ? true : isParentComponent;

			Node<Privilege> tempNode = new Node<Privilege>(new Privilege(node.Data.Value, isComponent) { Manager = this });

			foreach (Node<ExPrivilegeWrapper> tempChildNode in node.Children)
			{
				// Recursion passes the computed flag down, so it only ever turns on going deeper
				// and never back off within a subtree.
				Node<Privilege> childNode = BuildTree(tempChildNode, isComponent);
				tempNode.Children.Add(childNode);
			}

			return tempNode;
		}

		private void InitializeSdkManagers()
		{
			m_logger.Debug(StdFormatter.MethodEnter("UserManager.InitializeSdkManagers", null));
			// m_sdkGroupManager serves as the marker that initialization already happened; the
			// other managers are fetched in the same block.
			if (m_sdkGroupManager == null)
			{
				m_logger.Debug("Initializing Client SDK Managers for User Management");

				Syravex.VideoSolutions.Business.Client.NextivaSite site = NextivaSDKConnector.ClientSDKSite;
				// Each object is cast with as, so a missing or mismatched object leaves its field
				// null instead of throwing; the loaders then fail inside their own catches.
				m_sdkGroupManager = site.GetObject("76708FC0-5BDB-49F5-8C9D-F03C618F8262") as IExSecurityGroupManager;
				m_sdkKeyboardManager = site.GetObject("97C2F7D9-3207-4980-87DF-716D39019C73") as IExKeyboardManager;
				m_sdkUserManager = site.GetObject("DA508975-22C4-4436-97B5-E8F217B3BAE3") as IExUserManager;
				m_sdkPrivilegeManager = site.GetObject("C6985D52-35E1-4498-9DCF-D4D84B3D91A5") as IExPrivilegeManager;
				m_sdkBasePrivilegeManager = site.GetObject("EE366B43-3A08-47d9-84C1-4A6786F951F9") as IPrivilegeManager;
				m_sdkExternalGroupManager = site.GetObject("2973505D-BB30-4AA6-8A24-FA565485F77C") as IExExternalGroupManager;

				// The result is only logged; LoadData continues either way and reports failure
				// through the null collections.
				bool success = ((m_sdkGroupManager != null) && (m_sdkKeyboardManager != null) && (m_sdkUserManager != null) && (m_sdkPrivilegeManager != null) && (m_sdkBasePrivilegeManager != null) && (m_sdkExternalGroupManager != null));
				m_logger.Debug("Client SDK Managers for User Management initialized with " + (success ? "success" : "ERROR"));
			}
			m_logger.Debug(StdFormatter.MethodLeave("UserManager.InitializeSdkManagers", null));
		}

		private void FireDataLoadedEvent(bool success)
		{
			// Exceptions from handlers are published instead of rethrown, so a failing subscriber
			// cannot abort a load or save; subscribers after the failing one in the invocation
			// list are not called.
			try
			{
				if (DataLoadedEvent != null)
				{
					DataLoadedEvent(success);
				}
			}
			catch (Exception e)
			{
				UIExceptionManager.PublishNow(this, e);
			}
		}

		private void FireEntityCreated(HierarchicalEntity entity)
		{
			try
			{
				if (EntityCreatedEvent != null)
				{
					EntityCreatedEvent(entity);
				}
			}
			catch (Exception e)
			{
				UIExceptionManager.PublishNow(this, e);
			}
		}

		private void FireEntityChanged(HierarchicalEntity entity)
		{
			try
			{
				if (EntityChangedEvent != null)
				{
					EntityChangedEvent(entity);
				}
			}
			catch (Exception e)
			{
				UIExceptionManager.PublishNow(this, e);
			}
		}

		private void FireEntityDeleted(HierarchicalEntity entity)
		{
			try
			{
				if (EntityDeletedEvent != null)
				{
					EntityDeletedEvent(entity);
				}
			}
			catch (Exception e)
			{
				UIExceptionManager.PublishNow(this, e);
			}
		}

		private void FireIntelliStreamTreeChanged(string treeName)
		{
			try
			{
				if (IntelliStreamTreeChangedEvent != null)
					IntelliStreamTreeChangedEvent(treeName);
			}
			catch (Exception e)
			{
				UIExceptionManager.PublishNow(this, e);
			}
		}

		private void FireRemoteConnectionsTotalBwChanged(int totalBandwidth)
		{
			try
			{
				if (RemoteConnectionsTotalBwChangedEvent != null)
					RemoteConnectionsTotalBwChangedEvent(totalBandwidth);
			}
			catch (Exception e)
			{
				UIExceptionManager.PublishNow(this, e);
			}
		}

		private void FireMultiSiteDataChanged()
		{
			try
			{
				if (MultiSiteDataChangedEvent != null)
					MultiSiteDataChangedEvent();
			}
			catch (Exception e)
			{
				UIExceptionManager.PublishNow(this, e);
			}
		}

		/// <summary>
		/// Lookup the Privilege object based on given privilege ID.
		/// </summary>
		/// <param name="privilegeID"></param>
		/// <returns></returns>
		public Privilege FindPrivilege(string privilegeID)
		{
			// Depth-first linear search of the user/group tree only; keyboard privileges are never
			// found here. The tree must be loaded, otherwise the enumerator call throws.
			IEnumerator<Privilege> enumerator = m_userOrGroupPrivilegesCache.GetDepthFirstEnumerator();
			while (enumerator.MoveNext())
			{
				if (enumerator.Current.Id == privilegeID)
				{
					return enumerator.Current;
				}
			}

			return null;
		}

		public UserSecurityEntity FindUser(string loginName)
		{
			lock (m_lock)
			{
				if (m_usersCache != null)
				{
					foreach (UserSecurityEntity user in m_usersCache.Values)
					{
						// Exact, case-sensitive name match; the first match in dictionary
						// enumeration order wins.
						if (user.Name == loginName)
						{
							return user;
						}
					}
				}
			}

			return null;
		}

		public UserSecurityEntity FindUser(int dbId)
		{
			lock (m_lock)
			{
				if (m_usersCache != null)
				{
					// Compares against Id as text, so 42 matches the Id "42" but not "042".
					string resId = dbId.ToString();
					foreach (UserSecurityEntity user in m_usersCache.Values)
					{
						if (user.Id == resId)
						{
							return user;
						}
					}
				}
			}

			return null;
		}

		public KeyboardSecurityEntity FindKeyboard(string name)
		{
			lock (m_lock)
			{
				if (m_keyboardsCache != null)
				{
					foreach (KeyboardSecurityEntity keyboard in m_keyboardsCache.Values)
					{
						if (keyboard.Name == name)
						{
							return keyboard;
						}
					}
				}
			}

			return null;
		}

		public KeyboardSecurityEntity FindKeyboard(int dbId)
		{
			lock (m_lock)
			{
				if (m_keyboardsCache != null)
				{
					// Same textual comparison as FindUser(int), here on keyboard Ids.
					string resId = dbId.ToString();
					foreach (KeyboardSecurityEntity keyboard in m_keyboardsCache.Values)
					{
						if (keyboard.Id == resId)
						{
							return keyboard;
						}
					}
				}
			}

			return null;
		}

		public GroupSecurityEntity FindSecurityGroup(string name)
		{
			lock (m_lock)
			{
				if (m_groupsCache != null)
				{
					foreach (GroupSecurityEntity group in m_groupsCache.Values)
					{
						// Case-sensitive, unlike IsUniqueName, which compares names ignoring case.
						if (group.Name == name)
						{
							return group;
						}
					}
				}
			}

			return null;
		}

		public Dictionary<string, GroupSecurityEntity>	 GetAllSecurityGroups()
		{
			lock (m_lock)
			{

				// The lock only makes the field read consistent with a cache swap; the caller gets
				// the live cache and sees later changes such as Save's Add or Delete's Remove.
				return m_groupsCache;
			}
		}

		public Dictionary<string, UserSecurityEntity> GetAllUsers()
		{
			lock (m_lock)
			{
				return m_usersCache;
			}
		}

		public Dictionary<string, KeyboardSecurityEntity> GetAllKeyboards()
		{
			lock (m_lock)
			{
				return m_keyboardsCache;
			}
		}

		public Dictionary<int, WorkstationEntity> GetAllWorkstations()
		{
			lock (m_lock)
			{
				return m_workstationsCache;
			}
		}

		public Dictionary<int, RecipientGroupEntity> GetAllRecipientGroups()
		{
			return GetAllRecipientGroups(false);
		}

		public Dictionary<int, RecipientGroupEntity> GetAllRecipientGroups(bool refresh)
		{
			lock (m_lock)
			{
				// Refresh assigns a new empty cache before loading, so a failure in
				// LoadRecipientGroups leaves it empty or partial and the exception reaches the
				// caller.
				if (refresh)
				{
					m_recipientGroupsCache = new Dictionary<int, RecipientGroupEntity>();
					AlarmDataProvider dataProvider = new AlarmDataProvider();

					dataProvider.AllSecurityGroups = m_groupsCache;
					dataProvider.AllUsers = m_usersCache;
					dataProvider.AllWorkstations = m_workstationsCache;
					dataProvider.AllSites = m_sitesCache;
					// Alarm responses are reloaded first so the new recipient groups receive the
					// current alarm names; the nested lock is reentrant.
					GetAllAlarmScenarios(true);
					dataProvider.AllAlarmScenarios = m_alarmScenariosCache;
					dataProvider.AllAlarmMonitorGroups = m_monitorGroupsCache;

					LoadRecipientGroups(ref m_recipientGroupsCache, dataProvider);
				}

				return m_recipientGroupsCache;
			}
		}

		public Dictionary<int, VMAlarmMonitorGroup> GetAllMonitorGroups()
		{
			lock (m_lock)
			{
				return m_monitorGroupsCache;
			}
		}

		public Node<Privilege> GetAllPrivileges(Type entityType)
		{
			lock (m_lock)
			{
				// Users and groups share one privilege tree; any other type is logged and gets
				// null.
				if (entityType.Equals(typeof(GroupSecurityEntity)) || entityType.Equals(typeof(UserSecurityEntity)))
				{
					return m_userOrGroupPrivilegesCache;
				}
				else if (entityType.Equals(typeof(KeyboardSecurityEntity)))
				{
					return m_keyboardPrivilegesCache;
				}
				else
				{
					m_logger.Error(string.Format("Invalid entity type requested in GetAllPrivileges(): {0}", entityType));
					return null;
				}
			}
		}

		public Dictionary<Guid, NextivaSite> GetAllSites()
		{
			lock (m_lock)
			{
				return m_sitesCache;
			}
		}

		public Dictionary<int, NextivaAlarmResponse> GetAllAlarmScenarios()
		{
			return GetAllAlarmScenarios(false);
		}

		public Dictionary<int, NextivaAlarmResponse> GetAllAlarmScenarios(bool refresh)
		{
			lock (m_lock)
			{
				if (refresh)
				{
					// LoadAlarmResponses replaces the cache by reference with a new dictionary.
					LoadAlarmResponses(ref m_alarmScenariosCache);
				}

				return m_alarmScenariosCache;
			}
		}

		public List<string> GetAllCustomValues()
		{
			List<string> allCustomValues = new List<string>();

			// Concatenates every recipient group's values in cache order, keeping duplicates; it
			// does not lock, and throws if the cache has not been loaded.
			foreach (RecipientGroupEntity item in m_recipientGroupsCache.Values)
			{
				List<string> values = item.GetCustomValues();
				if (values != null)
				{
					allCustomValues.AddRange(values);
				}
			}

			return allCustomValues;
		}

		public bool SetGroups(SecurityEntity member, List<GroupSecurityEntity> groups)
		{
			bool success = true;

			// The member's current groups; GetGroups returns null for a member without Manager,
			// and the loop below then throws.
			List<GroupSecurityEntity> groupsToRemove = GetGroups(member);

			// Remove
			foreach (GroupSecurityEntity group in groupsToRemove)
			{
				// Applies only the difference. Example: current {A, B}, target {B, C}: removes the
				// member from A, adds it to C, leaves B alone. Matching uses List.Contains, so
				// GroupSecurityEntity's equality decides.
				if (!groups.Contains(group))
				{
					if (!group.RemoveMember(member))
					{
						// A failure is recorded but the remaining groups are still processed, so a
						// false result can come with some changes already applied.
						success = false;
					}
				}
			}

			// Add
			foreach (GroupSecurityEntity group in groups)
			{
				if (!groupsToRemove.Contains(group))
				{
					if (!group.AddMember(member))
					{
						success = false;
					}
				}
			}

			return success;
		}

		public bool SetGroups(KeyboardSecurityEntity keyboard, List<GroupSecurityEntity> groups)
		{
			bool success = true;

			// Same difference rule as the overload above, applied to a keyboard; this method does
			// not call Save.
			List<GroupSecurityEntity> groupsToRemove = GetGroups(keyboard);

			// Remove
			foreach (GroupSecurityEntity group in groupsToRemove)
			{
				if (!groups.Contains(group))
				{
					if (!group.RemoveMember(keyboard))
					{
						success = false;
					}
				}
			}

			// Add
			foreach (GroupSecurityEntity group in groups)
			{
				if (!groupsToRemove.Contains(group))
				{
					if (!group.AddMember(keyboard))
					{
						success = false;
					}
				}
			}

			return success;
		}

		public string GetKeyboardGroups(int keyboardId)
		{
			try
			{
				// To make loading data easier
				if (!m_dataAvailable || m_groupsCache == null)
				{
					m_logger.Info("Synchronously loading the groups and keyboards for GetKeyboardGroups, since they was not already loaded when required.");
					LoadData();
				}

				// Try to find the keyboard with specifide ID
				if (m_keyboardsCache.ContainsKey(keyboardId.ToString()))
				{
					KeyboardSecurityEntity keyboard = m_keyboardsCache[keyboardId.ToString()];

					// To store the matched groups names
					StringBuilder matchedGroupsName = new StringBuilder(200);

					List<GroupSecurityEntity> allGroupsToWhichKeyboarAssigned = GetGroups(keyboard);

					// Looking for matching groups
					if (allGroupsToWhichKeyboarAssigned != null)
					{
						bool first = true;
						// Joins names in GetGroups order. Example: groups Ops and Admins give
						// "Ops, Admins"; a keyboard in no group gives an empty string.
						foreach (GroupSecurityEntity UserGroup in allGroupsToWhichKeyboarAssigned)
						{
							if (!first)
							{
								matchedGroupsName.Append(", ");
							}
							else
							{
								first = false;
							}

							matchedGroupsName.Append(UserGroup.Name);
						}
					}

					return matchedGroupsName.ToString();
				}
			}
			catch (Exception ex)
			{
				UIExceptionManager.PublishNow(this, ex);
			}

			// Also returned for an unknown keyboard id and after any exception, so an empty string
			// does not tell "no groups" from "not found".
			return String.Empty;
		}

		public List<GroupSecurityEntity> GetGroups(SecurityEntity member)
		{
			// Null signals an entity not attached to a manager; callers that loop over the result
			// must handle it.
			if (member.Manager == null)
			{
				return null;
			}

			List<GroupSecurityEntity> groupsToReturn = new List<GroupSecurityEntity>();
			Dictionary<string, GroupSecurityEntity> allSecurityGroups;

			lock (m_lock)
			{
				allSecurityGroups = GetAllSecurityGroups();
				// Scans every cached group and asks it whether it contains the member; the groups
				// cache must already be loaded.
				foreach (GroupSecurityEntity group in allSecurityGroups.Values)
				{
					if (group.Contains(member))
					{
						groupsToReturn.Add(group);
					}
				}
			}

			return groupsToReturn;
		}

		/// <summary>
		/// This method get all groups that current logged in user belong to, and from all these groups will return just the one's we have
		/// in our saved collection.
		/// This method is helpful when we need to check what is the groups that current user belong to, for example when user supposed to be
		/// added to group, we need to check all groups that current users belongs to so we will have on groups that we will create
		/// new authorities for.
		/// </summary>
		/// <returns></returns>
		public List<GroupSecurityEntity> GetGroupsLoggedInUser()
		{
			List<GroupSecurityEntity> groups = new List<GroupSecurityEntity>();

			try
			{
				Syravex.VideoSolutions.Business.Client.NextivaSite site = NextivaSDKConnector.ClientSDKSite;
				// Goes to the SDK directly rather than the caches, so the answer reflects the
				// server's current group membership.
				IUserManager userManager = site.GetManager<IUserManager>();
				ISecurityMember loggedMember = site.LoggedInUser;

				// Retrieves all the Users managed by the Client
				DataObjectCollection users = userManager.GetAllUsers();

				// Keeping track on selected user
				IUser2 selectedUser = null;

				// Finds the selected user
				foreach (IUser2 user in users)
				{
					// The logged-in member is matched by ResourceID; if none matches, selectedUser
					// stays null and is still passed to the next call.
					if (user.ResourceID == loggedMember.ResourceID)
					{
						selectedUser = user;

						// No need to continue.
						break;
					}
				}

				// Retrieves from the Administration SDK all the groups directly related with the User
				DataObjectCollection filteredSecurityGroups = userManager.GetAllSecurityGroupsByUser(selectedUser);

				lock (m_lock)
				{
					Dictionary<string, GroupSecurityEntity> allSecurityGroups = GetAllSecurityGroups();
					// Keeps only cached groups whose Id equals a server group's resource ID, so
					// groups outside the cache are dropped.
					foreach (GroupSecurityEntity group in allSecurityGroups.Values)
					{
						// For each group from the Administration SDK, if the group is in the collection of groups managed by this Client, add it to the output collection.
						foreach (ISecurityGroup securityGroup in filteredSecurityGroups)
						{
							if (group.Id == securityGroup.Identifier.ResourceID)
							{
								groups.Add(group);
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Any failure is logged and the list gathered so far, possibly empty, is returned.
				m_logger.SystemLogger.Error(ex.ToString());
			}

			return groups;
		}

		public bool IsMemberOfAdministrators(SecurityEntity member)
		{
			// True when any of the member's groups is the administrators group; the member must
			// have Manager set, since a null result from GetGroups makes the loop throw.
			foreach (GroupSecurityEntity group in GetGroups(member))
			{
				if (group.IsAdministratorsGroup)
				{
					return true;
				}
			}

			return false;
		}

		internal List<SecurityEntity> GetMembers(GroupSecurityEntity group)
		{
			// A group without Manager yields null instead of a list.
			if (group.Manager == null)
			{
				return null;
			}

			lock (m_lock)
			{
				// gets the security group in the Client SDK
				IExSecurityGroup group2 = group.SDKGroup;

				// create a list with the capacity of the SDK group members count
				List<SecurityEntity> members = new List<SecurityEntity>(group2.Members != null ? group2.Members.Count : 0);

				// for each member in the members' collection of the SDK group
				if (group2.Members != null)
				{
					foreach (IExSecurityMember sdkMember in group2.Members)
					{
						// try to find the entity for this member
						SecurityEntity entity = group.Manager.GetEntity(sdkMember);

						// make sure we found an entity object AND it's not already in our collection
						if (entity != null)
						{
							// A member listed twice by the SDK is logged and added once.
							if (!members.Contains(entity))
							{
								// add a new entity to represent this security member
								members.Add(entity);
							}
							else
							{
								m_logger.Error(string.Format("The member '{0}' appears more than once in group '{1}' from Client SDK; skipped.", entity.Name, group.Name));
							}
						}
					}
				}

				return members;
			}
		}

		internal bool SetParameters(GroupSecurityEntity group, Dictionary<string, ParameterValue> parameters)
		{
			bool success = false;

			if (group != null && group.SDKGroup != null)
			{
				// Success starts true, so a null parameters dictionary counts as success with
				// nothing changed.
				success = true;

				if (parameters != null)
				{
					DataObjectCollection sdkValues = group.SDKGroup.ParameterValues;
					if (sdkValues != null)
					{
						foreach (ParameterValue value in parameters.Values)
						{
							bool found = false;
							// Finds the SDK value by PrivilegeParameterID and overwrites it in
							// place on the SDK group.
							for (int index = 0; index < sdkValues.Count; index++)
							{
								if (((IExPrivilegeParameterValue)sdkValues[index]).PrivilegeParameterID == value.PrivilegeParameterID)
								{
									found = true;
									((IExPrivilegeParameterValue)sdkValues[index]).ParameterValue = value.Value;
									break;
								}
							}

							if (!found)
							{
								success = false;
								m_logger.Error("Cannot set parameter. SDK value not found <" + value.PrivilegeParameterID + ">");
								// Stops at the first unknown parameter; values already written
								// stay changed. Example: {p1, p9} with only p1 on the SDK gives p1
								// updated and false.
								break;
							}
						}
					}
					else
					{
						success = false;
						m_logger.Error("Cannot set parameter. No SDK values found.");
					}
				}
			}

			return success;
		}

		internal bool SetMembers(GroupSecurityEntity group, List<SecurityEntity> members)
		{
			if (group == null)
			{
				return false;
			}

			DataObjectCollection sdkMembers = new DataObjectCollection();
			foreach (SecurityEntity member in members)
			{
				// Null entries are logged and skipped; a null list itself throws at the loop.
				if (member == null)
				{
					m_logger.Error("Cannot find the entity while setting the group members.");
					continue;
				}

				bool exists = false;
				if (member.IsUser)
				{
					UserSecurityEntity user = member as UserSecurityEntity;
					// Duplicates are detected on the SDK object, so the same user passed twice is
					// added once and logged.
					if (!sdkMembers.Contains(user.SDKUser))
					{
						sdkMembers.Add(user.SDKUser);
					}
					else
					{
						exists = true;
					}
				}
				else if (member.IsKeyboard)
				{
					KeyboardSecurityEntity keyboard = member as KeyboardSecurityEntity;
					if (!sdkMembers.Contains(keyboard.SDKKeyboard))
					{
						sdkMembers.Add(keyboard.SDKKeyboard);
					}
					else
					{
						exists = true;
					}
				}
				else
				{
					// Anything other than a user or keyboard is logged and not added.
					m_logger.Error("Unsupported entity type as member of a group (in GroupSecurityEntity.SetMembers)");
				}

				if (exists)
				{
					m_logger.Error(string.Format("The member '{0}' appears more than once in group '{1}' from Client SDK; skipped.", member.Name, group.Name));
				}
			}

			// Replaces the SDK group's member collection in place; nothing is sent to the server
			// until a Save.
			return SetMembers(group.SDKGroup.Members, sdkMembers);
		}

		private bool SetMembers(DataObjectCollection oldMembers, DataObjectCollection newMembers)
		{
			// Clears the live collection and refills it in order; always returns true.
			oldMembers.Clear();
			foreach (IExSecurityMember sdkMember in newMembers)
			{
				oldMembers.Add(sdkMember);
			}

			return true;
		}

		internal bool SetPermissions(GroupSecurityEntity group, List<Permission> permissions)
		{
			if (group == null)
			{
				return false;
			}

			// Some privileges may not exist in the server privileges list, so the component
			// check is done through Privilege.IsSamePermission, which uses the privilege ID as well.

			DataObjectCollection sdkPermissions = new DataObjectCollection();
			foreach (Permission permission in permissions)
			{
				// Only the user/group privilege tree is searched; unknown ids are logged and
				// skipped at the else branch.
				Privilege privilege = FindPrivilege(permission.PrivilegeId);

				IExPrivilegePermissions sdkPermission = null;

				if (privilege != null)
				{
					foreach (Permission tempPermission in group.GetPermissions().Permissions)
					{
						// Reuses the SDK permission the group already holds for this privilege and
						// component, so existing server objects are kept instead of duplicated.
						if (tempPermission.IsSamePermission(privilege, permission.ComponentId))
						{
							sdkPermission = tempPermission.SDKPermission;
							break;
						}
					}

					if (sdkPermission == null)
					{
						IExPrivilege sdkPrivilege = privilege.SDKPrivilege;
						if (sdkPrivilege != null)
						{
							// Component privileges need the component's resource ID on the new SDK
							// permission; plain privileges do not.
							if (privilege.IsComponentPrivilege)
							{
								sdkPermission = m_sdkPrivilegeManager.NewComponentPrivilegePermissions(sdkPrivilege);
								((IExComponentPrivilegePermissions)sdkPermission).ComponentResourceID = permission.ComponentId;
							}
							else
							{
								sdkPermission = m_sdkPrivilegeManager.NewPrivilegePermissions(sdkPrivilege);
							}

							Permission newPermission = new Permission(sdkPermission);

							newPermission.FullAccess = true;
							// The new SDK object is wrapped in a Permission with FullAccess set
							// and handed to the caller's permission through Assign.
							permission.Assign(newPermission);
						}
					}

					if (sdkPermission.Permissions != permission.SDKPermissions)
					{
						// The rights value is written only when it differs from the requested one.
						sdkPermission.Permissions = permission.SDKPermissions;
					}

					sdkPermissions.Add(sdkPermission);
				}
				else
				{
					// previous behavior was to end the loop without saving, but no error
					m_logger.SystemLogger.Error(string.Format("Tried to set an unknown privilege (id='{0}'). Ignored.", permission.PrivilegeId));
				}
			}

			// Replaces the group's SDK permissions in place with exactly the resolved set;
			// permissions that were not passed in are dropped.
			return SetPermissions(group.SDKGroup.Permissions, sdkPermissions);
		}

		private bool SetPermissions(DataObjectCollection oldPermissions, DataObjectCollection newPermissions)
		{
			oldPermissions.Clear();
			foreach (IExPrivilegePermissions sdkPermission in newPermissions)
			{
				oldPermissions.Add(sdkPermission);
			}

			return true;
		}

		public SecurityComponentsFactory ComponentFactory
		{
			// Write-only; until it is set, GetComponents returns null.
			set { m_securityComponentsFactory = value; }
		}

		public Node<ISecurityComponent> GetComponents(Privilege privilege)
		{
			Node<ISecurityComponent> components = null;
			// Only component privileges have components; for others, or without a factory, the
			// result is null.
			if (privilege.IsComponentPrivilege && m_securityComponentsFactory != null)
			{
				components = m_securityComponentsFactory.GetComponents(privilege.Id);
			}

			return components;
		}

		internal SecurityEntity GetEntity(IExSecurityMember member)
		{
			try
			{
				// Dispatches on the runtime SDK interface, checked in the order user, keyboard,
				// group; the matching cache is indexed by resource ID.
				if (member is IExUser)
				{
					return m_usersCache[member.ResourceID];
				}
				else if (member is IExKeyboard)
				{
					return m_keyboardsCache[member.ResourceID];
				}
				else if (member is IExSecurityGroup)
				{
					return m_groupsCache[member.ResourceID];
				}
				else
				{
					m_logger.Error(string.Format("Unsupported type in UserManager.GetEntity: {0}", member.GetType()));
					return null;
				}
			}
			catch (Exception e)
			{
				m_logger.Error(string.Format("Request to find {0} entity with id '{1}' failed.", member.GetType(), member.ResourceID));
				UIExceptionManager.PublishNow(this, e);
				return null;
			}
		}

		public GroupSecurityEntity GenerateGroup()
		{
			// Null before the first LoadData has obtained the SDK group manager.
			if (m_sdkGroupManager == null)
			{
				return null;
			}

			GroupSecurityEntity group = null;

			// The limit check counts only cached groups; generated groups join the cache when Save
			// stores them.
			if (!IsMaxGroupsReached())
			{
				try
				{
					IExSecurityGroup newGroup = m_sdkGroupManager.NewSecurityGroup();
					group = new GroupSecurityEntity(newGroup);
					group.Manager = this;
					// The group is neither saved nor cached here; Save adds it to m_groupsCache
					// when it is not yet persisted.
					group.Name = GenerateUniqueGroupName();
				}
				catch (Exception ex)
				{
					m_logger.Error("Cannot create a new group.", ex);
				}
			}
			else
			{
				m_logger.Error("Cannot create a new group (maximum is reached)");
			}

			return group;
		}

		public UserSecurityEntity GenerateUser()
		{
			// Same pattern as GenerateGroup: null without an SDK user manager or when the user
			// limit is reached.
			if (m_sdkUserManager == null)
			{
				return null;
			}

			UserSecurityEntity user = null;

			if (!IsMaxUsersReached())
			{
				try
				{
					IExUser newUser = m_sdkUserManager.NewUser();
					user = new UserSecurityEntity(newUser);
					user.Manager = this;
					user.Name = GenerateUniqueUserName();
				}
				catch (Exception ex)
				{
					m_logger.Error("Cannot create a new user.", ex);
				}
			}
			else
			{
				m_logger.Error("Cannot create a new user (maximum is reached)");
			}

			return user;
		}

		public bool GenerateExternalGroup(GroupSecurityEntity group, string groupName)
		{
			if (m_sdkExternalGroupManager == null)
			{
				return false;
			}

			bool success = false;

			try
			{
				// An external group already known to the SDK under that name is reused; otherwise
				// a new one is built from the name split at the backslash.
				IExExternalGroup sdkExternalGroup = m_sdkExternalGroupManager.GetExternalGroupByName(groupName);

				if (sdkExternalGroup == null)
				{
					string domain = string.Empty;
					string name = string.Empty;

					// Example: "DOMAIN\Ops" gives domain "DOMAIN" and name "Ops"; "Ops" alone
					// gives an empty domain.
					GetDomainAndName(groupName, ref domain, ref name);

					sdkExternalGroup = m_sdkExternalGroupManager.NewExternalGroup();
					sdkExternalGroup.DomainName = domain;
					sdkExternalGroup.Name = name;
				}

				// Attached to the group's SDK object only; it reaches the server when the group is
				// saved.
				group.SDKGroup.AssociatedExternalGroups.Add(sdkExternalGroup);
				success = true;
			}
			catch (Exception ex)
			{
				UIExceptionManager.PublishNow(this, ex);
			}

			return success;
		}

		public WorkstationEntity GenerateWorkstation()
		{
			if (m_eventManagerService == null)
			{
				return null;
			}

			WorkstationEntity workstation = null;

			if (!IsMaxWorkstationsReached())
			{
				try
				{
					// Built with an empty id and Persisted false; Save adds it to the cache after
					// the service accepts it.
					workstation = new WorkstationEntity("");
					workstation.Manager = this;
					workstation.Persisted = false;
					workstation.Name = GenerateUniqueWorkstationName();
				}
				catch (Exception ex)
				{
					m_logger.Error("Cannot create a new workstation.", ex);
				}
			}
			else
			{
				m_logger.Error("Cannot create a new workstation (maximum is reached)");
			}

			return workstation;
		}

		public RecipientGroupEntity GenerateRecipientGroup()
		{
			if (m_eventManagerService == null)
			{
				return null;
			}

			RecipientGroupEntity recipientGroup = null;

			if (!IsMaxRecipientGroupsReached())
			{
				try
				{
					// Unlike the other generators, the new recipient group goes into the cache at
					// once, replacing any earlier unsaved one, so at most one is pending. A null
					// cache throws here and is caught below, returning null.
					if (m_recipientGroupsCache.ContainsKey(m_temporaryRecipientGroupId))
					{
						// remove previous RecipientGroup
						m_recipientGroupsCache.Remove(m_temporaryRecipientGroupId);
					}

					recipientGroup = new RecipientGroupEntity("");
					recipientGroup.Manager = this;
					recipientGroup.Persisted = false;
					recipientGroup.Name = GenerateUniqueRecipientGroupName();
					// Remembering the key lets CancelChanges or the next call remove this
					// placeholder.
					m_temporaryRecipientGroupId = recipientGroup.UniqueId;

					// add new RecipientGroup
					m_recipientGroupsCache.Add(m_temporaryRecipientGroupId, recipientGroup);
				}
				catch (Exception ex)
				{
					m_logger.Error("Cannot create a new recipient group.", ex);
				}
			}
			else
			{
				m_logger.Error("Cannot create a new recipient group (maximum is reached)");
			}

			return recipientGroup;
		}

		public ParameterValue GenerateParameterValue(string parameterId, int value)
		{
			ParameterValue parameterValue = null;

			IPrivilegeParameter sdkParameter = null;

			// The id is matched ignoring case against three known parameter types; anything else
			// is logged and yields null.
			if (String.Compare(parameterId, PrivilegeParameterTypes.PtzControl.PriorityLevel.UniqueID, true) == 0)
			{
				sdkParameter = PrivilegeParameterTypes.PtzControl.PriorityLevel;
			}
			else if (String.Compare(parameterId, PrivilegeParameterTypes.RemoteViewingAccess.MaximumBandwidth.UniqueID, true) == 0)
			{
				sdkParameter = PrivilegeParameterTypes.RemoteViewingAccess.MaximumBandwidth;
			}
			else if (String.Compare(parameterId, PrivilegeParameterTypes.RemoteViewingAccess.Priority.UniqueID, true) == 0)
			{
				sdkParameter = PrivilegeParameterTypes.RemoteViewingAccess.Priority;
			}
			else
			{
				m_logger.Error("Invalid privilege parameter id: " + parameterId);
			}

			if (sdkParameter != null)
			{
				IExPrivilegeParameterValue sdkValue = m_sdkPrivilegeManager.NewPrivilegeParameterValue(sdkParameter);
				parameterValue = new ParameterValue(sdkValue);
				// The value is set on the wrapper after it is created from a new SDK parameter
				// value.
				parameterValue.Value = value;
			}

			return parameterValue;
		}

		public static bool IsNextivaAuthentication()
		{
			// All three checks read the authentication mode of the connected site each time they
			// are called.
			return NextivaSDKConnector.NextivaSite.AuthenticationMode == AuthenticationModes.Nextiva;
		}

		public static bool IsWindowsAuthentication()
		{
			return NextivaSDKConnector.NextivaSite.AuthenticationMode == AuthenticationModes.Windows;
		}

		public static bool IsCustomAuthentication()
		{
			return NextivaSDKConnector.NextivaSite.AuthenticationMode == AuthenticationModes.Custom;
		}

		public bool IsDataAvailable
		{
			get { return m_dataAvailable; }
		}

		public bool IsMaxGroupsReached()
		{
			// A null cache counts as zero. Example: with the default limit of 200, 200 cached
			// groups already count as reached.
			return (m_groupsCache != null ? m_groupsCache.Count : 0) >= m_maxGroups;
		}

		public bool IsMaxUsersReached()
		{
			return (m_usersCache != null ? m_usersCache.Count : 0) >= m_maxUsers;
		}

		public bool IsMaxWorkstationsReached()
		{
			return (m_workstationsCache != null ? m_workstationsCache.Count : 0) >= m_maxWorkstations;
		}

		public bool IsMaxRecipientGroupsReached()
		{
			return (m_recipientGroupsCache != null ? m_recipientGroupsCache.Count : 0) >= m_maxRecipientGroups;
		}

		public bool IsMaxFiltersReached(RecipientGroupEntity recipientGroup)
		{
			// The limit applies per recipient group; Filters must not be null.
			return recipientGroup.Filters.Count >= m_maxFiltersPerRecipientGroup;
		}

		public static void GetDomainAndName(string domainAndName, ref string domain, ref string name)
		{
			// Splits at the first backslash only. Example: "A\B\C" gives domain "A" and name
			// "B\C".
			int delimiterLocation = domainAndName.IndexOf('\\');
			if (delimiterLocation < 0)
			{
				domain = string.Empty;
				name = domainAndName;
			}
			else
			{
				domain = domainAndName.Substring(0, delimiterLocation);
				name = domainAndName.Substring(delimiterLocation + 1);
			}
		}

		public static string GetWindowsGroupGuid(string groupName)
		{
			// Static entry point that goes through Instance, so it uses the shared instance's
			// external group manager.
			return Instance.ValidateExternalGroupName(groupName);
		}

		private string ValidateExternalGroupName(string groupName)
		{
			string guid = null;

			try
			{
				// The SDK returns the group's identifier as text; without an external group
				// manager this throws and is published.
				guid = m_sdkExternalGroupManager.ValidateExternalGroupName(groupName);
			}
			catch (Exception ex)
			{
				UIExceptionManager.PublishNow(this, ex, AssemblyStrings.UserInterface.CannotValidateGroupMapping);
			}

			// Failures and null answers both come back as an empty string.
			if (guid == null)
			{
				return string.Empty;
			}

			return guid;
		}

		public bool DeleteGroup(SecurityEntity group)
		{
			try
			{
				// Solution 24150
				if (!NextivaSDKConnector.AdministrationPermissions.HasAnyPermission(AdministrationPermission.UserManagement) && group.HasSystemConfigurationPermission())
				{
					return false;
				}

				// We can't delete the premaid groups. The Client SDK is keeping us safe. When such operation will be applied
				// The ClientSDK returns a Microsoft.VisualBasic.ErrorSoapException with a SOAP exception.
				// The UIExheptionManager will lookup that one and show a message: Cannot Perform Action || No permission.
				GroupSecurityEntity senGroup = group as GroupSecurityEntity;
				// The server deletes first; if it refuses, the exception is published and false
				// returned, leaving the cache untouched. A non-group entity makes senGroup null
				// and ends here as well.
				m_sdkGroupManager.DeleteSecurityGroup(senGroup.SDKGroup);

				// EntityDeleted fires only when the group was cached, but true is returned either
				// way.
				if (m_groupsCache.Remove(senGroup.Id))
				{
					FireEntityDeleted(senGroup);
				}
			}
			catch (Exception e)
			{
				UIExceptionManager.PublishNow(this, e);
				return false;
			}

			return true;
		}

		public bool Delete(WorkstationEntity workstation)
		{
			try
			{
				// Server first, cache second, as in DeleteGroup; the event fires only if the
				// workstation was cached.
				m_eventManagerService.DeleteWorkstation(workstation.UniqueId);

				if (m_workstationsCache.Remove(workstation.UniqueId))
				{
					FireEntityDeleted(workstation);
				}
			}
			catch (Exception e)
			{
				UIExceptionManager.PublishNow(this, e);
				return false;
			}

			return true;
		}

		public bool Delete(RecipientGroupEntity recipientGroup)
		{
			try
			{
				// Uses UniqueId for both the service call and the cache key.
				m_eventManagerService.DeleteRecipientGroup(recipientGroup.UniqueId);

				if (m_recipientGroupsCache.Remove(recipientGroup.UniqueId))
				{
					FireEntityDeleted(recipientGroup);
				}
			}
			catch (Exception e)
			{
				UIExceptionManager.PublishNow(this, e);
				return false;
			}

			return true;
		}

		public bool HasPermissionToRemoveFromGroup(SecurityEntity member, GroupSecurityEntity group)
		{
			bool canProceed = true;

			// Solution 24150
			if (!NextivaSDKConnector.AdministrationPermissions.HasAnyPermission(AdministrationPermission.UserManagement))
			{
				bool memberHasSCPermission = member.HasSystemConfigurationPermission();
				List<GroupSecurityEntity> groups = null;

				if (member.IsUser)
				{
					groups = GetGroups(member as UserSecurityEntity);
				}
				else
				{
					groups = GetGroups(member as KeyboardSecurityEntity);
				}

				bool otherGroupsHaveSCPermission = false;
				if (groups != null)
				{
					foreach (GroupSecurityEntity tempGroup in groups)
					{
						// Reference comparison excludes the group the member is leaving.
						if (tempGroup != group && tempGroup.HasSystemConfigurationPermission())
						{
							otherGroupsHaveSCPermission = true;
							break;
						}
					}
				}

				// Allowed only when the member's right is matched by another group. Example:
				// member has system configuration and no other group grants it gives denial;
				// another group grants it gives permission; neither has it also gives permission.
				canProceed = (memberHasSCPermission == otherGroupsHaveSCPermission);
			}

			if (canProceed)
			{
				// The same rule is checked separately for multisite management, and only if the
				// first check passed.
				if (!NextivaSDKConnector.AdministrationPermissions.HasAnyPermission(AdministrationPermission.MultiSiteManagement))
				{
					bool memberHasMSMPermission = member.HasMultisiteManagementPermission();
					List<GroupSecurityEntity> groups = null;

					if (member.IsUser)
					{
						groups = GetGroups(member as UserSecurityEntity);
					}
					else
					{
						groups = GetGroups(member as KeyboardSecurityEntity);
					}

					bool otherGroupsHaveMSMPermission = false;
					if (groups != null)
					{
						foreach (GroupSecurityEntity tempGroup in groups)
						{
							if (tempGroup != group && tempGroup.HasMultisiteManagementPermission())
							{
								otherGroupsHaveMSMPermission = true;
								break;
							}
						}
					}

					// Same equality test as above, applied to multisite management rights.
					canProceed = (memberHasMSMPermission == otherGroupsHaveMSMPermission);
				}
			}

			return canProceed;
		}

		public bool HasPermissionToAddToGroup(HierarchicalEntity member, GroupSecurityEntity group)
		{
			if (member is SecurityEntity)
			{
				return HasPermissionToAddToGroup(member as SecurityEntity, group);
			}

			// Only SecurityEntity members are supported; anything else throws.
			throw (new NotImplementedException("Rename(HierarchicalEntity entity, ...)"));
		}

		public bool HasPermissionToAddToGroup(SecurityEntity member, GroupSecurityEntity group)
		{
			bool canProceed = true;

			// Solution 24150
			if (!NextivaSDKConnector.AdministrationPermissions.HasAnyPermission(AdministrationPermission.UserManagement))
			{
				bool memberHasSCPermission = member.HasSystemConfigurationPermission();

				// Without user-management rights, a member lacking system configuration cannot
				// join a group that grants it. Example: plain member into a group with that right
				// gives false.
				if (!memberHasSCPermission && group.HasSystemConfigurationPermission())
				{
					canProceed = false;
				}
			}

			if (canProceed)
			{
				if (!NextivaSDKConnector.AdministrationPermissions.HasAnyPermission(AdministrationPermission.MultiSiteManagement))
				{
					bool memberHasMSMPermission = member.HasMultisiteManagementPermission();

					// The same restriction applies to multisite management rights when the
					// administrator lacks them.
					if (!memberHasMSMPermission && group.HasMultisiteManagementPermission())
					{
						canProceed = false;
					}
				}
			}

			return canProceed;
		}

		public bool RemoveFromGroup(SecurityEntity member, GroupSecurityEntity group)
		{
			if (!HasPermissionToRemoveFromGroup(member, group))
			{
				return false;
			}

			// Nothing is committed or saved unless RemoveMember reports a change.
			bool result = group.RemoveMember(member);

			// If we changed the group
			if (result)
			{
				// Commit the chagne and save
				group.Commit();

				try
				{
					// The group is saved immediately; on success the server copy replaces the SDK
					// object and Reset drops local state built on the old one.
					IExSecurityGroup newSDKGroup = m_sdkGroupManager.Save(group.SDKGroup);
					if (newSDKGroup != null)
					{
						SystemAuditor.GetInstance().Audit(Syravex.Video.Data.DataAccess.AssemblyStrings.Audit.GroupAssociationModified.Format(member.Name));

						// Get the reseted Group with new values from DBase.
						group.SDKGroup = newSDKGroup;
						group.Reset();
					}
					else
					{
						// A null save result, or an exception, returns false, but the in-memory
						// removal and Commit above have already happened.
						result = false;
					}
				}
				catch (Exception e)
				{
					UIExceptionManager.PublishNow(this, e);
					result = false;
				}
			}

			// If changes were committed
			if (result)
			{
				FireEntityChanged(group);
			}

			return result;
		}

		public bool RemoveFromSystem(SecurityEntity member)
		{
			bool result = false;

			// Administrators, special groups and the administrator user are refused outright.
			if (!member.IsAdministratorsGroup && !member.IsSpecialGroup && !member.IsUserAdministrator)
			{
				// Solution 24150
				if (!NextivaSDKConnector.AdministrationPermissions.HasAnyPermission(AdministrationPermission.UserManagement) && member.HasSystemConfigurationPermission())
				{
					result = false;
				}
				else
				{
					if (member.IsKeyboard)
					{
						KeyboardSecurityEntity keyboard = member as KeyboardSecurityEntity;

						if (keyboard != null)
						{
							// Groups are collected before deletion so they can be reloaded from
							// the server afterwards and stop listing the removed member.
							List<GroupSecurityEntity> groups = GetGroups(keyboard);

							// SDK delete failures are not caught here and propagate to the caller
							// with the cache unchanged.
							m_sdkKeyboardManager.DeleteKeyboard(keyboard.SDKKeyboard);
							if (m_keyboardsCache.Remove(keyboard.Id))
							{
								foreach (GroupSecurityEntity group in groups)
								{
									ReloadGroup(group);
								}

								// Success means the server accepted the delete and the member was
								// in the cache.
								result = true;
							}
						}
					}
					else if (member.IsUser)
					{
						UserSecurityEntity user = member as UserSecurityEntity;
						if (user != null)
						{
							List<GroupSecurityEntity> groups = GetGroups(user);

							m_sdkUserManager.DeleteUser(user.SDKUser);
							if (m_usersCache.Remove(user.Id))
							{
								foreach (GroupSecurityEntity group in groups)
								{
									ReloadGroup(group);
								}

								result = true;
							}
						}
					}
					else
					{
						m_logger.Error("Unsupported member type in RemoveFromSystem: " + member.GetType().ToString());
					}
				}

				if (result)
				{
					FireEntityDeleted(member);
				}
			}
			else
			{
				m_logger.Error("RemoveFromSystem was called on an entity that can never be removed from the system");
			}

			return result;
		}

		public bool Save(HierarchicalEntity entity, bool doAudit)
		{
			bool success = false;

			if (entity.IsSecurityGroup)
			{
				bool nameAlreadyExistsException = false;

				try
				{
					GroupSecurityEntity group = entity as GroupSecurityEntity;

					// Every cached group is committed first, then this one, so pending edits on
					// all groups are folded in before this group is sent.
					CommitAllEntities();

					group.Commit();
					IExSecurityGroup newGroup = group.SDKGroup;
					IExSecurityGroup sdkGroup = m_sdkGroupManager.Save(newGroup);

					if (sdkGroup != null)
					{
						// Audits only edits of existing groups; new groups are not audited here.
						if (doAudit && group.Persisted)
						{
							SystemAuditor.GetInstance().Audit(Syravex.Video.Data.DataAccess.AssemblyStrings.Audit.UserGroupModified.Format(group.Name));
						}

						// The server copy replaces the SDK object before Reset, so the entity
						// reflects saved values and, for a new group, its assigned Id.
						group.SDKGroup = sdkGroup;
						group.Reset();

						if (!entity.Persisted)
						{
							m_groupsCache.Add(group.Id, group);
						}

						success = true;
					}
				}
				catch (Syravex.VideoSolutions.Business.Common.Exceptions.Extended.SecurityGroupNameAlreadyExistsException)
				{
					// Remembered and rethrown after the try as a plain Exception with the
					// localized "name already used" message; other failures only log and return
					// false.
					nameAlreadyExistsException = true;
				}
				catch (Exception ex)
				{
					m_logger.Error("Can't save Client SDK group", ex);
				}

				// Converting BusinessLogicException to client exception
				if (nameAlreadyExistsException)
				{
					throw (new Exception(AssemblyStrings.UserInterface.NameAlreadyUsed));
				}
			}
			else if (entity.IsUser)
			{
				try
				{
					UserSecurityEntity user = entity as UserSecurityEntity;
					IExUser newUser = user.SDKUser;

					IExUser sdkUser = m_sdkUserManager.Save(newUser);
					if (sdkUser != null)
					{
						if (doAudit && user.Persisted)
						{
							SystemAuditor.GetInstance().Audit(Syravex.Video.Data.DataAccess.AssemblyStrings.Audit.UserModified.Format(user.Name));
						}

						user.SDKUser = sdkUser;

						// A new user is cached under the Id it has after the server copy is
						// attached.
						if (!user.Persisted)
						{
							m_usersCache.Add(user.Id, user);
						}

						// Membership edits live on the group entities, so they are committed and
						// every modified group is saved; success depends on that second save.
						CommitAllEntities();
						success = SaveAllModifiedGroups();
					}
				}
				catch (Exception ex)
				{
					m_logger.Error("Can't save Client SDK user", ex);
				}
			}
			else if (entity.IsKeyboard)
			{
				try
				{
					KeyboardSecurityEntity keyboard = entity as KeyboardSecurityEntity;
					IExKeyboard newKeyboard = keyboard.SDKKeyboard;

					IExKeyboard sdkKeyboard = m_sdkKeyboardManager.Save(newKeyboard);
					if (sdkKeyboard != null)
					{
						if (doAudit && keyboard.Persisted)
						{
							SystemAuditor.GetInstance().Audit(VirtualMatrix.Services.AssemblyStrings.Audit.KeyboardModified.Format(keyboard.Name));
						}

						keyboard.SDKKeyboard = sdkKeyboard;

						if (!keyboard.Persisted)
						{
							m_keyboardsCache.Add(keyboard.Id, keyboard);
						}

						CommitAllEntities();
						// Same membership handling as for users.
						success = SaveAllModifiedGroups();
					}
				}
				catch (Exception ex)
				{
					m_logger.Error("Can't save Client SDK keyboard", ex);
				}
			}
			else if (entity.IsRecipientGroup)
			{
				try
				{
					RecipientGroupEntity recipientGroup = entity as RecipientGroupEntity;

					// Brings the entity's Data up to date before sending it to the service.
					recipientGroup.MirrorData();

					RecipientGroupData data = m_eventManagerService.Save(recipientGroup.Data);
					if (data != null)
					{
						recipientGroup.Data = data;
						bool persisted = recipientGroup.Persisted;

						if (!persisted)
						{
							recipientGroup.Persisted = true;
							m_recipientGroupsCache.Add(recipientGroup.UniqueId, recipientGroup);
							// Drops the placeholder GenerateRecipientGroup put under the temporary
							// key.
							CancelChanges();
						}

						// The recipient group and workstation branches raise their own event;
						// Persisted was already set above.
						if (persisted)
							FireEntityChanged(recipientGroup);
						else
							FireEntityCreated(recipientGroup);

						success = true;
					}
				}
				catch (Exception ex)
				{
					m_logger.Error("Can't save business recipient group", ex);
				}
			}
			else if (entity.IsWorkstation)
			{
				try
				{
					WorkstationEntity workstation = entity as WorkstationEntity;

					WorkstationData data = m_eventManagerService.Save(workstation.Data);
					if (data != null)
					{
						workstation.Data = data;
						bool persisted = workstation.Persisted;

						if (!persisted)
						{
							workstation.Persisted = true;
							m_workstationsCache.Add(workstation.UniqueId, workstation);
						}

						if (persisted)
							FireEntityChanged(workstation);
						else
							FireEntityCreated(workstation);

						success = true;
					}
				}
				catch (Exception ex)
				{
					m_logger.Error("Can't save business workstation", ex);
				}
			}
			else
			{
				m_logger.Error(string.Format("Unsupported type in UserManager.Save: {0}", entity.GetType()));
			}

			if (success)
			{
				// For workstations and recipient groups the branch already set Persisted, so this
				// tail raises EntityChanged for them as well; new groups, users and keyboards get
				// EntityCreated from here.
				bool persisted = entity.Persisted;
				entity.Persisted = true;

				if (!persisted)
					FireEntityCreated(entity);
				else
					FireEntityChanged(entity);
			}

			return success;
		}

		public void CancelChanges()
		{
			// Throws if the recipient group cache has not been loaded.
			if (m_recipientGroupsCache.ContainsKey(m_temporaryRecipientGroupId))
			{
				// remove previous RecipientGroup
				m_recipientGroupsCache.Remove(m_temporaryRecipientGroupId);
			}
		}

		private void CommitAllEntities()
		{
			if (m_groupsCache != null)
			{
				foreach (GroupSecurityEntity group in m_groupsCache.Values)
				{
					// Commit is applied to every cached group, not only modified ones.
					group.Commit();
				}
			}
		}

		public void ResetMembership(SecurityEntity member)
		{
			// Resets every cached group, not only those containing the member, discarding all
			// uncommitted membership edits.
			if (member.IsKeyboard || member.IsUser)
			{
				if (m_groupsCache != null)
				{
					foreach (GroupSecurityEntity group in m_groupsCache.Values)
					{
						group.Reset();
					}
				}
			}
			else
			{
				m_logger.Error(string.Format("Cannot reset membership on {0} only keyboard and user are supported.", member.ToString()));
			}
		}

		private bool SaveAllModifiedGroups()
		{
			bool success = true;
			DataObjectCollection groupsToSave = new DataObjectCollection();

			// Save all modified groups
			foreach (GroupSecurityEntity group in m_groupsCache.Values)
			{
				// Only groups flagged IsModified are sent; all go to the SDK in one call, which is
				// made even when the list is empty.
				if (group.IsModified)
				{
					IExSecurityGroup sdkGroup = group.SDKGroup;
					groupsToSave.Add(sdkGroup);
				}
			}

			try
			{
				DataObjectCollection savedGroups = m_sdkGroupManager.Save(groupsToSave);
				if (savedGroups != null)
				{
					// Solution : 26048

					// Saved in one call for all groups, instead of one call per group followed by a reload of all security groups.
					foreach (IExSecurityGroup sdkSavedGroup in savedGroups)
					{
						// The returned groups are matched to cache entries by resource ID, then
						// get the server copy, a cleared modified flag and an EntityChanged event.
						GroupSecurityEntity group = m_groupsCache[sdkSavedGroup.ResourceID];
						if (group != null)
						{
							group.SDKGroup = sdkSavedGroup;
							group.IsModified = false;
							FireEntityChanged(group);
						}
						else
						{
							m_logger.Error(string.Format("The saved SDK group '{0}' ({1}) was not in the original cache. Ignored.", sdkSavedGroup.Name, sdkSavedGroup.ResourceID));
						}
					}
				}
				else
				{
					success = false;
				}
			}
			catch (Syravex.VideoSolutions.Business.Common.Exceptions.Extended.SecurityGroupNameAlreadyExistsException ex)
			{
				// A name clash becomes a plain Exception with the localized message and the
				// original as inner exception.
				throw (new Exception(AssemblyStrings.UserInterface.NameAlreadyUsed, ex));
			}

			return success;
		}

		public bool IsUniqueComputerName(WorkstationEntity workstation, string newComputerName)
		{
			foreach (WorkstationEntity item in m_workstationsCache.Values)
			{
				// Case-insensitive, and the workstation itself is skipped by reference so keeping
				// its own name counts as unique.
				if (item != workstation && String.Compare(item.Computer, newComputerName, true) == 0)
				{
					return false;
				}
			}

			return true;
		}

		public bool IsUniqueName(HierarchicalEntity entity, string newName)
		{
			// The two localized tree labels are refused for every entity kind.
			if (IsReservedWord(newName))
			{
				return false;
			}

			if (entity.IsSecurityGroup)
			{
				// Solution 22306
				if (String.Compare(newName, "MultiSite Admins", true) == 0)
				{
					return false;
				}

				foreach (SecurityEntity item in m_groupsCache.Values)
				{
					// Only groups with the same IsGlobalSecurityGroup flag collide, so a global
					// and a local group may share a name.
					if (item != entity && String.Compare(item.Name, newName, true) == 0 && item.IsGlobalSecurityGroup == entity.IsGlobalSecurityGroup)
					{
						return false;
					}
				}
			}
			else if (entity.IsUser)
			{
				// Solution 22306
				if ((entity as UserSecurityEntity).IsMssUserAdministrator)
				{
					return false;
				}

				foreach (SecurityEntity item in m_usersCache.Values)
				{
					// Global users are ignored, so only local users must have distinct names.
					if (!item.IsGlobalUser && item != entity && String.Compare(item.Name, newName, true) == 0)
					{
						return false;
					}
				}
			}
			else if (entity.IsKeyboard)
			{
				foreach (SecurityEntity item in m_keyboardsCache.Values)
				{
					if (item != entity && String.Compare(item.Name, newName, true) == 0)
					{
						return false;
					}
				}
			}
			else if (entity.IsWorkstation)
			{
				foreach (WorkstationEntity item in m_workstationsCache.Values)
				{
					if (item != entity && String.Compare(item.Name, newName, true) == 0)
					{
						return false;
					}
				}
			}
			else if (entity.IsRecipientGroup)
			{
				foreach (RecipientGroupEntity item in m_recipientGroupsCache.Values)
				{
					if (item != entity && String.Compare(item.Name, newName, true) == 0)
					{
						return false;
					}
				}
			}
			else
			{
				m_logger.Error("Entity type is unsupported: " + entity.GetType().ToString());
				return false;
			}

			return true;
		}

		private bool IsReservedWord(string name)
		{
			// Case-insensitive comparison against the two localized labels.
			if (string.Compare(name, AssemblyStrings.UserInterface.AllUsersNode, true) == 0 || string.Compare(name, AssemblyStrings.UserInterface.AllKeyboardsNode_61, true) == 0)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		public bool Rename(HierarchicalEntity entity, string newName)
		{
			string oldName = entity.Name;
			// The name is changed before saving and stays changed even if Save fails or throws.
			entity.Name = newName;

			// Saved without its own audit; the rename audit below uses the old name.
			bool saved = Save(entity, false);

			// We need to audit the success rename as part of the concurrency work.
			ExtendedMessageInfo auditMsg = null;

			if (entity.IsSecurityGroup)
			{
				auditMsg = Syravex.Video.Data.DataAccess.AssemblyStrings.Audit.UserGroupModified.Format(oldName);
			}
			else if (entity.IsUser)
			{
				auditMsg = Syravex.Video.Data.DataAccess.AssemblyStrings.Audit.UserModified.Format(oldName);
			}
			else if (entity.IsKeyboard)
			{
				// Nothing to audit.
			}
			else if (entity.IsWorkstation)
			{
				// Nothing to audit.
			}
			else if (entity.IsRecipientGroup)
			{
				// Nothing to audit.
			}
			else
			{
				m_logger.Warn("Cannot audit renaming. Unknown entity type detected");
			}

			// audit the declared event as success.
			if (auditMsg != null)
			{
				// Written for groups and users even when the save returned false.
				SystemAuditor.GetInstance().Audit(auditMsg);
			}

			return saved;
		}

		public string GenerateUniqueGroupName()
		{
			string groupNameFormat = AssemblyStrings.UserInterface.DefaultGroupName;

			// Double-byte languages use a fixed format instead of the localized one.
			if (Localization.IsLanguageRequireDoubleBytes())
			{
				groupNameFormat = "Group #{0:0000}";
			}

			string lastGeneratedName = string.Empty;
			// Tries 1, 2, 3 and returns the first name no cached group uses, ignoring case.
			// Example: existing "Group #0001" and "Group #0002" give "Group #0003".
			for (int candidate = 1; candidate < Int32.MaxValue; candidate++)
			{
				bool nameConflict = false;
				string generatedName = string.Format(groupNameFormat, candidate);

				foreach (GroupSecurityEntity current in m_groupsCache.Values)
				{
					if (string.Compare(current.Name, generatedName, true) == 0)
					{
						nameConflict = true;
						break;
					}
				}

				// Consecutive candidates producing the same text mean the format has no numeric
				// placeholder, so the loop ends instead of running to Int32.MaxValue.
				if (lastGeneratedName != string.Empty && lastGeneratedName == generatedName)
				{
					// infinite loop
					m_logger.Error("User manager could not properly generate a group name.");
					break;
				}

				lastGeneratedName = generatedName;

				if (!nameConflict)
				{
					return generatedName;
				}
			}

			// Reached only after that break; the format is then applied to a new Guid.
			return string.Format(groupNameFormat, Guid.NewGuid());
		}

		private string GenerateUniqueUserName()
		{
			string userNameFormat = AssemblyStrings.UserInterface.DefaultUserName;

			if (Localization.IsLanguageRequireDoubleBytes())
			{
				userNameFormat = "User #{0:0000}";
			}

			string lastGeneratedName = string.Empty;
			for (int candidate = 1; candidate < Int32.MaxValue; candidate++)
			{
				bool nameConflict = false;
				// Same search as GenerateUniqueGroupName, checked against cached users.
				string generatedName = string.Format(userNameFormat, candidate);

				foreach (UserSecurityEntity current in m_usersCache.Values)
				{
					if (string.Compare(current.Name, generatedName, true) == 0)
					{
						nameConflict = true;
						break;
					}
				}

				if (lastGeneratedName != string.Empty && lastGeneratedName == generatedName)
				{
					// infinite loop
					m_logger.Error("User manager could not properly generate a username.");
					break;
				}

				lastGeneratedName = generatedName;

				if (!nameConflict)
				{
					return generatedName;
				}
			}

			return string.Format(userNameFormat, Guid.NewGuid());
		}

		private string GenerateUniqueWorkstationName()
		{
			string workstationNameFormat = AssemblyStrings.UserInterface.DefaultWorkstationName;

			if (Localization.IsLanguageRequireDoubleBytes())
			{
				workstationNameFormat = "Workstation #{0:0000}";
			}

			string lastGeneratedName = string.Empty;
			for (int candidate = 1; candidate < Int32.MaxValue; candidate++)
			{
				bool nameConflict = false;
				// Same search, checked against cached workstations; unsaved generated workstations
				// are not in the cache.
				string generatedName = string.Format(workstationNameFormat, candidate);

				foreach (WorkstationEntity current in m_workstationsCache.Values)
				{
					if (string.Compare(current.Name, generatedName, true) == 0)
					{
						nameConflict = true;
						break;
					}
				}

				if (lastGeneratedName != string.Empty && lastGeneratedName == generatedName)
				{
					// infinite loop
					m_logger.Error("User manager could not properly generate a workstation name.");
					break;
				}

				lastGeneratedName = generatedName;

				if (!nameConflict)
				{
					return generatedName;
				}
			}

			return string.Format(workstationNameFormat, Guid.NewGuid());
		}

		private string GenerateUniqueRecipientGroupName()
		{
			string recipientGroupNameFormat = AssemblyStrings.UserInterface.DefaultRecipientGroupName;

			if (Localization.IsLanguageRequireDoubleBytes())
			{
				recipientGroupNameFormat = "Recipient Group #{0:0000}";
			}

			string lastGeneratedName = string.Empty;
			for (int candidate = 1; candidate < Int32.MaxValue; candidate++)
			{
				bool nameConflict = false;
				string generatedName = string.Format(recipientGroupNameFormat, candidate);

				// The unsaved placeholder from GenerateRecipientGroup is in this cache, so its
				// name is also avoided.
				foreach (RecipientGroupEntity current in m_recipientGroupsCache.Values)
				{
					if (string.Compare(current.Name, generatedName, true) == 0)
					{
						nameConflict = true;
						break;
					}
				}

				if (lastGeneratedName != string.Empty && lastGeneratedName == generatedName)
				{
					// infinite loop
					m_logger.Error("User manager could not properly generate a recipient group name.");
					break;
				}

				lastGeneratedName = generatedName;

				if (!nameConflict)
				{
					return generatedName;
				}
			}

			return string.Format(recipientGroupNameFormat, Guid.NewGuid());
		}

		public string GenerateUniqueFilterName()
		{
			string filterNameFormat = AssemblyStrings.UserInterface.DefaultRecipientGroupFilterName;

			if (Localization.IsLanguageRequireDoubleBytes())
			{
				filterNameFormat = "Filter #{0:0000}";
			}

			// Collect the names of all filters stored in all recipient groups
			Dictionary<string, RecipientGroupFilter> allFilters = new Dictionary<string, RecipientGroupFilter>();

			// Collects filter names across all recipient groups; a name used in several groups is
			// stored once.
			foreach (RecipientGroupEntity recipientGroup in m_recipientGroupsCache.Values)
			{
				foreach (RecipientGroupFilter filter in recipientGroup.Filters)
				{
					if (!allFilters.ContainsKey(filter.Name))
					{
						// Put that filter to the map, if it is exists just skip that filter.
						allFilters.Add(filter.Name, filter);
					}
				}
			}

			// now ensure it is an unique name by not having any other filter with same name
			string lastGeneratedName = string.Empty;
			for (int candidate = 1; candidate < Int32.MaxValue; candidate++)
			{
				bool nameConflict = false;
				string generatedName = string.Format(filterNameFormat, candidate);

				// The dictionary key match is case-sensitive, unlike the case-insensitive checks
				// in the other name generators.
				if (allFilters.ContainsKey(generatedName))
				{
					nameConflict = true;
				}

				if (lastGeneratedName != string.Empty && lastGeneratedName == generatedName)
				{
					// infinite loop
					m_logger.Error("User manager could not properly generate a recipient group filter name.");
					break;
				}

				lastGeneratedName = generatedName;

				// not conflicts we are done.
				if (!nameConflict)
				{
					return generatedName;
				}
			}

			return string.Format(filterNameFormat, Guid.NewGuid());
		}

		private void InitializeSystemLimits()
		{
			try
			{
				// The request names only MaxGroups and MaxUsers; the other three limits change
				// only if the returned bag contains their keys anyway.
				StringList settings = new StringList(new string[] { SystemLimitsConstants.MaxGroups, SystemLimitsConstants.MaxUsers });
				PropertyBag limits = ServicesManager.GetInstance().GlobalSettingsService.GetGeneralSettings(settings);

				if (limits.ContainsKey(SystemLimitsConstants.MaxGroups))
				{
					// A value that is not a boxed int throws InvalidCastException; it is published
					// and the remaining limits keep their current values.
					m_maxGroups = (int)limits[SystemLimitsConstants.MaxGroups];
				}

				if (limits.ContainsKey(SystemLimitsConstants.MaxUsers))
				{
					m_maxUsers = (int)limits[SystemLimitsConstants.MaxUsers];
				}

				if (limits.ContainsKey(SystemLimitsConstants.MaxWorkstations))
				{
					m_maxWorkstations = (int)limits[SystemLimitsConstants.MaxWorkstations];
				}

				if (limits.ContainsKey(SystemLimitsConstants.MaxRecipientGroups))
				{
					m_maxRecipientGroups = (int)limits[SystemLimitsConstants.MaxRecipientGroups];
				}

				if (limits.ContainsKey(SystemLimitsConstants.MaxFiltersPerRecipientGroup))
				{
					m_maxFiltersPerRecipientGroup = (int)limits[SystemLimitsConstants.MaxFiltersPerRecipientGroup];
				}
			}
			catch (Exception ex)
			{
				UIExceptionManager.PublishNow(this, ex);
			}
			finally
			{
				// Logged in finally, so the values in force are recorded whether or not the read
				// succeeded.
				m_logger.Info(string.Format("The security-related System Limits are: MaxGroups={0}, MaxUsers={1}", m_maxGroups, m_maxUsers));
				m_logger.Info(string.Format("Other System Limits are: MaxWorkstations={0}, MaxRecipientGroups={1}, MaxFiltersPerRecipientGroup={2}", m_maxWorkstations, m_maxRecipientGroups, m_maxFiltersPerRecipientGroup));
			}
		}

		private void FindSiteManagementService()
		{
			try
			{
				// A failed lookup is published with its message and the static field keeps its
				// previous value.
				m_siteManagement = (ISiteManagement)ServiceFactory.GetService(typeof(ISiteManagement), "DirectoryService", NextivaSDKConnector.NextivaSite);
			}
			catch (Exception e)
			{
				UIExceptionManager.PublishNow(this, e, AssemblyStrings.Error.DiscoverySiteManagementServiceFailed);
			}
			finally
			{
				StdFormatter.MethodLeave("FindSiteManagementService", m_siteManagement != null ? "success" : "ERROR");
			}
		}

		private void FindDirectoryService()
		{
			try
			{
				m_directoryService = (IDirectoryService)ServiceFactory.GetService(typeof(IDirectoryService), "DirectoryService", NextivaSDKConnector.NextivaSite);
			}
			catch (Exception e)
			{
				UIExceptionManager.PublishNow(this, e, AssemblyStrings.Error.DiscoveryOfDirectoryServiceFailed);
			}
			finally
			{
				StdFormatter.MethodLeave("FindDirectoryService", m_directoryService != null ? "success" : "ERROR");
			}
		}

		private void FindEventService()
		{
			try
			{
				// Recipient groups, workstations and alarm responses all go through this service;
				// if it stays null, GenerateWorkstation and GenerateRecipientGroup return null.
				m_eventManagerService = (IEventManager)ServiceFactory.GetService(typeof(IEventManager), "BusinessLogicService", NextivaSDKConnector.NextivaSite);
			}
			catch (Exception e)
			{
				UIExceptionManager.PublishNow(this, e, "Discovery of the Directory service failed");
			}
			finally
			{
				StdFormatter.MethodLeave("FindEventService", m_eventManagerService != null ? "success" : "ERROR");
			}
		}

		/// <summary>
		/// This method returns the Current Logged in Member(User)
		/// </summary>
		public UserSecurityEntity LoggedMember
		{
			get
			{
				// Caches only a found member; a null result is looked up again on the next access.
				if (m_LoggedMember == null)
				{
					m_LoggedMember = GetLoggedMemeber();
				}

				return m_LoggedMember;
			}
		}

		/// <summary>
		/// This method gets the logged member by comparing the login of each user with the logged in user name
		/// </summary>
		/// <returns></returns>
		private UserSecurityEntity GetLoggedMemeber()
		{
			string logedInMemberId = NextivaSDKConnector.Instance.Username;
			// Loads synchronously on the calling thread when users have not been loaded yet.
			if (sdkUsers == null)
			{
				LoadData();
			}
			if (sdkUsers == null)
			{
				return null;
			}
			foreach (IExUser sdkUser in sdkUsers)
			{
				// Login comparison ignores case.
				if (string.Compare(sdkUser.Login, logedInMemberId, true) == 0)
				{
					// Returns a new entity wrapping the SDK user, not the instance stored in
					// m_usersCache.
					return new UserSecurityEntity(sdkUser) { Manager = this, Persisted = true };
				}
			}

			return null;
		}

		/// <summary>
		/// Determine if auto-assign privileges is enabled, by looking at the
		/// app.config of the currently running executable.
		/// </summary>
		/// <returns>True or False based on setting; if the setting doesn't exist it is assumed to be false</returns>
		public bool IsGrantAutomaticPrivilege()
		{
			string setting = ConfigurationManager.AppSettings["GrantAutoPrivilege"];
			bool grantAutoPrivilege;

			// Boolean.TryParse accepts "true" or "false" in any case; a missing key gives null and
			// any other text fails, both leading to false. Example: "yes" gives false.
			if (Boolean.TryParse(setting, out grantAutoPrivilege))
			{
				if (grantAutoPrivilege)
				{
					return true;
				}
			}

			return false;
		}
	}
}
