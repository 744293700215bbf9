/*
 * Drives the schedule pages of the administration UI. It loads schedule lists and single schedules
 * through the data-access managers and passes them to subscribers through events. It also creates,
 * updates and deletes schedules on the server. SelectScheduleView stores the chosen view, which
 * Refresh reuses, and ScheduleSelected stores the chosen id, which RemoveSchedule deletes. After
 * most actions, TaskButtonEnableEvent tells the UI which add, remove and refresh buttons to
 * enable. InsertSchedule and UpdateSchedule split the seven daily time ranges into shared schedule
 * details and then announce the change through a ScheduleEvent interface.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Forms;
using System.Data;
using System.Collections;
using System.Text;
using System.Xml;
using Syravex.VideoSolutions.ControlCenter.Workspaces;
using Syravex.VideoSolutions;
using Syravex.VideoSolutions.Collections;
using Syravex.VideoSolutions.ControlCenter.DataAccesslayer;
using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.VideoSolutions.Business.Client;
using Syravex.VideoSolutions.Services.Common;
using Syravex.Video.Data.TypedDataSet;
using Syravex.VideoSolutions.Services.Common.Diagnostics.Logging;

namespace Syravex.VideoSolutions.ControlCenter.Core
{
	// Inside the namespace, so that it wins over the namespace Syravex.VideoSolutions.General.
	using General = Syravex.VideoSolutions.ControlCenter.DataAccesslayer.VulcanSdkDalManager;

	/// <summary>
	/// Usually reached through the lazily created Instance, but the public constructor also allows
	/// separate instances, each with its own selection state and event subscribers.
	/// </summary>
	public class ScheduleManager:Subject
	{
		private static ScheduleManager m_instance = null;

		private Syravex.VideoSolutions.Diagnostics.Logging.IExtendedLog m_logger = null;
		/// <summary>
		/// Used as the sentinel for no selection; -999 cannot be a real schedule id here.
		/// </summary>
		private const int NO_TIME_SPAN = -999;
		private const int NO_SCHEDULE = -999;

		/// <summary>
		/// Starts as ShowAll, the enum's zero value, until SelectScheduleView is called, so Refresh
		/// before any selection lists all schedules.
		/// </summary>
		private ScheduleViews m_SelectedView;
		/// <summary>
		/// Holds NO_SCHEDULE after Initialize, SelectScheduleView or a successful RemoveSchedule.
		/// ScheduleSelected and GetSchedule set it, and RemoveSchedule deletes whatever id it
		/// holds.
		/// </summary>
		private int m_SelectedScheduleId;

		private ServicesManager m_servicesManager;

		/// <summary>
		/// Only stored and returned here; this class never reads it for its own work.
		/// </summary>
		private UserControl m_scheduleEditorPanel = null;
		private ScheduleHelper m_scheduleHelper = null;
		/// <summary>
		/// Filled by FindGlobalSettingService. If the lookup throws, the error is published and the
		/// field keeps its previous value, which is null on first construction.
		/// </summary>
		private Syravex.VideoSolutions.Business.Services.Common.ISystemGlobalSettings m_globalSettingsService;

		public enum ScheduleViews
		{
			ShowAll = 0,
			ShowUsed = 1,
			ShowNotUsed = 2,
			// The names the Global Settings pages use: the global schedules are all of them.
			All = ShowAll,
			GlobalSchedules = ShowAll,
			Used = ShowUsed,
			Unused = ShowNotUsed
		}

		/// <summary>
		/// Carries the view that was used and the scheddescs table of the schedule list fetched for
		/// it.
		/// </summary>
		public delegate void ScheduleViewSelectedEventHandler(ScheduleViews scheduleView, DataTable elements);
		public event ScheduleViewSelectedEventHandler ScheduleViewSelectedEvent;

		public delegate void ScheduleSelectedEventHandler(DataTable scheduleData, DataTable detailsData);
		public event ScheduleSelectedEventHandler ScheduleSelectedEvent;

		public delegate void AddScheduleEventHandler(DataTable scheduleData);
		public event AddScheduleEventHandler AddScheduleEvent;

		public delegate void RemoveScheduleEventHandler();
		public event RemoveScheduleEventHandler RemoveScheduleEvent;

		public delegate void UpdateScheduleEventHandler();
		public event UpdateScheduleEventHandler UpdateScheduleEvent;

		public delegate void NewScheduleAddedToDatabaseEventHandler(int ScheduleId, string ScheduleName);
		public event NewScheduleAddedToDatabaseEventHandler NewScheduleAddedToDatabaseEvent;

		/// <summary>
		/// The three flags are, in order, whether Add, Remove and Refresh should be enabled.
		/// </summary>
		public delegate void TaskButtonEnableEventHandler(Boolean AddButtonEnabled, Boolean RemoveButtonEnabled, Boolean RefreshButtonEnabled);
		public event TaskButtonEnableEventHandler TaskButtonEnableEvent;

		//Singleton implementation
		public static ScheduleManager Instance
		{
			get
			{
				// The instance is created on first access and bound to the global ServicesManager
				// instance.
				if (m_instance == null)
					m_instance = new ScheduleManager(ServicesManager.GetInstance());
				return m_instance;
			}
		}

		//constructor
		public ScheduleManager(ServicesManager serviceManager)
		{
			// Get an instance of the logger for this class and all derived classes.
			m_logger = Syravex.VideoSolutions.Diagnostics.Logging.GlobalLogManager.GetLogger(typeof(ScheduleManager));

			// Runs before any handler can be attached, so the TaskButtonEnableEvent call inside
			// Initialize does nothing during construction.
			Initialize();

			m_servicesManager = serviceManager;
			m_scheduleHelper = new ScheduleHelper();
		}

		// The initialization method is also contained in the constructor and allows for the initialization without acquiring a new ScheduleManager object.
		public void Initialize()
		{
			FindGlobalSettingService();

			// Clearing the selection means a later RemoveSchedule has no real id to delete until a
			// schedule is selected again.
			m_SelectedScheduleId = NO_SCHEDULE;
			if (TaskButtonEnableEvent != null)
			{
				// All three buttons are disabled until a view is chosen.
				TaskButtonEnableEvent(false, false, false);
			}
		}

		private void FindGlobalSettingService()
		{
			try
			{
				m_globalSettingsService = (Syravex.VideoSolutions.Business.Services.Common.ISystemGlobalSettings)ServiceFactory.GetService(typeof(Syravex.VideoSolutions.Business.Services.Common.ISystemGlobalSettings), "BusinessLogicService", NextivaSDKConnector.NextivaSite);
			}
			catch (System.Exception ex)
			{
				UIExceptionManager.PublishNow(this, ex, ex.Message);
			}
		}

		public ServicesManager ServicesManager
		{
			get
			{
				return m_servicesManager;
			}
		}

		public UserControl ScheduleEditorPanel
		{
			get
			{
				return m_scheduleEditorPanel;
			}

			set
			{
				m_scheduleEditorPanel = value;

			}
		}

		public ScheduleListDS ScheduleList
		{
			get
			{
				// Fetched from the server on every access and always unfiltered, whatever view is
				// selected.
				return BusinessLogicDalManager.Instance.GetScheduleList(ScheduleDetailsFilter.ShowAll);
			}
		}

		public void SelectScheduleView(ScheduleViews ScheduleView)
		{
			// Built before the try block so that the catch block can log the same text. For
			// example, Used gives "ScheduleView = 1 - ShowUsed", because ToString picks the first
			// name declared for value 1.
			string paramString = string.Format("ScheduleView = {0} - {1}",
				(int)ScheduleView,
				ScheduleView.ToString());
			try
			{
				// Switching views drops the schedule selection, which is why Remove is disabled
				// below.
				m_SelectedScheduleId = NO_SCHEDULE;

				m_SelectedView = ScheduleView;
				m_logger.Debug("SelectScheduleView(" + paramString + ")");
				// The cast keeps only the numeric value, so ShowAll, ShowUsed and ShowNotUsed (0,
				// 1, 2) have to match the filter's values.
				ScheduleListDS ds = BusinessLogicDalManager.Instance.GetScheduleList((ScheduleDetailsFilter)ScheduleView);
				if (ScheduleViewSelectedEvent != null)
				{
					ScheduleViewSelectedEvent(ScheduleView, ds.scheddescs);
				}

				if (TaskButtonEnableEvent != null)
				{
					TaskButtonEnableEvent(true, false, true);
				}
			}
			catch (Exception exp)
			{
				m_logger.Warn("SelectScheduleView(" + paramString + ")", exp);
				UIExceptionManager.PublishNow(this, exp, exp.Message);
			}
		}

		public void ScheduleSelected(int scheduleId)
		{
			try
			{
				m_SelectedScheduleId = scheduleId;

				//call Vulcan to get the data for the specified schedule id
				System.Data.DataTable scheduleData;
				System.Data.DataTable scheduleDetailsData;

				// If GetSchedule fails it publishes the error itself and leaves both tables null.
				// The event below is then raised with nulls.
				GetSchedule(scheduleId, out scheduleData, out scheduleDetailsData);

				// tell the Admin UI (subscribers) the data that we got for the selected schedule
				if (ScheduleSelectedEvent != null)
				{
					ScheduleSelectedEvent(scheduleData, scheduleDetailsData);
				}

				if (TaskButtonEnableEvent != null)
				{
					// Remove is offered only for a schedule that is not built in and has no usage.
					// HasReferences runs the whole GetScheduleUsage gathering, which includes
					// several server calls.
					if (IsBuiltinSchedule(scheduleId) || HasReferences(scheduleId))
					{
						TaskButtonEnableEvent(true, false, true);
					}
					else
					{
						TaskButtonEnableEvent(true, true, true);
					}
				}
			}
			catch (Exception exp)
			{
				string paramString = string.Format("scheduleId = {0}", scheduleId.ToString());

				m_logger.Warn("ScheduleSelected(" + paramString + ")", exp);
				UIExceptionManager.PublishNow(this, exp, exp.Message);
			}
		}

		public void GetSchedule(int scheduleId, out System.Data.DataTable ScheduleDescription, out System.Data.DataTable ScheduleDetails)
		{
			string paramString = string.Format("scheduleId = {0}", scheduleId.ToString());
			ScheduleDescription = null;
			ScheduleDetails = null;

			try
			{
				// This also changes the selection, so any caller of GetSchedule changes which
				// schedule RemoveSchedule would delete.
				m_SelectedScheduleId = scheduleId;
				m_logger.Debug("GetSchedule(" + paramString + ")");
				// The schedule and its details come from one dataset. Callers receive its
				// scheddecs table as the description and scheddetails_schedgroups as the details.
				ScheduleByIdDS ds = General.Instance.GetSchedule(scheduleId);
				ScheduleDescription = ds.scheddecs;
				ScheduleDetails = ds.scheddetails_schedgroups;


			}
			catch (Exception exp)
			{
				m_logger.Warn("GetSchedule(" + paramString + ")", exp);
				UIExceptionManager.PublishNow(this, exp, exp.Message);
			}

		}

		public bool IsBuiltinSchedule(int scheduleId)
		{
			return General.Instance.IsBuiltinSchedule(scheduleId);
		}
		/// <summary>
		/// Collects all objects that are associated with the schedule and all existing instances
		/// of the primal objects the schedule is associated with
		/// </summary>
		/// <param name="scheduleId">The schedule id</param>
		/// <returns>A NameValue collcection containing the schedule usage</returns>
		public NameValueCollection GetScheduleUsage(int scheduleId)
		{  
			// Keys are the names of the objects that use the schedule, and values are their kinds.
			// Adding an existing key appends another value to that key, so Count counts distinct
			// object names.
			NameValueCollection usage = new NameValueCollection();

			ScheduleUsageDS scheduleUsageDS = General.Instance.GetScheduleUsage(scheduleId);
			DataTable dt = scheduleUsageDS.ScheduleUsage;
			foreach (DataRow row in dt.Rows)
			{
				string objType = row["ObjectTypeName"].ToString();
				// Only these three type names get a display form. Any other ObjectTypeName is
				// shown as it stands.
				switch (objType)
				{
					case "Camera":
					{
						objType = "Camera Recording Settings";
					}
					break;
					case "CameraProfile":
					{
						objType = "Camera Profile";
					}
					break;
					case "Esm":
						{
							objType = "ESM";
						}
						break;
				} 
				usage.Add(row["ObjectDescription"].ToString(), objType);
			}

			//If this is the selected schedule for Camera Tampering Default Type, add it to display list.
			int cameraTamperingSchedSchedule = GetDefaultCameraTamperingCoverageId();
			// The global camera-tampering default counts as a use, so a schedule chosen there
			// cannot be removed from the UI.
			if (scheduleId == cameraTamperingSchedSchedule)
			{
				usage.Add(AssemblyStrings.UserInterface.GlobalSettings, AssemblyStrings.UserInterface.CameraTamperingDefaultType);
			}


			StringList profileIDs = new StringList();
			StringList unknownProfileNames = new StringList();
			//get camera tampering Schedules
			CoverageServiceProfilesDS ds = General.Instance.GetServiceProfilesByScheduleID(scheduleId);

			CoverageServiceProfilesDS.CoverageServiceProfilesDataTable table = ds.CoverageServiceProfiles;

			foreach (Syravex.Video.Data.TypedDataSet.CoverageServiceProfilesDS.CoverageServiceProfilesRow row in table.Rows)
			{
				string serviceName = row.ServiceName;
				// The id is trimmed so that it matches the keys GetServiceProfilesByID uses.
				string profileID = row.UniqueId.Trim();
				switch (serviceName)
				{
					// Only camera-tampering profiles are looked up further. Every other service
					// name is listed later under the Unknown key.
					case "VsipCameraTampering":
						{
							profileIDs.Add(profileID);
							break;
						}
					default:
						{
							unknownProfileNames.Add(serviceName);
							break;
						}
				}
			}

			DataNode logicalTree = DeviceManager.GetInstance().GetTree(DeviceManager.LOGICAL);
			// The profiles are returned in a table keyed by id. A null entry, a profile without a
			// parent, or a missing logical tree produces an Unknown entry instead of a device
			// name.
			Hashtable profiles = ServicesManager.GetServiceProfilesByID(profileIDs);
			foreach (string profileId in profiles.Keys)
			{
				Syravex.VideoSolutions.Profile profile = (Syravex.VideoSolutions.Profile)profiles[profileId];
				if (profile != null && profile.Parent != null && logicalTree != null)
				{
					DataNode parent = logicalTree.GetChildByGUID(profile.Parent);
					// The parent device's name is used as the key. If the parent is not found in
					// the logical tree, the entry is still added under Unknown.
					string parentName = (parent != null) ? parent.NodeName : AssemblyStrings.UserInterface.Unknown;
					usage.Add(parentName, AssemblyStrings.UserInterface.CameraTamperingType);
				}
				else
				{
					usage.Add(AssemblyStrings.UserInterface.Unknown, AssemblyStrings.UserInterface.CameraTamperingType);
				}
			}
			//get event manager - EventManagerManager
			List<Syravex.VideoSolutions.Business.Services.Common.Scenario> scenarios = EventManagerManager.GetInstance().GetScheduleUsage(scheduleId);

			// A null list from the event manager simply means there are no scenario entries.
			if (scenarios != null)
			{
				foreach (Syravex.VideoSolutions.Business.Services.Common.Scenario scenario in scenarios)
				{
					usage.Add(scenario.Name, AssemblyStrings.UserInterface.EventManagerScenario);
				}
			}
			foreach (string unknownProfileName in unknownProfileNames)
			{
				usage.Add(AssemblyStrings.UserInterface.Unknown, unknownProfileName);
			}
			return usage;
		}

		public bool HasReferences(int scheduleId)
		{
			// Any entry counts, even one under the Unknown key.
			return GetScheduleUsage(scheduleId).Count > 0;
		}



		public void AddSchedule()
		{
			try
			{
				m_logger.Debug("AddSchedule()");
				// Gets the full list from the data-access layer, so subscribers can check the new
				// name against existing schedules.
				ScheduleListDS ds = General.Instance.GetScheduleList();
				if (AddScheduleEvent != null)
				{
					AddScheduleEvent(ds.scheddescs);
				}
			}
			catch (Exception exp)
			{
				m_logger.Warn("AddSchedule()", exp);
				UIExceptionManager.PublishNow(this, exp, exp.Message);
			}

		}

		public void RemoveSchedule()
		{
			try
			{
				// Copied before the field is reset below, so the external notification still
				// carries the deleted id.
				int removedScheduleId = m_SelectedScheduleId;
				// If the delete returns false, nothing is raised or published and the selection
				// stays as it was.
				if (General.Instance.DeleteSchedule(m_SelectedScheduleId))
				{
					if (RemoveScheduleEvent != null)
					{
						RemoveScheduleEvent();
					}

					if (TaskButtonEnableEvent != null)
					{
						TaskButtonEnableEvent(true, false, true);
					}
					// After the delete, Remove is disabled and the selection cleared, so a second
					// RemoveSchedule cannot target the same id.
					m_SelectedScheduleId = NO_SCHEDULE;
					// Publish to others, eg the rule editor, that we deleted a schedule.

                    Site wsdlSite = NextivaSDKConnector.NextivaSite;
                    // A proxy of IScheduleEvent named ScheduleEvent is built against the site, so
                    // that listeners outside this UI learn of the removal.
                    IScheduleEvent to = EventInterfaceHelper.ImplementEventInterface<IScheduleEvent>(wsdlSite, "ScheduleEvent");
                    to.OnCoverageRemoved(removedScheduleId);

				}
			}
			catch (Exception exp)
			{
				string sz = "RemoveSchedule(): " + AssemblyStrings.Error.ErrorDeletingSchedule;
				m_logger.Warn(sz, exp);
				UIExceptionManager.PublishNow(this, exp, AssemblyStrings.Error.ErrorDeletingSchedule);
			}
		}


		public void Refresh()
		{
			try
			{
				m_logger.Debug("Refresh()");
				// Reuses the view last chosen in SelectScheduleView, with the same numeric cast to
				// the filter.
				ScheduleListDS ds = BusinessLogicDalManager.Instance.GetScheduleList((ScheduleDetailsFilter)m_SelectedView);
				if (ScheduleViewSelectedEvent != null)
				{
					ScheduleViewSelectedEvent(m_SelectedView, ds.scheddescs);
				}
				if (TaskButtonEnableEvent != null)
				{
					// A refresh leaves no schedule to remove, so Remove is disabled as after a
					// view change.
					TaskButtonEnableEvent(true, false, true);
				}
			}
			catch (Exception exp)
			{
				string sz = "Refresh(): " + AssemblyStrings.Error.ErrorRefreshingSchedule;
				m_logger.Warn(sz, exp);
				UIExceptionManager.PublishNow(this, exp, AssemblyStrings.Error.ErrorRefreshingSchedule);
			}
		}

		/// <summary>
		/// Returns "" for null or empty input. Otherwise it returns one bracketed, comma-separated
		/// list; for example, two times give "[&lt;long date&gt; &lt;long time&gt;,&lt;long
		/// date&gt; &lt;long time&gt;]".
		/// </summary>
		private string GetDateTimesString(DateTime[] Times)
		{
			string result = string.Empty;

			if ((Times != null) && (Times.Length > 0))
			{
				StringBuilder builder = new StringBuilder();
				foreach (DateTime time in Times)
				{
					// A builder that is still empty means this is the first time, so it opens the
					// bracket instead of adding a comma.
					if (builder.Length == 0)
					{
						builder.Append("[");
					}
					else
					{
						builder.Append(",");
					}
					builder.Append(time.ToLongDateString());
					builder.Append(" ");
					builder.Append(time.ToLongTimeString());
				}

				builder.Append("]");

				result = builder.ToString();
			}

			return result;
		}

		/// <summary>
		/// Expects at least seven entries in both arrays, one per day index 0 to 6. Days with the
		/// same start and end are grouped into one detail. For example, if days 1 to 5 run
		/// 08:00–17:00 and days 0 and 6 have equal start and end, one detail with days 1 to 5
		/// checked is created.
		/// </summary>
		private void AddScheduleDetails(int ScheduleId, string ScheduleName, DateTime[] StartTimes, DateTime[] EndTimes)
		{
			// The strings are built only when debug logging is on, to avoid the formatting work
			// otherwise.
			if (m_logger.IsDebugEnabled)
			{
				string sTimes = this.GetDateTimesString(StartTimes);
				string eTimes = this.GetDateTimesString(EndTimes);

				string paramString = string.Format("ScheduleId = {0}, ScheduleName = {1}, StartTimes = {2}, EndTimes = {3}",
												   ScheduleId,
												   ScheduleName,
												   sTimes,
												   eTimes);
				m_logger.Debug("AddScheduleDetails(" + paramString + ")");
			}

			// Create a list that will hold groups of days' day
			List<bool[]> uniqueDays = new List<bool[]>();

			// A day whose end minus start is under one second gets no detail, so equal or reversed
			// times turn that day off.
			TimeSpan minSpan = new TimeSpan(0, 0, 0, 1, 0);
			for (int i = 0; i < 7; i++)
			{
				TimeSpan span = EndTimes[i] - StartTimes[i];

				if (span >= minSpan)
				{
					bool found = false;
					int j = 0;
					for (; j < i; j++)
					{
						// Compares whole DateTime values, date included, so equal clock times on
						// different dates form separate groups.
						if ((StartTimes[j] == StartTimes[i]) && (EndTimes[j] == EndTimes[i]))
						{
							found = true;
							break;
						}
					}

					if (found == false)
					{
						bool[] newDays = new bool[7];
						for (int k = 0; k < 7; k++)
						{
							newDays[k] = (i == k);
						}
						uniqueDays.Add(newDays);
					}
					else
					{
						// The group that already contains the matching earlier day j also receives
						// day i. In the example above, day 2 matches day 1 and joins its group.
						foreach (bool[] days in uniqueDays)
						{
							if (days[j] == true)
							{
								days[i] = true;
								break;
							}
						}
					}
				}
			}


			// Each group adds one detail, and all the detail ids are attached in a single call
			// after the loop.
			int[] detailIds = new int[uniqueDays.Count];
			for (int i = 0; i < uniqueDays.Count; i++)
			{
				// Find the index of a day that is checked
				int firstChecked = -1;
				for (int day = 0; day < 7; day++)
				{
					if (uniqueDays[i][day])
					{
						firstChecked = day;
						break;
					}
				}

				// Day index 0 is passed after indices 1 to 6, which matches the order of the
				// parameters of the data-access call.
				detailIds[i] = (int)General.Instance.AddScheduleDetail(ScheduleName,
																	   StartTimes[firstChecked],
																	   EndTimes[firstChecked],
																	   uniqueDays[i][1],
																	   uniqueDays[i][2],   
																	   uniqueDays[i][3],
																	   uniqueDays[i][4],
																	   uniqueDays[i][5],
																	   uniqueDays[i][6],
																	   uniqueDays[i][0],
																	   false);
			}
			General.Instance.AddDetailToSchedule(ScheduleId, detailIds);

			if (TaskButtonEnableEvent != null)
			{
				TaskButtonEnableEvent(true, false, true);
			}
		}

		public long InsertSchedule(string ScheduleName, DateTime[] StartTimes, DateTime[] EndTimes)
		{
			string paramString = string.Format("ScheduleName = {0}, StartTimes = [{1}], EndTimes = [{2}]",
											   ScheduleName,
											   this.GetDateTimesString(StartTimes),
											   this.GetDateTimesString(EndTimes));
			try
			{
				m_logger.Debug("InsertSchedule(" + paramString + ")");

				//add schedule to server
				long id = General.Instance.AddSchedule(ScheduleName);

				//add schedule details to server
				AddScheduleDetails((int)id, ScheduleName, StartTimes, EndTimes);

				if (NewScheduleAddedToDatabaseEvent != null)
				{
					NewScheduleAddedToDatabaseEvent((int)id, ScheduleName);
				}

                // Publish the newly created schedule to others, eg the rule editor.
                Site wsdlSite = NextivaSDKConnector.NextivaSite;
                IScheduleEvent to = EventInterfaceHelper.ImplementEventInterface<IScheduleEvent>(wsdlSite, "ScheduleEvent");
                to.OnCoverageAdded((int)id);

				return id;
			}
			catch (Exception exp)
			{
				m_logger.Warn(paramString, exp);
				UIExceptionManager.PublishNow(this, exp, AssemblyStrings.Error.ErrorAddingSchedule);
			}
			// Reached only after an error has been published, so -1 marks a failed insert.
			return -1;
		}


		public Boolean UpdateSchedule(int ScheduleId, string ScheduleName, DateTime[] StartTimes, DateTime[] EndTimes)
		{
			
			// A format template with placeholders. It is filled in only when the description
			// update fails or an exception is caught.
			string paramString = "UpdateSchedule(ID = {0}, Name = {1}, StartTimes = {2}, EndTimes = {3}): unable to update schedule. ";

			// Times the whole update. The finally block stops it on every exit path, including the
			// overlap return.
			PerfWrapper pw = new PerfWrapper(m_logger, "UpdateSchedule(...)");

			try
			{
				// Get id's of old schedule details to delete later
				ScheduleByIdDS ds = General.Instance.GetSchedule(ScheduleId);
               

				//update schedule
				if (!General.Instance.UpdateScheduleDescription(ScheduleId, ScheduleName))
				{
					string failedMessage = string.Format(paramString, ScheduleId, ScheduleName, this.GetDateTimesString(StartTimes), this.GetDateTimesString(EndTimes));
					m_logger.Debug(failedMessage);
					Console.WriteLine(failedMessage);
				}

				if (UpdateScheduleEvent != null)
				{
					UpdateScheduleEvent();
				}

                // Fetched before the details change. The rows serve both the overlap test and the
                // decision whether to notify the recorder adaptors.
                ScheduleUsageDS mySchedule = General.Instance.GetScheduleUsage(ScheduleId);

                Syravex.Video.Data.TypedDataSet.ScheduleUsageDS.ScheduleUsageDataTable mySchedule_TBL = mySchedule.ScheduleUsage;
                
				SortedList conflicts = null; 
				// The values of conflicts are parsed as ids of other coverages whose times
				// conflict with the new ones.
				m_scheduleHelper.GetConflictingCoverages(ScheduleId, StartTimes, EndTimes, out conflicts);
				bool hasOverlap = false;
				if (conflicts != null && conflicts.Count > 0)
				{
					foreach (string key in conflicts.Keys)
					{

						int coverageID = int.Parse(conflicts[key].ToString());


                        ScheduleUsageDS conflictingSchedule = General.Instance.GetScheduleUsage(coverageID);
                        foreach (Syravex.Video.Data.TypedDataSet.ScheduleUsageDS.ScheduleUsageRow conflictRow in conflictingSchedule.ScheduleUsage)
                        {
                            foreach (Syravex.Video.Data.TypedDataSet.ScheduleUsageDS.ScheduleUsageRow mysheduleRow in mySchedule_TBL)
                            {

                                // A conflict blocks the update only when the other coverage is
                                // used by an object, matched by type and id, that also uses this
                                // schedule. A conflict with a coverage on unrelated objects is
                                // allowed.
                                if (mysheduleRow.ObjectType == conflictRow.ObjectType &&
                                    mysheduleRow.ObjectId == conflictRow.ObjectId)
                                {
                                    hasOverlap = true;
                                    break;
                                }
                            }
                            if (hasOverlap)
                                break;

                        }
					}
				}
				// On overlap the old details are left in place and no notifications are sent.
				if (hasOverlap)
				{
					return false;
				}
                {
                    // A one-element array is reused, so each old detail is detached and deleted on
                    // its own.
                    int[] detailIds = new int[1];
                    //disassociate old schedule details
                    DataTable old = ds.scheddetails_schedgroups;
                    for (int r = 0; r < old.Rows.Count; r++)
                    {
                        string sDetailId = old.Rows[r]["detailid"].ToString();
                        int detailId = int.Parse(sDetailId);
                        detailIds[0] = detailId;
                        // A failed detach or delete is only written to the console, and the loop
                        // moves on to the next detail.
                        if (!General.Instance.RemoveDetailFromSchedule(ScheduleId, detailIds))
                        {
                            Console.WriteLine("unable to disassociate detail " + detailId.ToString() + " from schedule " + ScheduleId.ToString());
                        }

                        if (!General.Instance.DeleteScheduleDetail(detailId))
                        {
                            Console.WriteLine("unable to delete schedule details " + detailId.ToString());
                        }
                    }
                }
				//add new details
				AddScheduleDetails(ScheduleId, ScheduleName, StartTimes, EndTimes);

				// Recorders are told only when something uses this schedule, judged by the usage
				// read before the change.
				if (mySchedule_TBL.Rows.Count > 0)//Let all record adapter know the schedule changed, including this one
				{
					NotifyRecorderAdaptorsOfConfigurationChange();
				}

                // Publish the change to others, eg the rule editor
                Site wsdlSite = NextivaSDKConnector.NextivaSite;
                IScheduleEvent to = EventInterfaceHelper.ImplementEventInterface<IScheduleEvent>(wsdlSite, "ScheduleEvent");
                to.OnCoverageChanged(ScheduleId);

				// Re-raises the view event and resets the buttons with the list as it now stands.
				Refresh();
				return true;
			}
			catch (Exception exp)
			{
				paramString = string.Format(paramString, ScheduleId, ScheduleName, this.GetDateTimesString(StartTimes), this.GetDateTimesString(EndTimes));
				m_logger.Warn(paramString, exp);
				UIExceptionManager.PublishNow(this, exp, AssemblyStrings.Error.ErrorUpdatingSchedule);
			}
			finally
			{
				pw.Stop();
			}
			// This is reached after an exception has been published, so callers get false on
			// failure as well as on an overlap.
			return false;
		}

		private void NotifyRecorderAdaptorsOfConfigurationChange()
		{
			ServicesManager.NotifyRecorderAdaptorsOfConfigurationChange();
		}


		/// <summary>
		/// Reads only the first row of the camera-tampering settings and returns the schedule id
		/// that new devices get by default.
		/// </summary>
		public int GetDefaultCameraTamperingCoverageId()
		{
			CameraTamperingSettingsDS ds = General.Instance.GetCameraTamperingSettings();
			CameraTamperingSettingsDS.CameraTamperingSettingsRow row = ds.CameraTamperingSettings.Rows[0] as CameraTamperingSettingsDS.CameraTamperingSettingsRow;

			return row.DefaultScheduleIdForNewDevices;
		}

	}
}
