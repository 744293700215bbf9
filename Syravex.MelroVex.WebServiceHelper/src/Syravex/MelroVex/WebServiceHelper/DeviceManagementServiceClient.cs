namespace Syravex.MelroVex.WebServiceHelper
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class DeviceManagementServiceClient : System.ServiceModel.ClientBase<Syravex.MelroVex.WebServiceHelper.IDeviceManagementService>, Syravex.MelroVex.WebServiceHelper.IDeviceManagementService
    {
        public DeviceManagementServiceClient()
        {
        }

        public DeviceManagementServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName)
        {
        }

        public DeviceManagementServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }

        public DeviceManagementServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }

        public DeviceManagementServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress)
        {
        }

        public schemas.syravex.com._2010._04._12.NextivaWS.OutputRelayInfo[] GetOutputRelays(schemas.syravex.com._2010._04._12.NextivaWS.OutputRelaySearchFilter filter)
        {
            return base.Channel.GetOutputRelays(filter);
        }

        public System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.OutputRelayInfo[]> GetOutputRelaysAsync(schemas.syravex.com._2010._04._12.NextivaWS.OutputRelaySearchFilter filter)
        {
            return base.Channel.GetOutputRelaysAsync(filter);
        }

        public schemas.syravex.com._2010._04._12.NextivaWS.DryContactInfo[] GetDryContacts(schemas.syravex.com._2010._04._12.NextivaWS.DryContactSearchFilter filter)
        {
            return base.Channel.GetDryContacts(filter);
        }

        public System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.DryContactInfo[]> GetDryContactsAsync(schemas.syravex.com._2010._04._12.NextivaWS.DryContactSearchFilter filter)
        {
            return base.Channel.GetDryContactsAsync(filter);
        }

        public schemas.syravex.com._2010._04._12.NextivaWS.OutputRelayStates GetOutputRelayState(schemas.syravex.com._2010._04._12.NextivaWS.OutputRelayID outputRelayID)
        {
            return base.Channel.GetOutputRelayState(outputRelayID);
        }

        public System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.OutputRelayStates> GetOutputRelayStateAsync(schemas.syravex.com._2010._04._12.NextivaWS.OutputRelayID outputRelayID)
        {
            return base.Channel.GetOutputRelayStateAsync(outputRelayID);
        }

        public void SetOutputRelayState(schemas.syravex.com._2010._04._12.NextivaWS.OutputRelayID[] outputRelayIDs, schemas.syravex.com._2010._04._12.NextivaWS.OutputRelayStates state)
        {
            base.Channel.SetOutputRelayState(outputRelayIDs, state);
        }

        public System.Threading.Tasks.Task SetOutputRelayStateAsync(schemas.syravex.com._2010._04._12.NextivaWS.OutputRelayID[] outputRelayIDs, schemas.syravex.com._2010._04._12.NextivaWS.OutputRelayStates state)
        {
            return base.Channel.SetOutputRelayStateAsync(outputRelayIDs, state);
        }
    }
}
