using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace schemas.syravex.com._2010._04._12.NextivaWS
{
    /// <summary>
    /// The host of the core web service, whose REST (WebHttpBinding) endpoints browsers of other
    /// origins call; those endpoints get <see cref="CorsEnabledEndpointBehavior"/>.
    /// </summary>
    public class CorsEnabledServiceHost : ServiceHost
    {
        /// <summary>A host of the single instance <paramref name="singletonInstance"/>.</summary>
        public CorsEnabledServiceHost(object singletonInstance, params Uri[] baseAddresses)
            : base(singletonInstance, baseAddresses)
        {
        }
    }

    /// <summary>
    /// Lets pages of any origin call an endpoint: every reply carries the CORS headers.
    /// </summary>
    public class CorsEnabledEndpointBehavior : IEndpointBehavior, IDispatchMessageInspector
    {
        /// <summary>Adds the header writer to the endpoint's dispatcher.</summary>
        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
            endpointDispatcher.DispatchRuntime.MessageInspectors.Add(this);
        }

        /// <summary>Nothing to add to the binding.</summary>
        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters) { }

        /// <summary>Nothing to do on the client side.</summary>
        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime) { }

        /// <summary>Nothing to check.</summary>
        public void Validate(ServiceEndpoint endpoint) { }

        /// <summary>Nothing to do with the request.</summary>
        public object AfterReceiveRequest(ref Message request, IClientChannel channel, InstanceContext instanceContext)
        {
            return null;
        }

        /// <summary>Adds the CORS headers to the reply.</summary>
        public void BeforeSendReply(ref Message reply, object correlationState)
        {
            if (reply == null)
            {
                return;
            }
            HttpResponseMessageProperty http;
            object property;
            if (reply.Properties.TryGetValue(HttpResponseMessageProperty.Name, out property))
            {
                http = (HttpResponseMessageProperty)property;
            }
            else
            {
                http = new HttpResponseMessageProperty();
                reply.Properties.Add(HttpResponseMessageProperty.Name, http);
            }
            http.Headers["Access-Control-Allow-Origin"] = "*";
            http.Headers["Access-Control-Allow-Methods"] = "GET, POST, OPTIONS";
            http.Headers["Access-Control-Allow-Headers"] = "Content-Type, Accept";
        }
    }
}
