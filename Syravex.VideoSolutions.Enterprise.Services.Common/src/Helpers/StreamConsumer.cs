using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Text;
using System.Threading;
using Syravex.Logging;
using Syravex.VideoSolutions.Collections;
using Syravex.VideoSolutions.Diagnostics.ExceptionHandling;
using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.VideoSolutions.Helpers;
using Syravex.VideoSolutions.Messaging;

namespace Syravex.VideoSolutions.Enterprise.Services.Common.Helpers
{

   
	/// <summary>
	/// StreamConsumer implemented in .NET
	/// </summary>
    [ComSourceInterfaces(typeof(IComStreamConsumerEvents))]
    [ComVisible(true)]
    [Guid("0D6F218D-0707-44b5-94DB-3555BD3F47B1")]
    [ClassInterface(ClassInterfaceType.None)]
    public class StreamConsumer : IComStreamConsumer, IDisposable
    {
		private bool m_useOnlyLocalStreamManager = false;
		#region identifier
		private Guid m_currentGuid;
		#endregion
        #region Public Member Variables
		public enum ConnectionErrorCodes
		{
			Sucess = 0,
			StreamManagerNotAvailable = 1,
			CameraOutOfConnections = 2,
			DeviceOffline = 3,
			Timeout = 4,
			InternalStreamManagerError = 5,
		}

		/// <summary>
		/// Normal lifecycle is Created → Initialized → Connected → Listening. StopListen goes back
		/// to Connected, and Disconnect goes back to Initialized, so the same object can connect
		/// again.
		/// </summary>
		public enum FlowState
		{
			Created = 0, 
			Initialized = 1,
			Connected = 2,
			Listening = 3
		}

        /// <summary>
        /// event which notifies when the connetction state changes (Connected, Connecting, Error)
        /// </summary>
		public event CommStateChangedHandler OnConnectionStateChanged;
        public event ChannelDisconnectedUnexpectedlyHandler OnChannelDisconnectedUnexpectedly;

        /// <summary>
        /// event which notifies when a new buffer received
        /// </summary>
		private ReceiveDataHandler m_onReceiveData;
        #endregion

        #region Protected Member Variables
		protected FlowState m_State;

        protected Site m_Site;
		protected bool m_SynchronizedCall;

		protected bool m_UseVirtualPin = false;

		protected PooledStreamConsumerHelper m_pooledConsumerHelper = null;
		protected string m_ConsumerHelperPoolName;
        protected string m_ProviderId = "";

		/// <summary>
		/// One logger is shared by all instances and is created by the first constructor.
		/// </summary>
		protected static IExtendedLog m_logger = null;

        protected bool m_monitoredStreamConsumerHelper = true;
        #endregion

		protected static readonly string m_ConsumerHelperPoolNamePrefix = "ConsumerHelperPool";
		protected static object m_ConsumerHelperPoolLocker = new object();
		/// <summary>
		/// The pool manager is static, so all consumers in the AppDomain share it.
		/// </summary>
		protected static ObjectPoolManager m_ConsumerHelperPool = new ObjectPoolManager();
		private bool m_serviceMode = false;
        private bool m_disposed = false;

        #region Public Methods

		/// <summary>
		/// A stream consumer is the building block from which an application can receive audio/video 
		/// streams from any device(s) coming into the system.
		/// </summary>
		public StreamConsumer()
		{
			if (m_logger == null)
			{
				m_logger = GlobalLogManager.GetLogger(typeof(StreamConsumer));
			}

            m_SynchronizedCall = true;
            m_UseVirtualPin = false;

            // A site stored in the AppDomain puts the object straight into Initialized. After
            // that, the credential overload of Init refuses to run, because it accepts only
            // Created, while Init(Site, bool) still accepts the call.
            if (AppDomain.CurrentDomain.GetData("site.settings") != null)
            {
                m_Site = (Site)AppDomain.CurrentDomain.GetData("site.settings");

                State = FlowState.Initialized;

				if (m_logger.SystemLogger.IsDebugEnabled)
					m_logger.SystemLogger.Debug("Object Initialized");
            }

			if (m_logger.SystemLogger.IsDebugEnabled)
				m_logger.SystemLogger.Debug("Stream Consumer Created");
		}

		/// <summary>
		/// Destructor
		/// </summary>
		~StreamConsumer()
		{
			Dispose(false);
		}

		public bool ServiceMode
		{
			get { return m_serviceMode; }
			set { m_serviceMode = value; }
		}

