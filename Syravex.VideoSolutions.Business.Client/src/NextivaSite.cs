using System;
using System.Collections;
using System.Collections.Generic;
using System.ServiceModel;
using Syravex.VideoSolutions.Business.Common;
using Syravex.VideoSolutions.Business.Common.Exceptions;
using Syravex.VideoSolutions.Business.Client.Managers;
using Syravex.VideoSolutions.Business.Client.MultiSite;
using Syravex.VideoSolutions.Business.Client.WCF.BusinessServices;
using Syravex.VideoSolutions.Business.Client.WCF.Exceptions;
using Syravex.VideoSolutions.Business.Client.WCF.DataObjectDCs;
using Syravex.VideoSolutions.Business.Client.WCF.Interfaces.Managers;

namespace Syravex.VideoSolutions.Business.Client
{
    /// <summary>
    /// One site of the video system, reached at its endpoint (a net.tcp URI such as
    /// "net.tcp://host:port/", taken from the caller's settings). Login opens a session with a
    /// user name and password; the managers got through <see cref="GetObject"/> then work on that
    /// session.
    /// </summary>
    public class NextivaSite : INextivaSite, IDisposable
    {
        internal const string LoginServiceName = "LoginManager";

        private readonly Uri m_Endpoint;
        private readonly Dictionary<Guid, IManager> m_Managers = new Dictionary<Guid, IManager>();
        private readonly object m_Lock = new object();
        private ILoginManagerService m_LoginChannel;
        private MultiSiteHelper m_MultiSiteHelper;
        private readonly ConnectionSettings m_ConnectionSettings = new ConnectionSettings();
        private NextivaStatus m_Status = NextivaStatus.Disconnected;
        private string m_UserName;
        private string m_Password;

        /// <summary>
        /// A site reached at <paramref name="_endpoint"/>; nothing is called until Login.
        /// </summary>
        public NextivaSite(string _endpoint)
        {
            if (string.IsNullOrEmpty(_endpoint))
            {
                throw new ArgumentNullException("_endpoint");
            }
            string endpoint = _endpoint.EndsWith("/") ? _endpoint : _endpoint + "/";
            m_Endpoint = new Uri(endpoint);
        }

        /// <summary>
        /// The endpoint the site is reached at.
        /// </summary>
        public string EndpointAddress
        {
            get { return m_Endpoint.AbsoluteUri; }
        }

        /// <summary>
        /// The site's ID in the multi-site helper it belongs to (for example "Site1"); null
        /// until it is added to one.
        /// </summary>
        public string SiteID { get; internal set; }

        /// <summary>
        /// The user logged in to the site; null before login.
        /// </summary>
        public ISecurityMember LoggedInUser { get; private set; }

        /// <summary>
        /// How the client reaches the site.
        /// </summary>
        public ConnectionSettings GetConnectionSettings()
        {
            return m_ConnectionSettings;
        }

        /// <summary>
        /// The site's name as the site gave it at login.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// The user logged in to this site.
        /// </summary>
        public string UserName
        {
            get { return m_UserName; }
        }

        /// <summary>
        /// Connected while a login session is open, otherwise Disconnected.
        /// </summary>
        public NextivaStatus NextivaSiteStatus
        {
            get { return m_Status; }
        }

        internal Guid SessionID { get; private set; }

        /// <summary>
        /// The multi-site helper whose login site is this site.
        /// </summary>
        public IMultiSiteHelper MultiSiteHelper
        {
            get
            {
                lock (m_Lock)
                {
                    if (m_MultiSiteHelper == null)
                    {
                        m_MultiSiteHelper = new MultiSiteHelper();
                        m_MultiSiteHelper.Initialize(this, false);
                    }
                    return m_MultiSiteHelper;
                }
            }
        }

        /// <summary>
        /// Logs in to the site. A refused user name or password throws a
        /// <see cref="ClientSDKException"/> whose HResult is
        /// <see cref="ClientSDKErrors.AuthenticationFailedException"/>; an unreachable site throws a
        /// <see cref="GeneralErrorException"/>.
        /// </summary>
        public void Login(string _userName, string _password)
        {
            lock (m_Lock)
            {
                CloseLogin();
                ILoginManagerService channel = CreateChannel<ILoginManagerService>(LoginServiceName);
                SessionDC session;
                try
                {
                    session = channel.Login(_userName, _password);
                }
                catch (Exception ex) when (ex is FaultException || ClientSDKFaults.IsServiceFailure(ex))
                {
                    SessionChannels.Close(channel);
                    throw ClientSDKFaults.Translate(ex);
                }
                m_LoginChannel = channel;
                SessionID = session.SessionID;
                Name = session.SiteName;
                LoggedInUser = new SecurityMember(session.UserResourceID, _userName);
                m_UserName = _userName;
                m_Password = _password;
                m_Status = NextivaStatus.Connected;

                IObjectProvider provider = ObjectProvider.GetProvider();
                foreach (IManager manager in m_Managers.Values)
                {
                    provider.Login(manager);
                }
            }
        }

