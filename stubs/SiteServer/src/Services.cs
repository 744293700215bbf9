// Stand-in for the site's server: the login, camera, camera group and privilege services the client SDK
// calls, over the in-memory SiteData (monitors, tours, PTZ, output relays, content, investigations
// and exports in the other SiteService files).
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
    internal partial class SiteService : ILoginManagerService, ICameraManagerService, ICameraGroupManagerService,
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

        public void SaveCamera(CameraDC _camera)
        {
            lock (Data)
            {
                CameraDC camera = Data.Cameras.FirstOrDefault(c => c.CameraID == _camera.CameraID);
                if (camera == null)
                {
                    throw Sessions.Fault(ClientSDKErrors.ObjectDoesNotExist, "The camera does not exist.");
                }
                camera.Name = _camera.Name;
            }
        }

        /// <summary>
        /// The stand-in has no recorder to take a frame from: the still image is a blank frame
        /// with the camera's name and the time asked for, encoded as asked.
        /// </summary>
        public byte[] GetStillImage(int _cameraID, DateTime? _time, ImageFormat _format)
        {
            CameraDC camera = Data.Cameras.FirstOrDefault(c => c.CameraID == _cameraID);
            if (camera == null)
            {
                throw Sessions.Fault(ClientSDKErrors.ImageNotFound, "The camera has no image.");
            }
            using (System.Drawing.Bitmap frame = new System.Drawing.Bitmap(320, 240))
            using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(frame))
            using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
            {
                graphics.Clear(System.Drawing.Color.Black);
                graphics.DrawString(camera.Name + " " + (_time ?? DateTime.Now).ToString("s"), System.Drawing.SystemFonts.DefaultFont, System.Drawing.Brushes.White, 4, 4);
                frame.Save(stream, _format == ImageFormat.Bmp ? System.Drawing.Imaging.ImageFormat.Bmp : System.Drawing.Imaging.ImageFormat.Jpeg);
                return stream.ToArray();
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

        /// <summary>
        /// Adds and removes the group's cameras; a group or camera the site does not hold is
        /// refused and nothing is changed.
        /// </summary>
        public void SaveCameraGroup(int _groupID, List<int> _addedCameraIDs, List<int> _removedCameraIDs)
        {
            lock (Data)
            {
                CameraGroupDC group = Data.Groups.FirstOrDefault(g => g.GroupID == _groupID);
                if (group == null)
                {
                    throw Sessions.Fault(ClientSDKErrors.ObjectDoesNotExist, "The camera group does not exist.");
                }
                List<int> added = _addedCameraIDs ?? new List<int>();
                List<int> removed = _removedCameraIDs ?? new List<int>();
                if (added.Concat(removed).Any(id => !Data.Cameras.Any(c => c.CameraID == id)))
                {
                    throw Sessions.Fault(ClientSDKErrors.ObjectDoesNotExist, "The camera does not exist.");
                }
                int[] cameras = Data.GroupCameras[_groupID].Except(removed).Union(added).ToArray();
                group.ChildCount += cameras.Length - Data.GroupCameras[_groupID].Length;
                Data.GroupCameras[_groupID] = cameras;
            }
        }
    }
}
