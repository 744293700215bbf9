namespace Syravex.MelroVex.WebServiceHelper
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class DiagnosticsServiceClient : System.ServiceModel.ClientBase<Syravex.MelroVex.WebServiceHelper.IDiagnosticsService>, Syravex.MelroVex.WebServiceHelper.IDiagnosticsService
    {
        public DiagnosticsServiceClient()
        {
        }

        public DiagnosticsServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName)
        {
        }

        public DiagnosticsServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }

        public DiagnosticsServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }

        public DiagnosticsServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress)
        {
        }

        public schemas.syravex.com._2010._04._12.NextivaWS.ServerInfo[] GetServers(schemas.syravex.com._2010._04._12.NextivaWS.ServerSearchFilter _filter)
        {
            return base.Channel.GetServers(_filter);
        }

        public System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.ServerInfo[]> GetServersAsync(schemas.syravex.com._2010._04._12.NextivaWS.ServerSearchFilter _filter)
        {
            return base.Channel.GetServersAsync(_filter);
        }

        public schemas.syravex.com._2010._04._12.NextivaWS.WindowsServiceInfo[] GetNextivaWindowsServices(schemas.syravex.com._2010._04._12.NextivaWS.ServerSearchFilter _filter, int _timeoutInMilliseconds)
        {
            return base.Channel.GetNextivaWindowsServices(_filter, _timeoutInMilliseconds);
        }

        public System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.WindowsServiceInfo[]> GetNextivaWindowsServicesAsync(schemas.syravex.com._2010._04._12.NextivaWS.ServerSearchFilter _filter, int _timeoutInMilliseconds)
        {
            return base.Channel.GetNextivaWindowsServicesAsync(_filter, _timeoutInMilliseconds);
        }

        public bool StartWindowsService(schemas.syravex.com._2010._04._12.NextivaWS.WindowsServiceInfo wsi)
        {
            return base.Channel.StartWindowsService(wsi);
        }

        public System.Threading.Tasks.Task<bool> StartWindowsServiceAsync(schemas.syravex.com._2010._04._12.NextivaWS.WindowsServiceInfo wsi)
        {
            return base.Channel.StartWindowsServiceAsync(wsi);
        }

        public bool StopWindowsService(schemas.syravex.com._2010._04._12.NextivaWS.WindowsServiceInfo wsi)
        {
            return base.Channel.StopWindowsService(wsi);
        }

        public System.Threading.Tasks.Task<bool> StopWindowsServiceAsync(schemas.syravex.com._2010._04._12.NextivaWS.WindowsServiceInfo wsi)
        {
            return base.Channel.StopWindowsServiceAsync(wsi);
        }

        public schemas.syravex.com._2010._04._12.NextivaWS.ServerStorageInfo[] GetServersStorageInfo(schemas.syravex.com._2010._04._12.NextivaWS.ServerSearchFilter _filter, schemas.syravex.com._2010._04._12.NextivaWS.StorageUseFilter _storageUseFilter, int _timeoutInMilliseconds)
        {
            return base.Channel.GetServersStorageInfo(_filter, _storageUseFilter, _timeoutInMilliseconds);
        }

        public System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.ServerStorageInfo[]> GetServersStorageInfoAsync(schemas.syravex.com._2010._04._12.NextivaWS.ServerSearchFilter _filter, schemas.syravex.com._2010._04._12.NextivaWS.StorageUseFilter _storageUseFilter, int _timeoutInMilliseconds)
        {
            return base.Channel.GetServersStorageInfoAsync(_filter, _storageUseFilter, _timeoutInMilliseconds);
        }

        public schemas.syravex.com._2010._04._12.NextivaWS.RecorderStorageHealth[] GetRecordersMediaStorageHealth(schemas.syravex.com._2010._04._12.NextivaWS.ServerSearchFilter _filter, int _timeoutInMilliseconds)
        {
            return base.Channel.GetRecordersMediaStorageHealth(_filter, _timeoutInMilliseconds);
        }

        public System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.RecorderStorageHealth[]> GetRecordersMediaStorageHealthAsync(schemas.syravex.com._2010._04._12.NextivaWS.ServerSearchFilter _filter, int _timeoutInMilliseconds)
        {
            return base.Channel.GetRecordersMediaStorageHealthAsync(_filter, _timeoutInMilliseconds);
        }

        public schemas.syravex.com._2010._04._12.NextivaWS.NextivaShareInfo[] GetNextivaSharesInfo(schemas.syravex.com._2010._04._12.NextivaWS.ServerSearchFilter _filter)
        {
            return base.Channel.GetNextivaSharesInfo(_filter);
        }

        public System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.NextivaShareInfo[]> GetNextivaSharesInfoAsync(schemas.syravex.com._2010._04._12.NextivaWS.ServerSearchFilter _filter)
        {
            return base.Channel.GetNextivaSharesInfoAsync(_filter);
        }

        public schemas.syravex.com._2010._04._12.NextivaWS.NextivaShareInfo[] GetNextivaSharesHealth(schemas.syravex.com._2010._04._12.NextivaWS.ServerSearchFilter _filter, int _timeoutInMilliseconds)
        {
            return base.Channel.GetNextivaSharesHealth(_filter, _timeoutInMilliseconds);
        }

        public System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.NextivaShareInfo[]> GetNextivaSharesHealthAsync(schemas.syravex.com._2010._04._12.NextivaWS.ServerSearchFilter _filter, int _timeoutInMilliseconds)
        {
            return base.Channel.GetNextivaSharesHealthAsync(_filter, _timeoutInMilliseconds);
        }

        public schemas.syravex.com._2010._04._12.NextivaWS.ServerSystemInfo[] GetServersSystemInfo(schemas.syravex.com._2010._04._12.NextivaWS.ServerSearchFilter _filter, int _timeoutInMilliseconds)
        {
            return base.Channel.GetServersSystemInfo(_filter, _timeoutInMilliseconds);
        }

        public System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.ServerSystemInfo[]> GetServersSystemInfoAsync(schemas.syravex.com._2010._04._12.NextivaWS.ServerSearchFilter _filter, int _timeoutInMilliseconds)
        {
            return base.Channel.GetServersSystemInfoAsync(_filter, _timeoutInMilliseconds);
        }

        public schemas.syravex.com._2010._04._12.NextivaWS.MonitoredComponentInfo[] GetMonitoredComponentList()
        {
            return base.Channel.GetMonitoredComponentList();
        }

        public System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.MonitoredComponentInfo[]> GetMonitoredComponentListAsync()
        {
            return base.Channel.GetMonitoredComponentListAsync();
        }
    }
}