		public bool UseOnlyLocalStreamManager
		{
			get { return m_useOnlyLocalStreamManager; }
			set { m_useOnlyLocalStreamManager = value; }
		}

        /// <summary>
        /// Makes the stream consumer monitor it's status changes
        /// </summary>
        public bool MonitoredStreamConsumerHelper
        {
            set { m_monitoredStreamConsumerHelper = value; }
        }
        /// <summary>
        /// Initializes the stream consumer object with a client site for bridge/com operation.
        /// Given that an appDomain.SetData("site.settings") was used on the client it is possible
        /// to retrive this information in the StreamConsumer object. 
        /// This method is usually avoided given that the application has an opportunity to either create
        /// a new site or use an existing site from FMC to pass as the argument in most cases.
        /// This is the prefered method when using .NET for the FMC since .NET has an opportunitiy
        /// pass the site to spinning threads within.
        /// </summary>
        /// <param name="site">the site to use</param>
        /// <param name="synchronizedCall">true for synchronized connection calls</param>
        public bool Init(Site site, bool synchronizedCall)
        {
            // Both Created and Initialized are accepted here, so the site can be replaced any
            // number of times before connecting.
            if (this.State != FlowState.Created && this.State != FlowState.Initialized)
            {
				if (m_logger.SystemLogger.IsDebugEnabled)
					m_logger.SystemLogger.Debug("Initialization can't be done before object creation.");

                return false;
            }

            try
            {
				ArgCheck.CheckNull(site, "site");

                this.m_SynchronizedCall = synchronizedCall;
                this.m_Site = site;

                State = FlowState.Initialized;

				if (m_logger.SystemLogger.IsDebugEnabled)
					m_logger.SystemLogger.Debug("Object Initialized");

                return true;
            }
            catch (Exception e)
            {
				m_logger.SystemLogger.Error("Init failed due to " + e);

                return false;
            }
        }

		/// <summary>
		/// Initializes the stream consumer object with Directory, authority, username and password.
		/// </summary>
		/// <param name="dirServAddress">the IP Address/hostname for the machine where the directory service is running</param>
		/// <param name="dirServPort">the port on which the directory services operation is running on</param>
		/// <param name="authority">the authority name</param>
		/// <param name="username">the username</param>
		/// <param name="password">the password for the user</param>
		/// <returns></returns>
		public bool Init(string dirServAddress, int dirServPort, string authority, string username, string password, bool synchronizedCall)
		{
			// This overload requires Created, so it cannot re-authenticate an object that already
			// has a site.
			if (this.State != FlowState.Created)
			{
				if (m_logger.SystemLogger.IsDebugEnabled)
					m_logger.SystemLogger.Debug("Initialization can't be done before object creation.");

				return false;
			}

			try
			{
				this.m_SynchronizedCall = synchronizedCall;

                InitSite(dirServAddress, dirServPort, authority, username, password);

				State = FlowState.Initialized;

				if (m_logger.SystemLogger.IsDebugEnabled)
					m_logger.SystemLogger.Debug("Object Initialized");

				return true;
			}
			catch (Exception e)
			{
				if (m_logger.SystemLogger.IsDebugEnabled)
						m_logger.SystemLogger.Debug("Initialization failed due to " + e);

				return false;
			}
		}

		/// <summary>
		/// Establishes the connection with the provider. The connection gives a response of success or error (failure) 
		/// based on the scenarios described. This method handles all of the protocol handshaking, allocation of 
		/// shared-memory resources and the negotiation of media types.
		/// </summary>
		/// <param name="providerId">contains the GUID of the provider; this is taken from the cameraId property in ITS</param>
		/// <param name="streamTypes">contains a list of the stream types (video, audio, data, all) - will be retrieved from the general resource service</param>
		/// <param name="transTypes">contains a list of the transport types (live, all, snapshot-jpeg, snapshot-mpeg) - will be retrieved from the general resource service</param>
		/// <param name="connectionInfo">Contains key-pair data pair for video/audio format.
		/// </param>
        /// <returns>True if the connection is successful, false otherwise.</returns>
        public virtual bool Connect(string providerId)
        {
            return Connect(providerId, null, null, null);
        }

        public virtual bool Connect(string providerId, StringList streamTypes)
        {
            return Connect(providerId, streamTypes, null, null);
        }

        public virtual bool Connect(string providerId, StringList streamTypes, Hashtable connectionInfo)
        {
            return Connect(providerId, streamTypes, null, connectionInfo);
        }

