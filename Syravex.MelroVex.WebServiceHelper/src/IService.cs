using System.CodeDom.Compiler;
using schemas.syravex.com._2010._04._12.NextivaWS;
using System;


[GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
[System.ServiceModel.ServiceContractAttribute(Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/", ConfigurationName="IService")]
public interface IService
{
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/DeleteWorkspace", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/DeleteWorkspaceResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/DeleteWorkspaceNextivaWSFaultFau" +
        "lt", Name="NextivaWSFault")]
    void DeleteWorkspace(schemas.syravex.com._2010._04._12.NextivaWS.WorkspaceID workspaceID);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/DeleteWorkspace", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/DeleteWorkspaceResponse")]
    System.Threading.Tasks.Task DeleteWorkspaceAsync(schemas.syravex.com._2010._04._12.NextivaWS.WorkspaceID workspaceID);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetGuardtourBasicInfo", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetGuardtourBasicInfoResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetGuardtourBasicInfoNextivaWSFaultFaul" +
        "t", Name="NextivaWSFault")]
    schemas.syravex.com._2010._04._12.NextivaWS.GuardtourBasicInfo[] GetGuardtourBasicInfo(schemas.syravex.com._2010._04._12.NextivaWS.GuardtourBasicInfo filter);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetGuardtourBasicInfo", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetGuardtourBasicInfoResponse")]
    System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.GuardtourBasicInfo[]> GetGuardtourBasicInfoAsync(schemas.syravex.com._2010._04._12.NextivaWS.GuardtourBasicInfo filter);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetGuardtourInfo", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetGuardtourInfoResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetGuardtourInfoNextivaWSFaultFaul" +
        "t", Name="NextivaWSFault")]
    schemas.syravex.com._2010._04._12.NextivaWS.GuardtourInfo GetGuardtourInfo(schemas.syravex.com._2010._04._12.NextivaWS.GuardtourID guardtourID);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetGuardtourInfo", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetGuardtourInfoResponse")]
    System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.GuardtourInfo> GetGuardtourInfoAsync(schemas.syravex.com._2010._04._12.NextivaWS.GuardtourID guardtourID);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/SaveGuardtour", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/SaveGuardtourResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/SaveGuardtourNextivaWSFaultFaul" +
        "t", Name="NextivaWSFault")]
    schemas.syravex.com._2010._04._12.NextivaWS.GuardtourBasicInfo SaveGuardtour(schemas.syravex.com._2010._04._12.NextivaWS.GuardtourInfo guardtour, bool replace);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/SaveGuardtour", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/SaveGuardtourResponse")]
    System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.GuardtourBasicInfo> SaveGuardtourAsync(schemas.syravex.com._2010._04._12.NextivaWS.GuardtourInfo guardtour, bool replace);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/DeleteGuardtour", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/DeleteGuardtourResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/DeleteGuardtourNextivaWSFaultFaul" +
        "t", Name="NextivaWSFault")]
    void DeleteGuardtour(schemas.syravex.com._2010._04._12.NextivaWS.GuardtourID guardtourID);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/DeleteGuardtour", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/DeleteGuardtourResponse")]
    System.Threading.Tasks.Task DeleteGuardtourAsync(schemas.syravex.com._2010._04._12.NextivaWS.GuardtourID guardtourID);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetAudits", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetAuditsResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetAuditsNextivaWSFaultFault" +
        "", Name="NextivaWSFault")]
    schemas.syravex.com._2010._04._12.NextivaWS.AuditInfo[] GetAudits(schemas.syravex.com._2010._04._12.NextivaWS.AuditSearchFilter _filter);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetAudits", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetAuditsResponse")]
    System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.AuditInfo[]> GetAuditsAsync(schemas.syravex.com._2010._04._12.NextivaWS.AuditSearchFilter _filter);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetAlerts", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetAlertsResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetAlertsNextivaWSFaultFault" +
        "", Name="NextivaWSFault")]
    schemas.syravex.com._2010._04._12.NextivaWS.HealthCheckAlertInfo[] GetAlerts(schemas.syravex.com._2010._04._12.NextivaWS.HealthCheckAlertSearchFilter _filter);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetAlerts", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetAlertsResponse")]
    System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.HealthCheckAlertInfo[]> GetAlertsAsync(schemas.syravex.com._2010._04._12.NextivaWS.HealthCheckAlertSearchFilter _filter);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetAlertHistory", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetAlertHistoryResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetAlertHistoryNextivaWSFaultF" +
        "ault", Name="NextivaWSFault")]
    schemas.syravex.com._2010._04._12.NextivaWS.HealthCheckAlertHistoryInfo[] GetAlertHistory(schemas.syravex.com._2010._04._12.NextivaWS.HealthCheckAlertHistorySearchFilter _filter);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetAlertHistory", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetAlertHistoryResponse")]
    System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.HealthCheckAlertHistoryInfo[]> GetAlertHistoryAsync(schemas.syravex.com._2010._04._12.NextivaWS.HealthCheckAlertHistorySearchFilter _filter);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/UpdateAlertsAcknowledgedState", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/UpdateAlertsAcknowledgedState" +
        "Response")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/UpdateAlertsAcknowledgedState" +
        "NextivaWSFaultFault", Name="NextivaWSFault")]
    void UpdateAlertsAcknowledgedState(schemas.syravex.com._2010._04._12.NextivaWS.AlertID[] _healthCheckAlerts, bool isAcknowledged);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/UpdateAlertsAcknowledgedState", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/UpdateAlertsAcknowledgedState" +
        "Response")]
    System.Threading.Tasks.Task UpdateAlertsAcknowledgedStateAsync(schemas.syravex.com._2010._04._12.NextivaWS.AlertID[] _healthCheckAlerts, bool isAcknowledged);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/TriggerCustomEvent", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/TriggerCustomEventResponse" +
        "")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/TriggerCustomEventNextivaWSFaul" +
        "tFault", Name="NextivaWSFault")]
    void TriggerCustomEvent(schemas.syravex.com._2010._04._12.NextivaWS.CustomEventInfo _customEvent);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/TriggerCustomEvent", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/TriggerCustomEventResponse" +
        "")]
    System.Threading.Tasks.Task TriggerCustomEventAsync(schemas.syravex.com._2010._04._12.NextivaWS.CustomEventInfo _customEvent);

    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/CloseAlerts", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/CloseAlertsResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/CloseAlertsNextivaWSFaultFau" +
        "lt", Name="NextivaWSFault")]
    void CloseAlerts(schemas.syravex.com._2010._04._12.NextivaWS.AlertID[] _healthCheckAlerts);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/CloseAlerts", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/CloseAlertsResponse")]
    System.Threading.Tasks.Task CloseAlertsAsync(schemas.syravex.com._2010._04._12.NextivaWS.AlertID[] _healthCheckAlerts);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/RetrieveRecorders", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/RetrieveRecordersResponse" +
        "")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/RetrieveRecordersNextivaWSFaul" +
        "tFault", Name="NextivaWSFault")]
    schemas.syravex.com._2010._04._12.NextivaWS.RecorderInfo[] RetrieveRecorders(schemas.syravex.com._2010._04._12.NextivaWS.RecorderSearchFilter _filter);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/RetrieveRecorders", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/RetrieveRecordersResponse" +
        "")]
    System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.RecorderInfo[]> RetrieveRecordersAsync(schemas.syravex.com._2010._04._12.NextivaWS.RecorderSearchFilter _filter);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetRecentUserMediaQuery", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetRecentUserMediaQueryRe" +
        "sponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetRecentUserMediaQueryNextivaWS" +
        "FaultFault", Name="NextivaWSFault")]
    schemas.syravex.com._2010._04._12.NextivaWS.RecentUserMediaQueryInfo[] GetRecentUserMediaQuery(schemas.syravex.com._2010._04._12.NextivaWS.RecentUserMediaQuerySearchFilter _filter);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetRecentUserMediaQuery", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetRecentUserMediaQueryRe" +
        "sponse")]
    System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.RecentUserMediaQueryInfo[]> GetRecentUserMediaQueryAsync(schemas.syravex.com._2010._04._12.NextivaWS.RecentUserMediaQuerySearchFilter _filter);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetFavoriteUserMediaQuery", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetFavoriteUserMediaQ" +
        "ueryResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetFavoriteUserMediaQueryNex" +
        "tivaWSFaultFault", Name="NextivaWSFault")]
    schemas.syravex.com._2010._04._12.NextivaWS.FavoriteUserMediaQueryInfo[] GetFavoriteUserMediaQuery(schemas.syravex.com._2010._04._12.NextivaWS.FavoriteUserMediaQuerySearchFilter _filter);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetFavoriteUserMediaQuery", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetFavoriteUserMediaQ" +
        "ueryResponse")]
    System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.FavoriteUserMediaQueryInfo[]> GetFavoriteUserMediaQueryAsync(schemas.syravex.com._2010._04._12.NextivaWS.FavoriteUserMediaQuerySearchFilter _filter);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/SaveAllFavoriteUserMediaQuery", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/SaveAllFavorite" +
        "UserMediaQueryResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/SaveAllFavoriteUserMediaQueryNe" +
        "xtivaWSFaultFault", Name="NextivaWSFault")]
    void SaveAllFavoriteUserMediaQuery(schemas.syravex.com._2010._04._12.NextivaWS.FavoriteUserMediaQueryInfo[] _allUserFavorites);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/SaveAllFavoriteUserMediaQuery", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/SaveAllFavorite" +
        "UserMediaQueryResponse")]
    System.Threading.Tasks.Task SaveAllFavoriteUserMediaQueryAsync(schemas.syravex.com._2010._04._12.NextivaWS.FavoriteUserMediaQueryInfo[] _allUserFavorites);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetSystemInformation", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetSystemInformationRespo" +
        "nse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetSystemInformationNextivaWSFaultF" +
        "ault", Name="NextivaWSFault")]
    schemas.syravex.com._2010._04._12.NextivaWS.SystemInfo GetSystemInformation();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetSystemInformation", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetSystemInformationRespo" +
        "nse")]
    System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.SystemInfo> GetSystemInformationAsync();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetCameraInfoByFilter", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetCameraInfoByFilterRespo" +
        "nse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetCameraInfoByFilterNextivaWSFa" +
        "ultFault", Name="NextivaWSFault")]
    schemas.syravex.com._2010._04._12.NextivaWS.CameraInfo[] GetCameraInfoByFilter(schemas.syravex.com._2010._04._12.NextivaWS.CameraSearchFilter filter, int maxCount);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetCameraInfoByFilter", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetCameraInfoByFilterRespo" +
        "nse")]
    System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.CameraInfo[]> GetCameraInfoByFilterAsync(schemas.syravex.com._2010._04._12.NextivaWS.CameraSearchFilter filter, int maxCount);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetCameraGroupBasicInfoByFilter", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetCameraGroupBasicInfoB" +
        "yFilterResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetCameraGroupBasicInfoByFilterNe" +
        "xtivaWSFaultFault", Name="NextivaWSFault")]
    schemas.syravex.com._2010._04._12.NextivaWS.CameraGroupBasicInfo[] GetCameraGroupBasicInfoByFilter(schemas.syravex.com._2010._04._12.NextivaWS.CameraGroupSearchFilter filter, int maxCount);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetCameraGroupBasicInfoByFilter", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetCameraGroupBasicInfoB" +
        "yFilterResponse")]
    System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.CameraGroupBasicInfo[]> GetCameraGroupBasicInfoByFilterAsync(schemas.syravex.com._2010._04._12.NextivaWS.CameraGroupSearchFilter filter, int maxCount);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/SubscribeToPushNotifications", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/SubscribeToPushNoti" +
        "ficationsResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/SubscribeToPushNotifications" +
        "NextivaWSFaultFault", Name="NextivaWSFault")]
    void SubscribeToPushNotifications(schemas.syravex.com._2010._04._12.NextivaWS.PushNotificationSubscriptionInfo info);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/SubscribeToPushNotifications", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/SubscribeToPushNoti" +
        "ficationsResponse")]
    System.Threading.Tasks.Task SubscribeToPushNotificationsAsync(schemas.syravex.com._2010._04._12.NextivaWS.PushNotificationSubscriptionInfo info);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/UnsubscribeFromPushNotifications", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/UnsubscribeFromPus" +
        "hNotificationsResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/UnsubscribeFromPushNotifi" +
        "cationsNextivaWSFaultFault", Name="NextivaWSFault")]
    void UnsubscribeFromPushNotifications(schemas.syravex.com._2010._04._12.NextivaWS.PushNotificationSubscriptionInfo info);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/UnsubscribeFromPushNotifications", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/UnsubscribeFromPus" +
        "hNotificationsResponse")]
    System.Threading.Tasks.Task UnsubscribeFromPushNotificationsAsync(schemas.syravex.com._2010._04._12.NextivaWS.PushNotificationSubscriptionInfo info);

    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetCamerasRecorderInformation", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetCamerasRecor" +
        "derInformationResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetCamerasRecorderInformati" +
        "onNextivaWSFaultFault", Name="NextivaWSFault")]
    schemas.syravex.com._2010._04._12.NextivaWS.CameraRecordingInfo[] GetCamerasRecorderInformation(schemas.syravex.com._2010._04._12.NextivaWS.CameraBasicSearchFilter cameraFilter, schemas.syravex.com._2010._04._12.NextivaWS.RecorderSearchFilter recorderFilter, schemas.syravex.com._2010._04._12.NextivaWS.CameraRecorderCapturePortStatus[] capturePortStatuses);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetCamerasRecorderInformation", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetCamerasRecor" +
        "derInformationResponse")]
    System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.CameraRecordingInfo[]> GetCamerasRecorderInformationAsync(schemas.syravex.com._2010._04._12.NextivaWS.CameraBasicSearchFilter cameraFilter, schemas.syravex.com._2010._04._12.NextivaWS.RecorderSearchFilter recorderFilter, schemas.syravex.com._2010._04._12.NextivaWS.CameraRecorderCapturePortStatus[] capturePortStatuses);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetDevicesConnectionStatus", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetDevicesConnectio" +
        "nStatusResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetDevicesConnectionStatusN" +
        "extivaWSFaultFault", Name="NextivaWSFault")]
    schemas.syravex.com._2010._04._12.NextivaWS.DeviceStatus[] GetDevicesConnectionStatus(System.DateTime lastUpdateTime);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetDevicesConnectionStatus", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetDevicesConnectio" +
        "nStatusResponse")]
    System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.DeviceStatus[]> GetDevicesConnectionStatusAsync(System.DateTime lastUpdateTime);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetSystemTimeUTC", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetSystemTimeUTCRespon" +
        "se")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetSystemTimeUTCNextivaWSFaultFa" +
        "ult", Name="NextivaWSFault")]
    System.DateTime GetSystemTimeUTC();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetSystemTimeUTC", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetSystemTimeUTCRespon" +
        "se")]
    System.Threading.Tasks.Task<System.DateTime> GetSystemTimeUTCAsync();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/TranslateClientSdkAddress", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/TranslateClientSdkAd" +
        "dressResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/TranslateClientSdkAddressNextiv" +
        "aWSFaultFault", Name="NextivaWSFault")]
    System.Uri TranslateClientSdkAddress(System.Uri via);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/TranslateClientSdkAddress", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/TranslateClientSdkAd" +
        "dressResponse")]
    System.Threading.Tasks.Task<System.Uri> TranslateClientSdkAddressAsync(System.Uri via);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetScreens", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetScreensResponse" +
        "")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetScreensNextivaWSFaultFault" +
        "", Name="NextivaWSFault")]
    schemas.syravex.com._2010._04._12.NextivaWS.ScreenInfo[] GetScreens(schemas.syravex.com._2010._04._12.NextivaWS.ScreenSearchFilter filter);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetScreens", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetScreensResponse" +
        "")]
    System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.ScreenInfo[]> GetScreensAsync(schemas.syravex.com._2010._04._12.NextivaWS.ScreenSearchFilter filter);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/SaveScreen", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/SaveScreenResponse" +
        "")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/SaveScreenNextivaWSFaultFa" +
        "ult", Name="NextivaWSFault")]
    schemas.syravex.com._2010._04._12.NextivaWS.ScreenInfo SaveScreen(schemas.syravex.com._2010._04._12.NextivaWS.ScreenInfo screen);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/SaveScreen", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/SaveScreenResponse" +
        "")]
    System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.ScreenInfo> SaveScreenAsync(schemas.syravex.com._2010._04._12.NextivaWS.ScreenInfo screen);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetScreenForMonitor", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetScreenForMonitorRes" +
        "ponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetScreenForMonitorNextivaWSFau" +
        "ltFault", Name="NextivaWSFault")]
    schemas.syravex.com._2010._04._12.NextivaWS.ScreenInfo GetScreenForMonitor(schemas.syravex.com._2010._04._12.NextivaWS.MonitorID monitor);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetScreenForMonitor", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetScreenForMonitorRes" +
        "ponse")]
    System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.ScreenInfo> GetScreenForMonitorAsync(schemas.syravex.com._2010._04._12.NextivaWS.MonitorID monitor);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetMonitorsByScreen", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetMonitorsByScreenRes" +
        "ponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetMonitorsByScreenNextivaWSF" +
        "aultFault", Name="NextivaWSFault")]
    schemas.syravex.com._2010._04._12.NextivaWS.MonitorBasicInfo[] GetMonitorsByScreen(schemas.syravex.com._2010._04._12.NextivaWS.ScreenID screen);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetMonitorsByScreen", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetMonitorsByScreenRes" +
        "ponse")]
    System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.MonitorBasicInfo[]> GetMonitorsByScreenAsync(schemas.syravex.com._2010._04._12.NextivaWS.ScreenID screen);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetMonitorsByScreen_FullList", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetMonitorsByScreen_Fu" +
        "llListResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetMonitorsByScreen_FullList" +
        "NextivaWSFaultFault", Name="NextivaWSFault")]
    schemas.syravex.com._2010._04._12.NextivaWS.MonitorBasicInfo[] GetMonitorsByScreen_FullList(schemas.syravex.com._2010._04._12.NextivaWS.ScreenID screen);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetMonitorsByScreen_FullList", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetMonitorsByScreen_Fu" +
        "llListResponse")]
    System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.MonitorBasicInfo[]> GetMonitorsByScreen_FullListAsync(schemas.syravex.com._2010._04._12.NextivaWS.ScreenID screen);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetMonitorStatus", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetMonitorStatusRespon" +
        "se")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetMonitorStatusNextivaWSFault" +
        "Fault", Name="NextivaWSFault")]
    schemas.syravex.com._2010._04._12.NextivaWS.MonitorStatus GetMonitorStatus(schemas.syravex.com._2010._04._12.NextivaWS.MonitorID monitorID);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetMonitorStatus", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetMonitorStatusRespon" +
        "se")]
    System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.MonitorStatus> GetMonitorStatusAsync(schemas.syravex.com._2010._04._12.NextivaWS.MonitorID monitorID);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PlaybackMediaStreamToMonitor", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PlaybackMediaStre" +
        "amToMonitorResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PlaybackMediaStreamToMonit" +
        "orNextivaWSFaultFault", Name="NextivaWSFault")]
    void PlaybackMediaStreamToMonitor(schemas.syravex.com._2010._04._12.NextivaWS.CameraInfo camera, schemas.syravex.com._2010._04._12.NextivaWS.MonitorInfo monitor, System.DateTime startTime, System.DateTime endTime, System.DateTime initialPosition);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PlaybackMediaStreamToMonitor", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PlaybackMediaStre" +
        "amToMonitorResponse")]
    System.Threading.Tasks.Task PlaybackMediaStreamToMonitorAsync(schemas.syravex.com._2010._04._12.NextivaWS.CameraInfo camera, schemas.syravex.com._2010._04._12.NextivaWS.MonitorInfo monitor, System.DateTime startTime, System.DateTime endTime, System.DateTime initialPosition);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/ClosePlaybackToMonitor", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/ClosePlaybackToMonito" +
        "rResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/ClosePlaybackToMonitorNextivaWS" +
        "FaultFault", Name="NextivaWSFault")]
    void ClosePlaybackToMonitor(schemas.syravex.com._2010._04._12.NextivaWS.MonitorInfo monitor);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/ClosePlaybackToMonitor", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/ClosePlaybackToMonito" +
        "rResponse")]
    System.Threading.Tasks.Task ClosePlaybackToMonitorAsync(schemas.syravex.com._2010._04._12.NextivaWS.MonitorInfo monitor);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/ClearMonitor", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/ClearMonitorResponse" +
        "")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/ClearMonitorNextivaWSFaultF" +
        "ault", Name="NextivaWSFault")]
    void ClearMonitor(schemas.syravex.com._2010._04._12.NextivaWS.MonitorInfo monitor);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/ClearMonitor", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/ClearMonitorResponse" +
        "")]
    System.Threading.Tasks.Task ClearMonitorAsync(schemas.syravex.com._2010._04._12.NextivaWS.MonitorInfo monitor);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/TourMediaStreamToMonitor", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/TourMediaStreamToMonitor" +
        "Response")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/TourMediaStreamToMonitorNextiv" +
        "aWSFaultFault", Name="NextivaWSFault")]
    void TourMediaStreamToMonitor(schemas.syravex.com._2010._04._12.NextivaWS.TourInfo tour, schemas.syravex.com._2010._04._12.NextivaWS.MonitorInfo monitor);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/TourMediaStreamToMonitor", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/TourMediaStreamToMonitor" +
        "Response")]
    System.Threading.Tasks.Task TourMediaStreamToMonitorAsync(schemas.syravex.com._2010._04._12.NextivaWS.TourInfo tour, schemas.syravex.com._2010._04._12.NextivaWS.MonitorInfo monitor);

    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/StartSalvo", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/StartSalvoResponse" +
        "")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/StartSalvoNextivaWSFaultFau" +
        "lt", Name="NextivaWSFault")]
    void StartSalvo(schemas.syravex.com._2010._04._12.NextivaWS.SalvoID salvo);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/StartSalvo", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/StartSalvoResponse" +
        "")]
    System.Threading.Tasks.Task StartSalvoAsync(schemas.syravex.com._2010._04._12.NextivaWS.SalvoID salvo);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/StopSalvo", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/StopSalvoResponse" +
        "")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/StopSalvoNextivaWSFaultFau" +
        "lt", Name="NextivaWSFault")]
    void StopSalvo(schemas.syravex.com._2010._04._12.NextivaWS.SalvoID salvo);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/StopSalvo", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/StopSalvoResponse" +
        "")]
    System.Threading.Tasks.Task StopSalvoAsync(schemas.syravex.com._2010._04._12.NextivaWS.SalvoID salvo);

    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetAllDigitalPresets", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetAllDigitalPre" +
        "setsResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetAllDigitalPresetsNextiv" +
        "aWSFaultFault", Name="NextivaWSFault")]
    schemas.syravex.com._2010._04._12.NextivaWS.DigitalPresetInfo[] GetAllDigitalPresets();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetAllDigitalPresets", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetAllDigitalPre" +
        "setsResponse")]
    System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.DigitalPresetInfo[]> GetAllDigitalPresetsAsync();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetDigitalPresets", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetDigitalPresetsRe" +
        "sponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetDigitalPresetsNextivaW" +
        "SFaultFault", Name="NextivaWSFault")]
    schemas.syravex.com._2010._04._12.NextivaWS.DigitalPresetInfo[] GetDigitalPresets(schemas.syravex.com._2010._04._12.NextivaWS.DigitalPresetSearchFilter filter);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetDigitalPresets", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetDigitalPresetsRe" +
        "sponse")]
    System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.DigitalPresetInfo[]> GetDigitalPresetsAsync(schemas.syravex.com._2010._04._12.NextivaWS.DigitalPresetSearchFilter filter);

    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/LiveMediaQueryOptCast", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/LiveMediaQueryOptCas" +
        "tResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/LiveMediaQueryOptCastNextivaW" +
        "SFaultFault", Name="NextivaWSFault")]
    string[] LiveMediaQueryOptCast(schemas.syravex.com._2010._04._12.NextivaWS.CameraID camera, schemas.syravex.com._2010._04._12.NextivaWS.MediaStreamQuality quality, bool audio, bool forceUnicast);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/LiveMediaQueryOptCast", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/LiveMediaQueryOptCas" +
        "tResponse")]
    System.Threading.Tasks.Task<string[]> LiveMediaQueryOptCastAsync(schemas.syravex.com._2010._04._12.NextivaWS.CameraID camera, schemas.syravex.com._2010._04._12.NextivaWS.MediaStreamQuality quality, bool audio, bool forceUnicast);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetCameraPanamorphInfo", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetCameraPanamorphInfoRe" +
        "sponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetCameraPanamorphInfoNextivaW" +
        "SFaultFault", Name="NextivaWSFault")]
    schemas.syravex.com._2010._04._12.NextivaWS.CamarePanamorphDetails GetCameraPanamorphInfo(schemas.syravex.com._2010._04._12.NextivaWS.CameraID cameraId);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetCameraPanamorphInfo", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetCameraPanamorphInfoRe" +
        "sponse")]
    System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.CamarePanamorphDetails> GetCameraPanamorphInfoAsync(schemas.syravex.com._2010._04._12.NextivaWS.CameraID cameraId);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetCameraMediaPlatform", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetCameraMediaPlatformR" +
        "esponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetCameraMediaPlatformNextiv" +
        "aWSFaultFault", Name="NextivaWSFault")]
    schemas.syravex.com._2010._04._12.NextivaWS.CamareMediaPlatformDetails GetCameraMediaPlatform(schemas.syravex.com._2010._04._12.NextivaWS.CameraID cameraId);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetCameraMediaPlatform", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetCameraMediaPlatformR" +
        "esponse")]
    System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.CamareMediaPlatformDetails> GetCameraMediaPlatformAsync(schemas.syravex.com._2010._04._12.NextivaWS.CameraID cameraId);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/UpdateAdministratorUser", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/UpdateAdministratorUserR" +
        "esponse")]
    bool UpdateAdministratorUser(schemas.syravex.com._2010._04._12.NextivaWS.UserBasicInfo userInfo, string currentPwd);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/UpdateAdministratorUser", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/UpdateAdministratorUserR" +
        "esponse")]
    System.Threading.Tasks.Task<bool> UpdateAdministratorUserAsync(schemas.syravex.com._2010._04._12.NextivaWS.UserBasicInfo userInfo, string currentPwd);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/Ping", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PingResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PingNextivaWSFaultFault", Name="NextivaWSFault")]
    void Ping();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/Ping", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PingResponse")]
    System.Threading.Tasks.Task PingAsync();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetEncryptionKey", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetEncryptionKeyResponse" +
        "")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetEncryptionKeyNextivaWSFault" +
        "Fault", Name="NextivaWSFault")]
    schemas.syravex.com._2010._04._12.NextivaWS.RsaPublicKey GetEncryptionKey();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetEncryptionKey", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetEncryptionKeyResponse" +
        "")]
    System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.RsaPublicKey> GetEncryptionKeyAsync();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/Login", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/LoginResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/LoginNextivaWSFaultFault", Name="NextivaWSFault")]
    schemas.syravex.com._2010._04._12.NextivaWS.LoginInfo Login(string username, string password);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/Login", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/LoginResponse")]
    System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.LoginInfo> LoginAsync(string username, string password);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/TokenLogin", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/TokenLoginResponse" +
        "")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/TokenLoginNextivaWSFaultF" +
        "ault", Name="NextivaWSFault")]
    schemas.syravex.com._2010._04._12.NextivaWS.LoginInfo TokenLogin(byte[] authenticationToken);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/TokenLogin", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/TokenLoginResponse" +
        "")]
    System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.LoginInfo> TokenLoginAsync(byte[] authenticationToken);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/WindowsLogin", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/WindowsLoginResponse" +
        "")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/WindowsLoginNextivaWSFaultFa" +
        "ult", Name="NextivaWSFault")]
    schemas.syravex.com._2010._04._12.NextivaWS.LoginInfo WindowsLogin(string principal);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/WindowsLogin", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/WindowsLoginResponse" +
        "")]
    System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.LoginInfo> WindowsLoginAsync(string principal);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/Logout", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/LogoutResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/LogoutNextivaWSFaultFault", Name="NextivaWSFault")]
    void Logout();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/Logout", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/LogoutResponse")]
    System.Threading.Tasks.Task LogoutAsync();

    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetCameraBasicInfo", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetCameraBasicInfoRe" +
        "sponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetCameraBasicInfoNextivaWS" +
        "FaultFault", Name="NextivaWSFault")]
    schemas.syravex.com._2010._04._12.NextivaWS.CameraBasicInfo[] GetCameraBasicInfo(schemas.syravex.com._2010._04._12.NextivaWS.CameraBasicInfo filter);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetCameraBasicInfo", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetCameraBasicInfoRe" +
        "sponse")]
    System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.CameraBasicInfo[]> GetCameraBasicInfoAsync(schemas.syravex.com._2010._04._12.NextivaWS.CameraBasicInfo filter);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetCameraInfo", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetCameraInfoRespon" +
        "se")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetCameraInfoNextivaWSFaultFau" +
        "lt", Name="NextivaWSFault")]
    schemas.syravex.com._2010._04._12.NextivaWS.CameraInfo[] GetCameraInfo(schemas.syravex.com._2010._04._12.NextivaWS.CameraInfo filter);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetCameraInfo", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetCameraInfoRespon" +
        "se")]
    System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.CameraInfo[]> GetCameraInfoAsync(schemas.syravex.com._2010._04._12.NextivaWS.CameraInfo filter);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetCameraStatus", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetCameraStatusResponse" +
        "")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetCameraStatusNextivaWSFaultF" +
        "ault", Name="NextivaWSFault")]
    schemas.syravex.com._2010._04._12.NextivaWS.CameraStatus[] GetCameraStatus(schemas.syravex.com._2010._04._12.NextivaWS.CameraBasicInfo filter);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetCameraStatus", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetCameraStatusResponse" +
        "")]
    System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.CameraStatus[]> GetCameraStatusAsync(schemas.syravex.com._2010._04._12.NextivaWS.CameraBasicInfo filter);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetCameraStillImage", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetCameraStillImageRes" +
        "ponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetCameraStillImageNextivaWSF" +
        "aultFault", Name="NextivaWSFault")]
    schemas.syravex.com._2010._04._12.NextivaWS.StillImageInfo GetCameraStillImage(schemas.syravex.com._2010._04._12.NextivaWS.CameraID id, System.Nullable<System.DateTime> dateAndTimev, schemas.syravex.com._2010._04._12.NextivaWS.StillImageSettings settings);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetCameraStillImage", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetCameraStillImageRes" +
        "ponse")]
    System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.StillImageInfo> GetCameraStillImageAsync(schemas.syravex.com._2010._04._12.NextivaWS.CameraID id, System.Nullable<System.DateTime> dateAndTimev, schemas.syravex.com._2010._04._12.NextivaWS.StillImageSettings settings);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetMonitorBasicInfo", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetMonitorBasicInfoRe" +
        "sponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetMonitorBasicInfoNextivaWS" +
        "FaultFault", Name="NextivaWSFault")]
    schemas.syravex.com._2010._04._12.NextivaWS.MonitorBasicInfo[] GetMonitorBasicInfo(schemas.syravex.com._2010._04._12.NextivaWS.MonitorBasicInfo filter);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetMonitorBasicInfo", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetMonitorBasicInfoRe" +
        "sponse")]
    System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.MonitorBasicInfo[]> GetMonitorBasicInfoAsync(schemas.syravex.com._2010._04._12.NextivaWS.MonitorBasicInfo filter);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetMonitorInfo", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetMonitorInfoRespo" +
        "nse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetMonitorInfoNextivaWSFaultF" +
        "ault", Name="NextivaWSFault")]
    schemas.syravex.com._2010._04._12.NextivaWS.MonitorInfo[] GetMonitorInfo(schemas.syravex.com._2010._04._12.NextivaWS.MonitorInfo filter);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetMonitorInfo", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetMonitorInfoRespo" +
        "nse")]
    System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.MonitorInfo[]> GetMonitorInfoAsync(schemas.syravex.com._2010._04._12.NextivaWS.MonitorInfo filter);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetCameraGroupBasicInfo", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetCameraGroupBasicInfo" +
        "Response")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetCameraGroupBasicInfoNextivaW" +
        "SFaultFault", Name="NextivaWSFault")]
    schemas.syravex.com._2010._04._12.NextivaWS.CameraGroupBasicInfo[] GetCameraGroupBasicInfo(schemas.syravex.com._2010._04._12.NextivaWS.CameraGroupBasicInfo filter);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetCameraGroupBasicInfo", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetCameraGroupBasicInfo" +
        "Response")]
    System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.CameraGroupBasicInfo[]> GetCameraGroupBasicInfoAsync(schemas.syravex.com._2010._04._12.NextivaWS.CameraGroupBasicInfo filter);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetCameraGroupInfo", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetCameraGroupInfoRes" +
        "ponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetCameraGroupInfoNextivaWSF" +
        "aultFault", Name="NextivaWSFault")]
    schemas.syravex.com._2010._04._12.NextivaWS.CameraGroupInfo[] GetCameraGroupInfo(schemas.syravex.com._2010._04._12.NextivaWS.CameraGroupBasicInfo filter);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetCameraGroupInfo", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetCameraGroupInfoRes" +
        "ponse")]
    System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.CameraGroupInfo[]> GetCameraGroupInfoAsync(schemas.syravex.com._2010._04._12.NextivaWS.CameraGroupBasicInfo filter);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetCameraGroupHierarchyInfo", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetCameraGroupHierarc" +
        "hyInfoResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetCameraGroupHierarchyInfoNe" +
        "xtivaWSFaultFault", Name="NextivaWSFault")]
    schemas.syravex.com._2010._04._12.NextivaWS.CameraGroupInfo[] GetCameraGroupHierarchyInfo(schemas.syravex.com._2010._04._12.NextivaWS.CameraGroupBasicInfo filter);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetCameraGroupHierarchyInfo", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetCameraGroupHierarc" +
        "hyInfoResponse")]
    System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.CameraGroupInfo[]> GetCameraGroupHierarchyInfoAsync(schemas.syravex.com._2010._04._12.NextivaWS.CameraGroupBasicInfo filter);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetEnergyData", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetEnergyDataRespons" +
        "e")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetEnergyDataNextivaWSFaultF" +
        "ault", Name="NextivaWSFault")]
    byte[] GetEnergyData(schemas.syravex.com._2010._04._12.NextivaWS.CameraID id, System.DateTime utcStart, System.DateTime utcEnd);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetEnergyData", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetEnergyDataRespons" +
        "e")]
    System.Threading.Tasks.Task<byte[]> GetEnergyDataAsync(schemas.syravex.com._2010._04._12.NextivaWS.CameraID id, System.DateTime utcStart, System.DateTime utcEnd);

    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/Export", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/ExportResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/ExportNextivaWSFaultFault" +
        "", Name="NextivaWSFault")]
    schemas.syravex.com._2010._04._12.NextivaWS.ExportInfo Export(schemas.syravex.com._2010._04._12.NextivaWS.CameraID id, System.DateTime start, System.DateTime end, string fileName, schemas.syravex.com._2010._04._12.NextivaWS.ExportNextivaOptions exportOptions);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/Export", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/ExportResponse")]
    System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.ExportInfo> ExportAsync(schemas.syravex.com._2010._04._12.NextivaWS.CameraID id, System.DateTime start, System.DateTime end, string fileName, schemas.syravex.com._2010._04._12.NextivaWS.ExportNextivaOptions exportOptions);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/ExportUpdateStatus", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/ExportUpdateStatus" +
        "Response")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/ExportUpdateStatusNextivaWSF" +
        "aultFault", Name="NextivaWSFault")]
    schemas.syravex.com._2010._04._12.NextivaWS.ExportStatusInfo ExportUpdateStatus(schemas.syravex.com._2010._04._12.NextivaWS.ExportID id);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/ExportUpdateStatus", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/ExportUpdateStatus" +
        "Response")]
    System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.ExportStatusInfo> ExportUpdateStatusAsync(schemas.syravex.com._2010._04._12.NextivaWS.ExportID id);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/ExportDisposeServerResources", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/ExportDisposeSer" +
        "verResourcesResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/ExportDisposeServerResource" +
        "sNextivaWSFaultFault", Name="NextivaWSFault")]
    void ExportDisposeServerResources(schemas.syravex.com._2010._04._12.NextivaWS.ExportID exportInfo);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/ExportDisposeServerResources", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/ExportDisposeSer" +
        "verResourcesResponse")]
    System.Threading.Tasks.Task ExportDisposeServerResourcesAsync(schemas.syravex.com._2010._04._12.NextivaWS.ExportID exportInfo);

    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/CreateAndSaveBookmark", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/CreateAndSaveBookmar" +
        "kResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/CreateAndSaveBookmarkNextiv" +
        "aWSFaultFault", Name="NextivaWSFault")]
    schemas.syravex.com._2010._04._12.NextivaWS.BookmarkInfo CreateAndSaveBookmark(schemas.syravex.com._2010._04._12.NextivaWS.BookmarkInfo oInfo);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/CreateAndSaveBookmark", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/CreateAndSaveBookmar" +
        "kResponse")]
    System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.BookmarkInfo> CreateAndSaveBookmarkAsync(schemas.syravex.com._2010._04._12.NextivaWS.BookmarkInfo oInfo);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/DeleteBookmark", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/DeleteBookmarkRespons" +
        "e")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/DeleteBookmarkNextivaWSFault" +
        "Fault", Name="NextivaWSFault")]
    void DeleteBookmark(schemas.syravex.com._2010._04._12.NextivaWS.BookmarkID oInfo);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/DeleteBookmark", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/DeleteBookmarkRespons" +
        "e")]
    System.Threading.Tasks.Task DeleteBookmarkAsync(schemas.syravex.com._2010._04._12.NextivaWS.BookmarkID oInfo);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetBookmark", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetBookmarkResponse" +
        "")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetBookmarkNextivaWSFaultFa" +
        "ult", Name="NextivaWSFault")]
    schemas.syravex.com._2010._04._12.NextivaWS.BookmarkInfo[] GetBookmark(schemas.syravex.com._2010._04._12.NextivaWS.BookmarkSearchFilter filter);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetBookmark", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetBookmarkResponse" +
        "")]
    System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.BookmarkInfo[]> GetBookmarkAsync(schemas.syravex.com._2010._04._12.NextivaWS.BookmarkSearchFilter filter);

    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetUser", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetUserResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetUserNextivaWSFaultFault", Name="NextivaWSFault")]
    schemas.syravex.com._2010._04._12.NextivaWS.UserBasicInfo[] GetUser(schemas.syravex.com._2010._04._12.NextivaWS.UserBasicInfo filter);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetUser", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetUserResponse")]
    System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.UserBasicInfo[]> GetUserAsync(schemas.syravex.com._2010._04._12.NextivaWS.UserBasicInfo filter);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/HasAccessRight", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/HasAccessRightRespo" +
        "nse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/HasAccessRightNextivaWSFault" +
        "Fault", Name="NextivaWSFault")]
    bool HasAccessRight(schemas.syravex.com._2010._04._12.NextivaWS.AccessRight right, schemas.syravex.com._2010._04._12.NextivaWS.AccessType accessType);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/HasAccessRight", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/HasAccessRightRespo" +
        "nse")]
    System.Threading.Tasks.Task<bool> HasAccessRightAsync(schemas.syravex.com._2010._04._12.NextivaWS.AccessRight right, schemas.syravex.com._2010._04._12.NextivaWS.AccessType accessType);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetAccessRights", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetAccessRightsRespo" +
        "nse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetAccessRightsNextivaWSFault" +
        "Fault", Name="NextivaWSFault")]
    System.Collections.Generic.Dictionary<schemas.syravex.com._2010._04._12.NextivaWS.AccessRight, schemas.syravex.com._2010._04._12.NextivaWS.AccessType[]> GetAccessRights();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetAccessRights", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetAccessRightsRespo" +
        "nse")]
    System.Threading.Tasks.Task<System.Collections.Generic.Dictionary<schemas.syravex.com._2010._04._12.NextivaWS.AccessRight, schemas.syravex.com._2010._04._12.NextivaWS.AccessType[]>> GetAccessRightsAsync();

    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetAlarmBasicInfo", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetAlarmBasicInfoResp" +
        "onse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetAlarmBasicInfoNextivaWSF" +
        "aultFault", Name="NextivaWSFault")]
    schemas.syravex.com._2010._04._12.NextivaWS.AlarmBasicInfo[] GetAlarmBasicInfo(schemas.syravex.com._2010._04._12.NextivaWS.AlarmSearchFilter filter, int maxCount);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetAlarmBasicInfo", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetAlarmBasicInfoResp" +
        "onse")]
    System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.AlarmBasicInfo[]> GetAlarmBasicInfoAsync(schemas.syravex.com._2010._04._12.NextivaWS.AlarmSearchFilter filter, int maxCount);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetAlarmInfo", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetAlarmInfoResponse" +
        "")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetAlarmInfoNextivaWSFault" +
        "Fault", Name="NextivaWSFault")]
    schemas.syravex.com._2010._04._12.NextivaWS.AlarmInfo[] GetAlarmInfo(schemas.syravex.com._2010._04._12.NextivaWS.AlarmSearchFilter filter, int maxCount);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetAlarmInfo", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetAlarmInfoResponse" +
        "")]
    System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.AlarmInfo[]> GetAlarmInfoAsync(schemas.syravex.com._2010._04._12.NextivaWS.AlarmSearchFilter filter, int maxCount);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetAlarmFileAttachmentData", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetAlarmFileAttachme" +
        "ntDataResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetAlarmFileAttachmentData" +
        "NextivaWSFaultFault", Name="NextivaWSFault")]
    schemas.syravex.com._2010._04._12.NextivaWS.AlarmFileAttachmentData GetAlarmFileAttachmentData(schemas.syravex.com._2010._04._12.NextivaWS.AlarmAttachmentID file);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetAlarmFileAttachmentData", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetAlarmFileAttachme" +
        "ntDataResponse")]
    System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.AlarmFileAttachmentData> GetAlarmFileAttachmentDataAsync(schemas.syravex.com._2010._04._12.NextivaWS.AlarmAttachmentID file);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetAlarmImageAttachmentData", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetAlarmImageAttachment" +
        "DataResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetAlarmImageAttachmentData" +
        "NextivaWSFaultFault", Name="NextivaWSFault")]
    schemas.syravex.com._2010._04._12.NextivaWS.AlarmImageAttachmentData GetAlarmImageAttachmentData(schemas.syravex.com._2010._04._12.NextivaWS.AlarmAttachmentID image);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetAlarmImageAttachmentData", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetAlarmImageAttachment" +
        "DataResponse")]
    System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.AlarmImageAttachmentData> GetAlarmImageAttachmentDataAsync(schemas.syravex.com._2010._04._12.NextivaWS.AlarmAttachmentID image);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/AcknowledgeAlarm", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/AcknowledgeAlarmRes" +
        "ponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/AcknowledgeAlarmNextivaWSFa" +
        "ultFault", Name="NextivaWSFault")]
    void AcknowledgeAlarm(schemas.syravex.com._2010._04._12.NextivaWS.AlarmAcknowledgeInfo alarmToAck);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/AcknowledgeAlarm", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/AcknowledgeAlarmRes" +
        "ponse")]
    System.Threading.Tasks.Task AcknowledgeAlarmAsync(schemas.syravex.com._2010._04._12.NextivaWS.AlarmAcknowledgeInfo alarmToAck);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/AcknowledgeMultipleAlarms", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/AcknowledgeMultipleAlarms" +
        "Response")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/AcknowledgeMultipleAlarmsNex" +
        "tivaWSFaultFault", Name="NextivaWSFault")]
    void AcknowledgeMultipleAlarms(schemas.syravex.com._2010._04._12.NextivaWS.AlarmAcknowledgeInfo[] alarmsToAck);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/AcknowledgeMultipleAlarms", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/AcknowledgeMultipleAlarms" +
        "Response")]
    System.Threading.Tasks.Task AcknowledgeMultipleAlarmsAsync(schemas.syravex.com._2010._04._12.NextivaWS.AlarmAcknowledgeInfo[] alarmsToAck);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/UnAcknowledgeAlarm", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/UnAcknowledgeAlarmR" +
        "esponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/UnAcknowledgeAlarmNextivaWSF" +
        "aultFault", Name="NextivaWSFault")]
    void UnAcknowledgeAlarm(schemas.syravex.com._2010._04._12.NextivaWS.AlarmAcknowledgeInfo alarmToUnAck);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/UnAcknowledgeAlarm", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/UnAcknowledgeAlarmR" +
        "esponse")]
    System.Threading.Tasks.Task UnAcknowledgeAlarmAsync(schemas.syravex.com._2010._04._12.NextivaWS.AlarmAcknowledgeInfo alarmToUnAck);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/UnAcknowledgeMultipleAlarms", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/UnAcknowledgeMultipl" +
        "eAlarmsResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/UnAcknowledgeMultipleAlarm" +
        "sNextivaWSFaultFault", Name="NextivaWSFault")]
    void UnAcknowledgeMultipleAlarms(schemas.syravex.com._2010._04._12.NextivaWS.AlarmAcknowledgeInfo[] alarmsToUnAck);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/UnAcknowledgeMultipleAlarms", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/UnAcknowledgeMultipl" +
        "eAlarmsResponse")]
    System.Threading.Tasks.Task UnAcknowledgeMultipleAlarmsAsync(schemas.syravex.com._2010._04._12.NextivaWS.AlarmAcknowledgeInfo[] alarmsToUnAck);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetTourBasicInfo", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetTourBasicInfoRespon" +
        "se")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetTourBasicInfoNextivaWSFault" +
        "Fault", Name="NextivaWSFault")]
    schemas.syravex.com._2010._04._12.NextivaWS.TourBasicInfo[] GetTourBasicInfo(schemas.syravex.com._2010._04._12.NextivaWS.TourSearchFilter filter);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetTourBasicInfo", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetTourBasicInfoRespon" +
        "se")]
    System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.TourBasicInfo[]> GetTourBasicInfoAsync(schemas.syravex.com._2010._04._12.NextivaWS.TourSearchFilter filter);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetTourInfo", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetTourInfoResponse" +
        "")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetTourInfoNextivaWSFaultF" +
        "ault", Name="NextivaWSFault")]
    schemas.syravex.com._2010._04._12.NextivaWS.TourInfo[] GetTourInfo(schemas.syravex.com._2010._04._12.NextivaWS.TourSearchFilter filter);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetTourInfo", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetTourInfoResponse" +
        "")]
    System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.TourInfo[]> GetTourInfoAsync(schemas.syravex.com._2010._04._12.NextivaWS.TourSearchFilter filter);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetSalvoBasicInfo", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetSalvoBasicInfoResp" +
        "onse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetSalvoBasicInfoNextivaWS" +
        "FaultFault", Name="NextivaWSFault")]
    schemas.syravex.com._2010._04._12.NextivaWS.SalvoBasicInfo[] GetSalvoBasicInfo(schemas.syravex.com._2010._04._12.NextivaWS.SalvoSearchFilter filter);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetSalvoBasicInfo", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetSalvoBasicInfoResp" +
        "onse")]
    System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.SalvoBasicInfo[]> GetSalvoBasicInfoAsync(schemas.syravex.com._2010._04._12.NextivaWS.SalvoSearchFilter filter);

    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzControl", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzControlResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzControlNextivaWSFaultFault", Name="NextivaWSFault")]
    void PtzControl(schemas.syravex.com._2010._04._12.NextivaWS.CameraID camera, System.Nullable<int> panSpeed, System.Nullable<int> tiltSpeed, System.Nullable<int> zoomSpeed);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzControl", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzControlResponse")]
    System.Threading.Tasks.Task PtzControlAsync(schemas.syravex.com._2010._04._12.NextivaWS.CameraID camera, System.Nullable<int> panSpeed, System.Nullable<int> tiltSpeed, System.Nullable<int> zoomSpeed);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzGenericControl", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzGenericControlRespo" +
        "nse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzGenericControlNextivaWSFaul" +
        "tFault", Name="NextivaWSFault")]
    void PtzGenericControl(schemas.syravex.com._2010._04._12.NextivaWS.CameraID camera, schemas.syravex.com._2010._04._12.NextivaWS.PtzOperation ptzOp, int speed);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzGenericControl", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzGenericControlRespo" +
        "nse")]
    System.Threading.Tasks.Task PtzGenericControlAsync(schemas.syravex.com._2010._04._12.NextivaWS.CameraID camera, schemas.syravex.com._2010._04._12.NextivaWS.PtzOperation ptzOp, int speed);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzAllStop", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzAllStopResponse" +
        "")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzAllStopNextivaWSFaultFau" +
        "lt", Name="NextivaWSFault")]
    void PtzAllStop(schemas.syravex.com._2010._04._12.NextivaWS.CameraID camera);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzAllStop", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzAllStopResponse" +
        "")]
    System.Threading.Tasks.Task PtzAllStopAsync(schemas.syravex.com._2010._04._12.NextivaWS.CameraID camera);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzLock", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzLockResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzLockNextivaWSFaultFault", Name="NextivaWSFault")]
    void PtzLock(schemas.syravex.com._2010._04._12.NextivaWS.CameraID camera);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzLock", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzLockResponse")]
    System.Threading.Tasks.Task PtzLockAsync(schemas.syravex.com._2010._04._12.NextivaWS.CameraID camera);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzUnlock", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzUnlockResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzUnlockNextivaWSFaultFault" +
        "", Name="NextivaWSFault")]
    void PtzUnlock(schemas.syravex.com._2010._04._12.NextivaWS.CameraID camera);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzUnlock", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzUnlockResponse")]
    System.Threading.Tasks.Task PtzUnlockAsync(schemas.syravex.com._2010._04._12.NextivaWS.CameraID camera);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzIsLocked", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzIsLockedResponse" +
        "")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzIsLockedNextivaWSFaultF" +
        "ault", Name="NextivaWSFault")]
    bool PtzIsLocked(schemas.syravex.com._2010._04._12.NextivaWS.CameraID camera);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzIsLocked", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzIsLockedResponse" +
        "")]
    System.Threading.Tasks.Task<bool> PtzIsLockedAsync(schemas.syravex.com._2010._04._12.NextivaWS.CameraID camera);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzFocus", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzFocusResponse" +
        "")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzFocusNextivaWSFaultFault" +
        "", Name="NextivaWSFault")]
    void PtzFocus(schemas.syravex.com._2010._04._12.NextivaWS.CameraID camera, int nFocusSpeed);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzFocus", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzFocusResponse" +
        "")]
    System.Threading.Tasks.Task PtzFocusAsync(schemas.syravex.com._2010._04._12.NextivaWS.CameraID camera, int nFocusSpeed);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzIris", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzIrisResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzIrisNextivaWSFaultFault", Name="NextivaWSFault")]
    void PtzIris(schemas.syravex.com._2010._04._12.NextivaWS.CameraID camera, int nIrisSpeed);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzIris", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzIrisResponse")]
    System.Threading.Tasks.Task PtzIrisAsync(schemas.syravex.com._2010._04._12.NextivaWS.CameraID camera, int nIrisSpeed);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzSetFeatureMode", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzSetFeatureModeResp" +
        "onse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzSetFeatureModeNextivaWS" +
        "FaultFault", Name="NextivaWSFault")]
    void PtzSetFeatureMode(schemas.syravex.com._2010._04._12.NextivaWS.CameraID camera, schemas.syravex.com._2010._04._12.NextivaWS.PtzFeature feature, schemas.syravex.com._2010._04._12.NextivaWS.PtzFeatureModes mode);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzSetFeatureMode", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzSetFeatureModeResp" +
        "onse")]
    System.Threading.Tasks.Task PtzSetFeatureModeAsync(schemas.syravex.com._2010._04._12.NextivaWS.CameraID camera, schemas.syravex.com._2010._04._12.NextivaWS.PtzFeature feature, schemas.syravex.com._2010._04._12.NextivaWS.PtzFeatureModes mode);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzMenu", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzMenuResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzMenuNextivaWSFaultFault", Name="NextivaWSFault")]
    void PtzMenu(schemas.syravex.com._2010._04._12.NextivaWS.CameraID camera, schemas.syravex.com._2010._04._12.NextivaWS.PtzMenuCommand cmd);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzMenu", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzMenuResponse")]
    System.Threading.Tasks.Task PtzMenuAsync(schemas.syravex.com._2010._04._12.NextivaWS.CameraID camera, schemas.syravex.com._2010._04._12.NextivaWS.PtzMenuCommand cmd);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzGetCapabilities", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzGetCapabilitiesRe" +
        "sponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzGetCapabilitiesNextivaWSFau" +
        "ltFault", Name="NextivaWSFault")]
    schemas.syravex.com._2010._04._12.NextivaWS.PtzCapabilities PtzGetCapabilities(schemas.syravex.com._2010._04._12.NextivaWS.CameraID camera);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzGetCapabilities", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzGetCapabilitiesRe" +
        "sponse")]
    System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.PtzCapabilities> PtzGetCapabilitiesAsync(schemas.syravex.com._2010._04._12.NextivaWS.CameraID camera);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/IsPtzCapabilitySupported", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/IsPtzCapabilitySupp" +
        "ortedResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/IsPtzCapabilitySupportedNext" +
        "ivaWSFaultFault", Name="NextivaWSFault")]
    bool IsPtzCapabilitySupported(schemas.syravex.com._2010._04._12.NextivaWS.PtzCapabilities AllCapsSupported, schemas.syravex.com._2010._04._12.NextivaWS.PtzCapabilities OneCap);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/IsPtzCapabilitySupported", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/IsPtzCapabilitySupp" +
        "ortedResponse")]
    System.Threading.Tasks.Task<bool> IsPtzCapabilitySupportedAsync(schemas.syravex.com._2010._04._12.NextivaWS.PtzCapabilities AllCapsSupported, schemas.syravex.com._2010._04._12.NextivaWS.PtzCapabilities OneCap);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzGetPresetInfo", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzGetPresetInfoRespon" +
        "se")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzGetPresetInfoNextivaWSFault" +
        "Fault", Name="NextivaWSFault")]
    schemas.syravex.com._2010._04._12.NextivaWS.PtzPresetInfo[] PtzGetPresetInfo(schemas.syravex.com._2010._04._12.NextivaWS.CameraID camera, schemas.syravex.com._2010._04._12.NextivaWS.PtzPresetInfo filter);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzGetPresetInfo", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzGetPresetInfoRespon" +
        "se")]
    System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.PtzPresetInfo[]> PtzGetPresetInfoAsync(schemas.syravex.com._2010._04._12.NextivaWS.CameraID camera, schemas.syravex.com._2010._04._12.NextivaWS.PtzPresetInfo filter);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzCreateAndSavePresetInfo", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzCreateAndSavePr" +
        "esetInfoResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzCreateAndSavePresetInfoNe" +
        "xtivaWSFaultFault", Name="NextivaWSFault")]
    schemas.syravex.com._2010._04._12.NextivaWS.PtzPresetInfo PtzCreateAndSavePresetInfo(schemas.syravex.com._2010._04._12.NextivaWS.CameraID camera, string strName, int nNumber);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzCreateAndSavePresetInfo", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzCreateAndSavePr" +
        "esetInfoResponse")]
    System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.PtzPresetInfo> PtzCreateAndSavePresetInfoAsync(schemas.syravex.com._2010._04._12.NextivaWS.CameraID camera, string strName, int nNumber);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzUpdatePresetInfo", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzUpdatePresetInfoR" +
        "esponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzUpdatePresetInfoNextivaWSF" +
        "aultFault", Name="NextivaWSFault")]
    void PtzUpdatePresetInfo(schemas.syravex.com._2010._04._12.NextivaWS.CameraID camera, schemas.syravex.com._2010._04._12.NextivaWS.PtzPresetInfo update);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzUpdatePresetInfo", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzUpdatePresetInfoR" +
        "esponse")]
    System.Threading.Tasks.Task PtzUpdatePresetInfoAsync(schemas.syravex.com._2010._04._12.NextivaWS.CameraID camera, schemas.syravex.com._2010._04._12.NextivaWS.PtzPresetInfo update);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzDeletePreset", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzDeletePresetRespo" +
        "nse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzDeletePresetNextivaWSFau" +
        "ltFault", Name="NextivaWSFault")]
    void PtzDeletePreset(schemas.syravex.com._2010._04._12.NextivaWS.CameraID camera, schemas.syravex.com._2010._04._12.NextivaWS.PtzPresetInfo del);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzDeletePreset", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzDeletePresetRespo" +
        "nse")]
    System.Threading.Tasks.Task PtzDeletePresetAsync(schemas.syravex.com._2010._04._12.NextivaWS.CameraID camera, schemas.syravex.com._2010._04._12.NextivaWS.PtzPresetInfo del);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzRenamePreset", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzRenamePresetRespon" +
        "se")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzRenamePresetNextivaWSFault" +
        "Fault", Name="NextivaWSFault")]
    void PtzRenamePreset(schemas.syravex.com._2010._04._12.NextivaWS.CameraID camera, schemas.syravex.com._2010._04._12.NextivaWS.PtzPresetInfo rename);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzRenamePreset", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzRenamePresetRespon" +
        "se")]
    System.Threading.Tasks.Task PtzRenamePresetAsync(schemas.syravex.com._2010._04._12.NextivaWS.CameraID camera, schemas.syravex.com._2010._04._12.NextivaWS.PtzPresetInfo rename);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzGetNumberOfSupportedPreset", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzGetNumberOfSu" +
        "pportedPresetResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzGetNumberOfSupportedPres" +
        "etNextivaWSFaultFault", Name="NextivaWSFault")]
    int PtzGetNumberOfSupportedPreset(schemas.syravex.com._2010._04._12.NextivaWS.CameraID camera);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzGetNumberOfSupportedPreset", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzGetNumberOfSu" +
        "pportedPresetResponse")]
    System.Threading.Tasks.Task<int> PtzGetNumberOfSupportedPresetAsync(schemas.syravex.com._2010._04._12.NextivaWS.CameraID camera);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzGotoPreset", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzGotoPresetRespons" +
        "e")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzGotoPresetNextivaWSFault" +
        "Fault", Name="NextivaWSFault")]
    void PtzGotoPreset(schemas.syravex.com._2010._04._12.NextivaWS.CameraID camera, schemas.syravex.com._2010._04._12.NextivaWS.PtzPresetInfo preset);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzGotoPreset", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzGotoPresetRespons" +
        "e")]
    System.Threading.Tasks.Task PtzGotoPresetAsync(schemas.syravex.com._2010._04._12.NextivaWS.CameraID camera, schemas.syravex.com._2010._04._12.NextivaWS.PtzPresetInfo preset);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzGetPatternInfo", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzGetPatternInfoRe" +
        "sponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzGetPatternInfoNextivaW" +
        "SFaultFault", Name="NextivaWSFault")]
    schemas.syravex.com._2010._04._12.NextivaWS.PtzPatternInfo[] PtzGetPatternInfo(schemas.syravex.com._2010._04._12.NextivaWS.CameraID camera, schemas.syravex.com._2010._04._12.NextivaWS.PtzPatternInfo filter);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzGetPatternInfo", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzGetPatternInfoRe" +
        "sponse")]
    System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.PtzPatternInfo[]> PtzGetPatternInfoAsync(schemas.syravex.com._2010._04._12.NextivaWS.CameraID camera, schemas.syravex.com._2010._04._12.NextivaWS.PtzPatternInfo filter);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzCreateAndSavePatternInfo", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzCreateAndSave" +
        "PatternInfoResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzCreateAndSavePatternIn" +
        "foNextivaWSFaultFault", Name="NextivaWSFault")]
    schemas.syravex.com._2010._04._12.NextivaWS.PtzPatternInfo PtzCreateAndSavePatternInfo(schemas.syravex.com._2010._04._12.NextivaWS.CameraID camera, string strName, int nNumber);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzCreateAndSavePatternInfo", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzCreateAndSave" +
        "PatternInfoResponse")]
    System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.PtzPatternInfo> PtzCreateAndSavePatternInfoAsync(schemas.syravex.com._2010._04._12.NextivaWS.CameraID camera, string strName, int nNumber);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzUpdatePatternInfo", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzUpdatePatternIn" +
        "foResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzUpdatePatternInfoNex" +
        "tivaWSFaultFault", Name="NextivaWSFault")]
    void PtzUpdatePatternInfo(schemas.syravex.com._2010._04._12.NextivaWS.CameraID camera, schemas.syravex.com._2010._04._12.NextivaWS.PtzPatternInfo update);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzUpdatePatternInfo", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzUpdatePatternIn" +
        "foResponse")]
    System.Threading.Tasks.Task PtzUpdatePatternInfoAsync(schemas.syravex.com._2010._04._12.NextivaWS.CameraID camera, schemas.syravex.com._2010._04._12.NextivaWS.PtzPatternInfo update);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzDeletePattern", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzDeletePatternResp" +
        "onse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzDeletePatternNextivaWS" +
        "FaultFault", Name="NextivaWSFault")]
    void PtzDeletePattern(schemas.syravex.com._2010._04._12.NextivaWS.CameraID camera, schemas.syravex.com._2010._04._12.NextivaWS.PtzPatternInfo del);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzDeletePattern", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzDeletePatternResp" +
        "onse")]
    System.Threading.Tasks.Task PtzDeletePatternAsync(schemas.syravex.com._2010._04._12.NextivaWS.CameraID camera, schemas.syravex.com._2010._04._12.NextivaWS.PtzPatternInfo del);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzGetNumberOfSupportedPattern", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzGetNumberOfS" +
        "upportedPatternResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzGetNumberOfSupportedPatt" +
        "ernNextivaWSFaultFault", Name="NextivaWSFault")]
    int PtzGetNumberOfSupportedPattern(schemas.syravex.com._2010._04._12.NextivaWS.CameraID camera);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzGetNumberOfSupportedPattern", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzGetNumberOfS" +
        "upportedPatternResponse")]
    System.Threading.Tasks.Task<int> PtzGetNumberOfSupportedPatternAsync(schemas.syravex.com._2010._04._12.NextivaWS.CameraID camera);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzStartRecordingPattern", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzStartRecordingPa" +
        "tternResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzStartRecordingPatternN" +
        "extivaWSFaultFault", Name="NextivaWSFault")]
    void PtzStartRecordingPattern(schemas.syravex.com._2010._04._12.NextivaWS.CameraID camera, schemas.syravex.com._2010._04._12.NextivaWS.PtzPatternInfo pattern);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzStartRecordingPattern", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzStartRecordingPa" +
        "tternResponse")]
    System.Threading.Tasks.Task PtzStartRecordingPatternAsync(schemas.syravex.com._2010._04._12.NextivaWS.CameraID camera, schemas.syravex.com._2010._04._12.NextivaWS.PtzPatternInfo pattern);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzStopRecordingPattern", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzStopRecordingPa" +
        "tternResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzStopRecordingPatternN" +
        "extivaWSFaultFault", Name="NextivaWSFault")]
    void PtzStopRecordingPattern(schemas.syravex.com._2010._04._12.NextivaWS.CameraID camera, schemas.syravex.com._2010._04._12.NextivaWS.PtzPatternInfo pattern);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzStopRecordingPattern", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzStopRecordingPa" +
        "tternResponse")]
    System.Threading.Tasks.Task PtzStopRecordingPatternAsync(schemas.syravex.com._2010._04._12.NextivaWS.CameraID camera, schemas.syravex.com._2010._04._12.NextivaWS.PtzPatternInfo pattern);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzRunPattern", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzRunPatternResponse" +
        "")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzRunPatternNextivaWSFaultF" +
        "ault", Name="NextivaWSFault")]
    void PtzRunPattern(schemas.syravex.com._2010._04._12.NextivaWS.CameraID camera, schemas.syravex.com._2010._04._12.NextivaWS.PtzPatternInfo pattern);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzRunPattern", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzRunPatternResponse" +
        "")]
    System.Threading.Tasks.Task PtzRunPatternAsync(schemas.syravex.com._2010._04._12.NextivaWS.CameraID camera, schemas.syravex.com._2010._04._12.NextivaWS.PtzPatternInfo pattern);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzStopPattern", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzStopPatternRespon" +
        "se")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzStopPatternNextivaWSFault" +
        "Fault", Name="NextivaWSFault")]
    void PtzStopPattern(schemas.syravex.com._2010._04._12.NextivaWS.CameraID camera);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzStopPattern", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzStopPatternRespon" +
        "se")]
    System.Threading.Tasks.Task PtzStopPatternAsync(schemas.syravex.com._2010._04._12.NextivaWS.CameraID camera);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzGetNumberOfSupportedAuxiliaries", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzGetNumberOf" +
        "SupportedAuxiliariesResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzGetNumberOfSupportedAux" +
        "iliariesNextivaWSFaultFault", Name="NextivaWSFault")]
    int PtzGetNumberOfSupportedAuxiliaries(schemas.syravex.com._2010._04._12.NextivaWS.CameraID camera);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzGetNumberOfSupportedAuxiliaries", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzGetNumberOf" +
        "SupportedAuxiliariesResponse")]
    System.Threading.Tasks.Task<int> PtzGetNumberOfSupportedAuxiliariesAsync(schemas.syravex.com._2010._04._12.NextivaWS.CameraID camera);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzSetAuxiliary", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzSetAuxiliaryRespo" +
        "nse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzSetAuxiliaryNextivaWSFaul" +
        "tFault", Name="NextivaWSFault")]
    void PtzSetAuxiliary(schemas.syravex.com._2010._04._12.NextivaWS.CameraID camera, int nAuxiliary);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzSetAuxiliary", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzSetAuxiliaryRespo" +
        "nse")]
    System.Threading.Tasks.Task PtzSetAuxiliaryAsync(schemas.syravex.com._2010._04._12.NextivaWS.CameraID camera, int nAuxiliary);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzClearAuxiliary", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzClearAuxiliaryR" +
        "esponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzClearAuxiliaryNextivaWSFau" +
        "ltFault", Name="NextivaWSFault")]
    void PtzClearAuxiliary(schemas.syravex.com._2010._04._12.NextivaWS.CameraID camera, int nAuxiliary);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzClearAuxiliary", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzClearAuxiliaryR" +
        "esponse")]
    System.Threading.Tasks.Task PtzClearAuxiliaryAsync(schemas.syravex.com._2010._04._12.NextivaWS.CameraID camera, int nAuxiliary);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzMoveToHomePosition", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzMoveToHomePositi" +
        "onResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzMoveToHomePositionNe" +
        "xtivaWSFaultFault", Name="NextivaWSFault")]
    void PtzMoveToHomePosition(schemas.syravex.com._2010._04._12.NextivaWS.CameraID camera);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzMoveToHomePosition", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzMoveToHomePositi" +
        "onResponse")]
    System.Threading.Tasks.Task PtzMoveToHomePositionAsync(schemas.syravex.com._2010._04._12.NextivaWS.CameraID camera);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzFlip180Degrees", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzFlip180Degree" +
        "sResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzFlip180DegreesNextiv" +
        "aWSFaultFault", Name="NextivaWSFault")]
    void PtzFlip180Degrees(schemas.syravex.com._2010._04._12.NextivaWS.CameraID camera);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzFlip180Degrees", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzFlip180Degree" +
        "sResponse")]
    System.Threading.Tasks.Task PtzFlip180DegreesAsync(schemas.syravex.com._2010._04._12.NextivaWS.CameraID camera);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzGetAbsolutePosition", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzGetAbsoluteP" +
        "ositionResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzGetAbsolutePositionN" +
        "extivaWSFaultFault", Name="NextivaWSFault")]
    schemas.syravex.com._2010._04._12.NextivaWS.PtzAbsolutePosition PtzGetAbsolutePosition(schemas.syravex.com._2010._04._12.NextivaWS.CameraID camera);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzGetAbsolutePosition", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzGetAbsoluteP" +
        "ositionResponse")]
    System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.PtzAbsolutePosition> PtzGetAbsolutePositionAsync(schemas.syravex.com._2010._04._12.NextivaWS.CameraID camera);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzSetAbsolutePosition", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzSetAbsoluteP" +
        "ositionResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzSetAbsolutePositionN" +
        "extivaWSFaultFault", Name="NextivaWSFault")]
    void PtzSetAbsolutePosition(schemas.syravex.com._2010._04._12.NextivaWS.CameraID camera, schemas.syravex.com._2010._04._12.NextivaWS.PtzAbsolutePosition absPos);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzSetAbsolutePosition", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzSetAbsoluteP" +
        "ositionResponse")]
    System.Threading.Tasks.Task PtzSetAbsolutePositionAsync(schemas.syravex.com._2010._04._12.NextivaWS.CameraID camera, schemas.syravex.com._2010._04._12.NextivaWS.PtzAbsolutePosition absPos);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzReboot", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzRebootRespons" +
        "e")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzRebootNextivaWSFault" +
        "Fault", Name="NextivaWSFault")]
    void PtzReboot(schemas.syravex.com._2010._04._12.NextivaWS.CameraID camera);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzReboot", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PtzRebootRespons" +
        "e")]
    System.Threading.Tasks.Task PtzRebootAsync(schemas.syravex.com._2010._04._12.NextivaWS.CameraID camera);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/LiveMediaQuery", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/LiveMediaQueryResp" +
        "onse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/LiveMediaQueryNextivaWSFau" +
        "ltFault", Name="NextivaWSFault")]
    string[] LiveMediaQuery(schemas.syravex.com._2010._04._12.NextivaWS.CameraID camera, schemas.syravex.com._2010._04._12.NextivaWS.MediaStreamQuality quality, bool audio);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/LiveMediaQuery", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/LiveMediaQueryResp" +
        "onse")]
    System.Threading.Tasks.Task<string[]> LiveMediaQueryAsync(schemas.syravex.com._2010._04._12.NextivaWS.CameraID camera, schemas.syravex.com._2010._04._12.NextivaWS.MediaStreamQuality quality, bool audio);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/LiveMediaQueryHLS", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/LiveMediaQueryHLSRe" +
        "sponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/LiveMediaQueryHLSNextivaW" +
        "SFaultFault", Name="NextivaWSFault")]
    string[] LiveMediaQueryHLS(schemas.syravex.com._2010._04._12.NextivaWS.CameraID camera, schemas.syravex.com._2010._04._12.NextivaWS.MediaStreamQuality quality, bool audio);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/LiveMediaQueryHLS", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/LiveMediaQueryHLSRe" +
        "sponse")]
    System.Threading.Tasks.Task<string[]> LiveMediaQueryHLSAsync(schemas.syravex.com._2010._04._12.NextivaWS.CameraID camera, schemas.syravex.com._2010._04._12.NextivaWS.MediaStreamQuality quality, bool audio);

    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/LiveMediaStreamToMonitor", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/LiveMediaStre" +
        "amToMonitorResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/LiveMediaStreamToMonito" +
        "rNextivaWSFaultFault", Name="NextivaWSFault")]
    void LiveMediaStreamToMonitor(schemas.syravex.com._2010._04._12.NextivaWS.CameraInfo camera, schemas.syravex.com._2010._04._12.NextivaWS.MonitorInfo monitor);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/LiveMediaStreamToMonitor", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/LiveMediaStre" +
        "amToMonitorResponse")]
    System.Threading.Tasks.Task LiveMediaStreamToMonitorAsync(schemas.syravex.com._2010._04._12.NextivaWS.CameraInfo camera, schemas.syravex.com._2010._04._12.NextivaWS.MonitorInfo monitor);

    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/TourMediaQuery", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/TourMediaQueryRespo" +
        "nse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/TourMediaQueryNextivaWSFaul" +
        "tFault", Name="NextivaWSFault")]
    string[] TourMediaQuery(schemas.syravex.com._2010._04._12.NextivaWS.TourID tour, schemas.syravex.com._2010._04._12.NextivaWS.MediaStreamQuality quality);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/TourMediaQuery", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/TourMediaQueryRespo" +
        "nse")]
    System.Threading.Tasks.Task<string[]> TourMediaQueryAsync(schemas.syravex.com._2010._04._12.NextivaWS.TourID tour, schemas.syravex.com._2010._04._12.NextivaWS.MediaStreamQuality quality);

    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PlaybackMediaQuery", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PlaybackMediaQ" +
        "ueryResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PlaybackMediaQueryNex" +
        "tivaWSFaultFault", Name="NextivaWSFault")]
    string[] PlaybackMediaQuery(schemas.syravex.com._2010._04._12.NextivaWS.CameraID camera, schemas.syravex.com._2010._04._12.NextivaWS.MediaStreamQuality quality, bool audio, System.DateTime start, System.DateTime end);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PlaybackMediaQuery", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PlaybackMediaQ" +
        "ueryResponse")]
    System.Threading.Tasks.Task<string[]> PlaybackMediaQueryAsync(schemas.syravex.com._2010._04._12.NextivaWS.CameraID camera, schemas.syravex.com._2010._04._12.NextivaWS.MediaStreamQuality quality, bool audio, System.DateTime start, System.DateTime end);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PlaybackMediaQueryHLS", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PlaybackMediaQ" +
        "ueryHLSResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PlaybackMediaQueryHLSN" +
        "extivaWSFaultFault", Name="NextivaWSFault")]
    string[] PlaybackMediaQueryHLS(schemas.syravex.com._2010._04._12.NextivaWS.CameraID camera, schemas.syravex.com._2010._04._12.NextivaWS.MediaStreamQuality quality, bool audio, System.DateTime start, System.DateTime end);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PlaybackMediaQueryHLS", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/PlaybackMediaQ" +
        "ueryHLSResponse")]
    System.Threading.Tasks.Task<string[]> PlaybackMediaQueryHLSAsync(schemas.syravex.com._2010._04._12.NextivaWS.CameraID camera, schemas.syravex.com._2010._04._12.NextivaWS.MediaStreamQuality quality, bool audio, System.DateTime start, System.DateTime end);

    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/CloseMedia", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/CloseMediaRespons" +
        "e")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/CloseMediaNextivaWSFaultFault" +
        "", Name="NextivaWSFault")]
    void CloseMedia(string streamIdOrUri);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/CloseMedia", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/CloseMediaRespons" +
        "e")]
    System.Threading.Tasks.Task CloseMediaAsync(string streamIdOrUri);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/SessionKeepAlive", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/SessionKeepAliveRe" +
        "sponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/SessionKeepAliveNextivaWSF" +
        "aultFault", Name="NextivaWSFault")]
    int SessionKeepAlive();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/SessionKeepAlive", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/SessionKeepAliveRe" +
        "sponse")]
    System.Threading.Tasks.Task<int> SessionKeepAliveAsync();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/SessionGetTimeToLive", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/SessionGetTimeToLive" +
        "Response")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/SessionGetTimeToLiveNextivaW" +
        "SFaultFault", Name="NextivaWSFault")]
    int SessionGetTimeToLive();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/SessionGetTimeToLive", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/SessionGetTimeToLive" +
        "Response")]
    System.Threading.Tasks.Task<int> SessionGetTimeToLiveAsync();

    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetTimeZoneInfo", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetTimeZoneInfoRes" +
        "ponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetTimeZoneInfoNextivaWSFa" +
        "ultFault", Name="NextivaWSFault")]
    schemas.syravex.com._2010._04._12.NextivaWS.ServerTimeZoneInfo GetTimeZoneInfo(int year, int yearBack);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetTimeZoneInfo", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetTimeZoneInfoRes" +
        "ponse")]
    System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.ServerTimeZoneInfo> GetTimeZoneInfoAsync(int year, int yearBack);

    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetWorkspaceBasicInfo", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetWorkspaceBasic" +
        "InfoResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetWorkspaceBasicInfoNextivaW" +
        "SFaultFault", Name="NextivaWSFault")]
    schemas.syravex.com._2010._04._12.NextivaWS.WorkspaceBasicInfo[] GetWorkspaceBasicInfo(schemas.syravex.com._2010._04._12.NextivaWS.WorkspaceBasicInfo filter);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetWorkspaceBasicInfo", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetWorkspaceBasic" +
        "InfoResponse")]
    System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.WorkspaceBasicInfo[]> GetWorkspaceBasicInfoAsync(schemas.syravex.com._2010._04._12.NextivaWS.WorkspaceBasicInfo filter);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetWorkspaceInfo", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetWorkspaceInfoResponse" +
        "")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetWorkspaceInfoNextivaWSFaultF" +
        "ault", Name="NextivaWSFault")]
    schemas.syravex.com._2010._04._12.NextivaWS.WorkspaceInfo GetWorkspaceInfo(schemas.syravex.com._2010._04._12.NextivaWS.WorkspaceID workspaceID);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetWorkspaceInfo", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetWorkspaceInfoResponse" +
        "")]
    System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.WorkspaceInfo> GetWorkspaceInfoAsync(schemas.syravex.com._2010._04._12.NextivaWS.WorkspaceID workspaceID);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/SaveWorkspace", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/SaveWorkspaceRespo" +
        "nse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/SaveWorkspaceNextivaWSFault" +
        "Fault", Name="NextivaWSFault")]
    schemas.syravex.com._2010._04._12.NextivaWS.WorkspaceBasicInfo SaveWorkspace(schemas.syravex.com._2010._04._12.NextivaWS.WorkspaceInfo workspace, bool replace);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/SaveWorkspace", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/IService/SaveWorkspaceRespo" +
        "nse")]
    System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.WorkspaceBasicInfo> SaveWorkspaceAsync(schemas.syravex.com._2010._04._12.NextivaWS.WorkspaceInfo workspace, bool replace);
}
