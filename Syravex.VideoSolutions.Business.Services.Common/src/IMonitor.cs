/*
 * Declares the contract for querying, editing and deleting monitors and monitor groups, and also
 * for audio outputs, the monitors' OSD configuration and alarm monitor groups. Monitors are
 * addressed by string guid, and groups and devices by long ids. Most results come back loosely
 * typed, as a PropertyBag, DataObject arrays or object arrays.
 */
using System.Collections.Generic;
using Syravex.Video.Data;
using Syravex.VideoSolutions.Collections;


namespace Syravex.VideoSolutions.Business.Services.Common
{
	public interface IMonitor
	{		
        PropertyBag GetMonitor(string guid, object[] keys);
        PropertyBag GetMonitors(StringList ids, object[] keys);
        List<MonitorInfoSlim> GetAllMonitorsInfoSlim();
        /// <summary>
        /// Returns a non-generic Hashtable, so callers must cast both keys and values themselves.
        /// </summary>
        System.Collections.Hashtable GetMonitorIdsWithGroup();
		DataObject[] GetAllMonitorGroups();
        PropertyBag UpdateMonitor(PropertyBag monitorProps, object[] keys);
		object[] UpdateMonitors(object[] monitors, object[] keys);
        /// <summary>
        /// Failure is reported both by a false result and through errorList, which every
        /// implementation must assign because it is an out parameter.
        /// </summary>
        bool SetMonitor(string guid, PropertyBag bag, out StringList errorList);
        bool AddMonitorToGroup(long groupId, long deviceId);
        bool RemoveMonitorFromGroup(long groupId, long deviceId);
        bool RenameMonitor(long deviceId, string deviceName);
        long AddMonitorGroup(long parentNodeId, string nodeName);
		bool MoveMonitorGroup(long groupId, long currentParentNodeId, long newParentNodeId);
        void BeginUpdateVMVideoOutputs();
        void EndUpdateVMVideoOutputs();
        void UpdateVMVideoOutputs();
        bool DeleteMonitor(string guid);
		bool DeleteMonitorGroup(long nodeId);
		object[] DeleteMonitors(object[] monitorGuids);
		/// <summary>
		/// Unlike the other group members, this takes the group id as a string and returns an
		/// array.
		/// </summary>
		DataObject[] GetMonitorGroup(string groupID);
		bool RenameMonitorGroup(long nodeId, string nodeName);
		System.Collections.ArrayList GetAudioOutputs();  //return dataobjects
		bool SetAudioOutputAndDecoder(string outputSvcId, PropertyBag bag, out StringList errorList);
        PropertyBag GetMonitorsOSDConfiguration();
        bool SetMonitorsOSDConfiguration(PropertyBag bag);        
        bool SetAlarmMonitorGroups(List<VMAlarmMonitorGroup> alarmMonitorGroups);
        List<VMAlarmMonitorGroup> GetAlarmMonitorGroups();
        List<VMAlarmMonitorGroup> CreateNewAlarmMonitorGroups(List<VMAlarmMonitorGroup> newAlarmMonitorGroups);
    }
}
