using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using Syravex.Video.Data.TypedDataSet;
using Syravex.VideoSolutions.Collections;
using Syravex.VideoSolutions.ControlCenter.DataAccesslayer;
using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.VideoSolutions.ControlCenter.Workspaces;
using Syravex.VideoSolutions.Helpers;
using Syravex.VideoSolutions.Business.Services.Common;
using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.VideoSolutions.Business.Extended.Client.Interfaces;
using Syravex.VideoSolutions.Business.Common;

namespace Syravex.VideoSolutions.ControlCenter.Core
{
	/// <summary>
	/// Encapsulated manager to be used by the main form of the video management solution.
	/// </summary>
	public class RecorderGroupsManager
	{
		#region Internal fields

		/// <summary>
		/// Holds all of the recorders existing in the video management solution.
		/// </summary>
		private RecordersDS m_recorderData;
		/// <summary>
		/// Holds recorder to location associations.
		/// </summary>
		private Dictionary<int, string> m_recorderToLocationAssignments;
		/// <summary>
		/// Holds recorder location information.
		/// </summary>
		private RecorderLocationInfo[] m_recorderLocationInfo;
		/// <summary>
		/// Holds the group associations for each recorder.
		/// </summary>
		private Dictionary<int, int> m_recorderGroups;
		/// <summary>
		/// Holds the ComputerID of the selected recorder.
		/// </summary>
		private int m_recorderId = -1;
		/// <summary>
		/// Holds the instance of the Directory used in the search queries.
		/// </summary>
		private IDirectoryService m_directoryService;

		/// <summary>
		/// Provides access to logging functionality.
		/// </summary>
		private IExtendedLog m_logger = GlobalLogManager.GetLogger(typeof(RecorderGroupsManager));
		private SortedList m_recordersStatusList;

		#endregion

		#region Construction

		/// <summary>
		/// <see cref="RecorderGroupsManager"/> constructor.
		/// </summary>
		public RecorderGroupsManager()
		{
			m_recordersStatusList = new SortedList();
			// The status list is created before any loading, so RecordersStatusList is never null,
			// even if a later fill step throws out of the constructor.
			FillRecorderDataSet();
			FindDirectoryService();
			FillRecorderLocationAssignments();
			FillRecorderGroups();

			// Every recorder cache update reloads the recorder list, locations and groups, then
			// raises the refresh event so views follow the new data.
			ServicesManager.GetInstance().RecorderCacheUpdatedEvent += new ServicesManager.RecorderCacheUpdatedEventHandler(ServicesManager_RecorderCacheUpdatedEvent);
		}

		private void ServicesManager_RecorderCacheUpdatedEvent()
		{
			FillRecorderDataSet();
			FillRecorderLocationAssignments();
			FillRecorderGroups();
			OnTaskRefreshClicked();
		}


		#endregion

		#region Events



		/// <summary>
		/// Provides an event handler for the event that occurs when browser selection event occurs.
		/// </summary>
		public delegate void BrowserSelectEventHandler(	ArrayList Items,
														GlobalSettingsDS gds,
														RecorderSettingsDS rds,
														RecorderStorageDS rsds);
		/// <summary>
		/// Occurs after a recorder type has been selected in a grid or a tree browser.
		/// </summary>
		public event BrowserSelectEventHandler BrowserSelectEvent;

		/// <summary>
		/// Provides an event handler for the event that occurs when the apply button has been clicked in
		/// the editor.
		/// </summary>
		public delegate void EditorApplyClickedHandler (bool saveInProgress);
		/// <summary>
		/// Occurs when the apply button gets clicked in the editor.
		/// </summary>
		public event EditorApplyClickedHandler EditorApplyClicked;

		/// <summary>
		/// Provides an event handler for the event that occurs when the refresh task has been selected.
		/// </summary>
		public delegate void TaskRefreshClickedEventHandler (	GlobalSettingsDS gds,
																RecorderSettingsDS rds,
																RecorderStorageDS rsds);
		/// <summary>
		/// Occurs when the refresh task gets clicked in the task window.
		/// </summary>
		public event TaskRefreshClickedEventHandler TaskRefreshClicked;

