using System;
using System.Collections;
using System.Data;

using Syravex.VideoSolutions;
using Syravex.VideoSolutions.Services.Common;
using Syravex.VideoSolutions.Collections;
using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.VideoSolutions.ControlCenter.DataAccesslayer;
using Syravex.VideoSolutions.ControlCenter.Workspaces;
using Syravex.Video.Data.TypedDataSet;

namespace Syravex.VideoSolutions.ControlCenter.Core
{
	/// <summary>
	/// Manages the ESM list
	/// </summary>
	public class ESMManager : Subject
	{
		#region Delegates

		/// <summary>
		/// Called when we need to initialize the panels
		/// (from the cubes, on delete, apply, ...)
		/// </summary>
		public delegate void InitializePanelsEventHandler(EsmListDS esms);

		/// <summary>
		/// Called when an ESM Server Browser Item is selected
		/// </summary>
		public delegate void ESMServerSelectedEventHandler(int ESMServerId, ScheduleListDS coverages, EsmCoverageListDS esmCoverages, EsmListDS esm, EsmGlobalSettingsDS global);

		/// <summary>
		/// Called when an ESM Server Browser Item is selected
		/// </summary>
		public delegate void ESMBrowserSelectEventHandler(ArrayList Items);

		#endregion

		#region Events

		/// <summary>
		/// This event occurs when the Observers need to initialized (that is, when a profile is applied or deleted)
		/// </summary>
		public event InitializePanelsEventHandler InitializePanelsEvent;

		/// <summary>
		/// This event occurs when an ESM Server is selected
		/// </summary>
		public event ESMServerSelectedEventHandler ESMServerSelectedEvent;

		/// <summary>
		/// This event occurs when an ESM Server Browser is selected
		/// </summary>
		public event ESMBrowserSelectEventHandler ESMBrowserSelectEvent;

		#endregion

		#region Vars

		private IExtendedLog m_logger = GlobalLogManager.GetLogger(typeof(ESMManager));

		private ArchiversDS m_ESMData;
		/// <summary>
		/// -1 means no server is selected, and Refresh skips reselecting in that case.
		/// </summary>
		private int m_currentESMId = -1;
		private SortedList m_esmStatusList;
		private IDirectoryService m_directoryService;
		#endregion



        #region IESMManager Members

		/// <summary>
		/// The dataset that holds the ESM data
		/// </summary>
		public DataSet ESMDataSet																						 
		{
			get {return m_ESMData;}
			// The cast throws InvalidCastException when the value is any DataSet other than
			// ArchiversDS.
			set	{m_ESMData = (ArchiversDS)value;}
		}
		#endregion

		#region Constructors

		/// <summary>
		/// Constructor for the ESM Manager.
		/// </summary>
		public ESMManager()
		{
			m_esmStatusList = new SortedList();
            // The directory service is looked up once here; UpdateESMStatusList skips the query
            // when this is null.
            m_directoryService = (IDirectoryService)ServiceFactory.GetService(typeof (IDirectoryService), "DirectoryService", NextivaSDKConnector.NextivaSite);
			
			//fill the ESM data set
			FillESMDataSet();
		}
		#endregion

		#region Methods

		/// <summary>
		/// Handles the event when an ESM Servers are selected in the ESM Servers Browser.
		/// </summary>
		/// <param name="Items">The browser items that were selected.</param>
		public void OnESMBrowserSelect(ArrayList Items)
		{
			// Raise the events
			if (this.ESMBrowserSelectEvent != null)
			{
				ESMBrowserSelectEvent(Items);
			}
		}

		/// <summary>
		/// Selects an ESM Server
		/// </summary>
		/// <param name="ESMServerId">The ESM Server Id to select</param>
		public void ESMServerSelected(int ESMServerId)
		{
			try 
			{
				// The id is stored before the queries, so Refresh reselects it even if this
				// attempt failed.
				m_currentESMId = ESMServerId;

				// get the new schedules
                EsmListDS esm = VulcanSdkDalManager.Instance.GetEsm(ESMServerId);
                ScheduleListDS schedules = VulcanSdkDalManager.Instance.GetScheduleList();
                EsmGlobalSettingsDS global = VulcanSdkDalManager.Instance.GetEsmGlobalSettings();
                EsmCoverageListDS esmcoverages = VulcanSdkDalManager.Instance.GetEsmCoverageList(ESMServerId);

				// Raise the events
                if (ESMServerSelectedEvent != null)
                {
                    ESMServerSelectedEvent(ESMServerId, schedules, esmcoverages, esm, global);
                }
                
			} 
			catch (Exception e) 
			{
				UIExceptionManager.PublishNow(this, e, AssemblyStrings.Error.ErrorAssigningESM);
			}
		}