        public virtual bool Connect(string providerId, StringList streamTypes, StringList transTypes, Hashtable connectionInfo)
        {
            if (this.State != FlowState.Initialized)
            {
				if (m_logger.SystemLogger.IsDebugEnabled)
				{
					m_logger.SystemLogger.Debug("Connection can't be done without a previous initialization from " + m_ProviderId);
				}

                return false;
            }

			this.m_ProviderId = providerId;

			// Only Sucess counts as true. ConnectEx returns the code itself.
			return (initiateConnect(providerId, streamTypes, transTypes, connectionInfo) == ConnectionErrorCodes.Sucess);
		}

		public ConnectionErrorCodes ConnectEx(string providerId, StringList streamTypes, StringList transTypes, Hashtable connectionInfo)
		{
			if (this.State != FlowState.Initialized)
			{
				if (m_logger.SystemLogger.IsDebugEnabled)
				{
					m_logger.SystemLogger.Debug("Connection can't be done without a previous initialization from " + m_ProviderId);
				}

				// A call in the wrong state is reported with the same code as an internal failure.
				return ConnectionErrorCodes.InternalStreamManagerError;
			}

			this.m_ProviderId = providerId;

			return initiateConnect(providerId, streamTypes, transTypes, connectionInfo);
		}

		public string ConnectionStreamType
		{
			// Valid only while a helper is checked out, that is, between a connect attempt and
			// Disconnect.
			get { return m_pooledConsumerHelper.Consumer.ConnectionStreamType.Type; }
		}

        /// <summary>
        /// Indicates if a virtual capture pin should be attempted to be used already in the Init(...).
        /// </summary>
        public bool UseVirtualPin
        {
            set
            {
                // The value is ignored unless the state is Initialized, and it must be set before
                // Connect to reach the helper.
                if (this.State == FlowState.Initialized)
                {
                    this.m_UseVirtualPin = value;
                }
            }
        }

		public bool IsListening
		{
			get
			{
				if (this.State != FlowState.Listening)
					return false;
				return true;
			}
		}

		/// <summary>
		/// Starts a connection from a stream consumer with its provider.
		/// </summary>
        /// <returns>True if the connection was sucessfull, false otherwise.</returns>
		public virtual bool StartListen()
		{
			if (this.State != FlowState.Connected)
			{
                m_logger.SystemLogger.Warn("Stream reception connInfo[" + m_currentGuid + "] can't start without a previous connection from " + m_ProviderId + " - State = " + State);

                return false;
            }

            if (m_logger.SystemLogger.IsInfoEnabled)
                m_logger.SystemLogger.Info("Stream reception connInfo[" + m_currentGuid + "] starting from " + m_ProviderId);

			try
			{
				// Subscribe before starting the channel so buffers from the start of the stream
				// reach the handler. The catch below undoes the subscription if starting fails.
				m_pooledConsumerHelper.OnReceiveData += OnReceiveDataFromPin;

				m_pooledConsumerHelper.StartChannel();

				State = FlowState.Listening;

				if (m_logger.SystemLogger.IsDebugEnabled)
					m_logger.SystemLogger.Debug("Listen connInfo[" + m_currentGuid + "] started from " + m_ProviderId);

				// Notify the user that we are now listening
				if (OnConnectionStateChanged != null)
					OnConnectionStateChanged(ConnectionState.Started);
			}
			catch (Exception e)
			{
				m_pooledConsumerHelper.OnReceiveData -= OnReceiveDataFromPin;

				Trace.WriteLine(e.ToString());

				if (m_logger.SystemLogger.IsDebugEnabled)
					m_logger.SystemLogger.Debug("Start listen connInfo[" + m_currentGuid + "] failed from " + m_ProviderId);

				ExceptionManager.PublishNow(e);
				return false;
			}

			return true;
		}

        /// <summary>
        /// Stops a connection from a stream consumer with its provider.
        /// </summary>
        /// <returns>True if the connection was sucessfull, false otherwise.</returns>
        public virtual bool StopListen()
        {
            return StopListenInternal();
		}