		#endregion

		#region Properties

		/// <summary>
		/// Gets the data set containing recorder information.
		/// </summary>
		public RecordersDS RecorderDataSet
		{
			get { return m_recorderData; }
		}

		/// <summary>
		/// Gets the recorder to group associations.
		/// </summary>
		public Dictionary<int, int> RecorderGroups
		{
			get { return m_recorderGroups; }
		}

		/// <summary>
		/// Gets the recorder to location associations.
		/// </summary>
		public Dictionary<int, string> RecorderToLocationAssignments
		{
			get { return m_recorderToLocationAssignments; }
		}

		/// <summary>
		/// Gets recorder location information.
		/// </summary>
		public RecorderLocationInfo[] RecorderLocationInfo
		{
			get { return m_recorderLocationInfo; }
		}
		/// <summary>
		/// Gets the SortedList that contains the pairs computerId recordingStatus.
		/// </summary>
		public System.Collections.SortedList RecordersStatusList
		{
			get { return m_recordersStatusList; }
		}


		#endregion


		#region Event raising

		/// <summary>
		/// Raises the event when the browser selection is being done in an appropriate grid or a tree browser.
		/// </summary>
		/// <param name="Items"></param>
		public void OnBrowserSelect(ArrayList Items)
		{
			if (Items.Count > 0)
			{
				ListViewItem lvItem = (ListViewItem)Items[0];

				// Single quotes in the item text are doubled so the name stays a valid
				// DataTable.Select literal; for example, O'Hare becomes 'O''Hare'.
				String filter = String.Format("ComputerName = '{0}'", lvItem.Text.Replace("'", "''"));
				DataRow[] list = m_recorderData.Tables[0].Select(filter);
				// Only the first selected item is used, and only the first matching row. The item
				// text must name a recorder in the loaded set, or indexing into the empty result
				// throws.
				DataRow row = list[0];
				
                // The id is kept so that a later refresh reloads settings for this same recorder.
                m_recorderId = Convert.ToInt32(row["ComputerID"].ToString());

				GlobalSettingsDS gds = VulcanSdkDalManager.Instance.GetGlobalSettings();
				RecorderSettingsDS rds = VulcanSdkDalManager.Instance.GetRecorderSettings(m_recorderId);
				RecorderStorageDS rsds = ServicesManager.GetInstance().GetRecorderStorage(m_recorderId);

				if(BrowserSelectEvent != null)
				{
					BrowserSelectEvent(Items, gds, rds, rsds);
				}
			}
			else
			{
				// An empty selection still raises the event, with null settings, so handlers can
				// clear their views.
				if (BrowserSelectEvent != null)
				{
					BrowserSelectEvent(Items, null, null, null);
				}
			}
		}

		/// <summary>
		/// Raises the event when the apply button has been clicked in the editor.
		/// </summary>
		/// <param name="saveInProgress">Inicates if save operation is in progress.</param>
		public void OnEditorApplyClicked(bool saveInProgress)
		{
			if (EditorApplyClicked != null)
			{
				EditorApplyClicked(saveInProgress);
			}
		}

		/// <summary>
		/// Raises the event when the Refresh button has been clicked in the task window.
		/// </summary>
		public void OnTaskRefreshClicked()
		{
			GlobalSettingsDS gds = null;
			RecorderSettingsDS rds = null;
			RecorderStorageDS rsds = null;
			try
			{
				// A value of -1 means no recorder has been selected yet; handlers then receive
				// three nulls.
				if(m_recorderId != -1)
				{
					gds = VulcanSdkDalManager.Instance.GetGlobalSettings();
					rds = VulcanSdkDalManager.Instance.GetRecorderSettings(m_recorderId);
					rsds = ServicesManager.GetInstance().GetRecorderStorage(m_recorderId);
				}
			}
			catch(Exception)
			{
				if (m_logger.IsDebugEnabled)
				{
					m_logger.Debug(String.Format("An error occured while getting recorder {0} information.", m_recorderId));
				}
			}
			if (TaskRefreshClicked != null)
			{
				TaskRefreshClicked(gds, rds, rsds);
			}
		}
		#endregion

