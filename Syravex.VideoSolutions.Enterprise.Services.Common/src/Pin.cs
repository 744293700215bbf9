/*
 * Abstract base for a remotable media pin that reads its stream type, transport, direction,
 * timeout and multicast flag from a copied connection-info table, and leaves handling of received
 * data to ProcessData in subclasses. Each monitoring registration passed to
 * Initialize(IMonitoringInformation) gets a lease entry keyed by its unique ID, plus a one-shot
 * timer. That timer renews both the monitoring lease and the pin's own remoting lifetime lease,
 * then reschedules itself at a third of the returned TTL. If a renewal fails, the entry is removed
 * and OnPinRequestingTermination is raised. ReportStatus notifies every registered monitoring
 * manager and retries socket or remoting failures every two seconds until twice the lease TTL has
 * passed. Dispose reports Stopped, disconnects from remoting, disposes leases and timers, and
 * closes the initialization wait events.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Net.Sockets;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Lifetime;
using System.Threading;
using System.Reflection;
using System.Security.Permissions;

using Syravex.VideoSolutions.Diagnostics.ExceptionHandling;
using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.VideoSolutions.Helpers;
using Syravex.VideoSolutions.Property;
using Syravex.VideoSolutions.Services.Common;
using Syravex.VideoSolutions.Threading;
using Syravex.VideoSolutions.General;
using ThreadPool = Syravex.VideoSolutions.Threading.ThreadPool;

namespace Syravex.VideoSolutions.Enterprise.Services.Common
{
    /// <summary>
    /// Represents a service media pin.
    /// </summary>
    public abstract class Pin : SyravexMarshalByRefObject, IPin, IMonitoringPublisher, IMonitoringState
    {
        private static readonly IExtendedLog m_logger = GlobalLogManager.GetClassLogger();

        #region <Fields>
        /// <summary>
        /// Upper bound on workers in the lease-renewal group created below; the group is static, so
        /// the renewal timers of all pins share these threads.
        /// </summary>
        private const int THREAD_POOL_MAX_WORKER_THREADS = 30;
        private readonly Guid m_id;
        /// <summary>
        /// Delay between retries of monitoring notifications that failed with a socket or remoting
        /// error; used by OnFailedReportStatus.
        /// </summary>
        private static readonly int FAILED_REPORT_STATUS_PERIOD_IN_MS = 2000;
        /// <summary>
        /// Starts empty and is replaced by a copy of the caller's table in Initialize, so later
        /// changes to the caller's table do not alter the pin's values.
        /// </summary>
        private Hashtable m_localConnectionInfo;

        // This members represent the pin type and capabilities.
        // They are values reads from the connection info for easy access.
        private StreamType m_streamType;
        private DataTransport m_dataTransport;
        private int m_direction;
        private int m_connectionTimeout;
        private bool m_isMulticast;
        /// <summary>
        /// Set only by StartListening; this class stores and exposes the handler but never invokes
        /// it.
        /// </summary>
        private ReceiveDataHandler m_receiveDataHandler;

        /// <summary>
        /// Set on the first Dispose so the managed cleanup runs at most once.
        /// </summary>
        private bool m_disposed;
        private IMonitoringManager m_monitoringManager;
        /// <summary>
        /// Keyed by the monitoring UniqueID string with PinLeaseInfo values; every access locks its
        /// SyncRoot because renewal callbacks run on pool threads while other threads register,
        /// shut down or dispose.
        /// </summary>
        private readonly Hashtable m_pinLeaseInfoDictionary;
        /// <summary>
        /// Holds only the registration from the latest Initialize(IMonitoringInformation) call,
        /// while the dictionary can hold several registrations at once.
        /// </summary>
        private IMonitoringInformation m_monitoringInformation;

        private string m_serviceFriendlyName;
        private string m_serviceUniqueID;
        /// <summary>
        /// Reset on each monitoring registration; read only to report the pin's lifespan in renewal
        /// warnings.
        /// </summary>
        private DateTime m_CreationTime;

        /// <summary>
        /// Pairs one monitoring registration with the timer that renews its lease; whichever path
        /// removes the entry from the dictionary also disposes this timer.
        /// </summary>
        internal class PinLeaseInfo
        {
            private readonly IMonitoringInformation m_monitoringInformation;
            private readonly SyravexTimer m_ticker;

            internal PinLeaseInfo(IMonitoringInformation monitoringInformation, SyravexTimer ticker)
            {
                m_monitoringInformation = monitoringInformation;
                m_ticker = ticker;
            }

            internal IMonitoringInformation CurrentMonitoringInfo
            {
                get { return m_monitoringInformation; }
            }

            internal SyravexTimer CurrentTicker
            {
                get { return m_ticker; }
            }
        }

        /// <summary>
        /// A notification waiting to be retried: StartTime is fixed at creation and LastActivity is
        /// moved forward after each failed retry, so their difference measures how long the retries
        /// have gone on.
        /// </summary>
        internal class MonitoringInformationEx
        {
            private readonly IMonitoringInformation m_mi;
            private readonly MonitoringState m_state;
            private readonly DateTime m_startTime;
            private DateTime m_lastActivity;

            internal MonitoringInformationEx(IMonitoringInformation mi, MonitoringState state)
            {
                var now = DateTime.Now;
                m_mi = mi;
                m_state = state;
                m_startTime = now;
                m_lastActivity = now;
            }

            internal IMonitoringInformation MonitoringInfo
            {
                get { return m_mi; }
            }

            internal MonitoringState State
            {
                get { return m_state; }
            }

            internal DateTime StartTime
            {
                get { return m_startTime; }
            }

            internal DateTime LastActivity
            {
                get { return m_lastActivity; }
                set { m_lastActivity = value; }
            }
        }
        #endregion
         
        #region <Constructor>
        /// <summary>
        /// Each instance gets a fresh Id; the service names stay "Unknown" until Initialize reads
        /// them from the connection info.
        /// </summary>
        protected Pin()
        {
            m_id = Guid.NewGuid();
            m_localConnectionInfo = new Hashtable();
            m_isMulticast = false;
            m_pinLeaseInfoDictionary = new Hashtable();

            m_serviceFriendlyName = "Unknown";
            m_serviceUniqueID = "Unknown";
        }
        #endregion

        #region <Desctructor>
        /// <summary>
        /// The finalizer passes false, so only the disposed flag is set and the base cleanup runs;
        /// leases, timers and events are left alone.
        /// </summary>
        ~Pin()
        {
            Dispose(false);
        }
        #endregion

        /// <summary>
        /// Processes a block of received data.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="dataInfo">Information describing the data.</param>
        public abstract void ProcessData(byte[] data, Hashtable dataInfo);

        #region <IPin Members>
        /// <summary>
        /// Get the pin identifier.
        /// </summary>
        public Guid Id
        {
            get { return m_id; }
        }

        /// <summary>
        /// Returns the pin stream type.
        /// </summary>
        public StreamType StreamType
        {
            get { return m_streamType; }
        }

        /// <summary>
        /// Returns the pin data transport.
        /// </summary>
        public DataTransport DataTransport
        {
            get { return m_dataTransport; }
        }

        /// <summary>
        /// Returns the pin direction.
        /// </summary>
        public int Direction
        {
            get { return m_direction; }
        }

        /// <summary>
        /// Returns the pin connection timeout.
        /// </summary>
        public int ConnectionTimeout
        {
            get { return m_connectionTimeout; }
        }

        /// <summary>
        /// Specifies whether or not the pid supports data multicast.
        /// </summary>
        public bool IsMulticast
        {
            get { return m_isMulticast; }
        }

        /// <summary>
        /// Gets local connection information for the pin.
        /// </summary>
        public virtual Hashtable LocalConnectionInfo
        {
            get { return m_localConnectionInfo; }
        }

        /// <summary>
        /// Gets connection data received handler.
        /// </summary>
        public virtual ReceiveDataHandler ReceiveDataHandler
        {
            get { return m_receiveDataHandler; }
        }

        /// <summary>
        /// Initialize the pin.
        /// </summary>
        /// <param name="connectionInfo">Pin connection information.</param>
        /// <returns></returns>
        public virtual PinErrorCodes Initialize(Hashtable connectionInfo)
        {
            // Hashtable.Clone is shallow: the keys and values are shared with the caller's table,
            // but adding or removing keys there no longer affects this pin. A null connectionInfo
            // throws here.
            m_localConnectionInfo = connectionInfo.Clone() as Hashtable;

            try
            {
                // Each read sits in its own try block so the log names the value that failed
                // before the exception is rethrown unchanged. Initialize therefore either throws
                // or returns Ok, and a failure can leave earlier fields already updated.
                m_streamType = new StreamType(m_localConnectionInfo[Syravex.VideoSolutions.Property.StandardStreamingAttributes.StreamAttributes.DataType.Name] as string);
            }
            catch
            {
                m_logger.SystemLogger.Error("Cannot access m_streamType");
                throw;
            }

            try
            {
                m_dataTransport = new DataTransport(m_localConnectionInfo[Syravex.VideoSolutions.Property.StandardStreamingAttributes.StreamAttributes.Protocol.Name] as string);
            }
            catch
            {
                m_logger.SystemLogger.Error("Cannot access m_dataTransport");
                throw;
            }

            try
            {
                // Unboxing to int throws when the key is missing (null) or holds a value of
                // another boxed type.
                m_direction = (int)m_localConnectionInfo[Syravex.VideoSolutions.Property.StandardStreamingAttributes.StreamAttributes.Direction.Name];
            }
            catch
            {
                m_logger.SystemLogger.Error("Cannot access m_direction");
                throw;
            }

            try
            {
                // Reads through the virtual LocalConnectionInfo property rather than the field, so
                // a subclass override decides which table supplies the timeout.
                m_connectionTimeout = (int)LocalConnectionInfo[Syravex.VideoSolutions.Property.StandardStreamingAttributes.PinAttributes.ConnectionTimeout.Name];
            }
            catch
            {
                m_logger.SystemLogger.Error("Cannot access m_connectionTimeout");
                throw;
            }

            try
            {
                // True when the configured transport supports the standard multicast protocol
                // value; this must come after m_dataTransport is set.
                m_isMulticast = (m_dataTransport.Supports(new DataTransport(Syravex.VideoSolutions.Property.StandardStreamingAttributes.StreamAttributes.Protocol.Multicast)));
            }
            catch
            {
                m_logger.SystemLogger.Error("Cannot access m_isMulticast");
                throw;
            }

            // Not guarded: missing keys yield null and replace the "Unknown" defaults that are
            // used in log messages.
            m_serviceFriendlyName = m_localConnectionInfo["ServiceFriendlyName"] as string;
            m_serviceUniqueID = m_localConnectionInfo["ServiceUniqueID"] as string;
            return PinErrorCodes.Ok;
        }

        /// <summary>
        /// Connect the pin to a remote pin.
        /// </summary>
        /// <param name="remotePin">The remote pin to connect to.</param>
        /// <returns></returns>
        public virtual PinErrorCodes Connect(IPin remotePin)
        {
            // The base implementation does nothing and reports success; Disconnect, Start and Stop
            // below behave the same until a subclass overrides them.
            return PinErrorCodes.Ok;
        }

        /// <summary>
        /// Disconnect the pin from a remote pin.
        /// </summary>
        /// <param name="remotePin">The remote pin to disconnect from.</param>
        /// <returns></returns>
        public virtual PinErrorCodes Disconnect(IPin remotePin)
        {
            return PinErrorCodes.Ok;
        }

        /// <summary>
        /// Start pin data transfer.
        /// </summary>
        /// <param name="remotePin">The remote pin to communicate with.</param>
        /// <returns></returns>
        public virtual PinErrorCodes Start(IPin remotePin)
        {
            return PinErrorCodes.Ok;
        }

        /// <summary>
        /// Stop pin data transfer.
        /// </summary>
        /// <param name="remotePin">The remote pin to communicate with.</param>
        /// <returns></returns>
        public virtual PinErrorCodes Stop(IPin remotePin)
        {
            return PinErrorCodes.Ok;
        }

        /// <summary>
        /// Set the receive data handler.
        /// </summary>
        /// <param name="handler">The receive data handler.</param>
        public void StartListening(ReceiveDataHandler handler)
        {
            // Replaces any earlier handler; passing null clears it.
            m_receiveDataHandler = handler;
        }


        /// <summary>
        /// Raised with this pin and its Id when a lease renewal fails, and also with a
        /// caller-supplied id through OnPinRequestingTerminationTrigger.
        /// </summary>
        public event PinRequestingTerminationHandler OnPinRequestingTermination;
      
        public virtual bool RequestIFrame()
        {
            // The base pin cannot produce a key frame on request.
            return false;

        }
        #endregion <IPin Members>

        #region <IMonitoringPublisher Members>
        public IMonitoringInformation MonitoringInformation
        {
            get { return m_monitoringInformation; }
        }
        #endregion        


        #region <IMonitoringState Members>
        /// <summary>
        /// Can be called once per monitoring registration. The entry is added to the dictionary
        /// before the lease is started and the timer is armed, so the first renewal callback can
        /// find it.
        /// </summary>
        public void Initialize(IMonitoringInformation monitoringInformation)
        {
            m_logger.SystemLogger.Debug("Entering Pin.Initialize()");
            m_CreationTime = DateTime.Now;
            
            m_monitoringInformation = monitoringInformation;
            m_monitoringManager = monitoringInformation.MonitoringManager;

            // renew leases automatically 
            string uniqueID = monitoringInformation.UniqueID;
            // Only used to name the timer; the lease's channel name is preferred when the lease is
            // a LeaseInfo.
            Lease monitoringContextLease = m_monitoringInformation.MonitoringContext.Lease;

            string name = monitoringContextLease.Name;
            var li = monitoringContextLease as LeaseInfo;
            if (li != null) name = li.Channel.Name;


            // Created with maximum due time and period so it stays idle until the Change call
            // below. The uniqueID becomes the callback state that ProcessLeaseRenewal uses to look
            // up this entry.
            SyravexTimer ticker = new SyravexTimer(ProcessLeaseRenewal, uniqueID, TimeSpan.MaxValue, TimeSpan.MaxValue, "Pin.ProcessLeaseRenewal." + name, s_renewLeaseThreadPool);


            PinLeaseInfo pli = new PinLeaseInfo(monitoringInformation, ticker);

            lock (m_pinLeaseInfoDictionary.SyncRoot)
            {
                // Hashtable.Add throws ArgumentException when a second registration uses the same
                // UniqueID, and that happens after the timer has already been created.
                m_pinLeaseInfoDictionary.Add(uniqueID, pli);
            }

            monitoringContextLease.Start(); 

            // Runs the first renewal immediately with an infinite period; every later due time is
            // set by ProcessLeaseRenewal, so the timer only fires once per arming.
            ticker.Change(0, Timeout.Infinite);

            m_logger.SystemLogger.Debug("Leaving Pin.Initialize()");
        }

        /// <summary>
        /// Created once for the type, when the class is initialized, and shared by every pin.
        /// </summary>
        private static readonly STP.Threading.ISmartThreadPool s_renewLeaseThreadPool = ThreadPool.Instance.CreateWorkItemsGroup(THREAD_POOL_MAX_WORKER_THREADS, "Pins Lease Renewal");


        /// <summary>
        /// Removes the entry under the lock and disposes its timer after the lock is released, so
        /// the dictionary is not held while the timer shuts down.
        /// </summary>
        public void Shutdown(IMonitoringInformation monitoringInformation)
        {
            m_logger.SystemLogger.Debug("Shutdown()");


            if (monitoringInformation != null)
            {
                string uniqueID = monitoringInformation.UniqueID;

                PinLeaseInfo pli = null;
                lock (m_pinLeaseInfoDictionary.SyncRoot)
                {
                    foreach (DictionaryEntry de in m_pinLeaseInfoDictionary)
                    {
                        // Keys are compared by their string form against the registration's
                        // UniqueID.
                        if (de.Key.ToString() == uniqueID)
                        {
                            pli = de.Value as PinLeaseInfo;
                            break;
                        }
                    }
                    if (pli != null)
                    {
                        m_pinLeaseInfoDictionary.Remove(uniqueID);
                    }
                }
                if (pli != null)
                {
                    pli.CurrentTicker.Dispose();
                }
            }
            else
            {
                // A null argument removes nothing; the warning and a stack trace are logged so the
                // caller can be found.
                m_logger.SystemLogger.Warn(string.Format("Shutdown: monitoringInformation is NULL"));
                System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace();
                m_logger.SystemLogger.Warn(string.Format("{0}", st));
            }
        }


        private void ProcessLeaseRenewal(object state)
        {
            string pinLeaseInfoID = (state as string);
            PinLeaseInfo pli;
            lock (m_pinLeaseInfoDictionary.SyncRoot)
            {
                // The Hashtable indexer returns null for a missing key, for example after Shutdown
                // or Dispose removed the entry. The else branch then logs and does not reschedule,
                // so the timer goes quiet.
                pli = m_pinLeaseInfoDictionary[pinLeaseInfoID] as PinLeaseInfo;
            }

            if (pli != null)
            {
                try
                {
                    // lease renewal
                    TimeSpan ttl = pli.CurrentMonitoringInfo.MonitoringContext.Lease.Renew();

                    // we need to increase the TTL of the service context lease as well
                    var serviceLease = (System.Runtime.Remoting.Lifetime.ILease)GetLifetimeService();
                    // GetLifetimeService returns null when the object has no lifetime lease; the
                    // monitoring lease is still renewed and the timer still rescheduled in that
                    // case.
                    if (serviceLease != null)
                    {
                        TimeSpan serviceTtl = serviceLease.Renew(ttl);
                        if (m_logger.SystemLogger.IsDebugEnabled)
                        {
                            m_logger.SystemLogger.Debug(string.Format("Pin lease renewed for {0}, expiration time={1}, for service <{2}:{3}> ", ttl, serviceTtl, ServiceFriendlyName, ServiceUniqueID));
                        }
                    }

                    // reschedule next timer execution
                    TimeSpan next = TimeSpan.FromMilliseconds(ttl.TotalMilliseconds / 3);
                    // Example: a renewed TTL of 90 s gives a next run in 30 s, which leaves room
                    // for two more attempts before the lease would expire.
                    pli.CurrentTicker.Change((int)next.TotalMilliseconds, Timeout.Infinite);
                }
                catch (Exception e)
                {
                    // Any failure, in either renewal or in rescheduling, ends this registration:
                    // the exception is published and the timer is not rearmed.
                    var lifespan = DateTime.Now - m_CreationTime;
                    m_logger.SystemLogger.Warn(string.Format("Pin lease renewal exception(timer will be stopped) on service <{0}:{1}> because of: '{2}', lifespan={3}",
                        ServiceFriendlyName, ServiceUniqueID, e, lifespan));
                    ExceptionManager.PublishNow(e);
                    OnLeaseRenewalFailure(pli, pinLeaseInfoID);
                }
            }
            else
            {
                var lifespan = DateTime.Now - m_CreationTime;
                m_logger.SystemLogger.Warn(string.Format("Pin lease renewal error(timer will be stopped) on service <{0}:{1}> because id={2} is not found, Info.Count={3} lifespan={4}",
                    ServiceFriendlyName, ServiceUniqueID, pinLeaseInfoID, m_pinLeaseInfoDictionary.Count, lifespan));
            }
        }

        /// <summary>
        /// The presence check under the lock matters because Shutdown or Dispose may already have
        /// removed the entry on another thread. The event is then raised, and the timer is disposed
        /// without waiting because this code runs inside that timer's own callback.
        /// </summary>
        private void OnLeaseRenewalFailure(PinLeaseInfo pli, string pinLeaseInfoID)
        {
            // remove the monitoring information from list and make sure we are the ones first
            lock (m_pinLeaseInfoDictionary.SyncRoot)
            {
                if (m_pinLeaseInfoDictionary[pinLeaseInfoID] != null)
                {
                    m_pinLeaseInfoDictionary.Remove(pinLeaseInfoID);
                }
            }

            InvokeOnPinRequestingTermination();
            pli.CurrentTicker.DisposeWithoutWaiting();
        }


        /// <summary>
        /// Exceptions from subscribers are logged and swallowed, so the failure path still goes on
        /// to dispose the timer.
        /// </summary>
        private void InvokeOnPinRequestingTermination()
        {
            try
            {
                if (OnPinRequestingTermination != null)
                {
                    OnPinRequestingTermination(this, m_id);
                }
            }
            catch (Exception exc)
            {
                m_logger.SystemLogger.Warn("Exception while invoking OnPinRequestingTermination: " + exc);
            }
        }

        public void ReportStatus(MonitoringState state)
        {
            // Passing an empty string overwrites any additional information left on each context
            // by an earlier report.
            ReportStatus(state, String.Empty);
        }


        public void ReportStatus(MonitoringState state, string additionalInformation)
        {
            Hashtable pinLeaseInfoCopy;
            lock (m_pinLeaseInfoDictionary.SyncRoot)
            {
                // A shallow copy is taken under the lock so that the remote Notify calls below run
                // without holding it, and registrations added or removed meanwhile do not disturb
                // the loop.
                pinLeaseInfoCopy = m_pinLeaseInfoDictionary.Clone() as Hashtable;
            }

            var stream = new ArrayList();
            foreach (PinLeaseInfo pli in pinLeaseInfoCopy.Values)
            {
                IMonitoringInformation mi = pli.CurrentMonitoringInfo;
                // The text is written to the shared context before Notify, so the manager reads it
                // together with the state.
                mi.MonitoringContext.AdditionalInformation = additionalInformation;


                try
                {
                    mi.MonitoringManager.Notify(state, mi);
                }
                catch(SocketException)
                {
                    stream.Add(new MonitoringInformationEx(mi,state));
                }
                catch (System.Runtime.Remoting.RemotingException)
                {
                    stream.Add(new MonitoringInformationEx(mi, state));
                }
                catch (Exception exc)
                {
                    ExceptionManager.PublishNow(exc);
                }
            }

            if (stream.Count > 0)
            {
                // Each failed batch gets its own timer, which fires at once on a pool thread and
                // runs the first retry.
                var ticker = new SyravexTimer(this.OnFailedReportStatus, stream, Timeout.Infinite, Timeout.Infinite, "Enterprise.Services.Pin.FailedReportStatus");
                ticker.Change(0, Timeout.Infinite);
            }            
        }

        /// <summary>
        /// Retries every queued notification once. Successes and non-transport errors leave the
        /// queue, and repeated transport failures go into a new batch that is scheduled on a fresh
        /// timer.
        /// </summary>
        private void OnFailedReportStatus(object state)
        {
            var errorInfo = state as ArrayList;
            var retryInfo = new ArrayList();

            foreach (MonitoringInformationEx misc in errorInfo)
            {
                bool gotErrorAgain = false;                
                try
                {
                    misc.MonitoringInfo.MonitoringManager.Notify(misc.State, misc.MonitoringInfo);
                }
                catch (SocketException)
                {
                    gotErrorAgain = true;
                }
                catch (System.Runtime.Remoting.RemotingException)
                {
                    gotErrorAgain = true;
                }
                catch (Exception exc)
                {
                    ExceptionManager.PublishNow(exc);
                }

                if(gotErrorAgain)
                {
                    misc.LastActivity = DateTime.Now;
                    // Example: a lease TTL of 60 s gives a limit of 120 s measured from the first
                    // failure. With retries about 2 s apart, that allows roughly sixty attempts
                    // before the notification is abandoned.
                    TimeSpan toExclude = TimeSpan.FromMilliseconds(misc.MonitoringInfo.MonitoringContext.Lease.TimeToLive.TotalMilliseconds * 2);
                    TimeSpan totalTime = misc.LastActivity - misc.StartTime;                        
                    if (totalTime < toExclude)
                    {
                        retryInfo.Add(misc);
                    }
                }
            }

            if (retryInfo.Count > 0)
            {
                var ticker = new SyravexTimer(this.OnFailedReportStatus, retryInfo, Timeout.Infinite, Timeout.Infinite, "Pin.FailedReportStatus");
                ticker.Change(FAILED_REPORT_STATUS_PERIOD_IN_MS, Timeout.Infinite);
            }
        }

        #endregion <IMonitoringState Members>




        /// <summary>
        /// Raises the termination event only for a non-empty id, and passes that id instead of this
        /// pin's own Id.
        /// </summary>
        [CustomGenerationExcludeMethod()]
        private void OnPinRequestingTerminationTrigger(Guid id)
        {
            if (id != Guid.Empty && OnPinRequestingTermination != null)
            {
                OnPinRequestingTermination(this, id);
            }
        }

        #region <IDisposable Members>
        /// <summary>
        /// When debug logging is on, the method walks the call stack and warns if no frame is named
        /// "Release". This is only a diagnostic and does not change what disposal does.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (m_logger.SystemLogger.IsDebugEnabled)
                {
                    var st = new StackTrace();
                    int i = 0;
                    for (; i < st.FrameCount; i++)
                    {
                        StackFrame sf = st.GetFrame(i);
                        MethodBase mBase = sf.GetMethod();
                        if (mBase.Name == "Release")
                            break;
                    }

                    if (i == st.FrameCount)
                    {
                        m_logger.SystemLogger.Warn(string.Format("Dispose: pin not dispose by PinReferenced.Release"));
                        m_logger.SystemLogger.Warn(string.Format("\n{0}", st)); 
                    }
                }

                if (!m_disposed)
                {
                    m_disposed = true;

                    if (disposing)
                    {
                        m_logger.SystemLogger.Debug(string.Format("Report status pin disposed on service <{0}:{1}>", ServiceFriendlyName, ServiceUniqueID));
                        // Sent while the lease entries are still in the dictionary, since
                        // ReportStatus notifies only registered entries and the dictionary is
                        // cleared below.
                        ReportStatus(MonitoringState.Stopped, "Pin disposed");


                        try
                        {
                            // The finally block makes sure leases, timers and events are still
                            // cleaned up if Disconnect throws.
                            RemotingServices.Disconnect(this);
                        }
                        finally
                        {
                            var tickers = new ArrayList();
                            lock (m_pinLeaseInfoDictionary.SyncRoot)
                            {
                                foreach (PinLeaseInfo pinLeaseInfo in m_pinLeaseInfoDictionary.Values)
                                {
                                    try
                                    {
                                        // Each lease disposal is wrapped on its own, so one
                                        // failure is published and the remaining leases and timers
                                        // are still processed.
                                        pinLeaseInfo.CurrentMonitoringInfo.MonitoringContext.Lease.Dispose();
                                    }
                                    catch (Exception ex)
                                    {
                                        ExceptionManager.PublishNow(ex);
                                    }

                                    tickers.Add(pinLeaseInfo.CurrentTicker);
                                }

                                m_pinLeaseInfoDictionary.Clear();
                            }

                            // The timers are disposed after the lock is released, as in Shutdown.
                            foreach (SyravexTimer ticker in tickers)
                            {
                                ticker.Dispose();
                            }

                            if (m_initializedEvent != null)
                            {
                                m_initializedEvent.Close();
                                m_initializedEvent = null;
                            }
                            if (m_failedEvent != null)
                            {
                                m_failedEvent.Close();
                                m_failedEvent = null;
                            }
                        }
                    }
                }
            }
            finally
            {
                // Base disposal runs on every call, including repeated calls and calls where the
                // cleanup above threw.
                base.Dispose(disposing);
            }
        }
        #endregion <IDisposable Members>

        #region <ISink Members>
        /// <summary>
        /// Both events start unsignaled and are manual-reset, so once InitializedEvent or
        /// FailedEvent sets one, it stays signaled for every later waiter.
        /// </summary>
        [NonSerialized]
        private ManualResetEvent m_initializedEvent = new ManualResetEvent(false);
        private ManualResetEvent m_failedEvent = new ManualResetEvent(false);

        public string ServiceFriendlyName
        {
            get { return m_serviceFriendlyName; }
        }

        public string ServiceUniqueID
        {
            get { return m_serviceUniqueID; }
        }

        public bool WaitForInitializationComplete()
        {
            // Waits at most 15000 ms.
            return WaitForInitializationComplete(15000);
        }

        /// <summary>
        /// If both events are signaled, WaitAny reports the lowest index, so initialization success
        /// wins over failure. A timeout returns WaitHandle.WaitTimeout, which falls through to the
        /// exception below.
        /// </summary>
        public bool WaitForInitializationComplete(int timeout)
        {
            var waitHandles = new WaitHandle[2];
            waitHandles[0] = m_initializedEvent;
            waitHandles[1] = m_failedEvent;

            int index;
            try
            {
                // exitContext is false, so no synchronization context is left during the wait.
                index = WaitHandle.WaitAny(waitHandles, timeout, false);
            }
            catch (Exception e)
            {
                ExceptionManager.Publish(e);
                throw;
            }

            if (index == 0)
                return true;
            else if (index == 1)
                return false;
            else
                throw new SyravexException("WaitForInitializationComplete timed out after " + timeout);

        }

        public void InitializedEvent()
        {
            m_initializedEvent.Set();
        }

        public void FailedEvent()
        {
            m_failedEvent.Set();
        }

        #endregion <ISink Members>

        #region <MarshalByRefObject Members>
        /// <summary>
        /// Remote references to this pin are built as SyravexObjRef instead of the standard ObjRef.
        /// </summary>
        public override ObjRef CreateObjRef(Type requestedType)
        {
            return new SyravexObjRef(this, requestedType);
        }
        #endregion

        #region <Object Members> 
        /// <summary>
        /// Uses the channel name of the latest registration's lease when that lease is a LeaseInfo;
        /// otherwise it falls back to the base text.
        /// </summary>
        public override string ToString()
        {
            if (m_monitoringInformation != null)
            {
                Lease monitoringContextLease = m_monitoringInformation.MonitoringContext.Lease;


                var li = monitoringContextLease as LeaseInfo;
                if (li != null) return li.Channel.Name;
            }

            return base.ToString();
        }
        #endregion
        
    }

}
