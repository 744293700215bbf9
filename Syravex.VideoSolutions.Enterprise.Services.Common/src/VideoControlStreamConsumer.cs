/*
 * Connects a stream consumer to a provider's multicast feed. If the provider already has a
 * multicast stream, the consumer joins it; otherwise it opens a new one, but only if the session's
 * StreamManager service reports multicast enabled. Connect finds the existing stream's address and
 * port on the provider's pins. When both are found, the actual connection runs on a background
 * thread through InternalConnect, and Disconnect, StartListen and StopListen first wait for that
 * thread in WaitForThread. A static file watcher reloads the logging configuration whenever its
 * file is written, and StreamManager services are cached per session id in a static, lock-guarded
 * table.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Runtime.Remoting;
using Syravex.VideoSolutions.Diagnostics;
using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.VideoSolutions;
using Syravex.VideoSolutions.Collections;
using Syravex.VideoSolutions.Diagnostics.ExceptionHandling;
using Syravex.VideoSolutions.General;
using Syravex.VideoSolutions.Messaging;
using Syravex.VideoSolutions.Services.Common;
using Syravex.VideoSolutions.Enterprise.Services.Common.Helpers;
using System.Net;
using System.Threading;
using Syravex.VideoSolutions.Property.StandardStreamingAttributes;

namespace Syravex.VideoSolutions.Enterprise.Services.Common
{
	/// <summary>
	/// With no class interface generated, COM clients reach this class only through the interfaces
	/// it implements.
	/// </summary>
	[System.Runtime.InteropServices.ClassInterface(
		System.Runtime.InteropServices.ClassInterfaceType.None),
	System.Runtime.InteropServices.Guid("B29444F4-9F6E-4ced-BA3F-996BC45B23FC"),
	System.Runtime.InteropServices.ComVisible(true)]
	public class VideoControlStreamConsumer : StreamConsumer, IVideoControlStreamConsumer
	{

        /// <summary>
        /// Holds the file name only; GetConfigFile appends it to the application base directory.
        /// </summary>
        static readonly string CONFIG_LOG_FILE = "ReporterConfigReview.xml";

        /// <summary>
        /// Shared by all instances and null until a constructor finds the config file, so later
        /// constructors keep trying until one does.
        /// </summary>
        private static FileSystemWatcher m_configFileWatcher = null;
        /// <summary>
        /// Holds the last write time already applied; it starts at type load, so the first change
        /// event with a newer file time triggers a reload.
        /// </summary>
        private static DateTime m_lastWriteTime = DateTime.Now;

        /// <summary>
        /// Runs InternalConnect when joining an existing multicast stream; Connect creates it only
        /// while it is null, so there is at most one per instance.
        /// </summary>
        private Thread  m_ConnectionThread  = null;
        /// <summary>
        /// Set just before the thread starts and cleared at the end of InternalConnect; IsConnected
        /// treats the consumer as connected while it is true.
        /// </summary>
        private bool    m_ThreadConnectionRunning = false; //  This flag is used to check at destruction if we should wait for the thread termination...
		/// <summary>
		/// Holds the provider resolved in Connect; RequestKeyframe sends its command here, so it
		/// does nothing until Connect finds a provider.
		/// </summary>
		private IStreamable m_Provider = null;

        /// <summary>
        /// Maps a session id to its StreamManager service, so each session looks the service up
        /// only once; this class adds entries but never removes them.
        /// </summary>
        static Hashtable s_streamManagerServiceList = new Hashtable();
        /// <summary>
        /// Guards the lookup and insertion in the session table, which several instances can run at
        /// the same time.
        /// </summary>
        static object s_streamManagerLock = new object();



        /// <summary>
        /// Empty means no existing multicast stream was found; MulticastConnectionAddress then
        /// falls back to the pooled consumer's address.
        /// </summary>
        protected string m_MulticastAddr = string.Empty;	//	We have to use the string address provide by vsip to avoid network inconsistency.
		/// <summary>
		/// int.MinValue marks the port as unknown; Connect joins an existing stream only when both
		/// the address and the port are set.
		/// </summary>
		protected int	m_MulticastPort = int.MinValue;


		/// <summary>
		/// Loads the logging configuration and starts watching its file only if no watcher exists
		/// yet. Any error there is swallowed so construction goes on, and the logger is fetched
		/// afterwards so it picks up whatever configuration was loaded.
		/// </summary>
		public VideoControlStreamConsumer( ) : base()
		{
            if (m_configFileWatcher == null)
            {
                try
                {
                    //check config file

                    string aConfigFile = GetConfigFile();

                    // Without the file no watcher is created, so the next instance tries again.
                    if (File.Exists(aConfigFile))
                    {

                        GlobalLogManager.ConfigureLogging(aConfigFile);

                        m_configFileWatcher = new FileSystemWatcher();

                        FileInfo fs = new FileInfo(aConfigFile);

                        m_configFileWatcher.Path = fs.DirectoryName;
                        m_configFileWatcher.Filter = fs.Name;

                        // Only last-write changes raise the event, and LogFile_Changed handles
                        // them.
                        m_configFileWatcher.NotifyFilter = NotifyFilters.LastWrite;
                        m_configFileWatcher.Changed += new FileSystemEventHandler(LogFile_Changed);

                        // Events are enabled only after the handler is attached, so no change goes
                        // unhandled.
                        m_configFileWatcher.EnableRaisingEvents = true;

                    }

                }
                catch{}
            }

            m_logger = GlobalLogManager.GetLogger(typeof(VideoControlStreamConsumer));
			m_logger.SystemLogger.Info("Video Control Stream Consumer Created");
		}

        /// <summary>
        /// Returns the path of the logging configuration file
        /// </summary>
        /// <returns></returns>
        private static string GetConfigFile() 
        {
            // BaseDirectory normally ends with a directory separator, so the file name is appended
            // directly.
            string aConfigFile = AppDomain.CurrentDomain.BaseDirectory;

            aConfigFile += CONFIG_LOG_FILE;

            return aConfigFile;
        }

        //-------------------------------------------------------
        private void LogFile_Changed(object sender, FileSystemEventArgs e)
        {
            // One save can raise Changed more than once; comparing the file's last write time with
            // the stored one reloads only when that time has actually moved.
            FileInfo fs = new FileInfo(GetConfigFile());

            if (fs.LastWriteTime != m_lastWriteTime)
            {
                //configure the new configuration setting
                GlobalLogManager.ConfigureLogging(GetConfigFile());

                // Recorded after reconfiguring, so later events for the same write are ignored.
                m_lastWriteTime = fs.LastWriteTime;

                // Logs through the instance that created the watcher, because the handler is bound
                // to that instance.
                m_logger.SystemLogger.Info("Log configuration changed.  Logger reconfigured.");
            }
        }


        /// <summary>
        /// Connect with a VS provider ID
        /// </summary>
        /// <param name="providerId"></param>
        /// <returns></returns>
        public override bool Connect(string providerId)
        {
            if (m_logger.SystemLogger.IsDebugEnabled) m_logger.SystemLogger.Debug("E VideoControlStreamConsumer Connect");

            bool bRetVal = false;

            try
            {
                // Only an initialized consumer may connect; in any other state an error is logged
                // and false is returned.
                if (m_State == FlowState.Initialized)
                {
                    if (m_logger.SystemLogger.IsDebugEnabled) m_logger.SystemLogger.Debug("E VideoControlStreamConsumer Connect (Get port and address multicast)");
                    //  This code checks if there is already a multicast connection on the desired producer

                    m_ProviderId = providerId;

                    if (m_logger.SystemLogger.IsDebugEnabled) m_logger.SystemLogger.Debug("E VideoControlStreamConsumer ServiceFactory.GetService");
                    // If no IStreamable provider is found, pin discovery is skipped and the
                    // address stays empty, which leads to the multicast-enabled check below.
                    m_Provider = (IStreamable)ServiceFactory.GetService(typeof(IStreamable), providerId, m_Site);

                    if (m_logger.SystemLogger.IsDebugEnabled) m_logger.SystemLogger.Debug("X VideoControlStreamConsumer ServiceFactory.GetService");
                    IPin pinToFeed = null;
                    if (m_Provider != null)
                    {
                        if (m_logger.SystemLogger.IsDebugEnabled) m_logger.SystemLogger.Debug("E VideoControlStreamConsumer m_Provider.GetConnectors");
                        // Only connectors for the multicast transport are examined.
                        TypedArrayList connectors = m_Provider.GetConnectors(new DataTransport("vsip\\rtp\\udp\\multicast"));

                        if (m_logger.SystemLogger.IsDebugEnabled) m_logger.SystemLogger.Debug("X VideoControlStreamConsumer m_Provider.GetConnectors");
                        // The loop stops at the first connector whose stream type already has an
                        // outgoing multicast pin, whether or not that pin yields both an address
                        // and a port.
                        foreach (IConnector connector in connectors)
                        {
                            if (m_logger.SystemLogger.IsDebugEnabled) m_logger.SystemLogger.Debug("E VideoControlStreamConsumer m_Provider.HavePin");

                            pinToFeed = m_Provider.HavePin(connector.ConnectorInformation.CurrentStreamType, new DataTransport("vsip\\rtp\\udp\\multicast"), Syravex.VideoSolutions.Property.StandardStreamingAttributes.StreamAttributes.Direction.Out);

                            if (m_logger.SystemLogger.IsDebugEnabled) m_logger.SystemLogger.Debug("X VideoControlStreamConsumer m_Provider.HavePin");

                            if (pinToFeed != null)
                            {
                                // If the pin has no address entry, the search ends and the address
                                // and port keep their previous values.
                                if (!pinToFeed.LocalConnectionInfo.ContainsKey(NetworkAttributes.MulticastIPAddress.Name))
                                    break;
                                // IPAddress.Parse throws on a malformed string, and so does the
                                // cast if the entry is not a string; the catch in Connect turns
                                // either into false.
                                IPAddress addr = IPAddress.Parse((string)pinToFeed.LocalConnectionInfo[NetworkAttributes.MulticastIPAddress.Name]);
                                if (addr == null)
                                    break;

                                // Stores the address as the parsed address formats it.
                                m_MulticastAddr = addr.ToString();

                                // Both entries are needed; an address with no port is discarded
                                // below, so a half-known stream is never joined.
                                if (pinToFeed.LocalConnectionInfo.ContainsKey(NetworkAttributes.StreamingPort.Name))
                                {
                                    // The entry is unboxed as an int, so the pin must store the
                                    // port as an int.
                                    m_MulticastPort = (int)pinToFeed.LocalConnectionInfo[NetworkAttributes.StreamingPort.Name];
                                    break;
                                }

                                m_MulticastAddr = string.Empty;
                                m_MulticastPort = int.MinValue;
                                break;
                            }
                        }
                    }
                    else
                    {
                        m_logger.SystemLogger.Info(string.Format("NO Stream provider for ({0})", providerId));
                    }
                    if (m_logger.SystemLogger.IsDebugEnabled) m_logger.SystemLogger.Debug("X VideoControlStreamConsumer Connect (Get port and address multicast)");

                    //	We have enough information to know if we need to do something different to do this connection...
                    if (m_MulticastAddr != String.Empty && m_MulticastPort != int.MinValue)
                    {
                        // On this path the connection runs on a background thread, and Connect
                        // returns true at once, before that thread finishes.
                        m_logger.SystemLogger.Info(string.Format("Stream provider ({0}) already has a multicast connection ({1}:{2})", providerId, m_MulticastAddr, m_MulticastPort));
                        // A repeated Connect on the same instance starts no second thread but
                        // still returns true.
                        if (m_ConnectionThread == null)
                        {
                            // Set before the thread starts, so IsConnected and WaitForThread see
                            // the pending connection at once.
                            m_ThreadConnectionRunning = true;
                            m_ConnectionThread = new Thread(new ThreadStart(this.InternalConnect));
                            m_ConnectionThread.SetApartmentState(ApartmentState.MTA);
                            // As a background thread it does not keep the process alive.
                            m_ConnectionThread.IsBackground = true;
                            m_ConnectionThread.Name = string.Format("VideoControlStreamConsumer connection to provider: {0}", m_ProviderId);
                            m_ConnectionThread.Start();
                        }
                        bRetVal = true;
                    }
                    else
                    {
                        if (m_logger.SystemLogger.IsDebugEnabled) m_logger.SystemLogger.Debug("E VideoControlStreamConsumer Connect (check multicast is enabled)");
                        //	No multicast yet but does the system have multicast enabled..
                        bool multicastEnabled = false;

                        IService service = null;


                        lock (s_streamManagerLock)
                        {
                            // Reuses the service already cached for this session by any instance.
                            service = s_streamManagerServiceList[m_Site.Identity.SessionId] as IService;

                            if (service == null)
                            {
                                service =(IService)ServiceFactory.GetService(typeof(IService), "StreamManager", m_Site);

                                // A failed lookup is not cached, so the next Connect tries again.
                                if (service != null) s_streamManagerServiceList[m_Site.Identity.SessionId] = service;
                            }
                        }

                        if (service != null)
                        {
                            StringList propList = new StringList();
                            propList.Add("MulticastEnabled");
                            // Only MulticastEnabled is requested; if the bag lacks it, multicast
                            // counts as disabled.
                            PropertyBag bag = service.GetProperties(propList);
                            if (bag.ContainsKey("MulticastEnabled"))
                                multicastEnabled = (bool)bag["MulticastEnabled"];
                        }
                        if (m_logger.SystemLogger.IsDebugEnabled) m_logger.SystemLogger.Debug("X VideoControlStreamConsumer Connect (check multicast is enabled)");

                        if (multicastEnabled)
                        {
                            if (m_logger.SystemLogger.IsDebugEnabled) m_logger.SystemLogger.Debug("E VideoControlStreamConsumer Connect (multicastEnabled)");
                            // A new multicast stream is opened on the calling thread, unlike the
                            // join path above, so Connect blocks until it completes.
                            InternalConnect();
                            // InternalConnect has cleared the running flag by the time it returns,
                            // so only the Connected or Listening state makes this true.
                            bRetVal = IsConnected();
                            if (m_logger.SystemLogger.IsDebugEnabled) m_logger.SystemLogger.Debug("X VideoControlStreamConsumer Connect (multicastEnabled)");
                        }
                        else
                        {
                            m_logger.SystemLogger.Info("A multicast connection can't be established because multicast connections are disabled.");
                        }
                    }

                }
                else
                {
                    m_logger.SystemLogger.Error("Connection can't be done without a previous initialization.");
                }
            }
            catch (Exception ex)
            {
                // Any exception, including parse or cast errors from pin info, is published and
                // reported as false.
                ExceptionManager.PublishNow(ex);
                bRetVal = false;
            }

            if (m_logger.SystemLogger.IsDebugEnabled) m_logger.SystemLogger.Debug("X VideoControlStreamConsumer Connect");


            return bRetVal;

        }


        /// <summary>
        /// This function is used to wait for the thread termination..
        /// </summary>
        void WaitForThread()
        {
            try
            {
                // Joins only while the flag says the background connect is still running; once
                // InternalConnect clears it, callers go on at once. The join has no timeout.
                if (m_ThreadConnectionRunning)
                {                    
                    if (m_ConnectionThread != null)
                    {
                        m_ConnectionThread.Join();
                    }                    
                }
            }
            catch (Exception ex)
            {
                ExceptionManager.PublishNow(ex);
            }
        }

        /// <summary>
        /// Disconnect from stream provider
        /// </summary>
        /// <returns></returns>
        public override bool Disconnect()
        {
            // Waits for a pending background connect first, so disconnecting cannot run alongside
            // it.
            WaitForThread();

            bool bRetVal = false;
		
            try
            {
                // Stops listening before disconnecting; exceptions are published and give false.
                base.StopListen();

                bRetVal = base.Disconnect();
                // This instance is disposed only if the base disconnect did not throw.
                Dispose();
            }
            catch (Exception ex)
            {
                ExceptionManager.PublishNow(ex);
            }

            return bRetVal;

        }

        public override bool StartListen()
        {
            // Waits for the background connect, which itself starts listening when it succeeds.
            WaitForThread();

            bool bRetVal = false;
		
            try
            {				
                bRetVal = base.StartListen();
            }
            catch (Exception ex)
            {
                ExceptionManager.PublishNow(ex);
            }

            return bRetVal;

        }

        public override bool StopListen()
        {
            // Waits first so the background thread cannot start listening after this stop.
            WaitForThread();

            bool bRetVal = false;
		
            try
            {
                bRetVal = base.StopListen();
            }
            catch (Exception ex)
            {
                ExceptionManager.PublishNow(ex);
            }

            return bRetVal;

        }

        #region  IStreamConsumer interface

        /// <summary>
        /// MulticastConnectionAddress
        /// </summary>
        public string MulticastConnectionAddress
		{
			// Prefers the address found on the provider's existing pin; otherwise it uses the
			// address of the pooled consumer held by the base class.
			get { return ((m_MulticastAddr!=string.Empty) ? m_MulticastAddr: m_pooledConsumerHelper.Consumer.MulticastAddress); }			
		}
        

        /// <summary>
        /// MulticastConnectionPort
        /// </summary>
        public int MulticastConnectionPort
		{
			// Uses the same fallback for the port, with int.MinValue meaning none was found.
			get { return ((m_MulticastPort == int.MinValue) ?  m_pooledConsumerHelper.Consumer.MulticastPort : m_MulticastPort); }
		}

        /// <summary>
        /// IsConnected
        /// </summary>
        /// <returns></returns>
        public bool IsConnected()
		{
			// Treats a background connect that is still running as connected, so the answer agrees
			// with Connect's true result on the join path before the thread finishes.
			return (m_State == FlowState.Connected || m_State == FlowState.Listening || m_ThreadConnectionRunning);
		}


        /// <summary>
        /// RequestKeyframe
        /// </summary>
        public void RequestKeyframe()
        {
            try
            {
                if (m_Provider != null)
                {
                    // Sends the key frame command to the provider by name with no arguments;
                    // failures are published and not rethrown.
                    m_Provider.Invoke("VsipCommands.KeyFrame", null);
                }
            }
            catch (Exception exc)
            {
                ExceptionManager.PublishNow(exc);
            }
        }
        #endregion

        #region Protected Member

        /// <summary>
        /// Runs either on the background thread or directly from Connect. It asks the base class to
        /// connect to the provider over the multicast transport only, and starts listening if that
        /// succeeds.
        /// </summary>
        protected void InternalConnect()
        {
            if (m_logger.SystemLogger.IsDebugEnabled) m_logger.SystemLogger.Debug("E VideoControlStreamConsumer InternalConnect");

            try
            {
                StringList streamConnectableType = new StringList();
                streamConnectableType.Add("vsip\\rtp\\udp\\multicast");
                if (Connect(m_ProviderId, null, streamConnectableType, null))
                    base.StartListen();
            }
            catch (Exception ex)
            {
                ExceptionManager.PublishNow(ex);
            }

            // Reached after success or any caught exception, so WaitForThread and IsConnected stop
            // treating the connection as pending.
            m_ThreadConnectionRunning = false;

            if (m_logger.SystemLogger.IsDebugEnabled) m_logger.SystemLogger.Debug("X VideoControlStreamConsumer InternalConnect");

        }
        #endregion
    }
}
