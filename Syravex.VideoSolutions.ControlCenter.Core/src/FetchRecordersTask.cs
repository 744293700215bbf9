/*
 * Loads the recorder list and the equipment-group data set and hands both to the recorder
 * controller. StartTask wraps the two values in one Hashtable and stores it in the shared map
 * under a private key. EndTask reads them back and assigns them to RecorderController.Instance
 * only when no exception was passed. It then stops the timing that StartTask began, so StartTask
 * must run first on the same map.
 */
using System;
using System.Collections;
using Syravex.VideoSolutions.Services.Common.Diagnostics.Logging;
using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.VideoSolutions.ControlCenter.DataAccesslayer;
using Syravex.Video.Data.TypedDataSet;
using Syravex.Video.Data.DataAccessInterfaces;

namespace Syravex.VideoSolutions.ControlCenter.Core
{
	public class FetchRecordersTask : Task
	{
		private PerfWrapper m_perfWrapper;
		private Diagnostics.Logging.IExtendedLog m_logger = Diagnostics.Logging.GlobalLogManager.GetClassLogger();

		public FetchRecordersTask()
		{
			// Created once per instance, so every run of this task instance reuses the same timing
			// wrapper.
			m_perfWrapper = new PerfWrapper(m_logger);
		}
		public override void StartTask(ref Hashtable map)
		{
			m_perfWrapper.Start("Fetch Recorders Task");
			
			IService businessLogicService = (IService)ServiceFactory.GetService(typeof(IService), "BusinessLogicService", NextivaSDKConnector.NextivaSite);
			object recorders = ServicesManager.GetInstance().GetRecorderList();
			object equipmentds = GetDataSetForEquipments();
            Hashtable recordersMap = new Hashtable();
            recordersMap.Add("recorders", recorders);
            recordersMap.Add("equipmentds", equipmentds);
			// Hashtable.Add throws if the key is already present, so the map must not yet hold
			// Keys.Recorders.
			map.Add(Keys.Recorders, recordersMap);
		}
		public override void EndTask(ref Hashtable map, Exception e)
		{
			if(e == null)
			{
                Hashtable recordersMap = (Hashtable)map[Keys.Recorders];
                RecorderController.Instance.EquipmentGroup = (EquipmentGroupsDS)recordersMap["equipmentds"];
				RecorderController.Instance.Recorders = (RecordersDS)recordersMap["recorders"];
			}
			m_perfWrapper.Stop();
		}

		/// <summary>
		/// A key of this private enum type never equals a key of any other enum type in the same
		/// Hashtable, even when the underlying numbers match.
		/// </summary>
		private enum Keys
		{
			Recorders,

		}

		private EquipmentGroupsDS GetDataSetForEquipments()
		{
			return VulcanSdkDalManager.Instance.GetEquipmentGroups();
		}
	}
}
