namespace Syravex.MelroVex.WebServiceHelper
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class SystemEventServiceClient : System.ServiceModel.DuplexClientBase<Syravex.MelroVex.WebServiceHelper.ISystemEventService>, Syravex.MelroVex.WebServiceHelper.ISystemEventService
    {
        public SystemEventServiceClient(System.ServiceModel.InstanceContext callbackInstance) : 
                base(callbackInstance)
        {
        }

        public SystemEventServiceClient(System.ServiceModel.InstanceContext callbackInstance, string endpointConfigurationName) : 
                base(callbackInstance, endpointConfigurationName)
        {
        }

        public SystemEventServiceClient(System.ServiceModel.InstanceContext callbackInstance, string endpointConfigurationName, string remoteAddress) : 
                base(callbackInstance, endpointConfigurationName, remoteAddress)
        {
        }

        public SystemEventServiceClient(System.ServiceModel.InstanceContext callbackInstance, string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(callbackInstance, endpointConfigurationName, remoteAddress)
        {
        }

        public SystemEventServiceClient(System.ServiceModel.InstanceContext callbackInstance, System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(callbackInstance, binding, remoteAddress)
        {
        }

        public void Subscribe(string name, string publicKey)
        {
            base.Channel.Subscribe(name, publicKey);
        }

        public System.Threading.Tasks.Task SubscribeAsync(string name, string publicKey)
        {
            return base.Channel.SubscribeAsync(name, publicKey);
        }

        public void Unsubscribe(string name)
        {
            base.Channel.Unsubscribe(name);
        }

        public System.Threading.Tasks.Task UnsubscribeAsync(string name)
        {
            return base.Channel.UnsubscribeAsync(name);
        }
    }
}
