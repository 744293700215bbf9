// Stand-in for the site's server: its session manager ("AppSessionManager", reached by remoting
// through the directory, as a service that offers IAppSessionManager): the sessions of the logins
// the stand-in serves, and the push notification service with the devices subscribed to it (the
// site data's PushDevice elements). Its changes are told to the clients through the stand-in's
// event service.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Syravex.Video.Data.DataAccessInterfaces;
using Syravex.VideoSolutions;
using Syravex.VideoSolutions.Business.Services.Common;
using Syravex.VideoSolutions.Services.Common;

namespace Syravex.Stubs.SiteServer
{
    /// <summary>The session manager of the stand-in site; what it changes is kept while it runs.</summary>
    public sealed class AppSessionService : MarshalByRefObject, IAppSessionManager
    {
        private readonly List<PushNotificationData> m_devices = new List<PushNotificationData>();
        private readonly SiteEventService m_events;
        private bool m_pushRunning;

        /// <summary>
        /// The service over the site data's push devices (the push service runs unless the data
        /// says otherwise); its changes are published through <paramref name="_events"/>.
        /// </summary>
        public AppSessionService(SiteData _data, SiteEventService _events)
        {
            m_events = _events;
            XElement push = _data.Root.Element("PushNotifications");
            m_pushRunning = push == null || ((bool?)push.Attribute("Running") ?? true);
            if (push != null)
            {
                foreach (XElement device in push.Elements("PushDevice"))
                {
                    string user = (string)device.Attribute("User");
                    KeyValuePair<string, string> login;
                    m_devices.Add(new PushNotificationData
                    {
                        Token = (string)device.Attribute("Token"),
                        UserName = user,
                        UserId = _data.Users.TryGetValue(user, out login) ? int.Parse(login.Value) : 0,
                        Type = (int?)device.Attribute("Type") ?? 0,
                        NotificationCount = (int?)device.Attribute("Count") ?? 0,
                    });
                }
            }
        }

        /// <summary>The service answers for as long as it is published.</summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        /// <summary>The open sessions: the users logged in to the stand-in.</summary>
        public Dictionary<Guid, UserSession> GetSessions()
        {
            Dictionary<Guid, UserSession> sessions = new Dictionary<Guid, UserSession>();
            foreach (KeyValuePair<Guid, string> session in Sessions.Open)
            {
                DateTime loggedIn;
                Sessions.LoggedIn.TryGetValue(session.Key, out loggedIn);
                sessions[session.Key] = new UserSession
                {
                    UserName = session.Value,
                    HostName = "127.0.0.1",
                    FriendlyHostName = Environment.MachineName,
                    ApplicationName = "Client SDK",
                    ConnectionMode = ConnectionModes.Standard,
                    LoggedTime = loggedIn.Ticks,
                };
            }
            return sessions;
        }

        /// <summary>Ends the session.</summary>
        public void RemoveSession(Guid sessionId, SessionRemovedReason reason)
        {
            string user;
            DateTime loggedIn;
            Sessions.Open.TryRemove(sessionId, out user);
            Sessions.LoggedIn.TryRemove(sessionId, out loggedIn);
            Syravex.VideoSolutions.Business.Server.WCF.ContextMapper.CloseSession(sessionId);
            if (user != null)
            {
                m_events.Publish(typeof(ISessionChangedEvents), "OnSessionChange", SessionChangedActions.Delete, reason, sessionId,
                    new UserSession { UserName = user, HostName = "127.0.0.1", FriendlyHostName = Environment.MachineName });
            }
        }

        /// <summary>Ends the session; false when there is none.</summary>
        public bool CloseSession(Guid sessionId)
        {
            bool open = Sessions.Open.ContainsKey(sessionId);
            RemoveSession(sessionId, SessionRemovedReason.LoggedOff);
            return open;
        }

        /// <summary>Whether the sessions of old client SDKs never expire.</summary>
        public bool IsClientSDKSessionExpirationBackwardCompatibilityModeEnabled { get; set; }

        /// <summary>The devices subscribed to the push notifications (none while the service is stopped).</summary>
        public List<PushNotificationData> GetAllNotificationDevices()
        {
            lock (m_devices)
            {
                return m_pushRunning ? m_devices.ToList() : new List<PushNotificationData>();
            }
        }

        /// <summary>Ends the subscription of the device (by its token).</summary>
        public void RemoveNotificationDevice(PushNotificationData data)
        {
            lock (m_devices)
            {
                if (m_devices.RemoveAll(d => d.Token == data.Token) == 0)
                {
                    return;
                }
            }
            m_events.Publish(typeof(IPushNotificationSubscriptionEvents), "OnNotificationSubscriberRemoved", data.Token);
        }

        /// <summary>Whether the push notification service runs.</summary>
        public bool GetPushNotificationState()
        {
            return m_pushRunning;
        }

        /// <summary>Starts the push notification service.</summary>
        public void StartNotificationServer()
        {
            m_pushRunning = true;
            m_events.Publish(typeof(IPushNotificationSubscriptionEvents), "OnNotificationServerStateChanged", PushNotificationServerState.Running);
        }

        /// <summary>Stops the push notification service.</summary>
        public void StopNotificationServer()
        {
            m_pushRunning = false;
            m_events.Publish(typeof(IPushNotificationSubscriptionEvents), "OnNotificationServerStateChanged", PushNotificationServerState.Stopped);
        }

        /// <summary>Refused: the stand-in keeps no administrator sessions.</summary>
        public string[] GetAdminSessionInfo()
        {
            throw new NotSupportedException("The site stand-in keeps no administrator sessions.");
        }

        /// <summary>Refused: the stand-in's sessions are the client SDK's.</summary>
        public IAppSession GetSession(Guid sessionId)
        {
            throw new NotSupportedException("The site stand-in's sessions are the client SDK's.");
        }

        /// <summary>Refused: the stand-in keeps no administrator sessions.</summary>
        public bool IsAdminSession(Guid sessionId)
        {
            throw new NotSupportedException("The site stand-in keeps no administrator sessions.");
        }
    }
}