		private bool StopListenInternal()
		{
			if (this.State != FlowState.Listening)
			{
				if (m_logger.SystemLogger.IsDebugEnabled)
				{
					m_logger.SystemLogger.Debug("Stream reception connInfo[" + m_currentGuid + "] can't stop if it was not previously started from " + m_ProviderId);
				}

				return false;
			}

            if (m_logger.SystemLogger.IsInfoEnabled)
                m_logger.SystemLogger.Info("Stream reception connInfo[" + m_currentGuid + "] stopping from " + m_ProviderId);

			try
			{
				// Detach before stopping, so no buffers are delivered once the state leaves
				// Listening.
				m_pooledConsumerHelper.OnReceiveData -= OnReceiveDataFromPin;
				m_pooledConsumerHelper.StopChannel();

				// Notify the user that we are now stopped
				State = FlowState.Connected;

				if (m_logger.SystemLogger.IsDebugEnabled)
					m_logger.SystemLogger.Debug("Start listen connInfo[" + m_currentGuid + "] stopped from " + m_ProviderId);

				if (OnConnectionStateChanged != null)
					OnConnectionStateChanged(ConnectionState.Stopped);
			}
			catch (Exception e)
			{
				Trace.WriteLine(e.ToString());

				if (m_logger.SystemLogger.IsDebugEnabled)
					m_logger.SystemLogger.Debug("Stop listen connInfo[" + m_currentGuid + "] failed from " + m_ProviderId);

				ExceptionManager.PublishNow(e);
				return false;
			}

			return true;
        }

        /// <summary>
        /// Disconnects a stream consumer from its provider.
        /// </summary>
        /// <returns>If the disconnection was sucessfull or not.</returns>
        public virtual bool Disconnect()
        {
			bool retVal = true;
			try
			{
				// The result is ignored. Disconnect is also valid from Connected, where there is
				// nothing to stop. When listening, subscribers get Stopped before Disconnected.
				StopListenInternal();

				if (m_logger.SystemLogger.IsInfoEnabled)
					m_logger.SystemLogger.Info("StreamConsumer connInfo[" + m_currentGuid + "] disconnecting PooledStreamConsumer from " + m_ProviderId);

				if (m_pooledConsumerHelper != null)
				{
					m_pooledConsumerHelper.Disconnect();
				}

				// Going back to Initialized is what allows Connect to be called again on this
				// object.
				State = FlowState.Initialized;

				if (m_logger.SystemLogger.IsDebugEnabled)
					m_logger.SystemLogger.Debug("Object disconnected connInfo[" + m_currentGuid + "] from " + m_ProviderId);

				if (OnConnectionStateChanged != null)
				{
					if (m_logger.SystemLogger.IsDebugEnabled)
					{
						m_logger.SystemLogger.Debug("StreamConsumer connInfo[" + m_currentGuid + "], call OnConnectionStateChanged(ConnectionState.Disconnected) from " + m_ProviderId);
					}
					OnConnectionStateChanged(ConnectionState.Disconnected);
				}
			}
			catch (Exception e)
			{
				Trace.WriteLine(e.ToString());

				if (m_logger.SystemLogger.IsDebugEnabled)
					m_logger.SystemLogger.Debug("Disconnect connInfo[" + m_currentGuid + "] failed from " + m_ProviderId);

				ExceptionManager.PublishNow(e);
				retVal = false;
			}
			finally
			{
				// The helper is returned to the pool even when stopping or disconnecting throws.
				ReleasePooledStreamConsumerHelper();
			}

			return retVal;
        }
        #endregion

		/// <summary>
		/// This forwards the helper's unexpected-disconnect notice without changing State.
		/// </summary>
		public void OnChannelDisconnectedUnexpectedlyHandler()
		{
			if (OnChannelDisconnectedUnexpectedly != null)
				OnChannelDisconnectedUnexpectedly();
		}

		#region Protected Member Methods
		public FlowState State
		{
			get { return m_State; }
			set { 
				

					// This logs the old value because m_State is assigned last.
					if (m_logger.SystemLogger.IsInfoEnabled)
						m_logger.SystemLogger.Info("Flow state changed connInfo[" + m_currentGuid + "] from  '" + m_State + "' to '" + value + "' on '" + m_ProviderId + "'");

					if (m_logger.SystemLogger.IsDebugEnabled)
					{
						String theStackMsg = "StreamConsumer connInfo[{0}] state changed; ProviderId: {1}, Stack: {2}";
						StackTrace theStack = new StackTrace();
						StringBuilder stackStr = new StringBuilder();
						// Frame 0 is this setter, so the trace starts at its caller, for example
						// "StartListen -> ...".
						for (int index = 1; index < theStack.FrameCount; index++)
						{
							stackStr.Append(theStack.GetFrame(index).GetMethod().Name + " -> ");
						}
						theStackMsg = String.Format(theStackMsg, m_currentGuid, m_ProviderId, stackStr);
						m_logger.SystemLogger.Debug(theStackMsg);
					}

					m_State = value; 
				}
		}

