// Stand-in for the site's server: its camera and camera group services are the server's own
// managers (048's CameraManagerServer and CameraGroupManagerServer) over the site's database,
// served under the client SDK's contracts with the server's data contracts.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.ServiceModel;
using Syravex.VideoSolutions.Business.Client.WCF.Constants;
using Syravex.VideoSolutions.Business.Client.WCF.DataContractImplementations;
using Syravex.VideoSolutions.Business.Client.WCF.Interfaces.Managers;
using Syravex.VideoSolutions.Business.Common;
using Syravex.VideoSolutions.Business.Common.Exceptions;
using Syravex.VideoSolutions.Business.Server;
using Syravex.VideoSolutions.Business.Server.WCF;
using Syravex.VideoSolutions.Business.Server.WCF.DataObjectDCs;

namespace Syravex.Stubs.SiteServer
{
    /// <summary>
    /// The client SDK's camera service contract ("CSDK_WCF" ICameraManagerService) with the
    /// server's camera data contract.
    /// </summary>
    [ServiceContract(Namespace = "CSDK_WCF", Name = "ICameraManagerService", SessionMode = SessionMode.Required)]
    internal interface ICameraManagerServerContract : ISessionService
    {
        [OperationContract(IsInitiating = false)]
        [FaultContract(typeof(ClientSDKExceptionNutshell))]
        List<CameraDC> GetCameras();

        [OperationContract(IsInitiating = false)]
        [FaultContract(typeof(ClientSDKExceptionNutshell))]
        List<CameraDC> GetCamerasOfGroup(int _groupID);

        [OperationContract(IsInitiating = false)]
        [FaultContract(typeof(ClientSDKExceptionNutshell))]
        void SaveCamera(CameraDC _camera);

        [OperationContract(IsInitiating = false)]
        [FaultContract(typeof(ClientSDKExceptionNutshell))]
        byte[] GetStillImage(int _cameraID, DateTime? _time, ImageFormat _format);
    }

    /// <summary>
    /// The client SDK's camera group service contract ("CSDK_WCF" ICameraGroupManagerService) with
    /// the server's camera group data contract.
    /// </summary>
    [ServiceContract(Namespace = "CSDK_WCF", Name = "ICameraGroupManagerService", SessionMode = SessionMode.Required)]
    internal interface ICameraGroupManagerServerContract : ISessionService
    {
        [OperationContract(IsInitiating = false)]
        [FaultContract(typeof(ClientSDKExceptionNutshell))]
        List<CameraGroupDC> GetRootCameraGroups();

        [OperationContract(IsInitiating = false)]
        [FaultContract(typeof(ClientSDKExceptionNutshell))]
        CameraGroupDC GetCameraGroup(int _groupID);

        [OperationContract(IsInitiating = false)]
        [FaultContract(typeof(ClientSDKExceptionNutshell))]
        List<CameraGroupDC> GetCameraGroupsByName(string cameraGroupName);

        [OperationContract(IsInitiating = false)]
        [FaultContract(typeof(ClientSDKExceptionNutshell))]
        List<CameraGroupDC> GetChildCameraGroups(int _parentGroupID);

        [OperationContract(IsInitiating = false)]
        [FaultContract(typeof(ClientSDKExceptionNutshell))]
        List<CameraGroupDC> GetAssociatedCameraGroups(int? _cameraID);

        [OperationContract(IsInitiating = false)]
        [FaultContract(typeof(ClientSDKExceptionNutshell))]
        void SaveCameraGroup(int _groupID, List<int> _addedCameraIDs, List<int> _removedCameraIDs);
    }

    /// <summary>
    /// Serves the camera and camera group contracts through the server's managers. Each channel
    /// joins its login session first (ResumeSession); the managers then know the session's user.
    /// </summary>
    internal partial class SiteService : ICameraManagerServerContract, ICameraGroupManagerServerContract
    {
        public List<CameraDC> GetCameras()
        {
            return Serve(() => new CameraManagerServer().GetCameras());
        }

