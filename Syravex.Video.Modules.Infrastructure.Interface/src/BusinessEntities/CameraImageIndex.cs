namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    /// <summary>
    /// Indexes into a tree image list for each kind and state of camera and for camera groups;
    /// -1 means no image.
    /// </summary>
    public class CameraImageIndex
    {
        /// <summary>
        /// A new instance with every index at -1.
        /// </summary>
        public static CameraImageIndex Empty
        {
            get { return new CameraImageIndex(); }
        }

        public CameraImageIndex()
        {
            FixedCameraIndex = -1;
            FixedAudioCameraIndex = -1;
            FixedOfflineCamera = -1;
            PtzCameraIndex = -1;
            PtzAudioIndex = -1;
            PtzOfflineIndex = -1;
            FixedImmervisionCameraIndex = -1;
            FixedAudioImmervisionCameraIndex = -1;
            FixedOfflineImmervisionCamera = -1;
            CameraGroupIndex = -1;
            CameraGroupErrorIndex = -1;
        }

        public int FixedCameraIndex { get; set; }
        public int FixedAudioCameraIndex { get; set; }
        public int FixedOfflineCamera { get; set; }
        public int PtzCameraIndex { get; set; }
        public int PtzAudioIndex { get; set; }
        public int PtzOfflineIndex { get; set; }
        public int FixedImmervisionCameraIndex { get; set; }
        public int FixedAudioImmervisionCameraIndex { get; set; }
        public int FixedOfflineImmervisionCamera { get; set; }
        public int CameraGroupIndex { get; set; }
        public int CameraGroupErrorIndex { get; set; }

        /// <summary>
        /// The image for the camera: offline first, then PTZ, then panomorph (Immervision) lens,
        /// each with or without audio.
        /// </summary>
        public int GetImageIndexByCamera(IReviewCamera camera)
        {
            if (camera.ConnectionState != ConnectionState.Connected)
            {
                if (camera.IsPTZ)
                {
                    return PtzOfflineIndex;
                }
                return camera.IsPanomorph ? FixedOfflineImmervisionCamera : FixedOfflineCamera;
            }
            if (camera.IsPTZ)
            {
                return camera.HasAudioAssociated ? PtzAudioIndex : PtzCameraIndex;
            }
            if (camera.IsPanomorph)
            {
                return camera.HasAudioAssociated ? FixedAudioImmervisionCameraIndex : FixedImmervisionCameraIndex;
            }
            return camera.HasAudioAssociated ? FixedAudioCameraIndex : FixedCameraIndex;
        }
    }
}