		#region M:FillRecorderDataSet

		/// <summary>
		/// Retrieves the recorder list.
		/// </summary>
		public void FillRecorderDataSet()
		{
            m_recorderData = ServicesManager.GetInstance().GetRecorderList();

        }

		#endregion

		#region M:FillRecorderGroups

		/// <summary>
		/// Reteives recorder group associations.
		/// </summary>
		public void FillRecorderGroups()
		{
            Syravex.VideoSolutions.Business.Services.Common.IRecorder recorder = ServiceFactory.GetService(typeof(Syravex.VideoSolutions.Business.Services.Common.IRecorder), ServiceNames.BusinessLogicService, NextivaSDKConnector.NextivaSite) as Syravex.VideoSolutions.Business.Services.Common.IRecorder;
			// When the service cannot be obtained, an empty map replaces the old one rather than
			// leaving null.
			if (recorder != null)
			{
				m_recorderGroups = recorder.GetAllRecorderGroupAssociations();
			}
			else
			{
				m_recorderGroups = new Dictionary<int, int>();
			}
		}

		#endregion
		
		#region M:DeleteRecorder

		/// <summary>
		///  Deletes an existing recorder from the video management solution.
		/// </summary>
		/// <param Name="RecorderId">The numeric ID of the recorder to delete.</param>
		public string DeleteRecorder(int RecorderId)
		{
		    try
		    {
		        // A recorder with assigned cameras is refused before any other check. The returned
		        // string is a user message; an empty string means nothing was refused.
		        if(VulcanSdkDalManager.Instance.RecorderHasAssignedCameras(RecorderId))
		        {
		            return AssemblyStrings.Warning.RecorderCannotBeRemoved;
		        }
                Syravex.VideoSolutions.Business.Services.Common.IRecorder recorder = ServiceFactory.GetService(typeof(Syravex.VideoSolutions.Business.Services.Common.IRecorder), ServiceNames.BusinessLogicService, NextivaSDKConnector.NextivaSite) as Syravex.VideoSolutions.Business.Services.Common.IRecorder;

                if (recorder != null)
                {
                    // The master recorder can never be deleted through this method.
                    if( recorder.IsMasterRecorder(RecorderId) )
                    {
                        return AssemblyStrings.UserInterface.CannotDeleteMasterRecorder;
                    }

                    Profile profile = recorder.GetAgentProfile(RecorderId);
                    if (profile != null)
                    {
                        // If an agent service can be reached through the recorder's profile, the
                        // recorder counts as live and deletion is refused.
                        IAgentService recorderAgent = ServiceFactory.GetService(typeof(IAgentService), profile, NextivaSDKConnector.NextivaSite) as IAgentService;
                        if (recorderAgent != null)
                        {
                            return AssemblyStrings.UserInterface.CannotRemoveLiveRecorder;
                        }
                    }
                    // Gateway configurations are removed before the recorder's profiles and
                    // database row are deleted, so the gateway id is looked up while the recorder
                    // still exists.
                    DeleteMediaGatewayDatabaseEntry(RecorderId, recorder);
                    recorder.DeleteAllAgentAndChildsProfiles(RecorderId);
		            VulcanSdkDalManager.Instance.DeleteRecorder(RecorderId);

		            // The shared cache is refreshed first, then the local copies are reloaded from
		            // it.
		            ServicesManager.GetInstance().RefreshRecorderData();

		            FillRecorderDataSet();
		            FillRecorderLocationAssignments();
		            FillRecorderGroups();
		        }
		    }
		    catch(Exception)
		    {
		        UIExceptionManager.PublishNow(this, null, AssemblyStrings.Error.UnableDeleteRecorder);
		    }

		    // An empty string is also returned when the recorder service is unavailable and
		    // nothing was deleted.
		    return string.Empty;
		}

