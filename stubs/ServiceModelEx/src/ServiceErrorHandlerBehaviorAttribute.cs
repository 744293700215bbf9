// Stand-in for ServiceModelEx's ServiceErrorHandlerBehavior attribute, written from 014's
// ReviewSubscriptionService, which carries it. It installs an error handler on every channel
// dispatcher of the service's host; the handler publishes each exception the service throws
// through ExceptionPublisherHelper and leaves the fault that WCF sends back as WCF makes it.
using System;
using System.Collections.ObjectModel;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace ServiceModelEx
{
    /// <summary>
    /// Service behaviour that publishes the exceptions a service throws.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ServiceErrorHandlerBehaviorAttribute : Attribute, IServiceBehavior, IErrorHandler
    {
        private readonly ExceptionPublisherHelper m_Publisher = new ExceptionPublisherHelper();

        void IServiceBehavior.Validate(ServiceDescription description, ServiceHostBase host)
        {
        }

        void IServiceBehavior.AddBindingParameters(ServiceDescription description, ServiceHostBase host, Collection<ServiceEndpoint> endpoints, BindingParameterCollection parameters)
        {
        }

        void IServiceBehavior.ApplyDispatchBehavior(ServiceDescription description, ServiceHostBase host)
        {
            foreach (ChannelDispatcherBase dispatcherBase in host.ChannelDispatchers)
            {
                ChannelDispatcher dispatcher = dispatcherBase as ChannelDispatcher;
                if (dispatcher != null)
                {
                    dispatcher.ErrorHandlers.Add(this);
                }
            }
        }

        bool IErrorHandler.HandleError(Exception error)
        {
            m_Publisher.PublishException(error);
            // The session is not kept alive on this handler's account.
            return false;
        }

        void IErrorHandler.ProvideFault(Exception error, MessageVersion version, ref Message fault)
        {
        }
    }
}
