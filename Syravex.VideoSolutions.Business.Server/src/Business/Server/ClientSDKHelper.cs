using System;
using System.Collections.Concurrent;
using Syravex.VideoSolutions.Configuration.CameraConfiguration;

namespace Syravex.VideoSolutions.Business.Server
{
    /// <summary>
    /// The client SDK server's shared state: where its services listen and the last known state of
    /// the site's cameras.
    /// </summary>
    internal sealed class ClientSDKHelper
    {
        private static readonly ClientSDKHelper s_instance = new ClientSDKHelper();

        private ClientSDKHelper()
        {
            CameraStatusCache = new CameraStatusCache();
        }

        /// <summary>The server's state.</summary>
        public static ClientSDKHelper Instance
        {
            get { return s_instance; }
        }

        /// <summary>The last known state of each camera, as the recorders report it.</summary>
        public CameraStatusCache CameraStatusCache { get; private set; }

        /// <summary>The base address the client SDK services listen at; set by their host.</summary>
        public Uri ServiceAddress { get; set; }

        /// <summary>
        /// The port the client SDK services listen on; -1 while they are not hosted.
        /// </summary>
        public int GetClientSDKServicePort()
        {
            return ServiceAddress == null ? -1 : ServiceAddress.Port;
        }
    }

    /// <summary>
    /// The last known connection and recording state of each camera. A camera no recorder has
    /// reported on is not connected and its recording is disabled.
    /// </summary>
    internal sealed class CameraStatusCache
    {
        private readonly ConcurrentDictionary<int, Tuple<CameraRecStatus, bool>> m_statuses = new ConcurrentDictionary<int, Tuple<CameraRecStatus, bool>>();

        /// <summary>
        /// Keeps the state a recorder reported for the camera <paramref name="_cameraID"/>.
        /// </summary>
        public void SetCameraStatus(int _cameraID, CameraRecStatus _recStatus, bool _isConnected)
        {
            m_statuses[_cameraID] = Tuple.Create(_recStatus, _isConnected);
        }

        /// <summary>
        /// The camera's recording state.
        /// </summary>
        public CameraRecStatus GetCameraRecStatus(int _cameraID)
        {
            Tuple<CameraRecStatus, bool> status;
            return m_statuses.TryGetValue(_cameraID, out status) ? status.Item1 : CameraRecStatus.Disabled;
        }

        /// <summary>
        /// Whether the camera's recorder is connected to it.
        /// </summary>
        public bool IsCameraConnected(int _cameraID)
        {
            Tuple<CameraRecStatus, bool> status;
            return m_statuses.TryGetValue(_cameraID, out status) && status.Item2;
        }
    }
}
