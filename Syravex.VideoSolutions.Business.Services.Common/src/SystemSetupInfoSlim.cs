using System;
using System.Collections.Generic;
using System.Linq;

namespace Syravex.VideoSolutions.Business.Services.Common
{
    /// <summary>
    /// The changes of the system setup the control center's setup wizard sends to the business
    /// logic in one go: devices, screens, cameras and monitors added, removed, renamed, moved and
    /// (un)grouped, recorder groups, locations and failover, ESM assignments, and the cameras each
    /// device brings.
    /// </summary>
    [Serializable]
    public class SystemSetupInfoSlim
    {
        /// <summary>The views of the setup the summary is shown by.</summary>
        public enum SummaryCategoryKeysEnum
        {
            /// <summary>The devices and their screens.</summary>
            PhysicalView,
            /// <summary>The cameras and monitors.</summary>
            LogicalView,
            /// <summary>The recorders, their groups and locations.</summary>
            RecorderView,
            /// <summary>The ESMs and their recorders.</summary>
            EsmView,
        }

        /// <summary>The sections of the summary: one kind of change each.</summary>
        public enum SummarySectionKeysEnum
        {
            /// <summary>The physical view changed.</summary>
            DevicesPhysicalModify,
            /// <summary>Only device groups changed.</summary>
            DevicesGroupsOnlyModify,
            /// <summary>Devices added.</summary>
            DevicesAddNew,
            /// <summary>Devices added to groups.</summary>
            DevicesAddToGroups,
            /// <summary>Devices taken from groups.</summary>
            DevicesRemoveFromGroups,
            /// <summary>Devices removed.</summary>
            DevicesRemoveExisting,
            /// <summary>Devices renamed or moved.</summary>
            DevicesModify,
            /// <summary>Screens added.</summary>
            ScreensAddNew,
            /// <summary>Screens removed.</summary>
            ScreensRemoveExisting,
            /// <summary>Screens renamed.</summary>
            ScreensModify,
            /// <summary>The logical view changed.</summary>
            FunctionalDevicesModify,
            /// <summary>Only camera groups changed.</summary>
            CamerasGroupsOnlyModify,
            /// <summary>Cameras added.</summary>
            CamerasAddNew,
            /// <summary>Cameras added to groups.</summary>
            CamerasAddToGroups,
            /// <summary>Cameras taken from groups.</summary>
            CamerasRemoveFromGroups,
            /// <summary>Cameras removed.</summary>
            CamerasRemoveExisting,
            /// <summary>Cameras or monitors renamed or moved.</summary>
            CamerasModify,
            /// <summary>Only monitor groups changed.</summary>
            MonitorsGroupsOnlyModify,
            /// <summary>Monitors added.</summary>
            MonitorsAddNew,
            /// <summary>Monitors added to groups.</summary>
            MonitorsAddToGroups,
            /// <summary>Monitors taken from groups.</summary>
            MonitorsRemoveFromGroups,
            /// <summary>Monitors removed.</summary>
            MonitorsRemoveExisting,
            /// <summary>Recorders changed (failover).</summary>
            RecordersModify,
            /// <summary>Cameras moved to other recorders.</summary>
            RecordersNumCamerasToReassign,
            /// <summary>Recorder groups made.</summary>
            RecordersCreateGroups,
            /// <summary>Recorder groups split.</summary>
            RecordersSplitGroups,
            /// <summary>Locations added.</summary>
            RecordersAddNewLocations,
            /// <summary>Locations removed.</summary>
            RecordersRemoveExistingLocations,
            /// <summary>Locations changed.</summary>
            RecordersUpdateLocations,
            /// <summary>Recorders given to ESMs.</summary>
            EsmAddNewRecorders,
            /// <summary>Recorders taken from ESMs.</summary>
            EsmRemoveExistingRecorders,
            /// <summary>Recorders moved between ESMs.</summary>
            EsmModifyRecorderAssociations,
        }

