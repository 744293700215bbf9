// Stand-in for the site's server: the login, camera and camera group services the client SDK
// calls, over the in-memory SiteData.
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
    internal class SiteService : ILoginManagerService, ICameraManagerService, ICameraGroupManagerService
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
            return new SessionDC { SessionID = m_Session, UserResourceID = user.Value, SiteName = Sessions.Data.Name };
        }

        public void Logout()
        {
            string ignored;
            Sessions.Open.TryRemove(m_Session, out ignored);
        }

        public SessionResumeStatus ResumeSession(Guid _sessionID)
        {
            m_Resumed = Sessions.Open.ContainsKey(_sessionID);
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

        public List<CameraDC> GetCameras()
        {
            return Data.Cameras;
        }

        public List<CameraDC> GetCamerasOfGroup(int _groupID)
        {
            int[] ids;
            return Data.GroupCameras.TryGetValue(_groupID, out ids)
                ? Data.Cameras.Where(c => ids.Contains(c.CameraID)).ToList()
                : new List<CameraDC>();
        }

        public List<CameraGroupDC> GetRootCameraGroups()
        {
            return Data.Groups.Where(g => g.ParentGroupID == null).ToList();
        }

        public CameraGroupDC GetCameraGroup(int _groupID)
        {
            return Data.Groups.FirstOrDefault(g => g.GroupID == _groupID);
        }

        public List<CameraGroupDC> GetCameraGroupsByName(string cameraGroupName)
        {
            return Data.Groups.Where(g => g.Name == cameraGroupName).ToList();
        }

        public List<CameraGroupDC> GetChildCameraGroups(int _parentGroupID)
        {
            return Data.Groups.Where(g => g.ParentGroupID == _parentGroupID).ToList();
        }

        public List<CameraGroupDC> GetAssociatedCameraGroups(int? _cameraID)
        {
            return Data.Groups.Where(g => _cameraID.HasValue && Data.GroupCameras[g.GroupID].Contains(_cameraID.Value)).ToList();
        }
    }
}
