using System;
using System.Collections.Generic;
using Syravex.VideoSolutions.Enterprise.Services.Common;

namespace Syravex.VideoSolutions.Business.Services.Common
{
    /// <summary>One change of the system setup: the object it is on, and the action of the setup wizard it comes from.</summary>
    [Serializable]
    public abstract class SystemSetupInformation
    {
        /// <summary>A change on the object &lt;paramref name="serviceId"/&gt; (database key &lt;paramref name="dbKey"/&gt;, -1 for none).</summary>
        public SystemSetupInformation(string name, string serviceId, long dbKey, long actionId, string actionType) { Name = name; ServiceID = serviceId; DBKey = dbKey; ActionID = actionId; ActionType = actionType; }

        /// <summary>The object's name.</summary>
        public string Name { get; set; }

        /// <summary>The object's service ID (or its parent group's ID, for group actions).</summary>
        public string ServiceID { get; set; }

        /// <summary>The object's database key (-1 for none).</summary>
        public long DBKey { get; set; }

        /// <summary>The wizard action the change comes from.</summary>
        public long ActionID { get; set; }

        /// <summary>The kind of change (AddObject, RemoveObject, RenameObject, MoveObject, AddGroup...).</summary>
        public string ActionType { get; set; }

        /// <summary>The device the object belongs to.</summary>
        public string DeviceId { get; set; }

        /// <summary>The index of the device's video input or output the object stands for.</summary>
        public int VideoIndex { get; set; }
    }

    /// <summary>A change of a camera (or a camera group), and the recorders it records on.</summary>
    [Serializable]
    public class CameraInformation : SystemSetupInformation
    {
        /// <summary>A change of the camera or camera group.</summary>
        public CameraInformation(string name, string serviceId, int recorderId, long dbKey, long actionId, string actionType) : base(name, serviceId, dbKey, actionId, actionType) { RecorderID = recorderId; Recorder2ID = -1; }

        /// <summary>A change of the camera of the device's video input.</summary>
        public CameraInformation(string name, string serviceId, int recorderId, long dbKey, long actionId, string actionType, string deviceId, int videoIndex) : this(name, serviceId, recorderId, dbKey, actionId, actionType) { DeviceId = deviceId; VideoIndex = videoIndex; }

        /// <summary>A change of the camera of the device's video input, recorded on two recorders.</summary>
        public CameraInformation(string name, string serviceId, int recorderId, int recorder2Id, long dbKey, long actionId, string actionType, string deviceId, int videoIndex) : this(name, serviceId, recorderId, dbKey, actionId, actionType, deviceId, videoIndex) { Recorder2ID = recorder2Id; }

        /// <summary>The recorder.</summary>
        public int RecorderID { get; set; }

        /// <summary>The second recorder of a dual recording (-1 for none).</summary>
        public int Recorder2ID { get; set; }
    }

    /// <summary>A change of a monitor (or a monitor group).</summary>
    [Serializable]
    public class MonitorInformation : SystemSetupInformation
    {
        /// <summary>A change of the monitor or monitor group.</summary>
        public MonitorInformation(string name, string serviceId, long dbKey, long actionId, string actionType) : base(name, serviceId, dbKey, actionId, actionType) { ScreenId = -1; }

        /// <summary>A change of the monitor of the device's video output.</summary>
        public MonitorInformation(string name, string serviceId, long dbKey, long actionId, string actionType, string deviceId, int videoIndex) : this(name, serviceId, dbKey, actionId, actionType) { DeviceId = deviceId; VideoIndex = videoIndex; }

        /// <summary>A change of the monitor shown on a screen.</summary>
        public MonitorInformation(string name, string serviceId, long dbKey, long actionId, string actionType, string deviceId, int videoIndex, string logicalId, long screenId) : this(name, serviceId, dbKey, actionId, actionType, deviceId, videoIndex) { LogicalID = logicalId; ScreenId = screenId; }

        /// <summary>A change of the monitor shown at a position of a screen.</summary>
        public MonitorInformation(string name, string serviceId, long dbKey, long actionId, string actionType, string deviceId, int videoIndex, string logicalId, long screenId, int screenPosition) : this(name, serviceId, dbKey, actionId, actionType, deviceId, videoIndex, logicalId, screenId) { ScreenPosition = screenPosition; }

