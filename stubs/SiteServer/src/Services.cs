// Stand-in for the site's server: the login and privilege services the client SDK calls, over the
// in-memory SiteData (monitors, tours, PTZ, output relays, content, investigations and exports in
// the other SiteService files; cameras and camera groups are the server's own managers, in
// ServerManagers).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using Syravex.VideoSolutions.Business.Common;
using Syravex.VideoSolutions.Business.Client.WCF.Constants;
using Syravex.VideoSolutions.Business.Client.WCF.DataContractImplementations;
using Syravex.VideoSolutions.Business.Client.WCF.DataObjectDCs;
using Syravex.VideoSolutions.Business.Client.WCF.Interfaces.Managers;

namespace Syravex.Stubs.SiteServer
{
    /// <summary>
    /// The sessions opened by logins, and the data they serve.
    /// </summary>
    internal static class Sessions
    {
        public static SiteData Data;
        public static readonly ConcurrentDictionary<Guid, string> Open = new ConcurrentDictionary<Guid, string>();
        /// <summary>When each open session logged in.</summary>
        public static readonly ConcurrentDictionary<Guid, DateTime> LoggedIn = new ConcurrentDictionary<Guid, DateTime>();

        public static FaultException<ClientSDKExceptionNutshell> Fault(int _errorCode, string _message)
        {
            return new FaultException<ClientSDKExceptionNutshell>(
                new ClientSDKExceptionNutshell { ErrorCode = _errorCode, Message = _message }, new FaultReason(_message));
        }
    }

    /// <summary>
    /// The site's services. Each channel gets its own instance: the login channel checks the
    /// user's password against the data file and opens a session; a manager channel joins that
    /// session before any other call.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession)]
    internal partial class SiteService : ILoginManagerService,
        IMonitorManagerService, ITourManagerService, IIntelliStreamManagerService, IPtzManagerService, IPrivilegeManagerService,
        IOutputRelayManagerService, IContentManagerService, IInvestigationManagerService, IExportManagerService
    {
        private Guid m_Session;
        private bool m_Resumed;

        public SessionDC Login(string _userName, string _password)
        {
            KeyValuePair<string, string> user;
            if (_userName == null || !Sessions.Data.Users.TryGetValue(_userName, out user) || user.Key != _password)
            {
                throw Sessions.Fault(ClientSDKErrors.AuthenticationFailedException, "The user name or password is incorrect.");
            }
            m_Session = Guid.NewGuid();
            Sessions.Open[m_Session] = _userName;
            Sessions.LoggedIn[m_Session] = DateTime.Now;
            Syravex.VideoSolutions.Business.Server.WCF.ContextMapper.OpenSession(new Syravex.VideoSolutions.Business.Server.WCF.SessionIdentity
            {
                SessionId = m_Session,
                Name = _userName,
                UserId = long.Parse(user.Value),
                IsAuthenticated = true,
            });
            return new SessionDC { SessionID = m_Session, UserResourceID = user.Value, SiteName = Sessions.Data.Name };
        }

        public void Logout()
        {
            string ignored;
            DateTime loggedIn;
            Sessions.Open.TryRemove(m_Session, out ignored);
            Sessions.LoggedIn.TryRemove(m_Session, out loggedIn);
            Syravex.VideoSolutions.Business.Server.WCF.ContextMapper.CloseSession(m_Session);
        }

        public SessionResumeStatus ResumeSession(Guid _sessionID)
        {
            m_Resumed = Sessions.Open.ContainsKey(_sessionID) && Syravex.VideoSolutions.Business.Server.WCF.ContextMapper.JoinSession(_sessionID);
            m_Session = _sessionID;
            return m_Resumed ? SessionResumeStatus.Resumed : SessionResumeStatus.Failed;
        }

        private SiteData Data
        {
            get
            {
                if (!m_Resumed)
                {
                    throw Sessions.Fault(ClientSDKErrors.NextivaSiteMustBeLogged, "The site must be logged in.");
                }
                return Sessions.Data;
            }
        }

        public object GetPrivilegeParameterValue(string _parameterID)
        {
            return ParameterValue(User, _parameterID);
        }

        /// <summary>
        /// The user's value of the privilege parameter: a number when it reads as one; null when
        /// the user has none.
        /// </summary>
        private object ParameterValue(string _login, string _parameterID)
        {
            string value;
            if (!Data.Parameters[_login].TryGetValue(_parameterID.ToLowerInvariant(), out value))
            {
                return null;
            }
            int number;
            return int.TryParse(value, out number) ? (object)number : value;
        }

        /// <summary>
        /// The login of the session's user.
        /// </summary>
        private string User
        {
            get
            {
                string user;
                Sessions.Open.TryGetValue(m_Session, out user);
                return user;
            }
        }
    }
}
