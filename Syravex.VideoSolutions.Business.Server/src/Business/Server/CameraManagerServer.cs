using System.Collections.Generic;
using Syravex.Video.Data.DataAccess;
using Syravex.VideoSolutions.Business.Common.Exceptions;
using Syravex.VideoSolutions.Business.Server.WCF.DataObjectDCs;
using Syravex.VideoSolutions.Configuration.CameraConfiguration;

namespace Syravex.VideoSolutions.Business.Server
{
    /// <summary>
    /// Serves the site's cameras: their settings from the database, their connection and
    /// recording state from the camera status cache.
    /// </summary>
    internal class CameraManagerServer : ManagerSkeletonServer
    {
        #region Public Members

        /// <summary>
        /// Every camera of the site, in the order of their IDs.
        /// </summary>
        public List<CameraDC> GetCameras()
        {
            return CompleteCameraDCsFromDTOs(new CamerasDM(SecurityToken).GetCameras());
        }

        /// <summary>
        /// The camera with the resource ID <paramref name="_resourceID"/>; null when there is none.
        /// </summary>
        public CameraDC GetCameraByResourceID(string _resourceID)
        {
            int cameraID;
            if (!int.TryParse(_resourceID, out cameraID))
            {
                return null;
            }
            return First(new CamerasDM(SecurityToken).GetCamera(cameraID));
        }

        /// <summary>
        /// The camera with the IntelliStream number <paramref name="_intelliStreamNumber"/>; null
        /// when there is none.
        /// </summary>
        public CameraDC GetCameraByIntelliStreamNumber(int _intelliStreamNumber)
        {
            return First(new CamerasDM(SecurityToken).GetCameraByIntelliStreamNumber(_intelliStreamNumber));
        }

        /// <summary>
        /// Saves the camera's name; a camera the site no longer holds is refused.
        /// </summary>
        public CameraDC Save(CameraDC _camera)
        {
            if (_camera.ObjectID == null || new CamerasDM(SecurityToken).RenameCamera(_camera.ObjectID.Value, _camera.Name) == 0)
            {
                throw new ObjectDoesNotExistException(null, _camera.Name);
            }
            return GetCameraByResourceID(_camera.ObjectID.Value.ToString());
        }

        /// <summary>
        /// The cameras of <paramref name="_cameraDTOs"/> as the services send them, with their
        /// current connection and recording state.
        /// </summary>
        public static List<CameraDC> CompleteCameraDCsFromDTOs(List<CameraDTO> _cameraDTOs)
        {
            List<CameraDC> cameras = new List<CameraDC>();
            CameraStatusCache statuses = ClientSDKHelper.Instance.CameraStatusCache;
            foreach (CameraDTO dto in _cameraDTOs)
            {
                cameras.Add(new CameraDC
                {
                    ObjectID = dto.CameraID,
                    Name = dto.CameraName,
                    IntelliStreamNumber = dto.IntelliStreamNumber,
                    IsPtz = dto.IsPtz,
                    HasAudio = dto.HasAudio,
                    IsConnected = statuses.IsCameraConnected(dto.CameraID),
                    IsRecording = statuses.GetCameraRecStatus(dto.CameraID) == CameraRecStatus.Recording
                });
            }
            return cameras;
        }

        #endregion Public Members

        #region Private Members

        private static CameraDC First(List<CameraDTO> _cameraDTOs)
        {
            List<CameraDC> cameras = CompleteCameraDCsFromDTOs(_cameraDTOs);
            return cameras.Count > 0 ? cameras[0] : null;
        }

        #endregion Private Members
    }
}