		/// <summary>
		/// event which notifies when a new buffer received
		/// </summary>
		public event ReceiveDataHandler OnReceiveData
		{
			// Only one receiver is kept. Each add replaces the previous handler rather than
			// combining with it.
			add { m_onReceiveData = value; }
			// Remove clears the handler whatever delegate is passed, so unsubscribing any handler
			// drops the current one.
			remove { m_onReceiveData = null; }
		}

		protected virtual void OnReceiveDataFromPin(byte[] buffer, Hashtable ht)
		{
			if (m_onReceiveData != null)
			{
				m_onReceiveData(buffer, ht);
			}
		}
        #endregion
        
        #region Private Methods
		private ConnectionErrorCodes initiateConnect(string providerId, StringList streamTypes, StringList transTypes, Hashtable connectionInfo)
		{
			// This stays the result when the site has no identity, no helper was obtained, or an
			// exception was caught.
			ConnectionErrorCodes connStatus = ConnectionErrorCodes.InternalStreamManagerError;
			
			
			if (m_logger.SystemLogger.IsDebugEnabled)
				m_logger.SystemLogger.Debug("initiateConnect providerId[" + m_ProviderId + "] synchronize[" + m_SynchronizedCall + "]");

			try
			{

				if (m_Site.Identity != null)
				{

					GetConsumerHelper();

					if (m_pooledConsumerHelper != null)
					{
						// These handlers stay attached until ReleasePooledStreamConsumerHelper
						// removes them.
						m_pooledConsumerHelper.OnConnectionStateChanged += new PooledStreamConsumerHelper.ConnectionStateChangedHandler(OnConnStateChanged);

						m_pooledConsumerHelper.OnFlowStateChanged += new PooledStreamConsumerHelper.FlowStateChangedHandler(OnFlowStateChanged);

						m_pooledConsumerHelper.OnChannelDisconnectedUnexpectedly += OnChannelDisconnectedUnexpectedlyHandler;
						if (m_logger.SystemLogger.IsDebugEnabled)
							m_logger.SystemLogger.Debug("Stream consumer service created for provider[" + m_ProviderId + "]");

						connStatus = m_pooledConsumerHelper.ProcessConnection(providerId,
																			  streamTypes,
																			  transTypes,
																			  connectionInfo,
																			  m_SynchronizedCall);
					}
				}
			}
			catch (Exception e)
			{
				Trace.WriteLine(e.ToString());
				
				m_logger.SystemLogger.Error(string.Format("Consumer and provider {0} can't be connected {1}.", m_ProviderId, e));
			}

			if (m_logger.SystemLogger.IsInfoEnabled)
				m_logger.SystemLogger.Info("initiateConnect rtn=" + connStatus);

			return connStatus;
        }

		private void GetConsumerHelper()
		{
			// Any helper from an earlier connect is checked in first, so a reconnect never holds
			// two helpers and never subscribes twice.
			ReleasePooledStreamConsumerHelper();

			// Pools are keyed by session, so every consumer sharing a session id shares one pool.
			// For example, session id 42 gives the name "ConsumerHelperPool:42".
			m_ConsumerHelperPoolName = string.Format("{0}:{1}", m_ConsumerHelperPoolNamePrefix, m_Site.Identity.SessionId);

			// The lock keeps two consumers from registering the same pool name at once. Checkout
			// below runs outside it.
			lock (m_ConsumerHelperPoolLocker)
			{
				if (!m_ConsumerHelperPool.IsPoolRegistered(m_ConsumerHelperPoolName))
				{
					m_ConsumerHelperPool.Register(new PooledStreamConsumerHelper(),
												  m_ConsumerHelperPoolName,
												  2 * 1000,
												  2 * 1000,
												  null);
				}
			}

			m_pooledConsumerHelper = m_ConsumerHelperPool.Checkout(m_ConsumerHelperPoolName) as PooledStreamConsumerHelper;
			// The virtual-pin and monitoring flags are read only here, at checkout, so changing
			// them after Connect has no effect on the current helper.
			m_pooledConsumerHelper.Init(m_Site, this.m_monitoredStreamConsumerHelper, this.m_UseVirtualPin);
		}
		private void ReleasePooledStreamConsumerHelper()
		{
			if(m_pooledConsumerHelper != null)
			{
				// The detach uses new delegate instances. This still removes the handlers because
				// delegates compare equal by target and method.
				m_pooledConsumerHelper.OnConnectionStateChanged -= new PooledStreamConsumerHelper.ConnectionStateChangedHandler(OnConnStateChanged);

				m_pooledConsumerHelper.OnFlowStateChanged -= new PooledStreamConsumerHelper.FlowStateChangedHandler(OnFlowStateChanged);

				m_pooledConsumerHelper.OnReceiveData -= OnReceiveDataFromPin;

				m_pooledConsumerHelper.OnChannelDisconnectedUnexpectedly -= OnChannelDisconnectedUnexpectedlyHandler;

				m_ConsumerHelperPool.Checkin(m_pooledConsumerHelper, m_ConsumerHelperPoolName);
				// Clearing the field makes further calls no-ops. Disconnect and Dispose both rely
				// on this when they release more than once.
				m_pooledConsumerHelper = null;
			}
		}