        /// <summary>
        /// Keeps the user name and password a later <see cref="Relogin"/> uses.
        /// </summary>
        internal void SetCredentials(string _userName, string _password)
        {
            m_UserName = _userName;
            m_Password = _password;
        }

        /// <summary>
        /// Logs in with the kept user name and password.
        /// </summary>
        internal void Relogin()
        {
            Login(m_UserName, m_Password);
        }

        /// <summary>
        /// Closes the session and every manager's channels.
        /// </summary>
        public void Logout()
        {
            lock (m_Lock)
            {
                IObjectProvider provider = ObjectProvider.GetProvider();
                foreach (IManager manager in m_Managers.Values)
                {
                    provider.Logout(manager);
                }
                if (m_LoginChannel != null)
                {
                    try
                    {
                        m_LoginChannel.Logout();
                    }
                    catch (Exception ex) when (ClientSDKFaults.IsServiceFailure(ex))
                    {
                        // The session ends with the channel either way.
                    }
                }
                CloseLogin();
            }
        }

        /// <summary>
        /// Gets the object (a manager) whose ID is <paramref name="_objectID"/>, a GUID string.
        /// Each site holds one instance per ID; it is logged in while the site is. Null when no
        /// object has the ID.
        /// </summary>
        public object GetObject(string _objectID)
        {
            Guid id;
            if (!Guid.TryParse(_objectID, out id))
            {
                return null;
            }
            lock (m_Lock)
            {
                IManager manager;
                if (m_Managers.TryGetValue(id, out manager))
                {
                    return manager;
                }
                IObjectProvider provider = ObjectProvider.GetProvider();
                Type type = provider.GetObjects()[id] as Type;
                if (type == null)
                {
                    return null;
                }
                manager = (IManager)Activator.CreateInstance(type, true);
                provider.Initialize(manager);
                provider.SetSite(manager, this);
                if (m_Status == NextivaStatus.Connected)
                {
                    provider.Login(manager);
                }
                m_Managers[id] = manager;
                return manager;
            }
        }

        /// <summary>
        /// The manager of the type <typeparamref name="T"/> (an interface such as IUserManager),
        /// as <see cref="GetObject"/> hands it out; null when no manager implements it.
        /// </summary>
        public T GetManager<T>() where T : class
        {
            foreach (DictionaryEntry entry in ObjectProvider.GetProvider().GetObjects())
            {
                Type type = entry.Value as Type;
                if (type != null && typeof(T).IsAssignableFrom(type))
                {
                    return GetObject(((Guid)entry.Key).ToString()) as T;
                }
            }
            return null;
        }

        /// <summary>
        /// Logs out.
        /// </summary>
        public void Dispose()
        {
            Logout();
        }

        /// <summary>
        /// A new channel to the site's service <paramref name="_serviceName"/>.
        /// </summary>
        internal TChannel CreateChannel<TChannel>(string _serviceName)
        {
            NetTcpBinding binding = new NetTcpBinding(SecurityMode.None);
            binding.MaxReceivedMessageSize = int.MaxValue;
            binding.ReaderQuotas = System.Xml.XmlDictionaryReaderQuotas.Max;
            ChannelFactory<TChannel> factory = new ChannelFactory<TChannel>(binding, new EndpointAddress(new Uri(m_Endpoint, _serviceName)));
            return factory.CreateChannel();
        }

        private void CloseLogin()
        {
            if (m_LoginChannel != null)
            {
                SessionChannels.Close(m_LoginChannel);
                m_LoginChannel = null;
            }
            SessionID = Guid.Empty;
            LoggedInUser = null;
            m_Status = NextivaStatus.Disconnected;
        }

        /// <summary>
        /// The site's name, or its endpoint before login.
        /// </summary>
        public override string ToString()
        {
            return Name ?? EndpointAddress;
        }
    }
}
