using System;
using System.Collections.Generic;
using Syravex.Video.Data.DataAccessInterfaces;

namespace Syravex.VideoSolutions.Business.Services.Common
{
    /// <summary>A camera group of the video settings, with its sub-groups.</summary>
    [Serializable]
    public class CameraGroup
    {
        /// <summary>The groups below.</summary>
        private List<CameraGroup> m_subGroups = new List<CameraGroup>();

        /// <summary>The groups below.</summary>
        public List<CameraGroup> SubGroups { get { return m_subGroups; } set { m_subGroups = value; } }

        /// <summary>The group's ID.</summary>
        public int Id { get; set; }

        /// <summary>The group's name.</summary>
        public string Name { get; set; }
    }

    /// <summary>The business logic service's video settings: camera models, camera and video profiles, and each camera's settings.</summary>
    public interface ICamera2
    {
        /// <summary>The compressions, resolutions and bit rate control modes the system knows.</summary>
        VideoSettingsConstants GetVideoSettingsConstants();

        /// <summary>The camera models, by ID.</summary>
        Dictionary<int, ModelInfo> GetAllModels();

        /// <summary>The camera groups, as a tree.</summary>
        CameraGroup GetAllCameraGroups2();

        /// <summary>The video settings of the cameras of a group.</summary>
        List<CameraVideoInfo> GetCamerasFromGroup(int groupId);

        /// <summary>The video settings of a camera.</summary>
        CameraVideoInfo GetCameraFromId(int cameraId);

        /// <summary>Saves the video settings of a camera.</summary>
        bool SaveCameraVideoInfo(CameraVideoInfo cameraInfo);

        /// <summary>The schedules a camera records on.</summary>
        List<ActivitySchedule> GetCameraActiveSchedules(int cameraId);

        /// <summary>The video profiles.</summary>
        List<VideoProfile> GetVideoProfiles();

        /// <summary>Saves a video profile; returns it as saved.</summary>
        VideoProfile SaveVideoProfile(VideoProfile videoProfile);

        /// <summary>Deletes a video profile.</summary>
        void DeleteVideoProfile(int videoProfileId);

        /// <summary>The flavors a video profile was made with.</summary>
        List<VideoProfileFlavor> GetVideoProfileFlavors(int videoProfileId);

        /// <summary>The flavors of the cameras that use a video profile.</summary>
        List<int> GetFlavourIDsOfCamerasUsingVideoProfile(int videoProfileId);

        /// <summary>The camera profiles.</summary>
        Dictionary<int, CameraProfile> GetCameraProfiles();

        /// <summary>Saves a camera profile; returns it as saved.</summary>
        CameraProfile SaveCameraProfile(CameraProfile cameraProfile);

        /// <summary>Deletes a camera profile.</summary>
        bool DeleteCameraProfile(int cameraProfileId);

        /// <summary>The cameras a camera profile is applied to.</summary>
        List<CameraVideoInfo> GetCamerasFromCameraProfile(int cameraProfileId);

        /// <summary>The flavors a camera profile was made with.</summary>
        List<VideoProfileFlavor> GetCameraProfileFlavors(int cameraProfileId);
    }
}
