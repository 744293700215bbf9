/*
 * Keeps a table of devices that discovery has found but that are not yet in the system device
 * tree. Each device is a DataNode keyed by its discovery unique ID, and the same nodes are also
 * grouped by adaptor name and by provider name. GetNewDevicesFromServer rebuilds all three tables
 * in bulk, in order: nodes first, then adaptors, then providers. Subscriber events and manual adds
 * instead update one node, and then its two group entries. An optional four-part IP mask limits
 * the filtered add paths, and changing it reloads from the server. Each table is locked on itself,
 * and public getters return copies.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

using Syravex.Logging;
using Syravex.VideoSolutions;
using Syravex.VideoSolutions.Business.Services.Common;
using Syravex.VideoSolutions.Collections;
using Syravex.VideoSolutions.ControlCenter.Core;
using Syravex.VideoSolutions.ControlCenter.DataAccesslayer;
using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.VideoSolutions.Enterprise.Services.Common;
using Syravex.VideoSolutions.Property;

using MessageBox = Syravex.VideoSolutions.ControlCenter.Core.MessageBox;
using IpHelper = Syravex.VideoSolutions.Helpers.Networking.IPHelper;
using Syravex.VideoSolutions.ControlCenter.Workspaces;
using System.Windows.Forms;

namespace Syravex.VideoSolutions.ControlCenter.Core
{
	/// <summary>
	/// This class implements a server device discovery.
	/// </summary>
	public class DeviceDiscoveryManager
	{
		#region Members & delegates

		/// <summary>
		/// Handler signatures for the events below. The count handler receives the fully discovered
		/// total first and the partially discovered total second.
		/// </summary>
		public delegate void NewDevicesDiscoveredEventHandler(DataNode node);
		public delegate void NewDeviceRemovedEventHandler(DataNode node);
		public delegate void NewDevicesLoadInProgressEventHandler(bool inProgress);
		public delegate void NewDevicesCountChangedEventHandler(int newFullyDiscoveredCount, int newPartiallyDiscoveredCount);
		public delegate void DeviceDiscoveryInfoChangedEventHandler(List<DeviceMetaDataSlim> metaDataList);
		public delegate void DeviceDiscoveryStateChangedEventHandler(DeviceMetaDataSlim deviceMetaData);
		public delegate void LoadNewDevicesEventHandler(bool inProgress);
		public delegate void GlobalMaskFilterEventHandler(string ipMask);


		public static readonly string cKeyDiscoveryState = "DiscoveryState";
		public static readonly string cKeyIpAddress = "IpAddress";
		public static readonly string cKeyProvider = "Provider";
		public static readonly string cKeyAdaptor = "Adaptor";
		public static readonly string cKeyProductType = "ProductType";
		public static readonly string cKeyFirmwareVersion = "FirmwareVersion";
		public static readonly string cKeyDiscoveryStatus = "DiscoveryStatus";
		public static readonly string cKeyExceptionId = "ExceptionId";
		public static readonly string cKeySerialNumber = "SerialNumber";

		public static readonly string cIdAllFilter = "AllFilter";

		/// <summary>
		/// The single instance, created lazily by Instance under m_instanceLock.
		/// </summary>
		private static DeviceDiscoveryManager m_instance = null;
		private static object m_instanceLock = new object();
		private static IExtendedLog m_logger = GlobalLogManager.GetClassLogger();

		/// <summary>
		/// Guards LoadAllNewDevices against overlapping loads. It is set before the server fetch
		/// and cleared after it.
		/// </summary>
		private bool m_loadInProgress;
		/// <summary>
		/// Set through DiscoveryWorkspaceInitialzed. While it is false, every notifier below
		/// ignores the counts it was given and recounts the node table itself.
		/// </summary>
		private bool m_discoveryWorkspaceInitialized;
		/// <summary>
		/// Any change to this flag through GlobalMaskActive clears m_globalMaskFilter, whichever
		/// way it flips.
		/// </summary>
		private bool m_globalMaskActive;
		#endregion Members & delegates

		#region Events

		public event NewDevicesDiscoveredEventHandler NewDevicesDiscoveredEvent;
		/// <summary>
		/// Raised only by ManualAddOrUpdateDevice, after NewDevicesDiscoveredEvent has already
		/// fired for the same node.
		/// </summary>
		public event NewDevicesDiscoveredEventHandler ManualAddNewDevicesDiscoveredEvent;
		public event NewDeviceRemovedEventHandler NewDeviceRemovedEvent;
		public event NewDevicesLoadInProgressEventHandler NewDevicesLoadInProgressEvent;
		public event NewDevicesCountChangedEventHandler NewDevicesCountChangedEvent;
		public event DeviceDiscoveryInfoChangedEventHandler DeviceDiscoveryInfoChangedEvent;
		public event DeviceDiscoveryStateChangedEventHandler DeviceDiscoveryStateChangedEvent;
		public event LoadNewDevicesEventHandler LoadNewDevicesEvent;
		public event EventHandler RefreshNewDevicesEvent;
		public event GlobalMaskFilterEventHandler GlobalMaskFilterChangedEvent;
		public event GlobalMaskFilterEventHandler GlobalMaskFilterAddedEvent;
	
		#endregion Events

		#region Properties

		/// <summary>
		/// Discovery unique ID mapped to the pending device node. The dictionary is also the lock
		/// object for its own reads and writes, and the two group tables below hold the same node
		/// objects.
		/// </summary>
		private Dictionary<string, DataNode> m_dataNodesTable = new Dictionary<string, DataNode>();

		/// <summary>
		/// Adaptor name mapped to an inner table of discovery unique ID and node. m_providersTable
		/// has the same shape keyed by provider name, where devices whose provider resolves to null
		/// are stored under "".
		/// </summary>
		private Dictionary<string, Dictionary<string, DataNode>> m_adaptorsTable = new Dictionary<string, Dictionary<string, DataNode>>();
		private Dictionary<string, Dictionary<string, DataNode>> m_providersTable = new Dictionary<string, Dictionary<string, DataNode>>();

        /// <summary>
        /// The mask split into address parts, starting as "*" in each of four parts. Null means no
        /// mask, so AddOrUpdateDataNode skips the address check entirely.
        /// </summary>
        private string[] m_globalMaskFilter = new string[] { "*", "*", "*", "*" };
        /// <summary>
        /// History of masks offered to the user, starting with the show-all text.
        /// SetGlobalMaskFilter appends each new non-null mask, and nothing in this class removes
        /// one.
        /// </summary>
        private List<string> m_globalMaskFilterList = new List<string>() { AssemblyStrings.UserInterface.ShowAllDiscoveredDevices };

		/// <summary>
		/// Ctor.
		/// </summary>
		private DeviceDiscoveryManager()
		{

			// The singleton attaches its three handlers once, so they stay attached for its
			// lifetime. Nothing in this class detaches them.
			BusinessServicesSubscriberSlim subscriber = BusinessServicesSubscriberSlim.Instance;

			subscriber.DeviceAutoDiscoveredEventSlim += new BusinessServicesSubscriberSlim.DeviceAutoDiscoveryEventHandlerSlim(subscriber_DeviceAutoDiscoveredEvent);
			subscriber.DeviceNoLongerAutoDiscoveredEventSlim += new BusinessServicesSubscriberSlim.DeviceAutoDiscoveryEventHandlerSlim(subscriber_DeviceNoLongerAutoDiscoveredEvent);
			subscriber.DeviceDiscoveryStatusChangedEventSlim += new BusinessServicesSubscriberSlim.DeviceDiscoveryStatusChangedEventHandlerSlim(subscriber_DeviceDiscoveryStatusChangedEvent);
		}

		/// <summary>
		/// Gets single instance of the DeviceDiscoveryManager class.
		/// </summary>
		public static DeviceDiscoveryManager Instance
		{
			get
			{
				// The lock ensures that concurrent first callers all get the same instance instead
				// of each constructing one, which would subscribe the handlers twice.
				lock (m_instanceLock)
				{
					if (m_instance == null)
					{
						m_instance = new DeviceDiscoveryManager();
					}
				}

				return m_instance;
			}
		}

		/// <summary>
		/// Returns new devices table.
		/// </summary>
		public Dictionary<string, Dictionary<string, DataNode>> AdaptorsTable
		{
			get
			{
				// Both the outer dictionary and every inner dictionary are new, so callers can
				// enumerate or change them without holding the lock. The DataNode objects inside
				// are the same ones the manager uses.
				Dictionary<string, Dictionary<string, DataNode>> tableCopy = new Dictionary<string, Dictionary<string, DataNode>>();

				lock (m_adaptorsTable)
				{
					foreach (string adaptor in m_adaptorsTable.Keys)
					{
						Dictionary<string, DataNode> devices = new Dictionary<string, DataNode>(m_adaptorsTable[adaptor]);
						tableCopy.Add(adaptor, devices);
					}
				}

				return tableCopy;
			}
		}

		/// <summary>
		/// Return actual device adaptor list.
		/// </summary>
		public List<string> AdaptorList
		{
			get
			{
				List<string> adaptorList;
				lock (m_adaptorsTable)
				{
					// A snapshot of the adaptor names taken under the lock. Later additions do not
					// appear in it.
					adaptorList = new List<string>(m_adaptorsTable.Keys);
				}
				return adaptorList;
			}
		}

		/// <summary>
		/// Returns Provides table.
		/// </summary>
		public Dictionary<string, Dictionary<string, DataNode>> ProvidersTable
		{
			get
			{
				Dictionary<string, Dictionary<string, DataNode>> tableCopy = new Dictionary<string, Dictionary<string, DataNode>>();

				lock (m_providersTable)
				{
					foreach (string provider in m_providersTable.Keys)
					{
						Dictionary<string, DataNode> devices = new Dictionary<string, DataNode>(m_providersTable[provider]);
						tableCopy.Add(provider, devices);
					}
				}

				return tableCopy;
			}
		}

		/// <summary>
		/// Return actual device provides list.
		/// </summary>
		public List<string> ProvidersList
		{
			get
			{
				List<string> providerList;
				lock (m_providersTable)
				{
					providerList = new List<string>(m_providersTable.Keys);
				}
				return providerList;
			}
		}

		/// <summary>
		/// Returns new Devices table.
		/// </summary>
		public Dictionary<string, DataNode> NewDevicesDataNodesTable
		{
			get
			{
				Dictionary<string, DataNode> tableCopy;

				lock (m_dataNodesTable)
				{
					// Copies only the dictionary, not the nodes, so changes a caller makes to a
					// node are seen by the manager.
					tableCopy = new Dictionary<string, DataNode>(m_dataNodesTable);
				}
				return tableCopy;
			}
		}

		/// <summary>
		/// Indicates if the device discovery manager was initialized by the DiscoveryWorkspace.<para/>
		/// OnNewDevicesCountChanged will NOT update the DiscoveryWorkspace labels unless this property is set to true.
		/// </summary>
		public bool DiscoveryWorkspaceInitialzed
		{
			get { return m_discoveryWorkspaceInitialized; }
			set { m_discoveryWorkspaceInitialized = value; }
		}

		/// <summary>
		/// Joins the parts with dots, adding a dot only once the result is non-empty. For example
		/// {"192","168","*","*"} gives "192.168.*.*". With no mask it returns the show-all text.
		/// </summary>
		public string GlobalMaskFilter
		{
			get
			{
				string ret = AssemblyStrings.UserInterface.ShowAllDiscoveredDevices;
				if (m_globalMaskFilter != null)
				{
					ret = string.Empty;
					foreach (string addressPart in m_globalMaskFilter)
					{
						if (ret != string.Empty)
						{
							ret += ".";
						}
						ret += addressPart;
					}
				}
				return ret;
			}
		}

		public List<string> GlobalMaskFilterList
		{
			get { return m_globalMaskFilterList; }
		}

		/// <summary>
		/// The setter acts only on a real change. It drops the mask, tells listeners the filter is
		/// now show-all, and then reloads from the server synchronously on the calling thread.
		/// </summary>
		public bool GlobalMaskActive
		{
			get { return m_globalMaskActive; }
			set
			{
				if (value != m_globalMaskActive)
				{
					m_globalMaskActive = value;
					m_globalMaskFilter = null;
					OnGlobalMaskFilterChanged(AssemblyStrings.UserInterface.ShowAllDiscoveredDevices);
					this.RefreshNewDevices(this, new EventArgs());
				}
			}
		}

		#endregion Properties

		#region Methods

		/// <summary>
		/// Runs the load on a new named thread, so the load-progress and count events raised during
		/// it fire on that thread rather than on the caller's.
		/// </summary>
		public void LoadAllNewDevicesAsync()
		{
			Thread thread = new Thread(LoadAllNewDevices);
			thread.Name = "LoadAllNewDevices";
			thread.Start();
		}

		/// <summary>
		/// Unknown, Partial, Discovering and Full count as valid. Any other state, for example
		/// Created or Ready, makes AddOrUpdateDataNode remove the device and makes
		/// BuildDataNodeList skip it.
		/// </summary>
		public static bool IsValidDiscoveryState(DiscoveryStatusEnum discoveryState)
		{
			bool result;
			switch (discoveryState)
			{
				case DiscoveryStatusEnum.Unknown:
				case DiscoveryStatusEnum.Partial:
				case DiscoveryStatusEnum.Discovering:
				case DiscoveryStatusEnum.Full:
					result = true;
					break;

				default:
					result = false;
					break;
			}

			return result;
		}

		/// <summary>
		/// Returns null for a null node, or for a node whose MetaData is not a
		/// BusinessObjectMetaData.
		/// </summary>
		public static DeviceMetaDataSlim GetDeviceMetaData(DataNode node)
		{
			BusinessObjectMetaData businessObjectMD = node == null ? null : node.MetaData as BusinessObjectMetaData;
			return businessObjectMD == null ? null : businessObjectMD.MetaData;
		}

		/// <summary>
		/// Returns an empty string when any link in the chain is missing. Otherwise it asks the
		/// data access layer for the name matching the adaptor generator ID.
		/// </summary>
		public static string GetDeviceProvider(DeviceMetaDataSlim metaData)
		{
			if (metaData == null || metaData.Device == null || metaData.Device.DeviceDiscoveryInfo == null)
			{
				return string.Empty;
			}
			return BusinessLogicDalManager.Instance.ProviderName(metaData.Device.DeviceDiscoveryInfo.AdaptorGeneratorId);
		}

		public void ToggleGlobalMaskActive()
		{
			GlobalMaskActive = !m_globalMaskActive;
		}

		/// <summary>
		/// Returns true only when the stored mask actually changed. A null argument clears an
		/// existing mask. A valid mask is compared part by part with the old one, so old
		/// {"10","0","*","*"} against "10.1.*.*" differs at index 1. A non-null mask that fails
		/// IsValidMask changes nothing and returns false.
		/// </summary>
		public bool SetGlobalMaskFilter(string ipMask)
		{
			bool isChanged = false;
			try
			{
				// Passing null when no mask is set falls through with isChanged still false, so no
				// events fire and no reload happens.
				if (ipMask == null && m_globalMaskFilter != null)
				{
					isChanged = true;
					m_globalMaskFilter = null;
				}
				else if (IpHelper.IsValidMask(ipMask))
				{
					string[] newMask = ipMask.Split('.');
					if (m_globalMaskFilter != null)
					{
						for (int i = 0; i < newMask.Length; ++i)
						{
							if (newMask[i] != m_globalMaskFilter[i])
							{
								isChanged = true;
								break;
							}
						}
					}
					else
					{
						// Going from no mask to any valid mask always counts as a change.
						isChanged = true;
					}
					m_globalMaskFilter = newMask;
				}
				if (isChanged)
				{
					// Only a non-null mask not yet in the history is appended and announced. The
					// changed event then reports the show-all text for null, and the device list
					// is reloaded synchronously.
					if (ipMask != null && !m_globalMaskFilterList.Contains(ipMask))
					{
						m_globalMaskFilterList.Add(ipMask);
						OnNewGlobalMaskFilterAdded(ipMask);
					}
					OnGlobalMaskFilterChanged(ipMask ?? AssemblyStrings.UserInterface.ShowAllDiscoveredDevices);
					this.RefreshNewDevices(this, new EventArgs());
				}
			}
			catch (Exception ex)
			{
				// Any exception, including one thrown by a listener during the events or the
				// reload, is logged and reported as false. m_globalMaskFilter may already hold the
				// new parts at that point.
				m_logger.Warn("Could not apply global mask filter:"+ipMask, ex);
				isChanged = false;
			}
			
			return isChanged;
		}

		/// <summary>
		/// Returns discovered devices table.
		/// </summary>
		/// <returns></returns>
		public Dictionary<string, DataNode> GetFullyDiscoveredDevicesDataNodesTable()
		{
			// Copies only nodes whose metadata state is Full. Nodes without metadata are left out.
			Dictionary<string, DataNode> tableCopy = new Dictionary<string, DataNode>();

			lock (m_dataNodesTable)
			{
				foreach (string discoveryUniqueId in m_dataNodesTable.Keys)
				{
					DataNode node = m_dataNodesTable[discoveryUniqueId];
					BusinessObjectMetaData businessObjectMD = node == null ? null : node.MetaData as BusinessObjectMetaData;
					DeviceMetaDataSlim metaData = businessObjectMD == null ? null : businessObjectMD.MetaData;

					if (metaData != null && metaData.DiscoveryState == DiscoveryStatusEnum.Full)
					{
						tableCopy[discoveryUniqueId] = node;
					}
				}
			}

			return tableCopy;
		}

		/// <summary>
		/// The order matters: the adaptor and provider tables are built by walking the freshly
		/// rebuilt node table. An exception is logged and swallowed, leaving the tables as far as
		/// they got.
		/// </summary>
		public void GetNewDevicesFromServer()
		{
			try
			{				
				List<BusinessObjectMetaData> metaDataList = BusinessLogicDalManager.Instance.GetNewDevicesMetaData();

				BuildDataNodeList(metaDataList);
				BuildAdaptorsTable();
				BuildProvidersTable();
			}
			catch (Exception exception)
			{
				m_logger.Error("Cannot GetNewDevicesFromServer.", exception);
			}
		}

		/// <summary>
		/// The flag check skips a second load started while one is running. The false notification
		/// after the fetch also triggers a recount when the workspace is not initialized.
		/// </summary>
		public void LoadAllNewDevices()
		{
			if (m_loadInProgress == false)
			{
				m_loadInProgress = true;
				OnLoadInProgress(m_loadInProgress);

				GetNewDevicesFromServer();

				m_loadInProgress = false;
				OnLoadInProgress(m_loadInProgress);
			}
		}

		public bool GetAutoDiscoveryState()
		{
			return BusinessLogicDalManager.Instance.GetAutoDiscoveryState();
		}

		public void StartAutoDiscoveryRound()
		{
			BusinessLogicDalManager.Instance.StartAutoDiscoveryRound();
		}

		public void StopAutoDiscoveryRound()
		{
			BusinessLogicDalManager.Instance.StopAutoDiscoveryRound();
		}

		/// <summary>
		/// Fetches the device's current metadata from the data access layer and applies the global
		/// mask. The node is null for an empty ID, missing metadata, an invalid state, a device
		/// already in the system tree, or one outside the mask. In those cases the group tables and
		/// the discovered event are left untouched.
		/// </summary>
		public DataNode AddOrUpdateDevice(string discoveryUniqueId)
		{
			DataNode node = null;
			if (!string.IsNullOrEmpty(discoveryUniqueId))
			{
				BusinessObjectMetaData businessObjectMD = BusinessLogicDalManager.Instance.GetNewDeviceMetaData(discoveryUniqueId);
				node = AddOrUpdateDataNode(businessObjectMD, true);
				if (node != null)
				{
					AddOrUpdateNodeInAdaptorsTable(node);
					AddOrUpdateNodeInProvidersTable(node);
					OnNewDevicesDiscovered(node);
				}
			}
			return node;
		}

		/// <summary>
		/// Stores the metadata through the data access layer first and works with the object it
		/// returns. The global mask is not applied, so a manually added device appears even when it
		/// lies outside the mask. Both the discovered event and the manual event fire.
		/// </summary>
		public void ManualAddOrUpdateDevice(DeviceMetaDataSlim metaData)
		{
			BusinessObjectMetaData businessObjectMD = BusinessLogicDalManager.Instance.AddOrUpdateNewDeviceMetaData(metaData);
			if (businessObjectMD != null)
			{
				DataNode node = AddOrUpdateDataNode(businessObjectMD, false);
				if (node != null)
				{
					AddOrUpdateNodeInAdaptorsTable(node);
					AddOrUpdateNodeInProvidersTable(node);
					OnNewDevicesDiscovered(node);
					if (ManualAddNewDevicesDiscoveredEvent != null)
					{
						ManualAddNewDevicesDiscoveredEvent(node);
					}
				}
			}
		}

		/// <summary>
		/// A null or empty name reports false without a lookup, which also keeps null out of
		/// ContainsKey, where Dictionary throws.
		/// </summary>
		public bool AdaptorNodeExists(string adaptorName)
		{
			bool exists = false;
			lock (m_adaptorsTable)
			{
				exists = (string.IsNullOrEmpty(adaptorName) == false) ? m_adaptorsTable.ContainsKey(adaptorName) : false;
			}

			return exists;
		}

		public bool ProviderNodeExists(string providerName)
		{
			bool exists = false;
			lock (m_providersTable)
			{
				exists = (string.IsNullOrEmpty(providerName) == false) ? m_providersTable.ContainsKey(providerName) : false;
			}

			return exists;
		}

		/// <summary>
		/// Returns the friendly name, falling back to the IP address when the name is null or
		/// empty. Returns null when the ID is not in the table.
		/// </summary>
		public string GetDeviceName(string uniqueId)
		{
			string deviceName = null;

			lock (m_dataNodesTable)
			{
				if (m_dataNodesTable.ContainsKey(uniqueId))
				{
					DataNode node = m_dataNodesTable[uniqueId];
					DeviceMetaDataSlim metaData = GetDeviceMetaData(node);
					if (metaData != null && metaData.Device!=null)
					{
						deviceName = metaData.Device.FriendlyName;
					}
					if (deviceName == null || deviceName == string.Empty)
					{
						deviceName = metaData.Device.DeviceDiscoveryInfo != null ? metaData.Device.DeviceDiscoveryInfo.IPAddress : null;
					}
				}
			}
			return deviceName;
		}

		/// <summary>
		/// Checks by the discovery unique ID found in the node's metadata, not by the node
		/// reference. A different node object carrying the same ID still counts as existing.
		/// </summary>
		public bool DeviceNodeExists(DataNode dataNode)
		{
			bool exists = false;

			if (dataNode != null)
			{
				DeviceMetaDataSlim metaData = GetDeviceMetaData(dataNode);
				if (metaData != null)
				{
					if (metaData.Device != null && metaData.Device.DeviceDiscoveryInfo != null && string.IsNullOrEmpty(metaData.Device.DeviceDiscoveryInfo.DiscoveryUniqueID) == false)
					{
						lock (m_dataNodesTable)
						{
							exists = m_dataNodesTable.ContainsKey(metaData.Device.DeviceDiscoveryInfo.DiscoveryUniqueID);
						}
					}
				}
			}

			return exists;
		}

		/// <summary>
		/// The info-changed event fires after the data access call whether or not that call
		/// succeeded. The return value is only the call's result, and null metadata returns false
		/// with no event.
		/// </summary>
		public bool UpdateDeviceDiscoveryInfo(DeviceMetaDataSlim metaData)
		{
			bool isSuccessful = false;
			if (metaData!=null)
			{
				isSuccessful = BusinessLogicDalManager.Instance.UpdateDeviceDiscoveryInfo(metaData);
				OnDeviceDiscoveryInfoChanged(new List<DeviceMetaDataSlim>() { metaData });
			}
			return isSuccessful;
		}

		/// <summary>
		/// Same as the single-item overload. A null or empty list returns false and raises no
		/// event.
		/// </summary>
		public bool UpdateDeviceDiscoveryInfo(List<DeviceMetaDataSlim> metaDataList)
		{
			bool isSuccessful = false;
			if (metaDataList != null && metaDataList.Count > 0)
			{
				isSuccessful = BusinessLogicDalManager.Instance.UpdateDeviceDiscoveryInfo(metaDataList);
				OnDeviceDiscoveryInfoChanged(metaDataList);
			}
			return isSuccessful;
		}

		/// <summary>
		/// errorList stays null when the list is null or empty, because the data access layer is
		/// then not called. The two methods below follow the same pattern.
		/// </summary>
		public bool ChangeNetworkParameters(List<DeviceInfoSlim> newDeviceInfoList, out Dictionary<string, DiscoveryErrorEnum> errorList)
		{
			bool isSuccessful = false;
			errorList = null;
			if (newDeviceInfoList != null && newDeviceInfoList.Count > 0)
			{
				isSuccessful = BusinessLogicDalManager.Instance.ChangeNetworkParameters(newDeviceInfoList, out errorList);
			}
			return isSuccessful;
		}

		public bool ChangeConfigurationParameters(List<DeviceMetaDataSlim> newDeviceDataList, out Dictionary<string, DiscoveryErrorEnum> errorList)
		{
			bool isSuccessful = false;
			errorList = null;
			if (newDeviceDataList != null && newDeviceDataList.Count > 0)
			{
				isSuccessful = BusinessLogicDalManager.Instance.ChangeConfigurationParameters(newDeviceDataList, out errorList);
			}
			return isSuccessful;
		}

		public bool ChangeScreenLayoutParameters(List<DeviceMetaDataSlim> newDeviceDataList, out Dictionary<string, DiscoveryErrorEnum> errorList)
		{
			bool isSuccessful = false;
			errorList = null;
			if (newDeviceDataList != null && newDeviceDataList.Count > 0)
			{
				isSuccessful = BusinessLogicDalManager.Instance.ChangeScreenLayoutParameters(newDeviceDataList, out errorList);
			}
			return isSuccessful;
		}

		/// <summary>
		/// Returns null rather than an empty list when the adaptor name is empty or unknown. A
		/// non-null result is a snapshot of that adaptor's nodes.
		/// </summary>
		public List<DataNode> GetDiscoveredDevicesByAdaptor(string adaptor)
		{
			List<DataNode> dataNodeList = null;
			if (adaptor != null && adaptor != string.Empty)
			{
				lock (m_adaptorsTable)
				{
					if (m_adaptorsTable.ContainsKey(adaptor))
					{
						dataNodeList = new List<DataNode>(m_adaptorsTable[adaptor].Values);
					}
				}
			}
			return dataNodeList;
		}

		/// <summary>
		/// Same contract as GetDiscoveredDevicesByAdaptor, applied to the provider table.
		/// </summary>
		public List<DataNode> GetDiscoveredDevicesByProvider(string providerName)
		{
			List<DataNode> dataNodeList = null;
			if (providerName != null && providerName != string.Empty)
			{
				lock (m_providersTable)
				{
					if (m_providersTable.ContainsKey(providerName))
					{
						dataNodeList = new List<DataNode>(m_providersTable[providerName].Values);
					}
				}
			}
			return dataNodeList;
		}

		/// <summary>
		/// Matches the argument against enum member names, so "Full" yields the fully discovered
		/// text. Any other string, including a differently cased one, yields null.
		/// </summary>
		public static string GetLocalizedDiscoveryState(string discoveryState)
		{
			string resourceValue = null;
			if (discoveryState == DiscoveryStatusEnum.Created.ToString())
			{
				resourceValue = AssemblyStrings.UserInterface.Created;
			}
			else if (discoveryState == DiscoveryStatusEnum.Full.ToString())
			{
				resourceValue = AssemblyStrings.UserInterface.FullyDiscovered;
			}
			else if (discoveryState == DiscoveryStatusEnum.Discovering.ToString())
			{
				resourceValue = AssemblyStrings.UserInterface.InProgress;
			}
			else if (discoveryState == DiscoveryStatusEnum.Partial.ToString())
			{
				resourceValue = AssemblyStrings.UserInterface.PartiallyDiscovered;
			}
			else if (discoveryState == DiscoveryStatusEnum.Ready.ToString())
			{
				resourceValue = AssemblyStrings.UserInterface.Ready;
			}
			else if (discoveryState == DiscoveryStatusEnum.Unknown.ToString())
			{
				resourceValue = AssemblyStrings.UserInterface.Unknown;
			}
			return resourceValue;
		}

		/// <summary>
		/// Unlisted values fall back to the enum member's own name rather than null.
		/// </summary>
		public static string GetLocalizedDiscoveryError(DiscoveryErrorEnum discoveryError)
		{
			string resourceValue = null;
			switch (discoveryError)
			{
				case DiscoveryErrorEnum.Unknown:
					resourceValue = AssemblyStrings.UserInterface.Unknown;
					break;
				case DiscoveryErrorEnum.UnExpected:
					resourceValue = AssemblyStrings.Error.UnexpectedError;
					break;
				case DiscoveryErrorEnum.FullyDiscovered:
					resourceValue = AssemblyStrings.UserInterface.FullyDiscovered;
					break;
				case DiscoveryErrorEnum.UnitNotFoundOrUnreachable:
					resourceValue = AssemblyStrings.UserInterface.UnitNotFoundOrUnreachable;
					break;
				case DiscoveryErrorEnum.ConnectionParametersInvalid:
					resourceValue = AssemblyStrings.UserInterface.ConnectionParametersInvalid;
					break;
				case DiscoveryErrorEnum.CredentialsError:
					resourceValue = AssemblyStrings.UserInterface.CredentialsError;
					break;
				case DiscoveryErrorEnum.DiscoveryUnsafe:
					resourceValue = AssemblyStrings.UserInterface.DiscoveryUnsafe;
					break;
				case DiscoveryErrorEnum.InvalidIpAddressApipa:
					resourceValue = AssemblyStrings.UserInterface.InvalidIpAddressApipa;
					break;
				case DiscoveryErrorEnum.InvalidParametersError:
					resourceValue = AssemblyStrings.UserInterface.InvalidParametersError;
					break;
				case DiscoveryErrorEnum.MissingParametersError:
					resourceValue = AssemblyStrings.UserInterface.MissingParametersError;
					break;
				case DiscoveryErrorEnum.InvalidVsipPort:
					resourceValue = AssemblyStrings.UserInterface.InvalidVsipPort;
					break;
				case DiscoveryErrorEnum.InDiscovery:
					resourceValue = AssemblyStrings.UserInterface.InProgress;
					break;
				case DiscoveryErrorEnum.DeviceBelongToForeignSite:
					resourceValue = AssemblyStrings.UserInterface.DeviceBelongsToForeignSite;
					break;
				case DiscoveryErrorEnum.NotSupported:
					resourceValue = AssemblyStrings.UserInterface.NotSupported;
					break;
				case DiscoveryErrorEnum.DuplicateConnectors:
					resourceValue = AssemblyStrings.UserInterface.DuplicateConnectors;
					break;
				case DiscoveryErrorEnum.DualScreenFirstNotDvi:
					resourceValue = AssemblyStrings.UserInterface.DualScreenFirstNotDVI;
					break;
				case DiscoveryErrorEnum.InvalidDecoderDiscoveryMode:
					resourceValue = AssemblyStrings.UserInterface.InvalidDecoderDiscoveryMode;
					break;
				case DiscoveryErrorEnum.InvalidReceiverMode:
					resourceValue = AssemblyStrings.UserInterface.InvalidReceiverMode;
					break;
				default:
					resourceValue = discoveryError.ToString();
					break;
			}

			return resourceValue;
		}

		public List<string> ValidateIpAddresses(string ipAddressStart, string ipAddressEnd, int numIpAddresses, out Dictionary<string, string> inUseTable)
		{
			// The out parameter must be assigned before return; the data access call then sets it.
			inUseTable = null;

			return BusinessLogicDalManager.Instance.ValidateIpAddresses(ipAddressStart, ipAddressEnd, numIpAddresses, out inUseTable);
		}

		public static string GetLocalizedIpAddressValidation(string ipAddress, string validationStr)
		{
			string localizedValidation = AssemblyStrings.Error.UnexpectedError;

			if (string.IsNullOrEmpty(validationStr) == false && string.IsNullOrEmpty(ipAddress) == false)
			{
				string inUseBy = "{0}: "+ (string)AssemblyStrings.UserInterface.InUse + " ({1}).";

				switch (validationStr)
				{
					case "Site":
						localizedValidation = string.Format(inUseBy, ipAddress, AssemblyStrings.UserInterface.NextivaSite);
						break;

					case "Computer":
						localizedValidation = string.Format(inUseBy, ipAddress, AssemblyStrings.UserInterface.Computer);
						break;

					case "Firewall":
						localizedValidation = string.Format(inUseBy, ipAddress, AssemblyStrings.UserInterface.NatFirewalls);
						break;

					case "RemoteIpAddress":
						localizedValidation = string.Format(inUseBy, ipAddress, AssemblyStrings.UserInterface.RemoteConnections);
						break;

					case "Device":
						localizedValidation = string.Format(inUseBy, ipAddress, AssemblyStrings.UserInterface.Device);
						break;

					case "Ping":
						localizedValidation = string.Format(inUseBy, ipAddress, AssemblyStrings.UserInterface.Ping);
						break;
				}
			}

			return localizedValidation;
		}

		/// <summary>
		/// Turns raw parameter values into one property bag for display. A key is kept only if its
		/// definition exists and has DisplayInUI set, so keys without a definition are dropped.
		/// Each kept value is converted by the definition's property type, and a value that fails
		/// to parse drops just that key. The result is a one-element array holding the bag, or an
		/// empty array, never null.
		/// </summary>
		public static object[] BuildParameterObjects(Hashtable parameters, Dictionary<string, NextivaPropertyDefinition> parametersDefs, string defaultCategory)
		{
			object[] pObjects = null;
			if (parameters != null && parameters.Count > 0)
			{
				PropertyBag props = new PropertyBag();
				bool displayInUI;
				string displayCategory;
				string displayDescription;
				string displayName;
				bool displayReadOnly;
				NextivaPropertyDefinition parametersDef;

				#region Foreach Property
				foreach (string key in parameters.Keys)
				{
					if (string.IsNullOrEmpty(key) == false)
					{
						// Resets the display settings for each key so that values from the
						// previous key's definition do not carry over.
						displayInUI = false;
						displayCategory = defaultCategory;
						displayDescription = string.Empty;
						displayName = key;
						displayReadOnly = false;
						parametersDef = null;

						if (parametersDefs != null && parametersDefs.ContainsKey(key))
						{
							parametersDef = parametersDefs[key];
							if (parametersDef != null)
							{
								// Empty fields in the definition keep the defaults: the default
								// category, the key as name, and an empty description.
								if (string.IsNullOrEmpty(parametersDef.DisplayCategory) == false)
								{
									displayCategory = parametersDef.DisplayCategory;
								}
								if (string.IsNullOrEmpty(parametersDef.DisplayName) == false)
								{
									displayName = parametersDef.DisplayName;
								}
								if (string.IsNullOrEmpty(parametersDef.Description) == false)
								{
									displayDescription = parametersDef.Description;
								}
								displayReadOnly = parametersDef.ReadOnly;
								displayInUI = parametersDef.DisplayInUI;
							}
						}
						if (displayInUI)
						{
							if (!props.ContainsKey(key))
							{
								object value = parameters[key];
								// A null value, or a missing definition, skips the key. Without a
								// definition, displayInUI is false anyway.
								if (value != null && parametersDef != null)
								{
									string valueStr = value.ToString();
									switch (parametersDef.PropertyType)
									{
										case NextivaPropertyTypeEnum.String:
											props.Add(key, value.ToString(), displayName, displayDescription, displayReadOnly, valueStr, displayInUI, displayCategory);
											break;

										case NextivaPropertyTypeEnum.Int:
											int intValue;
											// This continue applies to the enclosing foreach, so
											// an Int definition with value "abc" omits that key
											// and moves on to the next one. The other typed cases
											// behave the same way.
											if (int.TryParse(value.ToString(), out intValue) == false)
												continue;

											props.Add(key, intValue, displayName, displayDescription, displayReadOnly, valueStr, displayInUI, displayCategory);
											break;

										case NextivaPropertyTypeEnum.UnsignedInt:
											uint uintValue;
											if (uint.TryParse(value.ToString(), out uintValue) == false)
												continue;

											props.Add(key, uintValue, displayName, displayDescription, displayReadOnly, valueStr, displayInUI, displayCategory);
											break;

										case NextivaPropertyTypeEnum.Double:
											double doubleValue;
											if (double.TryParse(value.ToString(), out doubleValue) == false)
												continue;

											props.Add(key, doubleValue, displayName, displayDescription, displayReadOnly, valueStr, displayInUI, displayCategory);
											break;

										case NextivaPropertyTypeEnum.Bool:
											bool boolValue;
											if (bool.TryParse(value.ToString(), out boolValue) == false)
												continue;

											props.Add(key, boolValue, displayName, displayDescription, displayReadOnly, valueStr, displayInUI, displayCategory);
											break;

										case NextivaPropertyTypeEnum.DateTime:
											DateTime dateTimeValue;
											if (DateTime.TryParse(value.ToString(), out dateTimeValue) == false)
												continue;

											props.Add(key, dateTimeValue, displayName, displayDescription, displayReadOnly, valueStr, displayInUI, displayCategory);
											break;

										case NextivaPropertyTypeEnum.Enum:
											// Enum values are not added through Add. A property
											// definition is built from the value's runtime type
											// and filled with the entries of every enum definition
											// (value mapped to display text), then registered with
											// SetPropertyDef.
											string typeFullName = value.GetType().FullName;
											PropertyDef propEnumDef = new PropertyDef(typeFullName, parametersDef.PropertyName, displayName, value.GetType(), displayDescription, displayReadOnly, value.ToString(), displayInUI, displayCategory);
											List<NextivaEnumDefinition> enumDefinitions = parametersDef.GetEnumDefinitions();
											if (enumDefinitions != null)
											{
												propEnumDef.EnumEntries = new ArrayList();
												foreach (NextivaEnumDefinition enumDef in enumDefinitions)
												{
													Dictionary<string, string> enumEntries = enumDef.GetEnumEntries();
													if (enumEntries != null)
													{
														foreach (string enumValue in enumEntries.Keys)
														{
															string enumDisplayStr = enumEntries[enumValue];
															propEnumDef.EnumEntries.Add(new EnumEntry(enumValue, enumDisplayStr));
														}
													}
												}
											}

											props.SetPropertyDef(propEnumDef);
											break;

										// A password is stored as its string form, exactly like a
										// String value.
										case NextivaPropertyTypeEnum.Password:
											props.Add(key, value.ToString(), displayName, displayDescription, displayReadOnly, valueStr, displayInUI, displayCategory);
											break;

										default:
											props.Add(key, value, displayName, displayDescription, displayReadOnly, valueStr, displayInUI, displayCategory);
											break;
									}
								}
							}
						}
					}
				}
				#endregion Foreach Property

				// An empty bag becomes null here, and the return below turns that null into an
				// empty array.
				pObjects = (props.Count > 0) ? new object[] { props } : null;
			}
			return pObjects ?? new object[] { };
		}

		/// <summary>
		/// This is a pre-check: if any node lacks metadata, the method logs it and returns false
		/// without calling the data access layer for any device. Each device's UniqueId must be a
		/// GUID string, because the Guid constructor throws otherwise and nothing here catches it.
		/// </summary>
		public bool ResetDevicesToFactorySettings(List<DataNode> deviceDataNodeList)
		{
			bool ret = true;

			List<Guid> devicesIds = new List<Guid>(deviceDataNodeList.Count);

			foreach (DataNode dataNode in deviceDataNodeList)
			{
				DeviceMetaDataSlim metaData = GetDeviceMetaData(dataNode);
				if (metaData != null)
				{
					string uniqueId = metaData.Device.UniqueId;
					devicesIds.Add(new Guid(uniqueId));
				}
				else
				{
					m_logger.Warn(string.Format("Could not retreive Meta-data for DataNode '{0}'. Skipped.", dataNode.NodeName));
					ret = false;
				}
			}

			if (ret)
			{
				// At this point ret is true, so the result equals whatever the data access layer
				// reports.
				ret &= BusinessLogicDalManager.Instance.ResetDevicesToFactorySettings(devicesIds);
				if (!ret)
				{
					m_logger.Warn(string.Format("Not all of the '{0}' devices could be reset to their default factory settings.", devicesIds.Count));
				}
			}

			return ret;
		}

		/// <summary>
		/// Its signature matches EventHandler so it can be wired to UI events. It reloads
		/// synchronously, then forwards the same sender and arguments to RefreshNewDevicesEvent.
		/// </summary>
		public void RefreshNewDevices(object sender, EventArgs e)
		{
			GetNewDevicesFromServer();
			if (RefreshNewDevicesEvent != null)
			{
				RefreshNewDevicesEvent(sender, e);
			}
		}

		/// <summary>
		/// Acts only through the data access layer. The local node, adaptor and provider tables are
		/// not touched.
		/// </summary>
		public void ClearAllMetaData(object sender, EventArgs eventArgs)
		{
			BusinessLogicDalManager.Instance.ClearAllMetaData();
		}

		/// <summary>
		/// When the workspace is not initialized, the passed counts are discarded and recomputed.
		/// Full counts as fully discovered, and Partial, Discovering and Unknown count as partial.
		/// For example, nodes in states Full, Partial and Discovering give (1, 2). Other states and
		/// nodes without metadata count toward neither total. When the workspace is initialized,
		/// the caller's counts are forwarded unchanged.
		/// </summary>
		public void OnNewDevicesCountChanged(int numFullyDiscoveredDevices, int numPartiallyDiscoveredDevices)
		{
			// Recount the devices while the DiscoveryWorkspace is not initialized.
			if (m_discoveryWorkspaceInitialized == false)
			{
				numFullyDiscoveredDevices = 0;
				numPartiallyDiscoveredDevices = 0;

				lock (m_dataNodesTable)
				{
					foreach (string discoveryUniqueId in m_dataNodesTable.Keys)
					{
						DataNode node = m_dataNodesTable[discoveryUniqueId];
						DeviceMetaDataSlim metaData = GetDeviceMetaData(node);

						if (metaData != null)
						{
							if (metaData.DiscoveryState == DiscoveryStatusEnum.Full)
							{
								numFullyDiscoveredDevices++;
							}
							else if (metaData.DiscoveryState == DiscoveryStatusEnum.Partial ||
								metaData.DiscoveryState == DiscoveryStatusEnum.Discovering ||
								metaData.DiscoveryState == DiscoveryStatusEnum.Unknown)
							{
								numPartiallyDiscoveredDevices++;
							}
						}
						else
						{
							m_logger.Warn("The following device has no metadata. Discovery ID = " + discoveryUniqueId);
						}
					}

				}
			}

			if (NewDevicesCountChangedEvent != null)
			{
				NewDevicesCountChangedEvent(numFullyDiscoveredDevices, numPartiallyDiscoveredDevices);
			}
		}

		/// <summary>
		/// Marks every node's metadata as Discovering with an in-discovery error. It changes the
		/// shared metadata objects in place and does not notify listeners.
		/// </summary>
		private void SetAllStateToPending()
		{
			lock (m_dataNodesTable)
			{
				foreach (DataNode node in m_dataNodesTable.Values)
				{
					DeviceMetaDataSlim metaData = GetDeviceMetaData(node);
					if (metaData != null)
					{
						metaData.DiscoveryState = DiscoveryStatusEnum.Discovering;
						metaData.DiscoveryError = DiscoveryErrorEnum.InDiscovery;
					}
				}
			}
		}

		/// <summary>
		/// An invalid state removes any existing entry and returns null. A device already in the
		/// physical tree, or in the offline tree in offline mode, also returns null and leaves no
		/// trace. When applyGlobalFilter is set and a mask exists, an address outside the mask
		/// returns null. Otherwise the existing node is reused (keeping references held elsewhere
		/// valid) or a new one is added, its fields are overwritten, and its children are rebuilt.
		/// </summary>
		private DataNode AddOrUpdateDataNode(BusinessObjectMetaData boMetaData, bool applyGlobalFilter)
		{
			DataNode node = null;
			DeviceMetaDataSlim metaData = boMetaData == null ? null : boMetaData.MetaData;

			if (metaData == null)
			{
				m_logger.Warn("AddOrUpdateDataNode failed due to null meta data info.");
				return null;
			}

			if (IsValidDiscoveryState(metaData.DiscoveryState) == false)
			{
				//try to remove from queue if exist
				subscriber_DeviceNoLongerAutoDiscoveredEvent(metaData);
			}
			else if (metaData.Device != null && metaData.Device.DeviceDiscoveryInfo != null && string.IsNullOrEmpty(metaData.Device.DeviceDiscoveryInfo.DiscoveryUniqueID) == false)
			{
				string discoveryUniqueId = metaData.Device.DeviceDiscoveryInfo.DiscoveryUniqueID;
				string ipAddress = metaData.Device.DeviceDiscoveryInfo.IPAddress;

				// Matches on either the node's value or its initial value, so a device already
				// placed in the system tree under its discovery ID is recognised.
				DataNode deviceDataNode = DeviceManager.GetInstance().GetTree(DeviceManager.PHYSICAL).FindNodeByGUID(discoveryUniqueId, DataNode.FindOptions.ByValue | DataNode.FindOptions.ByInitialValue);
				if(deviceDataNode == null && DeviceManager.Instance.OfflineMode)
				{
					deviceDataNode = DeviceManager.GetInstance().GetTree(DeviceManager.PHYSICAL_OFFLINE).FindNodeByGUID(discoveryUniqueId, DataNode.FindOptions.ByValue | DataNode.FindOptions.ByInitialValue);
				}
				if (deviceDataNode != null)
				{
					// device is added to system device tree - exit from method without artifacts in discovery data
					return null;
				}

				if (applyGlobalFilter && m_globalMaskFilter != null && !IpHelper.IsIpAddressMatchingMask(ipAddress, m_globalMaskFilter))
				{
					return null;
				}

				if (string.IsNullOrEmpty(discoveryUniqueId) == false)
				{
					string newDeviceGuid = (string.IsNullOrEmpty(metaData.Device.UniqueId) == false) ? metaData.Device.UniqueId : null;
					// The lock covers only the lookup and the insert. The fields below are
					// assigned after it is released.
					lock (m_dataNodesTable)
					{
						if (m_dataNodesTable.ContainsKey(discoveryUniqueId))
						{
							node = m_dataNodesTable[discoveryUniqueId];
						}
						else
						{
							node = new DataNode();
							m_dataNodesTable.Add(discoveryUniqueId, node);
						}
					}

					// A pending node is named and labelled by its IP address, and both its GUID
					// and its ID are the discovery unique ID. The remove methods rely on NodeGUID
					// matching the table keys.
					node.NodeName = ipAddress;
					node.NodeGUID = discoveryUniqueId;
					node.NodeID = discoveryUniqueId;
					node.Type = (int)DeviceType.Equipment;
					node.MetaData = boMetaData;
					node.Status = 1;
					node.ProductType = metaData.Device.Model;

					List<VideoOutputData> videoOutputs = metaData.GetVideoOutputs();
					// A device with at least one video output and a non-empty UniqueId is
					// registered as a decoder once; repeated updates skip it through IsDecoder.
					if (videoOutputs != null && videoOutputs.Count > 0 && string.IsNullOrEmpty(newDeviceGuid) == false)
					{
						ServicesManager servicesManager = ServicesManager.GetInstance();
						if (servicesManager.IsDecoder(newDeviceGuid) == false)
						{
							servicesManager.AddDecoder(newDeviceGuid);
						}
					}

					BuildDataNodeChildrenList(node);
				}
				else
				{
					m_logger.Warn("AddOrUpdateDataNode failed due to null or invalid discoveryUniqueId.");
				}
			}
			else
			{
				m_logger.Debug("AddOrUpdateDataNode failed due to null or invalid meta data info.");
			}
			return node;
		}

		/// <summary>
		/// The node table lock is held for the whole rebuild. AddOrUpdateDataNode takes the same
		/// lock again on this thread, which Monitor allows. Within one list, the first entry for a
		/// discovery ID wins, and later duplicates are ignored.
		/// </summary>
		private void BuildDataNodeList(List<BusinessObjectMetaData> metaDataList)
		{
			lock (m_dataNodesTable)
			{
				m_dataNodesTable.Clear();

				if (metaDataList != null && metaDataList.Count > 0)
				{
					Dictionary<string, DeviceMetaDataSlim> newUniqueIdDescriptors = new Dictionary<string, DeviceMetaDataSlim>();

					foreach (BusinessObjectMetaData businessObjectMD in metaDataList)
					{
						DeviceMetaDataSlim metaData = businessObjectMD.MetaData;
						if (metaData == null)
						{
							m_logger.Warn("BuildDataNodeList: Null Metadata detected ... ignored.");
							continue;
						}

						if (IsValidDiscoveryState(metaData.DiscoveryState) &&
							metaData.Device != null &&
							metaData.Device.DeviceDiscoveryInfo != null)
						{
							// A null discovery ID is replaced by the IP address in the metadata
							// object itself, so the change is visible to everyone sharing that
							// object.
							if (metaData.Device.DeviceDiscoveryInfo.DiscoveryUniqueID == null)
							{
								metaData.Device.DeviceDiscoveryInfo.DiscoveryUniqueID = metaData.Device.DeviceDiscoveryInfo.IPAddress;
								string friendlyName = metaData.Device != null ? metaData.Device.FriendlyName : "Unknown friendlyName";
								m_logger.Warn("Detected a null DiscoveryUniqueID for device: " + friendlyName + ", using IP Address instead." );
							}
							string discoveryUniqueId = metaData.Device.DeviceDiscoveryInfo.DiscoveryUniqueID;
							DataNode deviceDataNode = DeviceManager.GetInstance().GetTree(DeviceManager.PHYSICAL).FindNodeByGUID(discoveryUniqueId, DataNode.FindOptions.ByValue | DataNode.FindOptions.ByInitialValue);
							if(deviceDataNode == null && DeviceManager.Instance.OfflineMode)
							{
								deviceDataNode = DeviceManager.GetInstance().GetTree(DeviceManager.PHYSICAL_OFFLINE).FindNodeByGUID(discoveryUniqueId, DataNode.FindOptions.ByValue | DataNode.FindOptions.ByInitialValue);
							}
							// A device already present in the system tree is skipped here.
							// AddOrUpdateDataNode would also reject it.
							if (newUniqueIdDescriptors.ContainsKey(discoveryUniqueId) == false && deviceDataNode == null)
							{
								newUniqueIdDescriptors[discoveryUniqueId] = metaData;

								AddOrUpdateDataNode(businessObjectMD, true);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Clears the node's children and adds one child per video input. Only when there are no
		/// inputs does it add one per video output, so a node never gets both kinds. A null entry
		/// in either list stops the loop and keeps the children added so far.
		/// </summary>
		private void BuildDataNodeChildrenList(DataNode parentNode)
		{
			if (parentNode != null)
			{
				parentNode.Clear();

				DeviceMetaDataSlim metaData = GetDeviceMetaData(parentNode);
				if (metaData != null)
				{
					List<VideoInputData> videoInputs = metaData.GetVideoInputs();
					List<VideoOutputData> videoOutputs = metaData.GetVideoOutputs();

					if (videoInputs != null && videoInputs.Count > 0)
					{
						int videoInputIndex = 0;
						foreach (VideoInputData videoInput in videoInputs)
						{
							if (videoInput != null)
							{
								string uniqueId = videoInput.UniqueId;
								if (uniqueId == null || uniqueId == string.Empty)
								{
									// A missing child ID is built from the parent's discovery ID,
									// for example "abc" with input index 2 gives
									// "abc_videoInput2".
									string metadataUniqueId = metaData.Device.DeviceDiscoveryInfo != null ? metaData.Device.DeviceDiscoveryInfo.DiscoveryUniqueID : string.Empty;
									uniqueId = metadataUniqueId + "_videoInput" + videoInputIndex.ToString();
								}

								DataNode videoInputDataNode = new DataNode();
								videoInputDataNode.NodeName = videoInput.FriendlyName;
								videoInputDataNode.NodeID = uniqueId;
								videoInputDataNode.NodeGUID = uniqueId;
								videoInputDataNode.Type = (int)DeviceType.VideoChannel;
								videoInputDataNode.IsGroup = false;
								videoInputDataNode.InitialNode = true;
								videoInputDataNode.Parent = parentNode;
								videoInputDataNode.VideoIndex = videoInputIndex;

								// The prefix is "10" plus a two-digit index for inputs. Input 3
								// named "Cam" gives "1003Cam". Outputs use "20" below, so output 0
								// named "Mon" gives "2000Mon". From index 100 the index takes
								// three digits.
								string videoInputIndexStr = string.Format("10{0:00}", videoInputIndex);
								videoInputDataNode.PriorityFilter = videoInputIndexStr + videoInput.FriendlyName;

								parentNode.AddChild(videoInputDataNode);

								videoInputIndex++;
							}
							else
							{
								string ipAddress = (metaData.Device.DeviceDiscoveryInfo != null) ? metaData.Device.DeviceDiscoveryInfo.IPAddress : "Unknown device";
								m_logger.Warn("videoInput.Info is null for device: " + ipAddress);
								break;
							}
						}
					}
					else if (videoOutputs != null && videoOutputs.Count > 0)
					{
						int videoOutputIndex = 0;
						foreach (VideoOutputData videoOutput in videoOutputs)
						{
							if (videoOutput != null)
							{
								string uniqueId = videoOutput.UniqueId;
								if (uniqueId == null || uniqueId == string.Empty)
								{
									string metadataUniqueId = metaData.Device.DeviceDiscoveryInfo != null ? metaData.Device.DeviceDiscoveryInfo.DiscoveryUniqueID : string.Empty;
									uniqueId = metadataUniqueId + "_videoOutput" + videoOutputIndex.ToString();
								}

								DataNode videoOutputDataNode = new DataNode();
								videoOutputDataNode.NodeName = videoOutput.FriendlyName;
								videoOutputDataNode.NodeID = uniqueId;
								videoOutputDataNode.NodeGUID = uniqueId;
								videoOutputDataNode.Type = (int)DeviceType.VideoOutput;
								videoOutputDataNode.IsGroup = false;
								videoOutputDataNode.InitialNode = true;
								videoOutputDataNode.Parent = parentNode;
								videoOutputDataNode.VideoIndex = videoOutputIndex;

								string videoOutputIndexStr = string.Format("20{0:00}", videoOutputIndex);
								videoOutputDataNode.PriorityFilter = videoOutputIndexStr + videoOutput.FriendlyName;

								parentNode.AddChild(videoOutputDataNode);

								videoOutputIndex++;
							}
							else
							{
								string ipAddress = (metaData.Device.DeviceDiscoveryInfo != null) ? metaData.Device.DeviceDiscoveryInfo.IPAddress : "Unknown device";
								m_logger.Warn("videoOutput.Info is null for device: " + ipAddress);
								break;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// The adaptor lock is taken before the node table lock. BuildProvidersTable nests its
		/// locks in the same order.
		/// </summary>
		private void BuildAdaptorsTable()
		{
			lock (m_adaptorsTable)
			{
				m_adaptorsTable.Clear();

				lock (m_dataNodesTable)
				{
					foreach (DataNode node in m_dataNodesTable.Values)
					{
						AddOrUpdateNodeInAdaptorsTable(node);
					}
				}
			}
		}

		/// <summary>
		/// Nodes whose adaptor name resolves to empty are logged and left ungrouped. An adaptor
		/// bucket is created even when the discovery ID is empty, and then stays empty. Updating an
		/// existing ID replaces the stored node reference.
		/// </summary>
		private void AddOrUpdateNodeInAdaptorsTable(DataNode node)
		{
			if (node != null)
			{
				BusinessObjectMetaData businessObjectMD = node.MetaData as BusinessObjectMetaData;
				DeviceMetaDataSlim metaData = businessObjectMD == null ? null : businessObjectMD.MetaData;
				if (metaData != null && metaData.Device != null && metaData.Device.DeviceDiscoveryInfo != null)
				{
					var adaptorName = BusinessLogicDalManager.Instance.AdaptorName(metaData.Device.DeviceDiscoveryInfo.AdaptorGeneratorId);
					if (string.IsNullOrEmpty(adaptorName) == false)
					{
						lock (m_adaptorsTable)
						{
							if (m_adaptorsTable.ContainsKey(adaptorName) == false)
							{
								m_adaptorsTable.Add(adaptorName, new Dictionary<string, DataNode>());
							}

							string discoveryUniqueId = metaData.Device.DeviceDiscoveryInfo.DiscoveryUniqueID;
							if (string.IsNullOrEmpty(discoveryUniqueId) == false)
							{
								Dictionary<string, DataNode> adaptorTable = m_adaptorsTable[adaptorName];

								if (adaptorTable.ContainsKey(discoveryUniqueId))
								{
									adaptorTable[discoveryUniqueId] = node;
								}
								else
								{
									adaptorTable.Add(discoveryUniqueId, node);
								}
							}
						}
					}
					else
					{
						m_logger.Debug("AddOrUpdateNodeInAdaptorsTable: Null or Empty adaptor name detected.");
					}
				}
			}
		}

		/// <summary>
		/// Looks up by NodeGUID, which AddOrUpdateDataNode sets to the discovery ID used as the key
		/// on insert. Returns true only when an entry was actually removed. A bucket left empty is
		/// kept.
		/// </summary>
		private bool RemoveNodeFromAdaptorsTable(DataNode nodeToRemove)
		{
			bool isSuccessful = false;
			if (nodeToRemove != null && string.IsNullOrEmpty(nodeToRemove.NodeGUID) == false)
			{
				BusinessObjectMetaData businessObjectMD = nodeToRemove.MetaData as BusinessObjectMetaData;
				DeviceMetaDataSlim metaData = businessObjectMD == null ? null : businessObjectMD.MetaData;

				if (metaData != null && metaData.Device.DeviceDiscoveryInfo != null)
				{
					string adaptorName = BusinessLogicDalManager.Instance.AdaptorName(metaData.Device.DeviceDiscoveryInfo.AdaptorGeneratorId);
					if (string.IsNullOrEmpty(adaptorName) == false)
					{
						lock (m_adaptorsTable)
						{
							if (m_adaptorsTable.ContainsKey(adaptorName))
							{
								Dictionary<string, DataNode> adaptorTable = m_adaptorsTable[adaptorName];
								if (adaptorTable.ContainsKey(nodeToRemove.NodeGUID))
								{
									adaptorTable.Remove(nodeToRemove.NodeGUID);
									isSuccessful = true;
								}
							}
						}
					}
					else
					{
						m_logger.Debug("LoadNewDevices: Null or Empty adaptor name detected.");
					}
				}
			}

			return isSuccessful;
		}

		private void BuildProvidersTable()
		{
			lock (m_providersTable)
			{
				m_providersTable.Clear();

				lock (m_dataNodesTable)
				{
					foreach (DataNode node in m_dataNodesTable.Values)
					{
						AddOrUpdateNodeInProvidersTable(node);
					}
				}
			}
		}

		/// <summary>
		/// The provider is resolved before the null check on the metadata. GetDeviceProvider
		/// returns an empty string for null metadata, and a null name returned by the data access
		/// layer is also mapped to "" so it can serve as a dictionary key.
		/// </summary>
		private void AddOrUpdateNodeInProvidersTable(DataNode node)
		{
			if (node != null)
			{
				DeviceMetaDataSlim metaData = GetDeviceMetaData(node);
				var provider = GetDeviceProvider(metaData);
				if (metaData != null)
				{				
					if (provider == null)
					{
						provider = "";
					}

					lock (m_providersTable)
					{
						if (m_providersTable.ContainsKey(provider) == false)
						{
							m_providersTable.Add(provider, new Dictionary<string, DataNode>());
						}

						string discoveryUniqueId = metaData.Device.DeviceDiscoveryInfo.DiscoveryUniqueID;
						if (string.IsNullOrEmpty(discoveryUniqueId) == false)
						{
							Dictionary<string, DataNode> providerTable = m_providersTable[provider];

							if (providerTable.ContainsKey(discoveryUniqueId))
							{
								providerTable[discoveryUniqueId] = node;
							}
							else
							{
								providerTable.Add(discoveryUniqueId, node);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// An empty provider name removes nothing and returns false, so nodes grouped under "" are
		/// not removed by this method.
		/// </summary>
		private bool RemoveNodeFromProvidersTable(DataNode nodeToRemove)
		{
			bool isSuccessful = false;
			if (nodeToRemove != null && string.IsNullOrEmpty(nodeToRemove.NodeGUID) == false)
			{
				DeviceMetaDataSlim metaData = GetDeviceMetaData(nodeToRemove);
				if (metaData != null && metaData.Device.DeviceDiscoveryInfo != null)
				{
					string provider = GetDeviceProvider(metaData);
					if (string.IsNullOrEmpty(provider) == false)
					{
						lock (m_providersTable)
						{
							if (m_providersTable.ContainsKey(provider))
							{
								Dictionary<string, DataNode> providerTable = m_providersTable[provider];
								if (providerTable.ContainsKey(nodeToRemove.NodeGUID))
								{
									providerTable.Remove(nodeToRemove.NodeGUID);
									isSuccessful = true;
								}
							}
						}
					}
					else
					{
						m_logger.Debug("LoadNewDevices: Null or Empty provider name detected.");
					}
				}
			}

			return isSuccessful;
		}

		/// <summary>
		/// The progress event fires first. Only the end of a load, when the workspace is not
		/// initialized, triggers a recount.
		/// </summary>
		private void OnLoadInProgress(bool inProgress)
		{
			if (NewDevicesLoadInProgressEvent != null)
			{
				NewDevicesLoadInProgressEvent(inProgress);
			}
			if (m_discoveryWorkspaceInitialized == false && inProgress == false)
			{
				OnNewDevicesCountChanged(0, 0);
			}
		}

		/// <summary>
		/// The (0, 0) passed here is never forwarded, because OnNewDevicesCountChanged recounts
		/// when the workspace is not initialized. The same holds for the two notifiers below.
		/// </summary>
		private void OnNewDevicesDiscovered(DataNode discoveredNode)
		{
			if (NewDevicesDiscoveredEvent != null)
			{
				NewDevicesDiscoveredEvent(discoveredNode);
			}
			if (m_discoveryWorkspaceInitialized == false)
			{
				OnNewDevicesCountChanged(0, 0);
			}
		}

		private void OnNewDeviceRemoved(DataNode node)
		{
			if (NewDeviceRemovedEvent != null)
			{
				NewDeviceRemovedEvent(node);
			}
			if (m_discoveryWorkspaceInitialized == false)
			{
				OnNewDevicesCountChanged(0, 0);
			}
		}

		private void OnDeviceDiscoveryInfoChanged(List<DeviceMetaDataSlim> metaDataList)
		{
			if (DeviceDiscoveryInfoChangedEvent != null)
			{
				DeviceDiscoveryInfoChangedEvent(metaDataList);
			}
			if (m_discoveryWorkspaceInitialized == false)
			{
				OnNewDevicesCountChanged(0, 0);
			}
		}

		private void OnGlobalMaskFilterChanged(string ipMask)
		{
			if (GlobalMaskFilterChangedEvent != null)
			{
				GlobalMaskFilterChangedEvent(ipMask);
			}
		}

		private void OnNewGlobalMaskFilterAdded(string ipMask)
		{
			if (GlobalMaskFilterAddedEvent != null)
			{
				GlobalMaskFilterAddedEvent(ipMask);
			}
		}

		#endregion Methods

		#region events handler

		/// <summary>
		/// Stores the incoming metadata through the data access layer, then updates the local node
		/// with the mask applied. A null node from AddOrUpdateDataNode is ignored by both
		/// group-table updates. The state-changed event still fires with the incoming metadata,
		/// even when the device was filtered out or removed.
		/// </summary>
		private void subscriber_DeviceDiscoveryStatusChangedEvent(DeviceMetaDataSlim deviceMetaData, DiscoveryStatusEnum discoveryStatus)
		{
			// The message is built before the level check, so its formatting runs even when info
			// logging is disabled.
			string logMsg = string.Format("subscriber_DeviceDiscoveryStatusChangedEvent(discoveryUniqueId = {0}, discoveryStatus = {1})",
				deviceMetaData != null && deviceMetaData.Device.DeviceDiscoveryInfo != null ? deviceMetaData.Device.DeviceDiscoveryInfo.DiscoveryUniqueID : "NULL",
				discoveryStatus);
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info(logMsg);
			}

			if (deviceMetaData != null)
			{
				BusinessObjectMetaData businessObjectMD = BusinessLogicDalManager.Instance.AddOrUpdateNewDeviceMetaData(deviceMetaData);
				DataNode node = AddOrUpdateDataNode(businessObjectMD, true);
				AddOrUpdateNodeInAdaptorsTable(node);
				AddOrUpdateNodeInProvidersTable(node);
				if (DeviceDiscoveryStateChangedEvent != null)
				{
					DeviceDiscoveryStateChangedEvent(deviceMetaData);
				}
			}
		}

		/// <summary>
		/// Also called from AddOrUpdateDataNode when a state becomes invalid. The node is removed
		/// from the adaptor and provider tables first, and from the main table only when both of
		/// those removals succeeded.
		/// </summary>
		private void subscriber_DeviceNoLongerAutoDiscoveredEvent(DeviceMetaDataSlim deviceMetaData)
		{
			DataNode found = null;

			string discoveryUniqueId = deviceMetaData.Device.DeviceDiscoveryInfo == null ? null : deviceMetaData.Device.DeviceDiscoveryInfo.DiscoveryUniqueID;

			if (discoveryUniqueId!=null)
			{
				lock (m_dataNodesTable)
				{
					if (m_dataNodesTable.ContainsKey(discoveryUniqueId))
					{
						found = m_dataNodesTable[discoveryUniqueId];
					}
				}
			}

			if (found != null)
			{
				bool removedFromAdaptors = RemoveNodeFromAdaptorsTable(found);
				bool removedFromProviders = RemoveNodeFromProvidersTable(found);
				// From here on, removedFromAdaptors holds the overall outcome, which ends up as
				// the result of the main-table removal.
				if (removedFromAdaptors && removedFromProviders != false)
				{
					lock (m_dataNodesTable)
					{
						removedFromAdaptors = m_dataNodesTable.Remove(discoveryUniqueId);
					}
				}
				else
				{
					m_logger.Warn("Cannot remove node from adaptors or providers table for newly discovered device (ID = " + discoveryUniqueId);
					removedFromAdaptors = false;
				}
				// The removal event fires only when the main table removal succeeded.
				if (removedFromAdaptors)
				{
					OnNewDeviceRemoved(found);
				}
				else
				{
					m_logger.Warn("Cannot remove node from node list for newly discovered device (ID = " + discoveryUniqueId);
				}
			}
			else
			{
				m_logger.Debug("Cannot remove newly discovered device (ID = " + discoveryUniqueId);
			}
		}

		/// <summary>
		/// Only the discovery ID is taken from the event. AddOrUpdateDevice then fetches fresh
		/// metadata from the data access layer, and a null ID leaves all tables unchanged.
		/// </summary>
		private void subscriber_DeviceAutoDiscoveredEvent(DeviceMetaDataSlim deviceMetaData)
		{
			string discoveryUniqueId = deviceMetaData.Device.DeviceDiscoveryInfo == null ? null : deviceMetaData.Device.DeviceDiscoveryInfo.DiscoveryUniqueID;
			AddOrUpdateDevice(discoveryUniqueId);
		}

		#endregion events handler
	}
}