        private void InitSite(string dirServAddress, int dirServPort, string authority, string username, string password)
        {
		    // The caller's principal is saved and restored in the finally block. Any Windows
		    // principal set below is therefore in effect only during authentication.
		    IPrincipal privatePrincipal = Thread.CurrentPrincipal;
			try 
			{
				// An existing site is reused as is. A directory endpoint is added only to a site
				// created here.
				if (m_Site == null)
				{
					m_Site = Site.Create();

					UriBuilder dirServUri = new UriBuilder("tcp", dirServAddress, dirServPort);
					m_Site.AddDirectoryServiceEndpoint(dirServUri.Uri);
				}

				IAccessControl authService = ServiceFactory.GetService(typeof(IAccessControl), "AccessControlService", m_Site) as IAccessControl;

				if (authService == null)
				{
					throw new ServiceException("Service AccessControlService not found.");
				}

				AuthenticationModes authMode = authService.GetAuthenticationMode(ref m_Site);

				string localUsername = username;

				// Only outside service mode, under Kerberos, and when running as LocalSystem, the
				// given account is turned into a Windows principal. Its identity name then
				// replaces the username.
				if (ServiceMode == false && authMode == AuthenticationModes.WindowsKerberos && WindowsIdentity.GetCurrent().Name == Syravex.VideoSolutions.Helpers.Windows.LocalSystemAccountName)
				{
					IPrincipal wp = Syravex.VideoSolutions.Helpers.Windows.GetWindowsPrincipal(authority, username, password);
					Thread.CurrentPrincipal = wp;
					localUsername = wp.Identity.Name;  
				}


				SyravexCredential authCred = new SyravexCredential(	localUsername,
																	password,
																	authMode);
				// Credentials are encrypted with the site's key before Authenticate receives them.
				authCred.EncryptCredentials(m_Site.EncryptKeyInfo);

				authService.Authenticate(authCred, ref m_Site);
			}
			finally
			{
				Thread.CurrentPrincipal = privatePrincipal;
			}
        }

		/// <summary>
		/// Connection states from the helper are passed on unchanged.
		/// </summary>
		private void OnConnStateChanged(ConnectionState connState) 
		{
			if (OnConnectionStateChanged != null) 
			{
				OnConnectionStateChanged(connState);
			}
		}

		private void OnFlowStateChanged(FlowState flowState) 
		{
			// This is the only path by which the state reaches Connected. Connect never sets it
			// itself, so StartListen works only after the helper raises this event.
			this.State = flowState;
		}
		#endregion

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (!m_disposed)
			{
				// The flag is set first so a re-entrant or repeated call does nothing.
				m_disposed = true;

				// A finalizer call (false) skips all cleanup and only marks the object disposed.
				if (disposing)
				{
					try
					{
						if (m_logger.SystemLogger.IsInfoEnabled)
							m_logger.SystemLogger.Info("Disposing StreamConsumer for " + m_ProviderId);

						// This moves a listening consumer back to Connected, so the check below
						// then disconnects it. A consumer that is only Initialized still has its
						// helper released.
						StopListen();
						if (State == FlowState.Connected)
						{
							Disconnect();
						}
						ReleasePooledStreamConsumerHelper();
					}
					catch (Exception e)
					{
						ExceptionManager.PublishNow(e);
					}
				}
			}
		}
	}
}
