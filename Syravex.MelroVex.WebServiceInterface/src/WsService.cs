/*
 * Starts and stops a set of WCF service hosts. Initialize builds one NextivaWS.Service instance
 * and hands it to six further service objects, giving seven hosts in all. Each host may get SOAP
 * trace behaviors taken from the parameters hashtable, and the base host alone also gets a CORS
 * behavior on WebHttpBinding endpoints. The hosts open in a fixed order and every endpoint is
 * audited. If a step fails, CloseHosts tears down whatever exists in reverse order and the
 * exception is rethrown. Dispose runs that same teardown once.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.ServiceModel;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;

using Syravex.VideoSolutions;
using Syravex.Logging;
using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.VideoSolutions.Diagnostics.ExceptionHandling;

namespace Syravex.MelroVex.WebServiceInterface
{
    public class WsService : Service
    {
        //Static fields
        private static IExtendedLog s_logger = GlobalLogManager.GetClassLogger();

        // Constants
        private static string SOAPInterceptor_TraceLevel_KEY = "SOAPInterceptor_TraceLevel";
        /// <summary>
        /// These keys are looked up in the hashtable given to Initialize. The path and max-files
        /// keys are read only when the trace-level key is present.
        /// </summary>
        private static string SOAPInterceptor_TracePath_KEY = "SOAPInterceptor_TracePath";
        private static string SOAPInterceptor_MaxTraceFiles_KEY = "SOAPInterceptor_MaxTraceFiles";


        // Private Fields
        private ServiceHost m_host = null;
        /// <summary>
        /// m_host holds the base service, whose instance the six other services are built from.
        /// Every field stays null until Initialize creates its host, and CloseHosts sets it back to
        /// null.
        /// </summary>
        private ServiceHost m_hostConfiguration = null;
        private ServiceHost m_hostMediaManagement = null;
        private ServiceHost m_hostDeviceManagement = null;
        private ServiceHost m_hostDiagnostics = null;
        private ServiceHost m_hostEventing = null;
        private ServiceHost m_hostSystemEventing = null;

        /// <summary>
        /// This is set on the first Dispose call, so later calls close nothing.
        /// </summary>
        private bool m_disposed = false;

        //Routines
        private int GetSOAPInterceptor_TraceSettings(Hashtable parameters, ref string tracePath, ref int maxTraceFiles)
        {
            // Returns the trace level, where 0 means no tracing. tracePath and maxTraceFiles
            // change only when their keys hold usable values, so the caller's defaults survive
            // otherwise.
            int traceLevel = 0;
            // Any exception is swallowed and the level read so far is returned, for example an
            // InvalidCastException when a value is not a boxed int or a string. A ref argument
            // already assigned keeps its new value.
            try 
            {
                // Without the trace-level key, the other two keys are ignored and 0 is returned.
                if (parameters.ContainsKey(SOAPInterceptor_TraceLevel_KEY))
                {
                    object tmp = parameters[SOAPInterceptor_TraceLevel_KEY];
                    // The unboxing cast needs a boxed int exactly. A long or a string here throws
                    // and lands in the catch with the level still 0.
                    if (tmp != null)
                        traceLevel = (int)tmp;

                    if (parameters.ContainsKey(SOAPInterceptor_TracePath_KEY))
                    {
                        tmp = parameters[SOAPInterceptor_TracePath_KEY];
                        // For example, a level of 2 with a path of "" or null yields 0, so no
                        // tracing happens without a path.
                        if (tmp == null || (string)tmp == String.Empty)
                            traceLevel = 0; // level is 0 if path is empty/null
                        else
                            tracePath = (string)tmp;
                    }

                    // The max-files value is applied even when the path check has forced the level
                    // to 0, though it has no effect then.
                    if (parameters.ContainsKey(SOAPInterceptor_MaxTraceFiles_KEY))
                    {
                        tmp = parameters[SOAPInterceptor_MaxTraceFiles_KEY];
                        if (tmp != null)
                            maxTraceFiles = (int)tmp;
                    }
                }
            }
            catch (Exception)
            {
            }

            return traceLevel;
        }


        /// <summary>
        /// This must run before Open, because endpoint behaviors are applied when the host opens.
        /// </summary>
        private void SetupCorsBehavior(ServiceHost host)
        {
            foreach(ServiceEndpoint endpoint in host.Description.Endpoints)
            {
                // The exact type comparison means an endpoint whose binding derives from
                // WebHttpBinding gets no CORS behavior.
                if (endpoint.Binding.GetType() == typeof(System.ServiceModel.WebHttpBinding))
                {
                    //For WebHttpBinding endpoints, we need to add an endpoint behavior that enabled CORS
                    endpoint.Behaviors.Add(new NextivaWS.CorsEnabledEndpointBehavior());
                }
            }
        }


        private void SetupSOAPInterceptors(ServiceHost host, Hashtable parameters)
        {
            // These are the defaults: no path and 250 files. For example, a level of 1 with a path
            // but no max-files key traces with a limit of 250.
            string tracePath = null;
            int maxTraces = 250;
            int traceLevel = GetSOAPInterceptor_TraceSettings(parameters, ref tracePath, ref maxTraces);
            // A level of 0 or below adds no behavior at all.
            if (traceLevel > 0)
            {
                foreach (ServiceEndpoint endpoint in host.Description.Endpoints)
                {
                    // A separate behavior instance is added to every endpoint, whatever its
                    // binding.
                    endpoint.Behaviors.Add(new NextivaWS.SOAPInterceptor_TraceBehavior(traceLevel, tracePath, maxTraces));
                }
            }
        }


        public override void Initialize(Hashtable parameters)
        {
            s_logger.SystemLogger.Audit("Syravex.MelroVex.WebServiceInterface Intializing...");

            // The hosts are opened one after another inside a single try. If one fails, the hosts
            // created before it are closed and the later ones are never created.
            try
            {
                // create base service
                NextivaWS.Service ep = new NextivaWS.Service();
                // The same ep instance is passed to each later service, so they all work from this
                // one base service object.
                m_host = new NextivaWS.CorsEnabledServiceHost(ep);

                // Only the base host gets the CORS behavior; the other hosts get SOAP interceptors
                // only.
                SetupCorsBehavior(m_host);
                SetupSOAPInterceptors(m_host, parameters);

                // open web services on configured ports
                m_host.Open();

                // build log messages
                foreach (ChannelDispatcher dispatcher in m_host.ChannelDispatchers)
                    foreach (EndpointDispatcher endpointDispatcher in dispatcher.Endpoints)
                        s_logger.SystemLogger.Audit(string.Format("Syravex.MelroVex.WebServiceInterface is listening at {0} - {1} - {2}", endpointDispatcher.EndpointAddress.Uri, endpointDispatcher.ContractName, endpointDispatcher.GetType()));

                
                // create configuration services
                NextivaWS.ConfigurationService cs = new NextivaWS.ConfigurationService(ep);
                // Passing an object rather than a type makes this a singleton host, so every call
                // to it uses cs.
                m_hostConfiguration = new ServiceHost(cs);

                SetupSOAPInterceptors(m_hostConfiguration, parameters);

                // open web services on configured ports
                m_hostConfiguration.Open();
                // This marker is audited before the endpoint list, so the log shows which host
                // each following address belongs to.
                s_logger.SystemLogger.Audit("Configuration");

                // build log messages
                foreach (ChannelDispatcher dispatcher in m_hostConfiguration.ChannelDispatchers)
                    foreach (EndpointDispatcher endpointDispatcher in dispatcher.Endpoints)
                        s_logger.SystemLogger.Audit(string.Format("Syravex.MelroVex.WebServiceConfigurationInterface is listening at {0}", endpointDispatcher.EndpointAddress.Uri));


                // create media management services
                NextivaWS.MediaManagementService ms = new NextivaWS.MediaManagementService(ep);
                m_hostMediaManagement = new ServiceHost(ms);

                SetupSOAPInterceptors(m_hostMediaManagement, parameters);

                // open web services on configured ports
                m_hostMediaManagement.Open();
                s_logger.SystemLogger.Audit("MediaManagement");

                // build log messages
                foreach (ChannelDispatcher dispatcher in m_hostMediaManagement.ChannelDispatchers)
                    foreach (EndpointDispatcher endpointDispatcher in dispatcher.Endpoints)
                        s_logger.SystemLogger.Audit(string.Format("Syravex.MelroVex.WebServiceMediaManagementInterface is listening at {0}", endpointDispatcher.EndpointAddress.Uri));


                //create device management services
                NextivaWS.DeviceManagementService dms = new NextivaWS.DeviceManagementService(ep);
                m_hostDeviceManagement = new ServiceHost(dms);

                SetupSOAPInterceptors(m_hostDeviceManagement, parameters);

                // open web services on configured ports
                m_hostDeviceManagement.Open();
                s_logger.SystemLogger.Audit("DeviceManagement");

                // build log messages
                foreach (ChannelDispatcher dispatcher in m_hostDeviceManagement.ChannelDispatchers)
                    foreach (EndpointDispatcher endpointDispatcher in dispatcher.Endpoints)
                        s_logger.SystemLogger.Audit(string.Format("Syravex.MelroVex.WebServiceDeviceManagementInterface is listening at {0}", endpointDispatcher.EndpointAddress.Uri));


                //create diagnostics services
                NextivaWS.DiagnosticsService diag = new NextivaWS.DiagnosticsService(ep);
                m_hostDiagnostics = new ServiceHost(diag);

                SetupSOAPInterceptors(m_hostDiagnostics, parameters);

                // open web services on configured ports
                m_hostDiagnostics.Open();
                s_logger.SystemLogger.Audit("Diagnostics");

                // build log messages
                foreach (ChannelDispatcher dispatcher in m_hostDiagnostics.ChannelDispatchers)
                    foreach (EndpointDispatcher endpointDispatcher in dispatcher.Endpoints)
                        s_logger.SystemLogger.Audit(string.Format("Syravex.MelroVex.WebServiceDiagnosticsInterface is listening at {0}", endpointDispatcher.EndpointAddress.Uri));


                // create eventing services
                NextivaWS.EventingService evt = new NextivaWS.EventingService(ep);
                m_hostEventing = new ServiceHost(evt);

                SetupSOAPInterceptors(m_hostEventing, parameters);

                // open web services on configured ports
                m_hostEventing.Open();
                s_logger.SystemLogger.Audit("Eventing");

                // build log messages
                foreach (ChannelDispatcher dispatcher in m_hostEventing.ChannelDispatchers)
                    foreach (EndpointDispatcher endpointDispatcher in dispatcher.Endpoints)
                        s_logger.SystemLogger.Audit(string.Format("Syravex.MelroVex.WebServiceEventingInterface is listening at {0}", endpointDispatcher.EndpointAddress.Uri));


                // create SE eventing service
                NextivaWS.SystemEventService sevt = new NextivaWS.SystemEventService(ep);
                m_hostSystemEventing = new ServiceHost(sevt);

                SetupSOAPInterceptors(m_hostSystemEventing, parameters);

                // open web services on configured ports
                m_hostSystemEventing.Open();
                s_logger.SystemLogger.Audit("SystemEventing");

                // build log messages
                foreach (ChannelDispatcher dispatcher in m_hostSystemEventing.ChannelDispatchers)
                    foreach (EndpointDispatcher endpointDispatcher in dispatcher.Endpoints)
                        s_logger.SystemLogger.Audit(string.Format("Syravex.MelroVex.WebServiceSystemEventingInterface is listening at {0}", endpointDispatcher.EndpointAddress.Uri));
            }
            catch (Exception ex)
            {
                // The failure is published and logged, the hosts are closed, and the exception is
                // rethrown so the caller is told that startup failed.
                ExceptionManager.PublishNow(ex);
                // The message and source are logged separately from the published exception, each
                // only when it is non-null.
                s_logger.SystemLogger.Error("Exception caught on Intialize WebServiceInterface");
                if (ex.Message != null)
                    s_logger.SystemLogger.Error(ex.Message);
                if (ex.Source != null)
                    s_logger.SystemLogger.Error(ex.Source);
                // Hosts that were never created are still null and are skipped by CloseHost.
                CloseHosts();
                // A bare throw rethrows the exception with its original stack trace.
                throw;
            }
            // This is reached only when all seven hosts opened.
            s_logger.SystemLogger.Debug("Syravex.MelroVex.WebServiceInterface Intialization Complete");
        }

        /// <summary>
        /// This returns true whether or not m_host exists or is open.
        /// </summary>
        public override Boolean IsAlive()
        {
            if (m_host != null)
            {
                CommunicationState state = m_host.State;
                ReadOnlyCollection<Uri> uris = m_host.BaseAddresses;
            }

            return true;
        }

        /// <summary>
        /// Handles a null host and any state, so it is safe to call on a partly initialized set.
        /// </summary>
        private static void CloseHost(ServiceHost host)
        {
            if (host == null)
                return;
            try
            {
                // Only an Opened host is closed gracefully. Any other state, such as Faulted or
                // Created, is aborted, since Close on a faulted host throws.
                if (host.State == CommunicationState.Opened)
                    host.Close();
                else
                    host.Abort();
            }
            catch (Exception)
            {
                // If Close itself throws, for example on a timeout, Abort still tears the host
                // down.
                host.Abort();
            }
        }

        /// <summary>
        /// The hosts are closed in the reverse of the order Initialize opens them, ending with the
        /// base host. Each field is nulled after closing, so a second call, for instance Dispose
        /// after a failed Initialize, does nothing.
        /// </summary>
        private void CloseHosts()
        {
            CloseHost(m_hostSystemEventing); m_hostSystemEventing = null;
            CloseHost(m_hostEventing); m_hostEventing = null;
            CloseHost(m_hostDiagnostics); m_hostDiagnostics = null;
            CloseHost(m_hostDeviceManagement); m_hostDeviceManagement = null;
            CloseHost(m_hostMediaManagement); m_hostMediaManagement = null;
            CloseHost(m_hostConfiguration); m_hostConfiguration = null;
            CloseHost(m_host); m_host = null;
        }

        #region IDisposable Members

        /// <summary>
        /// The flag makes repeated calls a no-op here, and the base class is always called, even if
        /// an exception occurs. The service hosts are closed when disposing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (!m_disposed)
                {
                    m_disposed = true;
                    // When called with disposing false, the flag is still set but the hosts are
                    // left untouched.
                    if (disposing)
                    {
                        // dispose of managed resources
                        CloseHosts();
                    }
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        #endregion
   }
}