	    private static void DeleteMediaGatewayDatabaseEntry(int RecorderId, Syravex.VideoSolutions.Business.Services.Common.IRecorder recorder)
	    {
	        string mediaGatewayId;
	        mediaGatewayId = recorder.GetMediaGatewayUniqueId(RecorderId);
            // A null id means no gateway is linked. Otherwise every configured gateway with a
            // matching resource id is deleted, not only the first.
            if (mediaGatewayId != null)
	        {
	            IExNextivaServiceManager manager = ClientSdkRemoteConnectionsManager.Instance.NextivaServiceManager;
	            DataObjectCollection mediaGateways = manager.GetNextivaServices(ExNextivaServiceTypes.MediaGateway);
	            foreach (object o in mediaGateways)
	            {
	                IExMediaGatewayService mediaGateway = o as IExMediaGatewayService;
	                if (mediaGateway != null && mediaGateway.IsConfigured && mediaGateway.ResourceID.Equals(mediaGatewayId))
	                {
	                    manager.DeleteConfiguration(mediaGateway);
	                }
	            }
	        }
	    }

	    #endregion

		#region M:SetRecorderData

		/// <summary>
		/// Sets the recorder information.
		/// </summary>
		/// <param Name="CompName">Name of the recorder computer.</param>
		/// <param Name="Description">Recorder description.</param>
		/// <param Name="IPAddr">Recorder IP address.</param>
		public void SetRecorderData(	int CompID,
			string CompName,
			string Description,
			string IPAddr,
			bool oosFlag,
			bool UseGlobalSettings,
			bool ApplyMin,
			bool ApplyMax,
			bool EventPriority,
			bool DoVideoLoss,
			int  MinHours,
			int  MaxHours,
			bool AllowFailover,
			PropertyBag Bag,
			bool ResetComserver,
			bool enableGrooming,
			int groomingBehavior,
			string recorderLocation,
            bool notifyRecorder)
		{
			try
			{
                Syravex.VideoSolutions.Business.Services.Common.IRecorderGroupManager recorderGroupManager = ServiceFactory.GetService(typeof(Syravex.VideoSolutions.Business.Services.Common.IRecorderGroupManager), ServiceNames.BusinessLogicService, NextivaSDKConnector.NextivaSite) as Syravex.VideoSolutions.Business.Services.Common.IRecorderGroupManager;

                recorderGroupManager.SetRecorderData(CompID, CompName, Description, IPAddr, oosFlag, UseGlobalSettings, ApplyMin, ApplyMax,
                    EventPriority, DoVideoLoss, MinHours, MaxHours, AllowFailover, Bag, ResetComserver,
                    20,
                    enableGrooming, groomingBehavior, recorderLocation);

				// The order is cache refresh, then local reloads, then the refresh event, so
				// handlers get settings that already reflect the save.
				ServicesManager.GetInstance().RefreshRecorderData();

				FillRecorderDataSet();
				FillRecorderLocationAssignments();
				FillRecorderGroups();
				OnTaskRefreshClicked();

				// Recorder adaptors are notified only when both ResetComserver and notifyRecorder
				// are set.
				if (ResetComserver)
				{
				    if(notifyRecorder)
				    {
				        NotifyRecorderAdaptorsOfConfigurationChange();
				    }
				}
			}
			catch(Exception ex)
			{
				UIExceptionManager.PublishNow(this, ex, "SetRecorderData failed: " + ex.Message);
			}

		}

        private void NotifyRecorderAdaptorsOfConfigurationChange()
        {
            try
            {
                // A notification failure is published separately, so the save above is not
                // reported as failed.
                ServicesManager.NotifyRecorderAdaptorsOfConfigurationChange();
            }
            catch(Exception ex)
            {
                    UIExceptionManager.PublishNow(this, ex, "Publish configurationchange event failed: " + ex.Message);
            }
                        
        }

		#endregion


		#region M:FillRecorderLocationAssignments

