/*
 * Keeps the process-wide equipment state in a single shared instance: the latest equipment array,
 * the equipment-group data set, and a list of configured unit GUIDs read from the SDK data layer.
 * Setting Equipment raises StateChanged, and each handler is marshalled onto its target's thread
 * when that target needs it. At construction the instance subscribes to device status changes,
 * which refill the GUID list while it is empty; callers can also rebuild the list on demand and
 * receive a copy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;


using Syravex.VideoSolutions;
using Syravex.VideoSolutions.Business.Client;
using Syravex.VideoSolutions.Business.Extended.Client;
using Syravex.Video.Data.DataAccessInterfaces;
using Syravex.VideoSolutions.Business.Services.Common;
using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.Video.Data.TypedDataSet;
using Syravex.VideoSolutions.VirtualMatrix.Services.Common;
using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.VideoSolutions.ControlCenter.DataAccesslayer;

using Syravex.VideoSolutions.ControlCenter.Core.Tasks;

namespace Syravex.VideoSolutions.ControlCenter.Core
{
	/// <summary>
	/// Summary description for EquipmentController.
	/// </summary>
	public class EquipmentController
	{
		private const int REFRESH_NEW_EQUIPMENT_TIMER_TIMEOUT = 30000;
		
		public class StateChangedEventArgs : EventArgs
		{
			public ControllerStates state;

			/// <summary>
			/// Creates an instance of the <see cref="StateChangedEventArgs"/>.
			/// </summary>
			/// <param name="state">The state of the controller after the change.</param>
			public StateChangedEventArgs(ControllerStates state)
			{
				this.state = state;
			}
		}


		public delegate void StateChangedEventHandler(object sender, StateChangedEventArgs e);
		
		public event StateChangedEventHandler StateChanged;

		public enum ControllerStates
		{
			NewEquipment = 0,
			Equipment = 1
		}

		/// <summary>
		/// Returns a reference to the one static instance.
		/// </summary>
		public static EquipmentController Instance
		{
			get { return m_controller; }
		}

		private EquipmentController()
		{
			// m_controller is created by a static initializer, so this subscription is made when
			// the class is first used and lasts for the process lifetime.
			BusinessServicesSubscriber.Instance.DeviceStatusChangedEvent+=new BusinessServicesSubscriber.DeviceStatusChangedEventHandler(this.DeviceStatusChangedEventHandler);
		}

		private void DeviceStatusChangedEventHandler(string serviceId, string friendlyName, string state)
		{
			// Only an empty list is rebuilt, so later status changes leave a loaded list alone; a
			// null or empty result from the data layer keeps it empty, and the next status change
			// tries again.
			if(m_configuredEquipmentList.Count==0) GetConfiguredUnitGuidList();
		}

		public EquipmentGroupsDS EquipmentGroup
		{
			get { return m_equipmentGroupDS; }
			set 
			{
				// No StateChanged event is raised for group changes.
				m_equipmentGroupDS = value;
			}
		}

		public DataObject [] Equipment
		{
			get { return m_equipment; }
			set {
				m_equipment = value; 
				FireStateChangedEvent(ControllerStates.Equipment);	
			}
		}



		public void FetchEquipments()
		{
			FetchEquipmentsTask.DoTask();
		}

		/// <summary>
		/// Raises the <see cref="StateChanged"/> event.
		/// </summary>
		public void FireStateChangedEvent(ControllerStates state)
		{
			// The local copy means a handler removed on another thread after this line still gets
			// this notification, and the null check cannot race the last unsubscribe.
			StateChangedEventHandler tmpDelegate = StateChanged;

			// Safe thread firing of event.
			if (tmpDelegate != null)
			{
				StateChangedEventArgs eventArgs = new StateChangedEventArgs(state);

				try
				{
					// Exceptions from handlers are swallowed without logging, and later handlers
					// in the list do not run. Each handler runs on the thread of its own target.
					foreach (StateChangedEventHandler handler in tmpDelegate.GetInvocationList())
					{
						ISynchronizeInvoke target = handler.Target as ISynchronizeInvoke;
						// Invoke is synchronous, so the loop waits until the target's thread has
						// run the handler.
						if (target != null && target.InvokeRequired == true)
							target.Invoke(handler, new object[] {this, eventArgs});
						else
							handler(this, eventArgs);
					}
				}
				catch (Exception)
				{}
			}
		}

		public ArrayList GetConfiguredUnitGuidList()
		{
			ArrayList retObject;

			// Clear and refill run under SyncRoot; the returned clone is a separate ArrayList, so
			// callers can enumerate it while the shared list is rebuilt.
			lock (m_configuredEquipmentList.SyncRoot)  
			{
				m_configuredEquipmentList.Clear();
				List<DeviceBusinessObject>  deviceList = VulcanSdkDalManager.Instance.GetEquipmentList();
				if(deviceList!=null)
				{
					foreach(DeviceBusinessObject device in deviceList)
					{
                        // Stored uppercased, e.g. "ab12" becomes "AB12", so an exact lookup in
                        // this list needs an uppercased key.
                        m_configuredEquipmentList.Add(device.DeviceGUID.ToUpper());
					}
				}
				deviceList = null;
				retObject = (ArrayList) m_configuredEquipmentList.Clone();
			}
			return retObject;
		}

		private ArrayList m_configuredEquipmentList = new ArrayList();
		private static  EquipmentController m_controller = new EquipmentController();

		private DataObject [] m_equipment;
		private EquipmentGroupsDS m_equipmentGroupDS;

		
	}
}
