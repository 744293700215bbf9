/*
 * Registers the review application, subscription and publisher services with the root work item on
 * load, then hosts the application and subscription services over WCF. It subscribes to the root
 * work item's start, logout and exit topics on the UI thread. Each handler publishes a matching
 * application status through the publisher service, and the logout and exit handlers then close
 * both hosts. Load must run before any of these topics fire, because the handlers use the
 * publisher field it sets. Hosting and closing failures are logged, not rethrown.
 * SignalRemoteClient and OpenEventWaitHandle set a named global event if it exists.
 */
using System;
using System.Diagnostics;
using System.Threading;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.ObjectBuilder;

using ServiceModelEx;

using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.Constants;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Services.Interface;
using Syravex.Video.Modules.Services.Interface.Data;

namespace Syravex.Video.Modules.Services
{
    public class Module
        : ModuleInit
    {
        // ---------------------------------------------------------------------

        #region Data Members
      
        WorkItem _rootWorkItem;

        /// <summary>
        /// Typed as the callback interface. Load fills it with a ReviewPublisherService, and every
        /// login, logout and exit notice goes out through it.
        /// </summary>
        IReviewSubscriptionServiceCallback m_PublisherService;

        ReviewApplicationService                    m_AppService;
        /// <summary>
        /// Built in HostServices from the m_AppService object. It stays null if hosting fails
        /// before it is created, which CloseServices checks.
        /// </summary>
        ServiceHost<ReviewApplicationService>       m_AppHost;

        ReviewSubscriptionService                   m_SubscriptionService;
        /// <summary>
        /// Built only after the application host opens. It stays null when that earlier step
        /// throws.
        /// </summary>
        ServiceHost<ReviewSubscriptionService>      m_EventingHost;



        #endregion 

        // ---------------------------------------------------------------------

        [InjectionConstructor]
        public Module( [ServiceDependency] WorkItem rootWorkItem )
            : base()
        {
            // Kept so Load can register services and subscribe to topics. The constructor does no
            // other work.
            _rootWorkItem = rootWorkItem;
            
        }

        // ---------------------------------------------------------------------

        #region ModuleInit Members

        public override void Load()
        {
            base.Load();

            ReviewHelper.Instance.WriteToLog( TraceLevel.Error, "Loading the Services module" );

            // AddNew creates each service and registers it under the interface type, so other code
            // can fetch it from the work item by that interface. These objects must exist before
            // HostServices wraps them.
            m_AppService            = _rootWorkItem.Services.AddNew<ReviewApplicationService, IReviewApplicationService>();
            m_SubscriptionService   = _rootWorkItem.Services.AddNew<ReviewSubscriptionService, IReviewSubscriptionService>();
            m_PublisherService      = _rootWorkItem.Services.AddNew<ReviewPublisherService, IReviewSubscriptionServiceCallback>();
            // register to receive notification when the application is about to close
            _rootWorkItem.RootWorkItem.EventTopics["ApplicationLoggingOut"].AddSubscription( this, "OnApplicationLoggingOut", _rootWorkItem.RootWorkItem, ThreadOption.UserInterface );
            // Topic names must match the names used by the publishers. Handler names are passed as
            // strings and must match the public methods below exactly. ThreadOption.UserInterface
            // runs the handlers on the UI thread.
            _rootWorkItem.RootWorkItem.EventTopics["ApplicationExit"].AddSubscription( this, "OnApplicationExit", _rootWorkItem.RootWorkItem, ThreadOption.UserInterface );
            _rootWorkItem.RootWorkItem.EventTopics["ApplicationStart"].AddSubscription( this, "OnApplicationStart", _rootWorkItem.RootWorkItem, ThreadOption.UserInterface );


            // Start to offer our services.
            //
            HostServices();
        }

        /// <summary>
        /// Opens the named event and sets it to release any waiter. A missing event is only logged.
        /// </summary>
        private void SignalRemoteClient()
        {
            ReviewHelper.Instance.WriteToLog( TraceLevel.Verbose, "Signal Remote client on login failed." );
            var eventHandle = OpenEventWaitHandle();
            if( eventHandle != null )
            {
                ReviewHelper.Instance.WriteToLog( TraceLevel.Verbose, "Setting event handle" );
                eventHandle.Set();
            }
            else
            {
                ReviewHelper.Instance.WriteToLog( TraceLevel.Verbose, "Could not find event handle" );
            }
        }

        private EventWaitHandle OpenEventWaitHandle()
        {
            try
            {
                // The Global\\ prefix places the name in the session-wide kernel namespace.
                // OpenExisting throws when no such event exists or access is denied. Any exception
                // is logged and null is returned, so callers must check for null.
                return EventWaitHandle.OpenExisting( "Global\\ReviewApplicationEventHandle" );
            }catch( Exception e )
            {
                ReviewHelper.Instance.WriteToLog( TraceLevel.Error, e.ToString() );

            }
            return null;
        }

        /// <summary>
        /// Publishes Login and leaves the hosts untouched.
        /// </summary>
        public void OnApplicationStart( object sender, EventArgs e )
        {
            ApplicationStatusChangedEventInfo status = new ApplicationStatusChangedEventInfo()
                                                       {
                                                           Status = ApplicationStatus.Login
                                                       };

            m_PublisherService.OnApplicationStatusChanged( status );
        }

        public void OnApplicationLoggingOut( object sender, EventArgs e )
        {
            ApplicationStatusChangedEventInfo status = new ApplicationStatusChangedEventInfo()
                                                       {
                                                           Status = ApplicationStatus.Logout
                                                       };

            m_PublisherService.OnApplicationStatusChanged( status );

            // The status is published first, then the hosts are closed. Logout and exit both end
            // here, and a second call skips hosts that are no longer in the Opened state.
            CloseServices();
        }

        public void OnApplicationExit( object sender, EventArgs e )
        {
            ApplicationStatusChangedEventInfo status = new ApplicationStatusChangedEventInfo()
                                                       {
                                                           Status = ApplicationStatus.Exit
                                                       };

            m_PublisherService.OnApplicationStatusChanged( status );

            CloseServices();
        }

        #endregion

        // ---------------------------------------------------------------------

        #region Hosting Methods

        private void HostServices()
        {
            try
            {
                ReviewHelper.Instance.WriteToLog( TraceLevel.Error, "Hosting services" );

                // Start to offer our application service.
                m_AppHost       = new ServiceHost<ReviewApplicationService>( m_AppService );
                // If opening the application host throws, control jumps to the catch, so the
                // eventing host is never created and m_EventingHost remains null.
                m_AppHost.Open();

                // Start to offer our callback event service.
                m_EventingHost = new ServiceHost<ReviewSubscriptionService>( m_SubscriptionService );
                m_EventingHost.Open();

                ReviewHelper.Instance.WriteToLog( TraceLevel.Verbose, "Services Hosted successfully" );
            }
            catch( Exception e )
            {
                ReviewHelper.Instance.WriteToLog( TraceLevel.Error, e.ToString() );

            }
        }

        private void CloseServices()
        {
            // The outer try catches anything outside the two guarded closes, such as a logging
            // failure.
            try
            {
                ReviewHelper.Instance.WriteToLog( TraceLevel.Verbose, "Closing services" );

                // Only an Opened host is closed. A null host, a host that was never opened, or one
                // that is faulted or already closed is skipped.
                if( m_AppHost != null && m_AppHost.State == System.ServiceModel.CommunicationState.Opened )
                {
                    // This inner try means a failure closing the application host does not stop
                    // the eventing host from being closed.
                    try
                    {
                        ReviewHelper.Instance.WriteToLog( TraceLevel.Verbose, "Closing App Host" );
                        m_AppHost.Close();
                    }
                    catch( Exception e )
                    {
                        ReviewHelper.Instance.WriteToLog( TraceLevel.Error, e.ToString() );

                    }

                }
                   

                if( m_EventingHost != null && m_EventingHost.State == System.ServiceModel.CommunicationState.Opened )
                {
                    try
                    {
                        ReviewHelper.Instance.WriteToLog( TraceLevel.Verbose, "Closing Eventing Host");
                        m_EventingHost.Close();
                    }
                    catch( Exception e )
                    {
                        ReviewHelper.Instance.WriteToLog( TraceLevel.Error, e.ToString() );
                    }
                   

                }

            }
            catch( Exception e )
            {
                ReviewHelper.Instance.WriteToLog( TraceLevel.Error, e.ToString() );
            }
      
        }

        #endregion
    }

}