		/// <summary>
		/// Reteives recorder-location assignments.
		/// </summary>
		public void FillRecorderLocationAssignments()
		{
            Syravex.VideoSolutions.Business.Services.Common.IRecorderLocation recorderLocation = ServiceFactory.GetService(typeof(Syravex.VideoSolutions.Business.Services.Common.IRecorderLocation), ServiceNames.BusinessLogicService, NextivaSDKConnector.NextivaSite) as Syravex.VideoSolutions.Business.Services.Common.IRecorderLocation;
			m_recorderToLocationAssignments =
				recorderLocation.GetRecorderIDToLocationNameAssociations();
			m_recorderLocationInfo = recorderLocation.GetAllLocations();
		}

		#endregion

		#region M:GetArchiversDataSet

		/// <summary>
		/// Retrieves archiver information.
		/// </summary>
		public DataSet GetArchiversDataSet()
		{
            return VulcanSdkDalManager.Instance.GetArchiverList();
		}

		#endregion

		#region M:SetRecorderPropertyBag

		/// <summary>
		/// Sets recorder property bag.
		/// </summary>
		/// <param Name="Bag">Property bag to add/set.</param>
		public string SetRecorderPropertyBag(PropertyBag Bag)
		{
			LinkedList list;
            if (Bag != null)
			{
				// MachineId must be present and convertible to an integer; it is matched against
				// the computerId initialization parameter of the directory profiles.
				int mid = Convert.ToInt32(Bag["MachineId"]);

				try
				{
                    list = m_directoryService.Query(String.Format("Categories/Category[@name=\"{0}\"] and Initialization/param[@name=\"{1}\"]='{2}'",
                                                                "D6716BB7-32C3-4923-810E-B42DD035DFB5",
                                                                "computerId",
                                                                mid));
                    if (list != null && list.Count > 0)
					{
						Profile profile = null;
						// When several profiles share the same computerId, the one with the latest
						// CreationTime is used.
						for(int i = 0; i < list.Count; i++)
						{
							if (profile == null || profile.CreationTime < ((Profile)list[i]).CreationTime)
								profile = (Profile)list[i];
						}

                        IService srv = ServiceFactory.GetService(typeof(IService), profile, NextivaSDKConnector.NextivaSite) as IService;
						if (srv != null)
						{
							StringList failedProperties;
							// Properties that fail to set are not reported, and the method still
							// returns an empty string.
							srv.SetProperties(Bag, out failedProperties);
						}
					}
					else
					{
						// A missing profile is reported as a message, not as an exception.
						return AssemblyStrings.Warning.RecorderNotFound;
					}
				}
				catch(Exception)
				{
					throw;
				}
			}
			else
			{
				return AssemblyStrings.Warning.RecorderPropertyBagNull;
			}
			return string.Empty;
		}
		#endregion

		#region M:GetRecorderPropertyBag

		/// <summary>
		/// Retrieves recorder properties.
		/// </summary>
		/// <param Name="compID">Computer ID of the recorder.</param>
		/// <returns>Recorder <see cref="PropertyBag"/>.</returns>
		public PropertyBag GetRecorderPropertyBag(int compID)
		{
			try
			{
				return ServicesManager.GetInstance().GetRecorderProperties(compID);
			}
			catch(Exception ex)
			{
				UIExceptionManager.PublishNow(this, ex);
			}
			return null;
		}

		#endregion

		#region M:GetCamsForRecorder

		/// <summary>
		/// Retrieves the cameras of a recorder.
		/// </summary>
		/// <param name="CompID">Computer ID of the recorder.</param>
		/// <returns>Data set containing list of cameras.</returns>
		public DataSet GetCamsForRecorder(int CompID)
		{

			return VulcanSdkDalManager.Instance.GetCamerasForRecorder(CompID);
		}

		#endregion

		#region M:UpdateRecordersStatusList