		/// <summary>
		/// Initializes the control (that is refresh the ESM data and load the ESM list).
		/// </summary>
		public void InitializePanels()
		{
			try 
			{
				// The selection is cleared here, and Refresh reselects the saved id only after
				// this call.
				m_currentESMId = -1;
				// Cached ESM data is refreshed before the list is queried, so listeners get
				// current data.
				ServicesManager.GetInstance().RefreshESMData();

                EsmListDS resultset = VulcanSdkDalManager.Instance.GetEsmList();

				// Raise the events
                if (InitializePanelsEvent != null)
                {
                    InitializePanelsEvent(resultset);
                }
			} 
			catch (Exception e) 
			{
				UIExceptionManager.PublishNow(this, e, AssemblyStrings.Error.ErrorAssigningESM);
			}
		}


		/// <summary>
		/// Loads the archiver list into the ESM data set.
		/// </summary>
		public void FillESMDataSet()
		{
            m_ESMData = VulcanSdkDalManager.Instance.GetArchiverList();
		}

		/// <summary>
		/// Returns the description, details and usage of a schedule.
		/// </summary>
		/// <param name="scheduleId">The id of the schedule to select.</param>
		public void GetSchedule(int scheduleId, out DataTable ScheduleDescription, out DataTable ScheduleDetails, out DataTable ScheduleUsage)
		{
			// The outputs start as null, so on failure the caller gets null tables, or only the
			// description and details when the usage query is the one that fails.
			ScheduleDescription = null;
			ScheduleDetails = null;
            ScheduleUsage = null;
            try
			{
                ScheduleByIdDS vsds = VulcanSdkDalManager.Instance.GetSchedule(scheduleId);
				ScheduleDescription = vsds.scheddecs;
				ScheduleDetails = vsds.scheddetails_schedgroups;

                ScheduleUsageDS usedBy = VulcanSdkDalManager.Instance.GetScheduleUsage(scheduleId);
                ScheduleUsage = usedBy.ScheduleUsage;
            }
			catch (Exception e)
			{
				UIExceptionManager.PublishNow(this, e, AssemblyStrings.Error.ErrorRetrievingSchedule);
			}
		}

		/// <summary>
		/// Updates the coverage of an ESM server.
		/// </summary>
		/// <param name="ESMId">The Id of the ESM server whose coverage we want to update.</param>
		/// <param name="coverageId">The id of the coverage to apply to this ESM server.</param>
		public void UpdateESM(int ESMId, int coverageId, bool eventOnRetention, bool useGlobal, string description)
		{
            // Both datasets are loaded before any write, so the coverage rows deleted below are
            // the ones that existed on entry.
            EsmListDS esm = VulcanSdkDalManager.Instance.GetEsm(ESMId);
            EsmCoverageListDS esmcoverages = VulcanSdkDalManager.Instance.GetEsmCoverageList(ESMId);

			// Only the first row is changed because both branches break.
			foreach(EsmListDS.EsmListRow esmrow in esm.EsmList)
			{
				if (useGlobal)
				{
					// A null flag means this server follows the global retention setting rather
					// than its own value.
					esmrow.SetGenerateEventOnInsufficientEsmRetentionNull();
					break;
				}
				else
				{
					esmrow.GenerateEventOnInsufficientEsmRetention = eventOnRetention;
					break;
				}
			}

            VulcanSdkDalManager.Instance.SetEsm(esm);

			// first update the coverage assignment.
			//Delete all old coverage entries of this ESM server.  This will let us rebuild the coverage entries.
			foreach(EsmCoverageListDS.EsmCoverageListRow esmcoverageRecord in esmcoverages.EsmCoverageList)
			{
				// Delete marks the rows as deleted rather than removing them, so the save below
				// sends deletes for every old coverage entry.
				esmcoverageRecord.Delete();
			}
            VulcanSdkDalManager.Instance.SetEsmCoverageList(esmcoverages);

			// add the new record
			esmcoverages = new EsmCoverageListDS();
			// After this the server has exactly one coverage entry.
			esmcoverages.EsmCoverageList.AddEsmCoverageListRow(ESMId, coverageId);
            VulcanSdkDalManager.Instance.SetEsmCoverageList(esmcoverages);
            
			// same problem as with recorders: the FSync change in esmDescription 
			// does not raise the FSync for the machine (adaptor).
			GetComputerDS computerResultSet = VulcanSdkDalManager.Instance.GetComputer(ESMId);
			// Rows[0] is read without a check, so an ESM id with no computer record throws here,
			// after the coverage has already been saved.
			GetComputerDS.proc_GetComputerByIdRow f = (GetComputerDS.proc_GetComputerByIdRow)computerResultSet.proc_GetComputerById.Rows[0];

            // The description is written through the computer record with its current name and IP,
            // so that record changes along with the ESM.
            VulcanSdkDalManager.Instance.UpdateComputer(ESMId, f.compname, description, f.ipaddr);

			
			// refresh the datasets
			Refresh();
		}

