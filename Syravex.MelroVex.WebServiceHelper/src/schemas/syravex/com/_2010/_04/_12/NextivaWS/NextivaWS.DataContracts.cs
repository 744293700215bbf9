namespace schemas.syravex.com._2010._04._12.NextivaWS {
    using System.Runtime.Serialization;

    /// <summary>
    /// The output relay states data contract.
    /// </summary>
    [DataContractAttribute(Name="OutputRelayStates", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public enum OutputRelayStates : int {
        
        /// <summary>Unknown.</summary>
        [EnumMemberAttribute()]
        Unknown = 0,
        
        /// <summary>Off.</summary>
        [EnumMemberAttribute()]
        Off = 1,
        
        /// <summary>On.</summary>
        [EnumMemberAttribute()]
        On = 2,
    }
    
    /// <summary>
    /// The ptz feature data contract.
    /// </summary>
    [DataContractAttribute(Name="PtzFeature", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public enum PtzFeature : int {
    }
    
    /// <summary>
    /// The ptz feature modes data contract.
    /// </summary>
    [DataContractAttribute(Name="PtzFeatureModes", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public enum PtzFeatureModes : int {
    }
    
    /// <summary>
    /// The alarm acknowledge info data contract.
    /// </summary>
    [DataContractAttribute(Name="AlarmAcknowledgeInfo", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class AlarmAcknowledgeInfo {
    }
    
    /// <summary>
    /// The alarm acknowledged event args data contract.
    /// </summary>
    [DataContractAttribute(Name="AlarmAcknowledgedEventArgs", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class AlarmAcknowledgedEventArgs {
    }
    
    /// <summary>
    /// The alarm attachment ID data contract.
    /// </summary>
    [DataContractAttribute(Name="AlarmAttachmentID", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class AlarmAttachmentID : ObjectID {
    }
    
    /// <summary>
    /// The alarm basic info data contract.
    /// </summary>
    [DataContractAttribute(Name="AlarmBasicInfo", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    [KnownTypeAttribute(typeof(AlarmInfo))]
    public class AlarmBasicInfo : ObjectID {
    }
    
    /// <summary>
    /// The alarm file attachment data data contract.
    /// </summary>
    [DataContractAttribute(Name="AlarmFileAttachmentData", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class AlarmFileAttachmentData {
    }
    
    /// <summary>
    /// The alarm image attachment data data contract.
    /// </summary>
    [DataContractAttribute(Name="AlarmImageAttachmentData", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class AlarmImageAttachmentData {
    }
    
    /// <summary>
    /// The alarm info data contract.
    /// </summary>
    [DataContractAttribute(Name="AlarmInfo", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class AlarmInfo : AlarmBasicInfo {
    }
    
    /// <summary>
    /// The alarm search filter data contract.
    /// </summary>
    [DataContractAttribute(Name="AlarmSearchFilter", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class AlarmSearchFilter {
    }
    
    /// <summary>
    /// The alarm triggered event args data contract.
    /// </summary>
    [DataContractAttribute(Name="AlarmTriggeredEventArgs", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class AlarmTriggeredEventArgs {
    }
    
    /// <summary>
    /// The alert ID data contract.
    /// </summary>
    [DataContractAttribute(Name="AlertID", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class AlertID : ObjectID {
    }
    
    /// <summary>
    /// The audio analytic event args data contract.
    /// </summary>
    [DataContractAttribute(Name="AudioAnalyticEventArgs", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class AudioAnalyticEventArgs {
    }
    
    /// <summary>
    /// The audit info data contract.
    /// </summary>
    [DataContractAttribute(Name="AuditInfo", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class AuditInfo {
    }
    
    /// <summary>
    /// The audit search filter data contract.
    /// </summary>
    [DataContractAttribute(Name="AuditSearchFilter", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class AuditSearchFilter {
    }
    
    /// <summary>
    /// The basic object ID data contract.
    /// </summary>
    [DataContractAttribute(Name="BasicObjectID", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    [KnownTypeAttribute(typeof(ObjectID))]
    [KnownTypeAttribute(typeof(SiteID))]
    public class BasicObjectID {
        
        /// <summary>
        /// The object's resource ID (for a site, the site's own ID).
        /// </summary>
        [DataMemberAttribute()]
        public string ResourceID { get; set; }
    }
    
    /// <summary>
    /// The bookmark basic info data contract.
    /// </summary>
    [DataContractAttribute(Name="BookmarkBasicInfo", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    [KnownTypeAttribute(typeof(BookmarkInfo))]
    public class BookmarkBasicInfo : BookmarkID {
    }
    
    /// <summary>
    /// The bookmark ID data contract.
    /// </summary>
    [DataContractAttribute(Name="BookmarkID", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    [KnownTypeAttribute(typeof(BookmarkBasicInfo))]
    public class BookmarkID : ObjectID {
    }
    
    /// <summary>
    /// The bookmark info data contract.
    /// </summary>
    [DataContractAttribute(Name="BookmarkInfo", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class BookmarkInfo : BookmarkBasicInfo {
    }
    
    /// <summary>
    /// The bookmark search filter data contract.
    /// </summary>
    [DataContractAttribute(Name="BookmarkSearchFilter", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class BookmarkSearchFilter {
    }
    
    /// <summary>
    /// The camare media platform details data contract.
    /// </summary>
    [DataContractAttribute(Name="CamareMediaPlatformDetails", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class CamareMediaPlatformDetails {
    }
    
    /// <summary>
    /// The camare panamorph details data contract.
    /// </summary>
    [DataContractAttribute(Name="CamarePanamorphDetails", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class CamarePanamorphDetails {
    }
    
    /// <summary>
    /// The camera basic info data contract.
    /// </summary>
    [DataContractAttribute(Name="CameraBasicInfo", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    [KnownTypeAttribute(typeof(CameraInfo))]
    public class CameraBasicInfo : CameraID {
        
        /// <summary>
        /// The camera's name.
        /// </summary>
        [DataMemberAttribute()]
        public string Name { get; set; }
        
        /// <summary>
        /// True when the camera can pan, tilt and zoom.
        /// </summary>
        [DataMemberAttribute()]
        public bool IsPtz { get; set; }
        
        /// <summary>
        /// True when an audio source is associated with the camera.
        /// </summary>
        [DataMemberAttribute()]
        public bool IsAudio { get; set; }
    }
    
    /// <summary>
    /// The camera basic search filter data contract.
    /// </summary>
    [DataContractAttribute(Name="CameraBasicSearchFilter", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class CameraBasicSearchFilter {
        
        /// <summary>
        /// The most cameras to return; 0 or less for all.
        /// </summary>
        [DataMemberAttribute()]
        public int MaximumCount { get; set; }
        
        /// <summary>
        /// The cameras to return (any of them); null or empty for any camera.
        /// </summary>
        [DataMemberAttribute()]
        public System.Collections.Generic.List<CameraID> CameraIDs { get; set; }
        
        /// <summary>
        /// The names to match (any of them); null or empty for any name.
        /// </summary>
        [DataMemberAttribute()]
        public System.Collections.Generic.List<StringSearch> Names { get; set; }
        
        /// <summary>
        /// The sort keys, the first one primary.
        /// </summary>
        [DataMemberAttribute()]
        public System.Collections.Generic.List<SortProperty<CameraBasicSearchProperties>> SortingInfo { get; set; }
    }
    
    /// <summary>
    /// The camera connection state changed event args data contract.
    /// </summary>
    [DataContractAttribute(Name="CameraConnectionStateChangedEventArgs", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class CameraConnectionStateChangedEventArgs {
    }
    
    /// <summary>
    /// The camera group basic info data contract.
    /// </summary>
    [DataContractAttribute(Name="CameraGroupBasicInfo", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    [KnownTypeAttribute(typeof(CameraGroupInfo))]
    public class CameraGroupBasicInfo : ObjectID {
    }
    
    /// <summary>
    /// The camera group info data contract.
    /// </summary>
    [DataContractAttribute(Name="CameraGroupInfo", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class CameraGroupInfo : CameraGroupBasicInfo {
    }
    
    /// <summary>
    /// The camera group search filter data contract.
    /// </summary>
    [DataContractAttribute(Name="CameraGroupSearchFilter", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class CameraGroupSearchFilter {
    }
    
    /// <summary>
    /// The camera ID data contract.
    /// </summary>
    [DataContractAttribute(Name="CameraID", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    [KnownTypeAttribute(typeof(CameraBasicInfo))]
    public class CameraID : ObjectID {
    }
    
    /// <summary>
    /// The camera info data contract.
    /// </summary>
    [DataContractAttribute(Name="CameraInfo", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class CameraInfo : CameraBasicInfo {
        
        /// <summary>
        /// The camera's number in the virtual matrix.
        /// </summary>
        [DataMemberAttribute()]
        public int IntelliStreamCameraNumber { get; set; }
    }
    
    /// <summary>
    /// The camera recording info data contract.
    /// </summary>
    [DataContractAttribute(Name="CameraRecordingInfo", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class CameraRecordingInfo {
    }
    
    /// <summary>
    /// The camera search filter data contract.
    /// </summary>
    [DataContractAttribute(Name="CameraSearchFilter", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class CameraSearchFilter {
    }
    
    /// <summary>
    /// The camera status data contract.
    /// </summary>
    [DataContractAttribute(Name="CameraStatus", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class CameraStatus {
    }
    
    /// <summary>
    /// The camera tampering state changed event args data contract.
    /// </summary>
    [DataContractAttribute(Name="CameraTamperingStateChangedEventArgs", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class CameraTamperingStateChangedEventArgs {
    }
    
    /// <summary>
    /// The custom event info data contract.
    /// </summary>
    [DataContractAttribute(Name="CustomEventInfo", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class CustomEventInfo {
    }
    
    /// <summary>
    /// The custom event triggered event args data contract.
    /// </summary>
    [DataContractAttribute(Name="CustomEventTriggeredEventArgs", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class CustomEventTriggeredEventArgs {
    }
    
    /// <summary>
    /// The device status data contract.
    /// </summary>
    [DataContractAttribute(Name="DeviceStatus", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class DeviceStatus {
    }
    
    /// <summary>
    /// The digital preset connection state changed event args data contract.
    /// </summary>
    [DataContractAttribute(Name="DigitalPresetConnectionStateChangedEventArgs", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class DigitalPresetConnectionStateChangedEventArgs {
    }
    
    /// <summary>
    /// The digital preset info data contract.
    /// </summary>
    [DataContractAttribute(Name="DigitalPresetInfo", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class DigitalPresetInfo {
    }
    
    /// <summary>
    /// The digital preset search filter data contract.
    /// </summary>
    [DataContractAttribute(Name="DigitalPresetSearchFilter", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class DigitalPresetSearchFilter {
    }
    
    /// <summary>
    /// The dry contact connection state changed event args data contract.
    /// </summary>
    [DataContractAttribute(Name="DryContactConnectionStateChangedEventArgs", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class DryContactConnectionStateChangedEventArgs {
    }
    
    /// <summary>
    /// The dry contact info data contract.
    /// </summary>
    [DataContractAttribute(Name="DryContactInfo", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class DryContactInfo {
    }
    
    /// <summary>
    /// The dry contact search filter data contract.
    /// </summary>
    [DataContractAttribute(Name="DryContactSearchFilter", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class DryContactSearchFilter {
    }
    
    /// <summary>
    /// The dry contact state changed event args data contract.
    /// </summary>
    [DataContractAttribute(Name="DryContactStateChangedEventArgs", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class DryContactStateChangedEventArgs {
    }
    
    /// <summary>
    /// The enterprise user info data contract.
    /// </summary>
    [DataContractAttribute(Name="EnterpriseUserInfo", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class EnterpriseUserInfo {
    }
    
    /// <summary>
    /// The export ID data contract.
    /// </summary>
    [DataContractAttribute(Name="ExportID", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    [KnownTypeAttribute(typeof(ExportInfo))]
    public class ExportID : ObjectID {
    }
    
    /// <summary>
    /// The export info data contract.
    /// </summary>
    [DataContractAttribute(Name="ExportInfo", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class ExportInfo : ExportID {
    }
    
    /// <summary>
    /// The export nextiva options data contract.
    /// </summary>
    [DataContractAttribute(Name="ExportNextivaOptions", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class ExportNextivaOptions {
    }
    
    /// <summary>
    /// The export status info data contract.
    /// </summary>
    [DataContractAttribute(Name="ExportStatusInfo", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class ExportStatusInfo {
    }
    
    /// <summary>
    /// The favorite user media query info data contract.
    /// </summary>
    [DataContractAttribute(Name="FavoriteUserMediaQueryInfo", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class FavoriteUserMediaQueryInfo {
    }
    
    /// <summary>
    /// The favorite user media query search filter data contract.
    /// </summary>
    [DataContractAttribute(Name="FavoriteUserMediaQuerySearchFilter", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class FavoriteUserMediaQuerySearchFilter {
    }
    
    /// <summary>
    /// The guardtour basic info data contract.
    /// </summary>
    [DataContractAttribute(Name="GuardtourBasicInfo", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    [KnownTypeAttribute(typeof(GuardtourInfo))]
    public class GuardtourBasicInfo : GuardtourID {
    }
    
    /// <summary>
    /// The guardtour ID data contract.
    /// </summary>
    [DataContractAttribute(Name="GuardtourID", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    [KnownTypeAttribute(typeof(GuardtourBasicInfo))]
    public class GuardtourID : ObjectID {
    }
    
    /// <summary>
    /// The guardtour info data contract.
    /// </summary>
    [DataContractAttribute(Name="GuardtourInfo", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class GuardtourInfo : GuardtourBasicInfo {
    }
    
    /// <summary>
    /// The health check alert history info data contract.
    /// </summary>
    [DataContractAttribute(Name="HealthCheckAlertHistoryInfo", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class HealthCheckAlertHistoryInfo {
    }
    
    /// <summary>
    /// The health check alert history search filter data contract.
    /// </summary>
    [DataContractAttribute(Name="HealthCheckAlertHistorySearchFilter", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class HealthCheckAlertHistorySearchFilter {
    }
    
    /// <summary>
    /// The health check alert info data contract.
    /// </summary>
    [DataContractAttribute(Name="HealthCheckAlertInfo", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class HealthCheckAlertInfo {
    }
    
    /// <summary>
    /// The health check alert search filter data contract.
    /// </summary>
    [DataContractAttribute(Name="HealthCheckAlertSearchFilter", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class HealthCheckAlertSearchFilter {
    }
    
    /// <summary>
    /// The login info data contract.
    /// </summary>
    [DataContractAttribute(Name="LoginInfo", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class LoginInfo {
        
        /// <summary>
        /// The session ID that later calls carry in their session header.
        /// </summary>
        [DataMemberAttribute()]
        public string SessionID { get; set; }
    }
    
    /// <summary>
    /// The map basic info data contract.
    /// </summary>
    [DataContractAttribute(Name="MapBasicInfo", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class MapBasicInfo : MapID {
    }
    
    /// <summary>
    /// The map ID data contract.
    /// </summary>
    [DataContractAttribute(Name="MapID", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    [KnownTypeAttribute(typeof(MapBasicInfo))]
    public class MapID : ObjectID {
    }
    
    /// <summary>
    /// The media data info data contract.
    /// </summary>
    [DataContractAttribute(Name="MediaDataInfo", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class MediaDataInfo {
    }
    
    /// <summary>
    /// The monitor basic info data contract.
    /// </summary>
    [DataContractAttribute(Name="MonitorBasicInfo", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    [KnownTypeAttribute(typeof(MonitorInfo))]
    public class MonitorBasicInfo : MonitorID {
        
        /// <summary>
        /// The monitor's name.
        /// </summary>
        [DataMemberAttribute()]
        public string Name { get; set; }
    }
    
    /// <summary>
    /// The monitor connection state changed event args data contract.
    /// </summary>
    [DataContractAttribute(Name="MonitorConnectionStateChangedEventArgs", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class MonitorConnectionStateChangedEventArgs {
    }
    
    /// <summary>
    /// The monitor ID data contract.
    /// </summary>
    [DataContractAttribute(Name="MonitorID", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    [KnownTypeAttribute(typeof(MonitorBasicInfo))]
    public class MonitorID : ObjectID {
    }
    
    /// <summary>
    /// The monitor info data contract.
    /// </summary>
    [DataContractAttribute(Name="MonitorInfo", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class MonitorInfo : MonitorBasicInfo {
        
        /// <summary>
        /// The monitor's number in the virtual matrix.
        /// </summary>
        [DataMemberAttribute()]
        public int IntelliStreamMonitorNumber { get; set; }
        
        /// <summary>
        /// True when an audio output is associated with the monitor.
        /// </summary>
        [DataMemberAttribute()]
        public bool HasAudioAssociated { get; set; }
    }
    
    /// <summary>
    /// The monitor status data contract.
    /// </summary>
    [DataContractAttribute(Name="MonitorStatus", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class MonitorStatus {
    }
    
    /// <summary>
    /// The monitored component info data contract.
    /// </summary>
    [DataContractAttribute(Name="MonitoredComponentInfo", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class MonitoredComponentInfo {
    }
    
    /// <summary>
    /// The motion state changed event args data contract.
    /// </summary>
    [DataContractAttribute(Name="MotionStateChangedEventArgs", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class MotionStateChangedEventArgs {
    }
    
    /// <summary>
    /// The nextiva share info data contract.
    /// </summary>
    [DataContractAttribute(Name="NextivaShareInfo", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class NextivaShareInfo {
    }
    
    /// <summary>
    /// The nextiva WS fault data contract.
    /// </summary>
    [DataContractAttribute(Name="NextivaWSFault", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class NextivaWSFault {
    }
    
    /// <summary>
    /// The object ID data contract.
    /// </summary>
    [DataContractAttribute(Name="ObjectID", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    [KnownTypeAttribute(typeof(AlarmAttachmentID))]
    [KnownTypeAttribute(typeof(AlarmBasicInfo))]
    [KnownTypeAttribute(typeof(AlertID))]
    [KnownTypeAttribute(typeof(BookmarkID))]
    [KnownTypeAttribute(typeof(CameraGroupBasicInfo))]
    [KnownTypeAttribute(typeof(CameraID))]
    [KnownTypeAttribute(typeof(ExportID))]
    [KnownTypeAttribute(typeof(GuardtourID))]
    [KnownTypeAttribute(typeof(MapID))]
    [KnownTypeAttribute(typeof(MonitorID))]
    [KnownTypeAttribute(typeof(OutputRelayID))]
    [KnownTypeAttribute(typeof(PtzPresetID))]
    [KnownTypeAttribute(typeof(SalvoID))]
    [KnownTypeAttribute(typeof(ScreenID))]
    [KnownTypeAttribute(typeof(TourID))]
    [KnownTypeAttribute(typeof(UserBasicInfo))]
    [KnownTypeAttribute(typeof(WorkspaceID))]
    public class ObjectID : BasicObjectID {
        
        /// <summary>
        /// The resource ID of the site the object belongs to.
        /// </summary>
        [DataMemberAttribute()]
        public string SiteResourceID { get; set; }
    }
    
    /// <summary>
    /// The output relay connection state changed event args data contract.
    /// </summary>
    [DataContractAttribute(Name="OutputRelayConnectionStateChangedEventArgs", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class OutputRelayConnectionStateChangedEventArgs {
    }
    
    /// <summary>
    /// The output relay ID data contract.
    /// </summary>
    [DataContractAttribute(Name="OutputRelayID", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    [KnownTypeAttribute(typeof(OutputRelayInfo))]
    public class OutputRelayID : ObjectID {
    }
    
    /// <summary>
    /// The output relay info data contract.
    /// </summary>
    [DataContractAttribute(Name="OutputRelayInfo", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class OutputRelayInfo : OutputRelayID {
    }
    
    /// <summary>
    /// The output relay search filter data contract.
    /// </summary>
    [DataContractAttribute(Name="OutputRelaySearchFilter", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class OutputRelaySearchFilter {
    }
    
    /// <summary>
    /// The ptz absolute position data contract.
    /// </summary>
    [DataContractAttribute(Name="PtzAbsolutePosition", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class PtzAbsolutePosition {
    }
    
    /// <summary>
    /// The ptz pattern info data contract.
    /// </summary>
    [DataContractAttribute(Name="PtzPatternInfo", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class PtzPatternInfo {
    }
    
    /// <summary>
    /// The ptz preset ID data contract.
    /// </summary>
    [DataContractAttribute(Name="PtzPresetID", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    [KnownTypeAttribute(typeof(PtzPresetInfo))]
    public class PtzPresetID : ObjectID {
    }
    
    /// <summary>
    /// The ptz preset info data contract.
    /// </summary>
    [DataContractAttribute(Name="PtzPresetInfo", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class PtzPresetInfo : PtzPresetID {
        
        /// <summary>
        /// The preset's number on the camera.
        /// </summary>
        [DataMemberAttribute()]
        public int Number { get; set; }
        
        /// <summary>
        /// The preset's name.
        /// </summary>
        [DataMemberAttribute()]
        public string Name { get; set; }
    }
    
    /// <summary>
    /// The push notification subscription info data contract.
    /// </summary>
    [DataContractAttribute(Name="PushNotificationSubscriptionInfo", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class PushNotificationSubscriptionInfo {
    }
    
    /// <summary>
    /// The recent user media query info data contract.
    /// </summary>
    [DataContractAttribute(Name="RecentUserMediaQueryInfo", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class RecentUserMediaQueryInfo {
    }
    
    /// <summary>
    /// The recent user media query search filter data contract.
    /// </summary>
    [DataContractAttribute(Name="RecentUserMediaQuerySearchFilter", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class RecentUserMediaQuerySearchFilter {
    }
    
    /// <summary>
    /// The recorder info data contract.
    /// </summary>
    [DataContractAttribute(Name="RecorderInfo", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class RecorderInfo : RecorderID {
        
        /// <summary>
        /// The recorder's name.
        /// </summary>
        [DataMemberAttribute()]
        public string Name { get; set; }
        
        /// <summary>
        /// The recorder's description.
        /// </summary>
        [DataMemberAttribute()]
        public string Description { get; set; }
        
        /// <summary>
        /// The recorder's IP address.
        /// </summary>
        [DataMemberAttribute()]
        public string IPAddress { get; set; }
        
        /// <summary>
        /// True when the recorder answered the query of its disks.
        /// </summary>
        [DataMemberAttribute()]
        public bool IsReachable { get; set; }
        
        /// <summary>
        /// The recorder's storage disks (empty when it could not be reached).
        /// </summary>
        [DataMemberAttribute()]
        public System.Collections.Generic.List<HardDiskInfo> HardDisks { get; set; }
    }
    
    /// <summary>
    /// The recorder ID data contract.
    /// </summary>
    [DataContractAttribute(Name="RecorderID", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    [KnownTypeAttribute(typeof(RecorderInfo))]
    [KnownTypeAttribute(typeof(RecorderStorageHealth))]
    public class RecorderID : ObjectID {
    }
    
    /// <summary>
    /// The hard disk info data contract: one storage disk of a recorder.
    /// </summary>
    [DataContractAttribute(Name="HardDiskInfo", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class HardDiskInfo : ObjectID {
        
        /// <summary>
        /// The disk's root path on the recorder.
        /// </summary>
        [DataMemberAttribute()]
        public string RootPath { get; set; }
        
        /// <summary>
        /// The free bytes on the disk.
        /// </summary>
        [DataMemberAttribute()]
        public long AvailableBytes { get; set; }
        
        /// <summary>
        /// True when the disk has failed.
        /// </summary>
        [DataMemberAttribute()]
        public bool Failed { get; set; }
        
        /// <summary>
        /// True when the disk is offline.
        /// </summary>
        [DataMemberAttribute()]
        public bool Offline { get; set; }
        
        /// <summary>
        /// The count of write errors on the disk.
        /// </summary>
        [DataMemberAttribute()]
        public long WriteErrors { get; set; }
    }
    
    /// <summary>
    /// The recorder search filter data contract.
    /// </summary>
    [DataContractAttribute(Name="RecorderSearchFilter", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class RecorderSearchFilter {
        
        /// <summary>
        /// The most recorders to return; 0 or less for all.
        /// </summary>
        [DataMemberAttribute()]
        public int MaximumCount { get; set; }
        
        /// <summary>
        /// The recorders to return (any of them); null or empty for any recorder.
        /// </summary>
        [DataMemberAttribute()]
        public System.Collections.Generic.List<RecorderID> RecorderIDs { get; set; }
        
        /// <summary>
        /// The names to match (any of them); null or empty for any name.
        /// </summary>
        [DataMemberAttribute()]
        public System.Collections.Generic.List<StringSearch> Names { get; set; }
        
        /// <summary>
        /// The descriptions to match (any of them); null or empty for any description.
        /// </summary>
        [DataMemberAttribute()]
        public System.Collections.Generic.List<StringSearch> Descriptions { get; set; }
        
        /// <summary>
        /// The IP addresses to match (any of them); null or empty for any address.
        /// </summary>
        [DataMemberAttribute()]
        public System.Collections.Generic.List<StringSearch> IPAddresses { get; set; }
        
        /// <summary>
        /// The sort keys, the first one primary.
        /// </summary>
        [DataMemberAttribute()]
        public System.Collections.Generic.List<SortProperty<RecorderSearchProperties>> SortingInfo { get; set; }
    }
    
    /// <summary>
    /// The recorder storage health data contract.
    /// </summary>
    [DataContractAttribute(Name="RecorderStorageHealth", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class RecorderStorageHealth : RecorderID {
        
        /// <summary>
        /// True when the recorder answered the query of its disks.
        /// </summary>
        [DataMemberAttribute()]
        public bool IsReachable { get; set; }
        
        /// <summary>
        /// The recorder's storage disks and their health (empty when it could not be reached).
        /// </summary>
        [DataMemberAttribute()]
        public System.Collections.Generic.List<HardDiskInfo> HardDisks { get; set; }
    }
    
    /// <summary>
    /// The recordings range data contract.
    /// </summary>
    [DataContractAttribute(Name="RecordingsRange", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class RecordingsRange {
    }
    
    /// <summary>
    /// The rsa public key data contract.
    /// </summary>
    [DataContractAttribute(Name="RsaPublicKey", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class RsaPublicKey {
    }
    
    /// <summary>
    /// The salvo basic info data contract.
    /// </summary>
    [DataContractAttribute(Name="SalvoBasicInfo", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class SalvoBasicInfo : SalvoID {
    }
    
    /// <summary>
    /// The salvo ID data contract.
    /// </summary>
    [DataContractAttribute(Name="SalvoID", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    [KnownTypeAttribute(typeof(SalvoBasicInfo))]
    public class SalvoID : ObjectID {
    }
    
    /// <summary>
    /// The salvo search filter data contract.
    /// </summary>
    [DataContractAttribute(Name="SalvoSearchFilter", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class SalvoSearchFilter {
    }
    
    /// <summary>
    /// The screen ID data contract.
    /// </summary>
    [DataContractAttribute(Name="ScreenID", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    [KnownTypeAttribute(typeof(ScreenInfo))]
    public class ScreenID : ObjectID {
    }
    
    /// <summary>
    /// The screen info data contract.
    /// </summary>
    [DataContractAttribute(Name="ScreenInfo", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class ScreenInfo : ScreenID {
    }
    
    /// <summary>
    /// The screen search filter data contract.
    /// </summary>
    [DataContractAttribute(Name="ScreenSearchFilter", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class ScreenSearchFilter {
    }
    
    /// <summary>
    /// The server info data contract.
    /// </summary>
    [DataContractAttribute(Name="ServerInfo", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class ServerInfo {
    }
    
    /// <summary>
    /// The server search filter data contract.
    /// </summary>
    [DataContractAttribute(Name="ServerSearchFilter", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class ServerSearchFilter {
    }
    
    /// <summary>
    /// The server storage info data contract.
    /// </summary>
    [DataContractAttribute(Name="ServerStorageInfo", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class ServerStorageInfo {
    }
    
    /// <summary>
    /// The server system info data contract.
    /// </summary>
    [DataContractAttribute(Name="ServerSystemInfo", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class ServerSystemInfo {
    }
    
    /// <summary>
    /// The server time zone info data contract.
    /// </summary>
    [DataContractAttribute(Name="ServerTimeZoneInfo", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class ServerTimeZoneInfo {
    }
    
    /// <summary>
    /// The site ID data contract.
    /// </summary>
    [DataContractAttribute(Name="SiteID", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    [KnownTypeAttribute(typeof(SiteInfo))]
    public class SiteID : BasicObjectID {
    }
    
    /// <summary>
    /// The site info data contract.
    /// </summary>
    [DataContractAttribute(Name="SiteInfo", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class SiteInfo : SiteID {
    }
    
    /// <summary>
    /// The still image info data contract.
    /// </summary>
    [DataContractAttribute(Name="StillImageInfo", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class StillImageInfo {
    }
    
    /// <summary>
    /// The still image settings data contract.
    /// </summary>
    [DataContractAttribute(Name="StillImageSettings", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class StillImageSettings {
    }
    
    /// <summary>
    /// The storage use filter data contract.
    /// </summary>
    [DataContractAttribute(Name="StorageUseFilter", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class StorageUseFilter {
    }
    
    /// <summary>
    /// The system info data contract.
    /// </summary>
    [DataContractAttribute(Name="SystemInfo", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class SystemInfo {
    }
    
    /// <summary>
    /// The tour basic info data contract.
    /// </summary>
    [DataContractAttribute(Name="TourBasicInfo", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    [KnownTypeAttribute(typeof(TourInfo))]
    public class TourBasicInfo : TourID {
        
        /// <summary>
        /// The tour's name.
        /// </summary>
        [DataMemberAttribute()]
        public string Name { get; set; }
    }
    
    /// <summary>
    /// The tour ID data contract.
    /// </summary>
    [DataContractAttribute(Name="TourID", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    [KnownTypeAttribute(typeof(TourBasicInfo))]
    public class TourID : ObjectID {
    }
    
    /// <summary>
    /// The tour info data contract.
    /// </summary>
    [DataContractAttribute(Name="TourInfo", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class TourInfo : TourBasicInfo {
    }
    
    /// <summary>
    /// The tour search filter data contract.
    /// </summary>
    [DataContractAttribute(Name="TourSearchFilter", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class TourSearchFilter {
    }
    
    /// <summary>
    /// The user basic info data contract.
    /// </summary>
    [DataContractAttribute(Name="UserBasicInfo", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class UserBasicInfo : ObjectID {
    }
    
    /// <summary>
    /// The user validation info data contract.
    /// </summary>
    [DataContractAttribute(Name="UserValidationInfo", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class UserValidationInfo {
    }
    
    /// <summary>
    /// The video signal state changed event args data contract.
    /// </summary>
    [DataContractAttribute(Name="VideoSignalStateChangedEventArgs", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class VideoSignalStateChangedEventArgs {
    }
    
    /// <summary>
    /// The windows service info data contract.
    /// </summary>
    [DataContractAttribute(Name="WindowsServiceInfo", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class WindowsServiceInfo {
    }
    
    /// <summary>
    /// The workspace basic info data contract.
    /// </summary>
    [DataContractAttribute(Name="WorkspaceBasicInfo", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    [KnownTypeAttribute(typeof(WorkspaceInfo))]
    public class WorkspaceBasicInfo : WorkspaceID {
    }
    
    /// <summary>
    /// The workspace ID data contract.
    /// </summary>
    [DataContractAttribute(Name="WorkspaceID", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    [KnownTypeAttribute(typeof(WorkspaceBasicInfo))]
    public class WorkspaceID : ObjectID {
    }
    
    /// <summary>
    /// The workspace info data contract.
    /// </summary>
    [DataContractAttribute(Name="WorkspaceInfo", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class WorkspaceInfo : WorkspaceBasicInfo {
    }
    
    /// <summary>
    /// The camera basic search properties data contract: what a camera search can sort on.
    /// </summary>
    [DataContractAttribute(Name="CameraBasicSearchProperties", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public enum CameraBasicSearchProperties : int {
        
        /// <summary>The camera's ID.</summary>
        [EnumMemberAttribute()]
        CameraID = 0,
        
        /// <summary>The camera's name.</summary>
        [EnumMemberAttribute()]
        Name = 1,
    }
    
    /// <summary>
    /// The string search types data contract: how a search text is matched.
    /// </summary>
    [DataContractAttribute(Name="StringSearchTypes", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public enum StringSearchTypes : int {
        
        /// <summary>The value equals the text.</summary>
        [EnumMemberAttribute()]
        Exact = 0,
        
        /// <summary>The value matches the text's wildcards (SQL LIKE).</summary>
        [EnumMemberAttribute()]
        Wild = 1,
    }
    
    /// <summary>
    /// The string search data contract: one text to match.
    /// </summary>
    [DataContractAttribute(Name="StringSearch", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class StringSearch {
        
        /// <summary>
        /// The text to match.
        /// </summary>
        [DataMemberAttribute()]
        public string Text { get; set; }
        
        /// <summary>
        /// How the text is matched.
        /// </summary>
        [DataMemberAttribute()]
        public StringSearchTypes SearchType { get; set; }
    }
    
    /// <summary>
    /// The sort directions data contract.
    /// </summary>
    [DataContractAttribute(Name="SortDirections", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public enum SortDirections : int {
        
        /// <summary>Smallest first.</summary>
        [EnumMemberAttribute()]
        Ascending = 0,
        
        /// <summary>Largest first.</summary>
        [EnumMemberAttribute()]
        Descending = 1,
    }
    
    /// <summary>
    /// The sort property data contract: one sort key of a search.
    /// </summary>
    [DataContractAttribute(Name="SortPropertyOf{0}", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public class SortProperty<T> {
        
        /// <summary>
        /// The property to sort on.
        /// </summary>
        [DataMemberAttribute()]
        public T Property { get; set; }
        
        /// <summary>
        /// The sort direction.
        /// </summary>
        [DataMemberAttribute()]
        public SortDirections Direction { get; set; }
    }
}
