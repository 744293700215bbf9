/*
 * Builds a custom binding from a transport-secured NetNamedPipeBinding, swapping its named-pipe
 * transport element for an ACL-aware one and granting the current Windows user access.
 * ServiceErrorHandlerBehaviorAttribute, placed on a service class, attaches itself to every
 * channel dispatcher. Unhandled exceptions are then logged and returned to callers as a
 * ReviewFaultException that carries only the message.
 */
using System;
using System.Diagnostics;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
using System.Security.Principal;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ServiceModel.Description;

using Syravex.Video.Modules.Services.Interface.Data;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;

namespace Syravex.Video.Modules.Services
{
    public class SecuredNetNamedPipeBinding : CustomBinding
    {
        public SecuredNetNamedPipeBinding()
            : base()
        {
            // Starting from the standard binding keeps its default elements and their order. Only
            // the transport is wrapped, and every other element is added as is.
            NetNamedPipeBinding binding = new NetNamedPipeBinding( NetNamedPipeSecurityMode.Transport );
            foreach( BindingElement element in binding.CreateBindingElements() )
            {
                NamedPipeTransportBindingElement transport = element as NamedPipeTransportBindingElement;
                if( transport != null )
                    this.Elements.Add( new AclSecuredNamedPipeTransportBindingElement( transport ) );
                else
                    this.Elements.Add( element );
            }

            // The hosting process's own user SID is in the allowed list from construction onward.
            AddUserOrGroup( WindowsIdentity.GetCurrent().User );
        }

        public void AddUserOrGroup( SecurityIdentifier sid )
        {
            // Find returns the element added in the constructor. AllowedUsers is changed in place,
            // and a SID already in the list is not added twice.
            AclSecuredNamedPipeTransportBindingElement element = this.Elements.Find<AclSecuredNamedPipeTransportBindingElement>();

            List<SecurityIdentifier> securedIdList = element.AllowedUsers;
            if( !securedIdList.Contains( sid ) )
                securedIdList.Add( sid );
        }
    }

    [AttributeUsage( AttributeTargets.Class )]
    public class ServiceErrorHandlerBehaviorAttribute : Attribute, IErrorHandler, IServiceBehavior
    {
        protected Type ServiceType { get; set; }

        #region IServiceBehavior Members

        public void Validate( ServiceDescription description, ServiceHostBase host )
        { }

        public void AddBindingParameters( ServiceDescription description, ServiceHostBase host, Collection<ServiceEndpoint> endpoints, BindingParameterCollection parameters )
        { }

        /// <summary>
        /// Each dispatcher is cast to ChannelDispatcher, the type that service hosts create.
        /// </summary>
        public void ApplyDispatchBehavior( ServiceDescription description, ServiceHostBase host )
        {
            // Save the type of the service for later.
            ServiceType = description.ServiceType;

            // Inject the error handler into the channel.
            foreach( ChannelDispatcherBase cb in host.ChannelDispatchers )
                ( (ChannelDispatcher)cb ).ErrorHandlers.Add( this );
        }

        #endregion

        #region IErrorHandler

        public bool HandleError( Exception error )
        {
            ReviewHelper.Instance.WriteToLog( TraceLevel.Error, error.ToString() );
            // Returning false tells WCF the error was not handled, so it keeps its default
            // treatment of the session and instance context.
            return false;
        }

        // Called when exceptions are returned to the caller in the form of a FaultException.
        public void ProvideFault( Exception error, MessageVersion version, ref Message fault )
        {


            // Only error.Message reaches the caller. The stack trace and inner exceptions stay in
            // the log that HandleError writes.
            ReviewFaultException faultException = new ReviewFaultException( error.Message );
            MessageFault messageFault = faultException.CreateMessageFault();
            // Replaces the fault WCF prepared with one built for the caller's message version,
            // using the fault exception's Action.
            fault = Message.CreateMessage( version, messageFault, faultException.Action );

        }
        #endregion
    }
}
