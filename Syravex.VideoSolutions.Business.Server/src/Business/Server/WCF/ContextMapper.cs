using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ServiceModel;
using Syravex.VideoSolutions.Security;

namespace Syravex.VideoSolutions.Business.Server.WCF
{
    /// <summary>
    /// Who is behind a client SDK session: the user and application that logged in, and where
    /// from.
    /// </summary>
    internal class SessionIdentity
    {
        /// <summary>The session's ID.</summary>
        public Guid SessionId { get; set; }

        /// <summary>The user's login.</summary>
        public string Name { get; set; }

        /// <summary>The user's resource ID.</summary>
        public long UserId { get; set; }

        /// <summary>The ID of the calling application.</summary>
        public string ApplicationID { get; set; }

        /// <summary>The name of the calling application.</summary>
        public string ApplicationName { get; set; }

        /// <summary>The calling computer.</summary>
        public string ComputerName { get; set; }

        /// <summary>The calling computer's friendly host name.</summary>
        public string FriendlyHostName { get; set; }

        /// <summary>The calling computer's address.</summary>
        public string IPAddress { get; set; }

        /// <summary>Whether the user was authenticated.</summary>
        public bool IsAuthenticated { get; set; }

        /// <summary>Whether the user is an administrator.</summary>
        public bool IsAdministrator { get; set; }

        /// <summary>Whether the session is an administrative one.</summary>
        public bool IsAdministrativeSession { get; set; }

        /// <summary>Whether the session is the system's own.</summary>
        public bool IsSystemSession { get; set; }
    }

    /// <summary>
    /// The state of one client SDK session, as the diagnostics show it.
    /// </summary>
    internal class SessionDiagnostics
    {
        /// <summary>Whether the session is open.</summary>
        public bool IsActive { get; set; }

        /// <summary>Whether the session is suspended.</summary>
        public bool IsSuspended { get; set; }

        /// <summary>The events waiting to be sent to the session.</summary>
        public int EventQueueSize { get; set; }

        /// <summary>Whether the session's events are being sent.</summary>
        public bool EventQueueIsProcessing { get; set; }

        /// <summary>Whether sending the session's events is suspended.</summary>
        public bool EventQueueIsSuspended { get; set; }

        /// <summary>The WCF session the client SDK session runs on.</summary>
        public string WCFSessionID { get; set; }

        /// <summary>Who is behind the session; null before login.</summary>
        public SessionIdentity Identity { get; set; }
    }

    /// <summary>
    /// The client SDK sessions at one moment.
    /// </summary>
    internal class WCFDiagnostics
    {
        /// <summary>The sessions by ID.</summary>
        public Dictionary<Guid, SessionDiagnostics> Sessions { get; set; }
    }

    /// <summary>
    /// Maps the WCF sessions of the client SDK services to the client SDK sessions opened by
    /// login, so the managers know the user of the call they serve.
    /// </summary>
    internal static class ContextMapper
    {
        private static readonly ConcurrentDictionary<Guid, SessionDiagnostics> s_sessions = new ConcurrentDictionary<Guid, SessionDiagnostics>();
        private static readonly ConcurrentDictionary<string, Guid> s_wcfSessions = new ConcurrentDictionary<string, Guid>();

        /// <summary>
        /// Opens the session <paramref name="_identity"/> logged in with.
        /// </summary>
        public static void OpenSession(SessionIdentity _identity)
        {
            s_sessions[_identity.SessionId] = new SessionDiagnostics { IsActive = true, Identity = _identity };
        }

        /// <summary>
        /// Joins the calling WCF session to the client SDK session <paramref name="_sessionID"/>;
        /// false when that session is not open.
        /// </summary>
        public static bool JoinSession(Guid _sessionID)
        {
            SessionDiagnostics session;
            if (!s_sessions.TryGetValue(_sessionID, out session))
            {
                return false;
            }
            string wcfSession = CurrentWcfSessionID;
            if (wcfSession != null)
            {
                s_wcfSessions[wcfSession] = _sessionID;
                session.WCFSessionID = wcfSession;
            }
            return true;
        }

        /// <summary>
        /// Closes the session <paramref name="_sessionID"/>.
        /// </summary>
        public static void CloseSession(Guid _sessionID)
        {
            SessionDiagnostics session;
            if (s_sessions.TryRemove(_sessionID, out session) && session.WCFSessionID != null)
            {
                Guid ignored;
                s_wcfSessions.TryRemove(session.WCFSessionID, out ignored);
            }
        }

        /// <summary>
        /// Who is behind the call being served; null outside a joined session.
        /// </summary>
        public static SessionIdentity GetCurrentIdentity()
        {
            Guid sessionID;
            SessionDiagnostics session;
            string wcfSession = CurrentWcfSessionID;
            if (wcfSession != null && s_wcfSessions.TryGetValue(wcfSession, out sessionID) && s_sessions.TryGetValue(sessionID, out session))
            {
                return session.Identity;
            }
            return null;
        }

        /// <summary>
        /// The open sessions.
        /// </summary>
        public static WCFDiagnostics GetDiagnostics()
        {
            return new WCFDiagnostics { Sessions = new Dictionary<Guid, SessionDiagnostics>(s_sessions) };
        }

        private static string CurrentWcfSessionID
        {
            get { return OperationContext.Current == null ? null : OperationContext.Current.SessionId; }
        }
    }
}
