using System;
using System.ServiceModel;
namespace Syravex.MelroVex.WebServiceHelper;


[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
[System.ServiceModel.ServiceContractAttribute(Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/Diagnostics", ConfigurationName="IDiagnosticsService")]
public interface IDiagnosticsService {
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/Diagnostics/IDiagnosticsService/GetServers", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/Diagnostics/IDiagnosticsService/GetServers" +
        "Response")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/Diagnostics/IDiagnosticsService/GetServers" +
        "NextivaWSFaultFault", Name="NextivaWSFault", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    schemas.syravex.com._2010._04._12.NextivaWS.ServerInfo[] GetServers(schemas.syravex.com._2010._04._12.NextivaWS.ServerSearchFilter _filter);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/Diagnostics/IDiagnosticsService/GetServers", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/Diagnostics/IDiagnosticsService/GetServers" +
        "Response")]
    System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.ServerInfo[]> GetServersAsync(schemas.syravex.com._2010._04._12.NextivaWS.ServerSearchFilter _filter);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/Diagnostics/IDiagnosticsService/GetNextiva" +
        "WindowsServices", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/Diagnostics/IDiagnosticsService/GetNextiva" +
        "WindowsServicesResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/Diagnostics/IDiagnosticsService/GetNextiva" +
        "WindowsServicesNextivaWSFaultFault", Name="NextivaWSFault", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    schemas.syravex.com._2010._04._12.NextivaWS.WindowsServiceInfo[] GetNextivaWindowsServices(schemas.syravex.com._2010._04._12.NextivaWS.ServerSearchFilter _filter, int _timeoutInMilliseconds);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/Diagnostics/IDiagnosticsService/GetNextiva" +
        "WindowsServices", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/Diagnostics/IDiagnosticsService/GetNextiva" +
        "WindowsServicesResponse")]
    System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.WindowsServiceInfo[]> GetNextivaWindowsServicesAsync(schemas.syravex.com._2010._04._12.NextivaWS.ServerSearchFilter _filter, int _timeoutInMilliseconds);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/Diagnostics/IDiagnosticsService/StartWindow" +
        "sService", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/Diagnostics/IDiagnosticsService/StartWindow" +
        "sServiceResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/Diagnostics/IDiagnosticsService/StartWindow" +
        "sServiceNextivaWSFaultFault", Name="NextivaWSFault", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    bool StartWindowsService(schemas.syravex.com._2010._04._12.NextivaWS.WindowsServiceInfo wsi);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/Diagnostics/IDiagnosticsService/StartWindow" +
        "sService", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/Diagnostics/IDiagnosticsService/StartWindow" +
        "sServiceResponse")]
    System.Threading.Tasks.Task<bool> StartWindowsServiceAsync(schemas.syravex.com._2010._04._12.NextivaWS.WindowsServiceInfo wsi);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/Diagnostics/IDiagnosticsService/StopWindows" +
        "Service", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/Diagnostics/IDiagnosticsService/StopWindows" +
        "ServiceResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/Diagnostics/IDiagnosticsService/StopWindows" +
        "ServiceNextivaWSFaultFault", Name="NextivaWSFault", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    bool StopWindowsService(schemas.syravex.com._2010._04._12.NextivaWS.WindowsServiceInfo wsi);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/Diagnostics/IDiagnosticsService/StopWindows" +
        "Service", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/Diagnostics/IDiagnosticsService/StopWindows" +
        "ServiceResponse")]
    System.Threading.Tasks.Task<bool> StopWindowsServiceAsync(schemas.syravex.com._2010._04._12.NextivaWS.WindowsServiceInfo wsi);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/Diagnostics/IDiagnosticsService/GetServers" +
        "StorageInfo", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/Diagnostics/IDiagnosticsService/GetServers" +
        "StorageInfoResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/Diagnostics/IDiagnosticsService/GetServers" +
        "StorageInfoNextivaWSFaultFault", Name="NextivaWSFault", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    schemas.syravex.com._2010._04._12.NextivaWS.ServerStorageInfo[] GetServersStorageInfo(schemas.syravex.com._2010._04._12.NextivaWS.ServerSearchFilter _filter, schemas.syravex.com._2010._04._12.NextivaWS.StorageUseFilter _storageUseFilter, int _timeoutInMilliseconds);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/Diagnostics/IDiagnosticsService/GetServers" +
        "StorageInfo", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/Diagnostics/IDiagnosticsService/GetServers" +
        "StorageInfoResponse")]
    System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.ServerStorageInfo[]> GetServersStorageInfoAsync(schemas.syravex.com._2010._04._12.NextivaWS.ServerSearchFilter _filter, schemas.syravex.com._2010._04._12.NextivaWS.StorageUseFilter _storageUseFilter, int _timeoutInMilliseconds);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/Diagnostics/IDiagnosticsService/GetRecorder" +
        "sMediaStorageHealth", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/Diagnostics/IDiagnosticsService/GetRecorder" +
        "sMediaStorageHealthResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/Diagnostics/IDiagnosticsService/GetRecorder" +
        "sMediaStorageHealthNextivaWSFaultFault", Name="NextivaWSFault", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    schemas.syravex.com._2010._04._12.NextivaWS.RecorderStorageHealth[] GetRecordersMediaStorageHealth(schemas.syravex.com._2010._04._12.NextivaWS.ServerSearchFilter _filter, int _timeoutInMilliseconds);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/Diagnostics/IDiagnosticsService/GetRecorder" +
        "sMediaStorageHealth", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/Diagnostics/IDiagnosticsService/GetRecorder" +
        "sMediaStorageHealthResponse")]
    System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.RecorderStorageHealth[]> GetRecordersMediaStorageHealthAsync(schemas.syravex.com._2010._04._12.NextivaWS.ServerSearchFilter _filter, int _timeoutInMilliseconds);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/Diagnostics/IDiagnosticsService/GetNextiva" +
        "SharesInfo", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/Diagnostics/IDiagnosticsService/GetNextiva" +
        "SharesInfoResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/Diagnostics/IDiagnosticsService/GetNextiva" +
        "SharesInfoNextivaWSFaultFault", Name="NextivaWSFault", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    schemas.syravex.com._2010._04._12.NextivaWS.NextivaShareInfo[] GetNextivaSharesInfo(schemas.syravex.com._2010._04._12.NextivaWS.ServerSearchFilter _filter);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/Diagnostics/IDiagnosticsService/GetNextiva" +
        "SharesInfo", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/Diagnostics/IDiagnosticsService/GetNextiva" +
        "SharesInfoResponse")]
    System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.NextivaShareInfo[]> GetNextivaSharesInfoAsync(schemas.syravex.com._2010._04._12.NextivaWS.ServerSearchFilter _filter);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/Diagnostics/IDiagnosticsService/GetNextiva" +
        "SharesHealth", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/Diagnostics/IDiagnosticsService/GetNextiva" +
        "SharesHealthResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/Diagnostics/IDiagnosticsService/GetNextiva" +
        "SharesHealthNextivaWSFaultFault", Name="NextivaWSFault", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    schemas.syravex.com._2010._04._12.NextivaWS.NextivaShareInfo[] GetNextivaSharesHealth(schemas.syravex.com._2010._04._12.NextivaWS.ServerSearchFilter _filter, int _timeoutInMilliseconds);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/Diagnostics/IDiagnosticsService/GetNextiva" +
        "SharesHealth", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/Diagnostics/IDiagnosticsService/GetNextiva" +
        "SharesHealthResponse")]
    System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.NextivaShareInfo[]> GetNextivaSharesHealthAsync(schemas.syravex.com._2010._04._12.NextivaWS.ServerSearchFilter _filter, int _timeoutInMilliseconds);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/Diagnostics/IDiagnosticsService/GetServers" +
        "SystemInfo", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/Diagnostics/IDiagnosticsService/GetServers" +
        "SystemInfoResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/Diagnostics/IDiagnosticsService/GetServers" +
        "SystemInfoNextivaWSFaultFault", Name="NextivaWSFault", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    schemas.syravex.com._2010._04._12.NextivaWS.ServerSystemInfo[] GetServersSystemInfo(schemas.syravex.com._2010._04._12.NextivaWS.ServerSearchFilter _filter, int _timeoutInMilliseconds);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/Diagnostics/IDiagnosticsService/GetServers" +
        "SystemInfo", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/Diagnostics/IDiagnosticsService/GetServers" +
        "SystemInfoResponse")]
    System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.ServerSystemInfo[]> GetServersSystemInfoAsync(schemas.syravex.com._2010._04._12.NextivaWS.ServerSearchFilter _filter, int _timeoutInMilliseconds);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/Diagnostics/IDiagnosticsService/GetMonitor" +
        "edComponentList", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/Diagnostics/IDiagnosticsService/GetMonitor" +
        "edComponentListResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/Diagnostics/IDiagnosticsService/GetMonitor" +
        "edComponentListNextivaWSFaultFault", Name="NextivaWSFault", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    schemas.syravex.com._2010._04._12.NextivaWS.MonitoredComponentInfo[] GetMonitoredComponentList();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/Diagnostics/IDiagnosticsService/GetMonitor" +
        "edComponentList", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/Diagnostics/IDiagnosticsService/GetMonitor" +
        "edComponentListResponse")]
    System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.MonitoredComponentInfo[]> GetMonitoredComponentListAsync();
}