        public List<CameraDC> GetCamerasOfGroup(int _groupID)
        {
            return Serve(() => new CameraGroupManagerServer().GetChildCameras(_groupID));
        }

        public void SaveCamera(CameraDC _camera)
        {
            Serve(() => new CameraManagerServer().Save(_camera));
        }

        /// <summary>
        /// The stand-in has no recorder to take a frame from: the still image is a blank frame
        /// with the camera's name and the time asked for, encoded as asked.
        /// </summary>
        public byte[] GetStillImage(int _cameraID, DateTime? _time, ImageFormat _format)
        {
            CameraDC camera = Serve(() => new CameraManagerServer().GetCameraByResourceID(_cameraID.ToString()));
            if (camera == null)
            {
                throw Sessions.Fault(ClientSDKErrors.ImageNotFound, "The camera has no image.");
            }
            using (Bitmap frame = new Bitmap(320, 240))
            using (Graphics graphics = Graphics.FromImage(frame))
            using (MemoryStream stream = new MemoryStream())
            {
                graphics.Clear(Color.Black);
                graphics.DrawString(camera.Name + " " + (_time ?? DateTime.Now).ToString("s"), SystemFonts.DefaultFont, Brushes.White, 4, 4);
                frame.Save(stream, _format == ImageFormat.Bmp ? System.Drawing.Imaging.ImageFormat.Bmp : System.Drawing.Imaging.ImageFormat.Jpeg);
                return stream.ToArray();
            }
        }

        public List<CameraGroupDC> GetRootCameraGroups()
        {
            return Serve(() => new CameraGroupManagerServer().GetRootCameraGroups());
        }

        public CameraGroupDC GetCameraGroup(int _groupID)
        {
            return Serve(() => new CameraGroupManagerServer().GetCameraGroup(_groupID));
        }

        public List<CameraGroupDC> GetCameraGroupsByName(string cameraGroupName)
        {
            return Serve(() => new CameraGroupManagerServer().GetCameraGroupsByName(cameraGroupName));
        }

        public List<CameraGroupDC> GetChildCameraGroups(int _parentGroupID)
        {
            return Serve(() => new CameraGroupManagerServer().GetChildCameraGroups(_parentGroupID));
        }

        public List<CameraGroupDC> GetAssociatedCameraGroups(int? _cameraID)
        {
            return Serve(() => new CameraGroupManagerServer().GetAssociatedCameraGroups(_cameraID));
        }

        /// <summary>
        /// Saves the group under its parent with the cameras added and removed, as the server's
        /// camera group manager does.
        /// </summary>
        public void SaveCameraGroup(int _groupID, List<int> _addedCameraIDs, List<int> _removedCameraIDs)
        {
            Serve(() =>
            {
                CameraGroupManagerServer groups = new CameraGroupManagerServer();
                CameraGroupDC group = groups.GetCameraGroup(_groupID);
                if (group == null)
                {
                    throw new ObjectDoesNotExistException(null, _groupID.ToString());
                }
                CameraGroupDC parent = group.ParentObjectID.HasValue ? groups.GetCameraGroup(group.ParentObjectID.Value) : null;
                CameraManagerServer cameras = new CameraManagerServer();
                Func<List<int>, List<CameraDC>> toCameras = ids => (ids ?? new List<int>())
                    .Select(id => cameras.GetCameraByResourceID(id.ToString()) ?? new CameraDC { ObjectID = id, Name = id.ToString() }).ToList();
                return groups.Save(group, parent, toCameras(_addedCameraIDs), toCameras(_removedCameraIDs));
            });
        }

        /// <summary>
        /// Runs a manager call for a session that joined its login; the server's errors go back as
        /// the client SDK's faults.
        /// </summary>
        private T Serve<T>(Func<T> _call)
        {
            if (!m_Resumed)
            {
                throw Sessions.Fault(ClientSDKErrors.NextivaSiteMustBeLogged, "The site must be logged in.");
            }
            try
            {
                return _call();
            }
            catch (ClientSDKException ex)
            {
                throw Sessions.Fault(ex.HResult, ex.Message);
            }
        }
    }
}
