namespace Syravex.MelroVex.WebServiceHelper
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class EventingServiceClient : System.ServiceModel.DuplexClientBase<Syravex.MelroVex.WebServiceHelper.IEventingService>, Syravex.MelroVex.WebServiceHelper.IEventingService
    {
        public EventingServiceClient(System.ServiceModel.InstanceContext callbackInstance) : 
                base(callbackInstance)
        {
        }

        public EventingServiceClient(System.ServiceModel.InstanceContext callbackInstance, string endpointConfigurationName) : 
                base(callbackInstance, endpointConfigurationName)
        {
        }

        public EventingServiceClient(System.ServiceModel.InstanceContext callbackInstance, string endpointConfigurationName, string remoteAddress) : 
                base(callbackInstance, endpointConfigurationName, remoteAddress)
        {
        }

        public EventingServiceClient(System.ServiceModel.InstanceContext callbackInstance, string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(callbackInstance, endpointConfigurationName, remoteAddress)
        {
        }

        public EventingServiceClient(System.ServiceModel.InstanceContext callbackInstance, System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(callbackInstance, binding, remoteAddress)
        {
        }

        public void Subscribe(schemas.syravex.com._2010._04._12.NextivaWS.EventTypes eventType)
        {
            base.Channel.Subscribe(eventType);
        }

        public System.Threading.Tasks.Task SubscribeAsync(schemas.syravex.com._2010._04._12.NextivaWS.EventTypes eventType)
        {
            return base.Channel.SubscribeAsync(eventType);
        }

        public void SubscribeWithIdentifier(schemas.syravex.com._2010._04._12.NextivaWS.EventTypes eventType, string subscriberIdentifier)
        {
            base.Channel.SubscribeWithIdentifier(eventType, subscriberIdentifier);
        }

        public System.Threading.Tasks.Task SubscribeWithIdentifierAsync(schemas.syravex.com._2010._04._12.NextivaWS.EventTypes eventType, string subscriberIdentifier)
        {
            return base.Channel.SubscribeWithIdentifierAsync(eventType, subscriberIdentifier);
        }

        public void Unsubscribe(schemas.syravex.com._2010._04._12.NextivaWS.EventTypes eventType)
        {
            base.Channel.Unsubscribe(eventType);
        }

        public System.Threading.Tasks.Task UnsubscribeAsync(schemas.syravex.com._2010._04._12.NextivaWS.EventTypes eventType)
        {
            return base.Channel.UnsubscribeAsync(eventType);
        }

        public void UnsubscribeWithUndentifier(schemas.syravex.com._2010._04._12.NextivaWS.EventTypes eventType, string subscriberIdentifier)
        {
            base.Channel.UnsubscribeWithUndentifier(eventType, subscriberIdentifier);
        }

        public System.Threading.Tasks.Task UnsubscribeWithUndentifierAsync(schemas.syravex.com._2010._04._12.NextivaWS.EventTypes eventType, string subscriberIdentifier)
        {
            return base.Channel.UnsubscribeWithUndentifierAsync(eventType, subscriberIdentifier);
        }
    }
}