		/// <summary>
		/// Refreshes the online status of the recorders that are not out of service.
		/// </summary>
		public void UpdateRecordersStatusList()
		{
			try
			{
				// The list is cleared and rebuilt under its own lock on every call, so recorders
				// that have disappeared drop out.
				lock(m_recordersStatusList)
				{	
					m_recordersStatusList.Clear();
					LinkedList list = new LinkedList();

					// Without a directory service the query is skipped and the list stays empty.
					if(m_directoryService != null)
					{
						string query = String.Format( ProfileQuery.QueryAgentCategory, "D6716BB7-32C3-4923-810E-B42DD035DFB5");
						list = m_directoryService.Query(query);
					}

					if(list != null)
					{
						if(m_logger.IsInfoEnabled)
						{	
							m_logger.Info(String.Format("Updating status for {0} recorder(s).", list.Count));
						}

						// exclude OOS recorders
						Dictionary<string, bool> excludeRecorders = new Dictionary<string,bool>();
						foreach (RecordersDS.RecordersRow row in m_recorderData.Recorders)
						{
							// A null OosFlag counts as in service, so that recorder is still
							// polled.
							if (!row.IsOosFlagNull() && row.OosFlag)
							{
								string computerID = row.ComputerId.ToString();
								excludeRecorders.Add(computerID, true);
							}
						}

						if (m_logger.IsInfoEnabled)
						{
							m_logger.Info(String.Format("Excluding {0} OOS recorder(s).", excludeRecorders.Count));
						}

						foreach(Profile profile in list)
						{
							try
							{
								string computerID = string.Empty;
								// Only the first computerId parameter of the profile is used for
								// the out-of-service check.
								foreach(Param param in profile.Initialization.Param)
								{
									if(param.name == "computerId")
									{
										computerID = Convert.ToString(param.Value);
										break;
									}
								}
								if (!excludeRecorders.ContainsKey(computerID))
								{

                                    IService srv = ServiceFactory.GetService(typeof(IService), profile, NextivaSDKConnector.NextivaSite) as IService;
									if(srv != null)
									{

										StringList requestedProps = new StringList();
										requestedProps.Add("MachineId");
										PropertyBag retrievedProps = srv.GetProperties(requestedProps);

										// The key is the MachineId reported by the service itself,
										// stored as a string, and the value is its Online flag.
										string mid = retrievedProps["MachineId"].ToString();
										bool online = srv.Online;

										// SortedList.Add throws on a duplicate key; the
										// per-profile catch below then logs it and skips that
										// profile.
										m_recordersStatusList.Add(mid, online);
									}
									else
									{
										m_logger.Warn(String.Format("UpdateRecordersStatusList could not get service '{0}' at {1}. Ignored.", profile.FriendlyName, profile.Endpoints.Endpoint[0]));
									}
								}
								else
								{
									m_logger.Warn(String.Format("UpdateRecordersStatusList do not get service '{0}' at {1}. Ignored because it is out of service.", profile.FriendlyName, profile.Endpoints.Endpoint[0]));
								}
							}
							catch(Exception ex)
							{
								string warning = String.Format("UpdateRecordersStatusList could not get service '{0}' at {1}. Ignored.", profile.FriendlyName, profile.Endpoints.Endpoint[0]);
								m_logger.Error(warning, ex);
							}
						}
					}
				}
			}
			catch(Exception ex)
			{
				UIExceptionManager.PublishNow(this, ex);
			}
		}
		#endregion

		#region M:FindDirectoryService

		/// <summary>
		/// Finds Directory Service.
		/// </summary>
		private void FindDirectoryService()
		{
			m_directoryService = ServiceFactory.GetService(typeof(IDirectoryService), ServiceNames.DirectoryService, NextivaSDKConnector.NextivaSite) as IDirectoryService;
		}
		#endregion

		/// <summary>
		/// Minimum amount of free disk space that is considered OK.
		/// </summary>
		public static readonly decimal DEFAULT_MINIMUM_FREE_SPACE_TO_LEAVE = (decimal)5;
		/// <summary>
		/// Recommended amount of free disk space to leave.
		/// </summary>
		public static readonly decimal DEFAULT_FREE_SPACE_TO_LEAVE = (decimal)20;
		/// <summary>
		/// Maximum amount of free disk space that can be consumed.
		/// </summary>
		public static readonly decimal DEFAULT_MAX_PERCENT_FREE_SPACE_TO_USE = (decimal)80;

	}

}