        /// <summary>The monitor's logical (service) ID.</summary>
        public string LogicalID { get; set; }

        /// <summary>The screen it is shown on (-1 for none).</summary>
        public long ScreenId { get; set; }

        /// <summary>Its position on the screen.</summary>
        public int ScreenPosition { get; set; }
    }

    /// <summary>A change of a screen (a view of a decoder's output).</summary>
    [Serializable]
    public class ScreenInformation : SystemSetupInformation
    {
        /// <summary>A change of the screen.</summary>
        public ScreenInformation(string name, string serviceId, long dbKey, long actionId, string actionType, string deviceId, int videoIndex) : base(name, serviceId, dbKey, actionId, actionType) { DeviceId = deviceId; VideoIndex = videoIndex; }
    }

    /// <summary>A change of a device (or a device group), and the recorder its cameras go to.</summary>
    [Serializable]
    public class DeviceInformationSlim : SystemSetupInformation
    {
        /// <summary>A change of the device group.</summary>
        public DeviceInformationSlim(string name, string serviceId, long dbKey, long actionId, string actionType) : base(name, serviceId, dbKey, actionId, actionType) { }

        /// <summary>A change of the device.</summary>
        public DeviceInformationSlim(string name, string serviceId, long dbKey, long actionId, string actionType, DeviceMetaDataSlim metaData) : this(name, serviceId, dbKey, actionId, actionType, metaData, null) { }

        /// <summary>A device change with the device's discovery data and the recorder its cameras record on first.</summary>
        public DeviceInformationSlim(string name, string serviceId, long dbKey, long actionId, string actionType, DeviceMetaDataSlim metaData, string primaryRecorder) : base(name, serviceId, dbKey, actionId, actionType) { MetaData = metaData; PrimaryRecorder = primaryRecorder; }

        /// <summary>What the discovery knows of the device.</summary>
        public DeviceMetaDataSlim MetaData { get; set; }

        /// <summary>The recorder most of its cameras record on.</summary>
        public string PrimaryRecorder { get; set; }
    }

    /// <summary>A recorder assigned to (or taken from) an ESM.</summary>
    [Serializable]
    public class EsmInformation
    {
        /// <summary>The recorder &lt;paramref name="recorderId"/&gt; of the ESM &lt;paramref name="esmId"/&gt;.</summary>
        public EsmInformation(string name, int esmId, int recorderId) { Name = name; EsmId = esmId; RecorderId = recorderId; }

        /// <summary>The ESM's name.</summary>
        public string Name { get; set; }

        /// <summary>The ESM.</summary>
        public int EsmId { get; set; }

        /// <summary>The recorder.</summary>
        public int RecorderId { get; set; }
    }

    /// <summary>A recorder.</summary>
    [Serializable]
    public class RecorderInformation
    {
        /// <summary>The recorder &lt;paramref name="id"/&gt;.</summary>
        public RecorderInformation(string name, int id) { Name = name; Id = id; }

        /// <summary>The recorder's name.</summary>
        public string Name { get; set; }

        /// <summary>The recorder's ID.</summary>
        public int Id { get; set; }
    }

    /// <summary>Two recorders joined in (or split from) a dual recording group.</summary>
    [Serializable]
    public class RecorderGroupInformation
    {
        /// <summary>The group of the two recorders.</summary>
        public RecorderGroupInformation(int? groupId, int recorderId1, string recorderName1, int recorderId2, string recorderName2, long actionId, string actionType) { GroupId = groupId; RecorderId1 = recorderId1; RecorderName1 = recorderName1; RecorderId2 = recorderId2; RecorderName2 = recorderName2; ActionID = actionId; ActionType = actionType; }

        /// <summary>The group (null until made).</summary>
        public int? GroupId { get; set; }

        /// <summary>The first recorder.</summary>
        public int RecorderId1 { get; set; }

        /// <summary>The first recorder's name.</summary>
        public string RecorderName1 { get; set; }

        /// <summary>The second recorder.</summary>
        public int RecorderId2 { get; set; }

        /// <summary>The second recorder's name.</summary>
        public string RecorderName2 { get; set; }

        /// <summary>The wizard action.</summary>
        public long ActionID { get; set; }

        /// <summary>CombineObject or SplitObject.</summary>
        public string ActionType { get; set; }
    }
}
