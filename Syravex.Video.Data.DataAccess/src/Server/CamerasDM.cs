using System;
using System.Collections;
using System.Collections.Generic;

using Syravex.VideoSolutions;
using Syravex.VideoSolutions.Configuration.CommonConfiguration;

namespace Syravex.Video.Data.DataAccess
{
    /// <summary>
    /// A streaming source of the site (a camera or an audio source): its name and what it carries.
    /// </summary>
    [Serializable]
    public class StreamingSourceDTO : DataTransferObjects.DTO
    {
        /// <summary>The source's ID.</summary>
        [DataTransferObjects.DTOField("sourceid", IsKey = true)]
        public int ID { get; set; }

        /// <summary>The source's name.</summary>
        [DataTransferObjects.DTOField("sourcename")]
        public string Name { get; set; }

        /// <summary>What the source carries.</summary>
        [DataTransferObjects.DTOField("mediatype")]
        public StreamingSourceType MediaType { get; set; }
    }

    /// <summary>
    /// Reads and renames the site's cameras.
    /// </summary>
    public partial class CamerasDM : DataAccessBase
    {
        private const string SelectCameras = "SELECT c.camid, c.camname, c.intellistreamnumber, c.isptz, c.hasaudio FROM cameras c";

        /// <summary>
        /// The site's streaming sources: the cameras (video) and the audio sources.
        /// </summary>
        internal const string SelectStreamingSources =
            "SELECT camid AS sourceid, camname AS sourcename, 0 AS mediatype FROM cameras WHERE camid = @id " +
            "UNION ALL SELECT audioid, audioname, 1 FROM audiosources WHERE audioid = @id";

        /// <summary>Every camera, by ID.</summary>
        public List<CameraDTO> GetCameras()
        {
            return GetDTOList<CameraDTO>(SelectCameras + " ORDER BY c.camid", null);
        }

        /// <summary>The cameras <paramref name="filter"/> selects, in its order (all of them for a null filter).</summary>
        public List<CameraDTO> GetCameras(DataTransferObjects.DTOFilter<CameraDTO> filter)
        {
            return filter == null ? LegacyRetrieveData<CameraDTO>(null, 0) : LegacyRetrieveData<CameraDTO>(filter.WhereBuilder, filter.MaxCount);
        }

        /// <summary>The camera <paramref name="cameraId"/> (an empty list when there is none).</summary>
        public List<CameraDTO> GetCamera(int cameraId)
        {
            return GetDTOList<CameraDTO>(SelectCameras + " WHERE c.camid = @camid", new ArrayList { new SyravexSqlParameter("@camid", cameraId) });
        }

        /// <summary>The camera with that IntelliStream number (an empty list when there is none).</summary>
        public List<CameraDTO> GetCameraByIntelliStreamNumber(int intelliStreamNumber)
        {
            return GetDTOList<CameraDTO>(SelectCameras + " WHERE c.intellistreamnumber = @number ORDER BY c.camid",
                new ArrayList { new SyravexSqlParameter("@number", intelliStreamNumber) });
        }

        /// <summary>The cameras of the group <paramref name="cameraGroupId"/>, by ID.</summary>
        public List<CameraDTO> GetCamerasByCameraGroupId(int cameraGroupId)
        {
            return GetDTOList<CameraDTO>(SelectCameras + " JOIN cameragroupmembers m ON m.camid = c.camid WHERE m.groupid = @groupid ORDER BY c.camid",
                new ArrayList { new SyravexSqlParameter("@groupid", cameraGroupId) });
        }

        /// <summary>Renames the camera; returns the number of cameras renamed (0 when there is none).</summary>
        public int RenameCamera(int cameraId, string name)
        {
            return CallWriter("UPDATE cameras SET camname = @camname WHERE camid = @camid",
                new ArrayList { new SyravexSqlParameter("@camname", name), new SyravexSqlParameter("@camid", cameraId) });
        }

        /// <summary>The streaming source <paramref name="resourceId"/>; null when there is none.</summary>
        public StreamingSourceDTO GetStreamingSourceInfo(int resourceId)
        {
            return GetDTO<StreamingSourceDTO>(SelectStreamingSources, new ArrayList { new SyravexSqlParameter("@id", resourceId) });
        }
    }

    /// <summary>
    /// Reads the site's audio and video sources together.
    /// </summary>
    public class AudioVideo : DataAccessBase
    {
        /// <summary>
        /// A reader working on behalf of <paramref name="securityToken"/>.
        /// </summary>
        public AudioVideo(ISecurityToken securityToken)
            : base(securityToken)
        {
        }

        /// <summary>
        /// Sets the name of the source <paramref name="resourceId"/> and whether it is an audio
        /// channel; false (and both left as they are) when there is no such source.
        /// </summary>
        public bool GetResourceInfo(int resourceId, ref string name, ref bool isAudioChannel)
        {
            StreamingSourceDTO source = GetDTO<StreamingSourceDTO>(CamerasDM.SelectStreamingSources, new ArrayList { new SyravexSqlParameter("@id", resourceId) });
            if (source == null)
            {
                return false;
            }
            name = source.Name;
            isAudioChannel = source.MediaType == StreamingSourceType.Audio;
            return true;
        }
    }
}
