using System;
using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.VideoSolutions.ControlCenter.DataAccesslayer;
using Syravex.VideoSolutions.ControlCenter.Workspaces;
using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.VideoSolutions.Data.DataInterfaces;
using Syravex.Video.Data.TypedDataSet;

namespace Syravex.VideoSolutions.ControlCenter.Core
{
	/// <summary>
	/// Manages the ESM Assignment of recorders
	/// </summary>
	public class ESMAssignmentManager : Subject
	{
		#region Delegates

		/// <summary>
		/// Called when we need to initialize the panels
		/// (from the cubes, on delete, apply, ...)
		/// </summary>
		public delegate void InitializePanelsEventHandler(EsmListDS esms);

		/// <summary>
		/// Called when the ESM Server is selected
		/// </summary>
		public delegate void ESMServerSelectedEventHandler(int ESMServerId, RecordersDS recorders, EsmListDS esms);

		#endregion

		#region Events

		/// <summary>
		/// This event occurs when the Observers need to initialized (that is, when a profile is applied or deleted)
		/// </summary>
		public event InitializePanelsEventHandler InitializePanelsEvent;

		/// <summary>
		/// This event occurs when an ESM Server is selected from the cube.
		/// </summary>
		public event ESMServerSelectedEventHandler ESMServerSelectedEvent;
		#endregion

		#region Vars
		/// <summary>
		/// -1 means no ESM server is selected; Initialize, SelectProfileView and InitializePanels
		/// all reset it to that value.
		/// </summary>
		private int m_SelectedESMServerId;
        private IExtendedLog m_logger = GlobalLogManager.GetLogger(typeof(ESMAssignmentManager));

		/// <summary>
		/// Reference to the service manager
		/// </summary>
		private ServicesManager m_servicesManager;

		#endregion

		#region Constructors
		public ESMAssignmentManager(ServicesManager serviceManager)
		{
			// Initialize runs before the services manager is stored, so it must not rely on
			// m_servicesManager.
			Initialize();
			m_servicesManager = serviceManager;
		}

		#endregion

		/// <summary>
		/// Reinitilize all variables
		/// </summary>
		public void Initialize()
		{
			m_SelectedESMServerId = -1;
		}

		#region Properties

		/// <summary>
		/// The services manager
		/// </summary>
		public ServicesManager ServicesManager
		{
			get {return m_servicesManager;}
		}
		#endregion

		/// <summary>
		/// Refreshes the different panels
		/// </summary>
		public void Refresh()
		{
			InitializePanels();
		}

		/// <summary>
		/// This function reset all the panels view to the original view.
		/// </summary>
		public void SelectProfileView()
		{
			try 
			{
				// Select the profile root, which will cause the view to reset
				m_SelectedESMServerId = -1;

                m_logger.Debug("Querying SDK for ESM assignment data.");
                EsmListDS resultset = VulcanSdkDalManager.Instance.GetEsmList();

				// Raise the events
                if (InitializePanelsEvent != null)
                {
                    // Listeners get a fresh ESM list from the SDK on every reset, not a cached
                    // copy.
                    InitializePanelsEvent(resultset);
                }
                
			} 
			catch (Exception e) 
			{
				UIExceptionManager.PublishNow(this, e, AssemblyStrings.Error.ErrorAssigningESM);
			}
		}

		/// <summary>
		/// Initializes the panels
		/// </summary>
		public void InitializePanels()
		{
			try 
			{
				// Select the profile root, which will cause the view to reset
				m_SelectedESMServerId = -1;

				// SelectProfileView catches its own exceptions, so this outer handler only sees
				// failures from the reset line above it.
				SelectProfileView() ;

			} 
			catch (Exception e) 
			{
				UIExceptionManager.PublishNow(this, e, AssemblyStrings.Error.ErrorRetrievingAuditFilter);
			}
		}

		/// <summary>
		/// Returns the name of a recorder
		/// </summary>
		/// <param name="recorderId">The recorder Id</param>
		/// <returns></returns>
		public string GetRecorderName(int recorderId)
		{
			string recorderDescription = VulcanSdkDalManager.Instance.GetComputerDescription(recorderId);
			// An empty description falls back to a generated label, for example recorder 12 shows
			// as the Recorders text followed by " 12".
			if (recorderDescription.Length > 0)
			{
				return recorderDescription;
			}
			else
			{
				return AssemblyStrings.UserInterface.Recorders + " " + recorderId;
			}
		}

		/// <summary>
		/// Selects an ESM Server
		/// </summary>
		/// <param name="ESMServerId">The id of the ESM Server</param>
		public void ESMServerSelected(int ESMServerId)
		{
			try 
			{
				// The id is stored before the SDK queries, so it stays set even when a query below
				// throws and the event is not raised.
				m_SelectedESMServerId = ESMServerId;
				
				// get the recorders
                RecordersDS recorders = VulcanSdkDalManager.Instance.GetAllRecorders();
                EsmListDS esms = VulcanSdkDalManager.Instance.GetEsmList();
				
				// Raise the events
                if (ESMServerSelectedEvent != null)
                {
                    ESMServerSelectedEvent(ESMServerId, recorders, esms);
                }
			} 
			catch (Exception e) 
			{
				UIExceptionManager.PublishNow(this, e, AssemblyStrings.Error.ErrorAssigningESM);
			}
		}

		/// <summary>
		/// Updates an ESM's recorders
		/// </summary>
		/// <param name="ESMServerId">The ESM Server's Id</param>
		/// <param name="RecorderList">The list of recorders</param>
		/// <param name="count">The nnumber of Recorders in the list</param>
		public void UpdateESMServer(int ESMServerId, int[] RecorderList,int count)
		{
			//Get all the recorders
            RecordersDS resultset = VulcanSdkDalManager.Instance.GetAllRecorders();

			//First, disassociate the recorder from the ESM Server
            foreach (RecordersDS.RecordersRow recorder in resultset.Recorders)
			{
				// Rows with a null ServerId are skipped because reading ServerId on a null
				// typed-DataSet column throws.
				if ((!recorder.IsServerIdNull()) && (recorder.ServerId == ESMServerId))
				{
					// Every recorder of this server is detached first, so recorders left out of
					// RecorderList end up unassigned.
					VulcanSdkDalManager.Instance.UpdateRecorderEsm(recorder.ComputerId, 0, true);
				}
			}

			//Second, associate the recorder with the ESM
			if (count > 0)
			{
				// The loop runs over RecorderList.Length, not count; count only decides whether
				// any assignment happens, so count 0 with a non-empty list assigns nothing.
				for (int i = 0; i < RecorderList.Length; i++)
				{
                    foreach (RecordersDS.RecordersRow recorder in resultset.Recorders)
					{
						// Ids in RecorderList that match no recorder row are ignored, and the rows
						// come from the snapshot taken before the detach step.
						if (recorder.ComputerId == RecorderList[i])
						{
							VulcanSdkDalManager.Instance.UpdateRecorderEsm(recorder.ComputerId, ESMServerId, false);
						}
					}
				}
			}
			// Adaptors are notified only after every assignment is written, and the panels refresh
			// before the server is selected again.
			NotifyRecorderAdaptorsOfConfigurationChange();
			Refresh();
			// Refresh resets the selection to -1, so reselecting is what restores the edited
			// server in the view.
			ESMServerSelected(ESMServerId);
		}

		/// <summary>
		/// Notify all adaptors of a configuration change.
		/// </summary>
		private void NotifyRecorderAdaptorsOfConfigurationChange()
		{
			ServicesManager.NotifyRecorderAdaptorsOfConfigurationChange();
		}
	}
}