        private readonly Dictionary<string, List<CameraInformation>> m_ownCamerasPerDevice = new Dictionary<string, List<CameraInformation>>();
        private readonly Dictionary<string, List<CameraInformation>> m_otherCamerasPerDevice = new Dictionary<string, List<CameraInformation>>();

        /// <summary>Devices to add.</summary>
        public List<DeviceInformationSlim> DevicesToAddList { get; } = new List<DeviceInformationSlim>();
        /// <summary>Devices to remove.</summary>
        public List<DeviceInformationSlim> DevicesToRemoveList { get; } = new List<DeviceInformationSlim>();
        /// <summary>Devices to rename.</summary>
        public List<DeviceInformationSlim> DevicesToRenameList { get; } = new List<DeviceInformationSlim>();
        /// <summary>Devices to move to another group.</summary>
        public List<DeviceInformationSlim> DevicesToMoveList { get; } = new List<DeviceInformationSlim>();
        /// <summary>Devices to add to groups.</summary>
        public List<DeviceInformationSlim> DevicesToAddToGroupList { get; } = new List<DeviceInformationSlim>();
        /// <summary>Devices to take from groups.</summary>
        public List<DeviceInformationSlim> DevicesToRemoveFromGroupList { get; } = new List<DeviceInformationSlim>();
        /// <summary>Device groups to add.</summary>
        public List<DeviceInformationSlim> DevicesGroupsToAddList { get; } = new List<DeviceInformationSlim>();
        /// <summary>Device groups to remove.</summary>
        public List<DeviceInformationSlim> DevicesGroupsToRemoveList { get; } = new List<DeviceInformationSlim>();
        /// <summary>Device groups to rename.</summary>
        public List<DeviceInformationSlim> DevicesGroupsToRenameList { get; } = new List<DeviceInformationSlim>();
        /// <summary>Screens to add.</summary>
        public List<ScreenInformation> ScreensToAddList { get; } = new List<ScreenInformation>();
        /// <summary>Screens to remove.</summary>
        public List<ScreenInformation> ScreensToRemoveList { get; } = new List<ScreenInformation>();
        /// <summary>Screens to rename.</summary>
        public List<ScreenInformation> ScreensToRenameList { get; } = new List<ScreenInformation>();
        /// <summary>Cameras to add.</summary>
        public List<CameraInformation> CamerasToAddList { get; } = new List<CameraInformation>();
        /// <summary>Cameras to remove.</summary>
        public List<CameraInformation> CamerasToRemoveList { get; } = new List<CameraInformation>();
        /// <summary>Cameras to rename.</summary>
        public List<CameraInformation> CamerasToRenameList { get; } = new List<CameraInformation>();
        /// <summary>Cameras to move to another group.</summary>
        public List<CameraInformation> CamerasToMoveList { get; } = new List<CameraInformation>();
        /// <summary>Cameras to add to groups.</summary>
        public List<CameraInformation> CamerasToAddToGroupList { get; } = new List<CameraInformation>();
        /// <summary>Cameras to take from groups.</summary>
        public List<CameraInformation> CamerasToRemoveFromGroupList { get; } = new List<CameraInformation>();
        /// <summary>Camera groups to add.</summary>
        public List<CameraInformation> CamerasGroupsToAddList { get; } = new List<CameraInformation>();
        /// <summary>Camera groups to remove.</summary>
        public List<CameraInformation> CamerasGroupsToRemoveList { get; } = new List<CameraInformation>();
        /// <summary>Camera groups to rename.</summary>
        public List<CameraInformation> CamerasGroupsToRenameList { get; } = new List<CameraInformation>();
        /// <summary>Monitors to add.</summary>
        public List<MonitorInformation> MonitorsToAddList { get; } = new List<MonitorInformation>();
        /// <summary>Monitors to remove.</summary>
        public List<MonitorInformation> MonitorsToRemoveList { get; } = new List<MonitorInformation>();
        /// <summary>Monitors to rename.</summary>
        public List<MonitorInformation> MonitorsToRenameList { get; } = new List<MonitorInformation>();
        /// <summary>Monitors to move to another group.</summary>
        public List<MonitorInformation> MonitorsToMoveList { get; } = new List<MonitorInformation>();
        /// <summary>Monitors to add to groups.</summary>
        public List<MonitorInformation> MonitorsToAddToGroupList { get; } = new List<MonitorInformation>();
        /// <summary>Monitors to take from groups.</summary>
        public List<MonitorInformation> MonitorsToRemoveFromGroupList { get; } = new List<MonitorInformation>();
        /// <summary>Monitor groups to add.</summary>
        public List<MonitorInformation> MonitorsGroupsToAddList { get; } = new List<MonitorInformation>();
        /// <summary>Monitor groups to remove.</summary>
        public List<MonitorInformation> MonitorsGroupsToRemoveList { get; } = new List<MonitorInformation>();
        /// <summary>Monitor groups to rename.</summary>
        public List<MonitorInformation> MonitorsGroupsToRenameList { get; } = new List<MonitorInformation>();
        /// <summary>Cameras to record on other recorders.</summary>
        public List<CameraInformation> RecorderCamerasToReassignList { get; } = new List<CameraInformation>();
        /// <summary>Dual recording groups to make.</summary>
        public List<RecorderGroupInformation> RecorderCreateRecorderGroupList { get; } = new List<RecorderGroupInformation>();
        /// <summary>Dual recording groups to split.</summary>
        public List<RecorderGroupInformation> RecorderRemoveRecorderGroupList { get; } = new List<RecorderGroupInformation>();
        /// <summary>Recorders whose failover changed.</summary>
        public List<RecorderInformation> RecorderFailoverList { get; } = new List<RecorderInformation>();
        /// <summary>Recorder locations to add.</summary>
        public List<RecorderLocationInfo> RecorderViewLocationsToAddList { get; } = new List<RecorderLocationInfo>();
        /// <summary>Recorder locations to remove.</summary>
        public List<RecorderLocationInfo> RecorderViewLocationsToRemoveList { get; } = new List<RecorderLocationInfo>();
        /// <summary>Recorder locations to change.</summary>
        public List<RecorderLocationInfo> RecorderViewLocationsToUpdateList { get; } = new List<RecorderLocationInfo>();
        /// <summary>Recorders to give to ESMs.</summary>
        public List<EsmInformation> EsmRecorderAssignmentsToAddList { get; } = new List<EsmInformation>();
        /// <summary>Recorders to take from ESMs.</summary>
        public List<EsmInformation> EsmRecorderAssignmentsToRemoveList { get; } = new List<EsmInformation>();
        /// <summary>Recorders to move between ESMs.</summary>
        public List<EsmInformation> EsmRecorderAssignmentsToMoveList { get; } = new List<EsmInformation>();