		/// <summary>
		/// Refreshes the whole control
		/// </summary>
		public void Refresh()
		{
			InitializePanels();
			// The saved id is checked after InitializePanels, since that call has already set
			// m_currentESMId back to -1.
			if(m_currentESMId != -1)
				ESMServerSelected(m_currentESMId);
		}

		#region Media Disks

		/// <summary>
		/// Returns the  Video Media dataset from NextivaSDK
		/// </summary>
		/// <returns></returns>
		public VideoMediaDS GetMediaDisksDataSet()
		{
			return (VulcanSdkDalManager.Instance.GetAllVideoMedia());
		}

		/// <summary>
		/// Gets the ESM Status list
		/// </summary>
		public SortedList ESMStatusList
		{
			get {return m_esmStatusList;}
		}

		#endregion
		#region Media Disks Helpers

		/// <summary>
		/// Updates the ESM Status dictionary
		/// </summary>
		public void UpdateESMStatusList()
		{
			try
			{
				// The list is cleared first, so a failed query leaves it empty rather than stale.
				m_esmStatusList.Clear();

				Syravex.VideoSolutions.Collections.LinkedList profiles = new Syravex.VideoSolutions.Collections.LinkedList();

				// The query is limited to agents in a single category, identified by this GUID.
				string query = string.Format(ProfileQuery.QueryAgentCategory, "7F470A60-2DE1-479f-986A-724680059582");
				if (m_directoryService != null)
				{
					profiles = m_directoryService.Query(query);
				}
				if (profiles != null)
				{
					foreach (Syravex.VideoSolutions.Profile profile in profiles)
					{
						try
						{
							Syravex.VideoSolutions.IService service = 
								(Syravex.VideoSolutions.IService)ServiceFactory.GetService(typeof (Syravex.VideoSolutions.IService), profile, NextivaSDKConnector.NextivaSite);
							
							StringList propertyList = new StringList();
							propertyList.Add("MachineId");
							if (service == null)
							{
								if (m_logger.SystemLogger.IsWarnEnabled)
								{
									m_logger.SystemLogger.Warn(string.Format("{0} service is unavailable.", profile.FriendlyName));
								}
								// Unavailable services are logged and skipped, so their machines
								// have no entry in the list.
								continue;
							}

							PropertyBag serviceProperties = service.GetProperties(propertyList);
							string machineID = serviceProperties["MachineId"].ToString();
							bool isOnline = service.Online;
							// SortedList.Add throws on a duplicate MachineId; the empty catch
							// below drops that profile and keeps the earlier entry.
							m_esmStatusList.Add(machineID, isOnline);
						}
						catch (Exception)
						{
						}
					}
				}
			}
			catch (Exception e)
			{
				// Failures outside the per-profile loop are rethrown wrapped, so callers must
				// handle them.
				throw new Exception(AssemblyStrings.Error.UnableCommunicateWithESM, e);
			}
		}
		#endregion
		#endregion
	}
}