        /// <summary>True when the video analytics (Intelliview) are installed.</summary>
        public bool IntelliviewInstalled { get; set; }

        /// <summary>
        /// Counts a camera added on the device <paramref name="deviceId"/>: the system's own
        /// devices (<paramref name="isOwnDevice"/>) and other makers' are counted apart.
        /// </summary>
        public void AddCameraToCount(string deviceId, bool isOwnDevice, CameraInformation cameraInfo)
        {
            Dictionary<string, List<CameraInformation>> counts = isOwnDevice ? m_ownCamerasPerDevice : m_otherCamerasPerDevice;
            string key = deviceId ?? string.Empty;
            List<CameraInformation> cameras;
            if (!counts.TryGetValue(key, out cameras))
            {
                counts[key] = cameras = new List<CameraInformation>();
            }
            cameras.Add(cameraInfo);
        }

        /// <summary>The cameras added on the system's own devices.</summary>
        public int OwnDeviceCameraCount
        {
            get { return m_ownCamerasPerDevice.Values.Sum(c => c.Count); }
        }

        /// <summary>The cameras added on other makers' devices.</summary>
        public int OtherDeviceCameraCount
        {
            get { return m_otherCamerasPerDevice.Values.Sum(c => c.Count); }
        }

        /// <summary>
        /// The changes by view, each section with its count and the names of the objects
        /// changed; a view with no change is left out.
        /// </summary>
        public Dictionary<SummaryCategoryKeysEnum, List<KeyValuePair<SummarySectionKeysEnum, string[]>>> GetSummary()
        {
            Dictionary<SummaryCategoryKeysEnum, List<KeyValuePair<SummarySectionKeysEnum, string[]>>> summary = new Dictionary<SummaryCategoryKeysEnum, List<KeyValuePair<SummarySectionKeysEnum, string[]>>>();

            Add(summary, SummaryCategoryKeysEnum.PhysicalView, SummarySectionKeysEnum.DevicesAddNew, Names(DevicesToAddList));
            Add(summary, SummaryCategoryKeysEnum.PhysicalView, SummarySectionKeysEnum.DevicesRemoveExisting, Names(DevicesToRemoveList));
            Add(summary, SummaryCategoryKeysEnum.PhysicalView, SummarySectionKeysEnum.DevicesModify, Names(DevicesToRenameList.Concat(DevicesToMoveList)));
            Add(summary, SummaryCategoryKeysEnum.PhysicalView, SummarySectionKeysEnum.DevicesAddToGroups, Names(DevicesToAddToGroupList));
            Add(summary, SummaryCategoryKeysEnum.PhysicalView, SummarySectionKeysEnum.DevicesRemoveFromGroups, Names(DevicesToRemoveFromGroupList));
            Add(summary, SummaryCategoryKeysEnum.PhysicalView, SummarySectionKeysEnum.DevicesGroupsOnlyModify, Names(DevicesGroupsToAddList.Concat(DevicesGroupsToRemoveList).Concat(DevicesGroupsToRenameList)));
            Add(summary, SummaryCategoryKeysEnum.PhysicalView, SummarySectionKeysEnum.ScreensAddNew, Names(ScreensToAddList));
            Add(summary, SummaryCategoryKeysEnum.PhysicalView, SummarySectionKeysEnum.ScreensRemoveExisting, Names(ScreensToRemoveList));
            Add(summary, SummaryCategoryKeysEnum.PhysicalView, SummarySectionKeysEnum.ScreensModify, Names(ScreensToRenameList));

            Add(summary, SummaryCategoryKeysEnum.LogicalView, SummarySectionKeysEnum.CamerasAddNew, Names(CamerasToAddList));
            Add(summary, SummaryCategoryKeysEnum.LogicalView, SummarySectionKeysEnum.CamerasRemoveExisting, Names(CamerasToRemoveList));
            Add(summary, SummaryCategoryKeysEnum.LogicalView, SummarySectionKeysEnum.CamerasModify, Names(CamerasToRenameList.Concat(CamerasToMoveList).Cast<SystemSetupInformation>().Concat(MonitorsToRenameList).Concat(MonitorsToMoveList)));
            Add(summary, SummaryCategoryKeysEnum.LogicalView, SummarySectionKeysEnum.CamerasAddToGroups, Names(CamerasToAddToGroupList));
            Add(summary, SummaryCategoryKeysEnum.LogicalView, SummarySectionKeysEnum.CamerasRemoveFromGroups, Names(CamerasToRemoveFromGroupList));
            Add(summary, SummaryCategoryKeysEnum.LogicalView, SummarySectionKeysEnum.CamerasGroupsOnlyModify, Names(CamerasGroupsToAddList.Concat(CamerasGroupsToRemoveList).Concat(CamerasGroupsToRenameList)));
            Add(summary, SummaryCategoryKeysEnum.LogicalView, SummarySectionKeysEnum.MonitorsAddNew, Names(MonitorsToAddList));
            Add(summary, SummaryCategoryKeysEnum.LogicalView, SummarySectionKeysEnum.MonitorsRemoveExisting, Names(MonitorsToRemoveList));
            Add(summary, SummaryCategoryKeysEnum.LogicalView, SummarySectionKeysEnum.MonitorsAddToGroups, Names(MonitorsToAddToGroupList));
            Add(summary, SummaryCategoryKeysEnum.LogicalView, SummarySectionKeysEnum.MonitorsRemoveFromGroups, Names(MonitorsToRemoveFromGroupList));
            Add(summary, SummaryCategoryKeysEnum.LogicalView, SummarySectionKeysEnum.MonitorsGroupsOnlyModify, Names(MonitorsGroupsToAddList.Concat(MonitorsGroupsToRemoveList).Concat(MonitorsGroupsToRenameList)));

            Add(summary, SummaryCategoryKeysEnum.RecorderView, SummarySectionKeysEnum.RecordersModify, RecorderFailoverList.Select(r => r.Name).ToArray());
            Add(summary, SummaryCategoryKeysEnum.RecorderView, SummarySectionKeysEnum.RecordersNumCamerasToReassign, Names(RecorderCamerasToReassignList));
            Add(summary, SummaryCategoryKeysEnum.RecorderView, SummarySectionKeysEnum.RecordersCreateGroups, RecorderCreateRecorderGroupList.Select(g => g.RecorderName1 + " + " + g.RecorderName2).ToArray());
            Add(summary, SummaryCategoryKeysEnum.RecorderView, SummarySectionKeysEnum.RecordersSplitGroups, RecorderRemoveRecorderGroupList.Select(g => g.RecorderName1 + " + " + g.RecorderName2).ToArray());
            Add(summary, SummaryCategoryKeysEnum.RecorderView, SummarySectionKeysEnum.RecordersAddNewLocations, RecorderViewLocationsToAddList.Select(l => l.LocationName).ToArray());
            Add(summary, SummaryCategoryKeysEnum.RecorderView, SummarySectionKeysEnum.RecordersRemoveExistingLocations, RecorderViewLocationsToRemoveList.Select(l => l.LocationName).ToArray());
            Add(summary, SummaryCategoryKeysEnum.RecorderView, SummarySectionKeysEnum.RecordersUpdateLocations, RecorderViewLocationsToUpdateList.Select(l => l.LocationName).ToArray());

            Add(summary, SummaryCategoryKeysEnum.EsmView, SummarySectionKeysEnum.EsmAddNewRecorders, EsmRecorderAssignmentsToAddList.Select(e => e.RecorderId.ToString()).ToArray());
            Add(summary, SummaryCategoryKeysEnum.EsmView, SummarySectionKeysEnum.EsmRemoveExistingRecorders, EsmRecorderAssignmentsToRemoveList.Select(e => e.RecorderId.ToString()).ToArray());
            Add(summary, SummaryCategoryKeysEnum.EsmView, SummarySectionKeysEnum.EsmModifyRecorderAssociations, EsmRecorderAssignmentsToMoveList.Select(e => e.RecorderId.ToString()).ToArray());
            return summary;
        }

        private static string[] Names(IEnumerable<SystemSetupInformation> changes)
        {
            return changes.Select(c => c.Name).ToArray();
        }

        /// <summary>
        /// Adds the section with the number of objects changed and their names, when there is one.
        /// </summary>
        private static void Add(Dictionary<SummaryCategoryKeysEnum, List<KeyValuePair<SummarySectionKeysEnum, string[]>>> summary,
            SummaryCategoryKeysEnum category, SummarySectionKeysEnum section, string[] names)
        {
            if (names.Length == 0)
            {
                return;
            }
            List<KeyValuePair<SummarySectionKeysEnum, string[]>> sections;
            if (!summary.TryGetValue(category, out sections))
            {
                summary[category] = sections = new List<KeyValuePair<SummarySectionKeysEnum, string[]>>();
            }
            sections.Add(new KeyValuePair<SummarySectionKeysEnum, string[]>(section, new[] { names.Length.ToString(), string.Join(", ", names) }));
        }
    }
}
