using System;

using Syravex.Video.Data.DataAccess.DataTransferObjects;

namespace Syravex.Video.Data.DataAccess
{
    /// <summary>
    /// A camera of the site, as the camera searches read it.
    /// </summary>
    [Serializable]
    [DTOTable("cameras")]
    public class CameraDTO : DTO
    {
        /// <summary>The camera's id.</summary>
        [DTOField("camid", IsKey = true)]
        public int CameraID { get; set; }

        /// <summary>The camera's name.</summary>
        [DTOField("camname")]
        public string CameraName { get; set; }

        /// <summary>The camera's IntelliStream (keyboard) number.</summary>
        [DTOField("intellistreamnumber")]
        public int IntelliStreamNumber { get; set; }

        /// <summary>Whether the camera has PTZ.</summary>
        [DTOField("isptz")]
        public bool IsPtz { get; set; }

        /// <summary>Whether an audio source is associated with the camera.</summary>
        [DTOField("hasaudio")]
        public bool HasAudio { get; set; }
    }

    /// <summary>
    /// A recorder of the site.
    /// </summary>
    [Serializable]
    [DTOTable("recorders")]
    public class RecorderDTO : DTO
    {
        /// <summary>The recorder's id.</summary>
        [DTOField("recid", IsKey = true)]
        public int ID { get; set; }

        /// <summary>The recorder's name.</summary>
        [DTOField("recname")]
        public string RecorderName { get; set; }

        /// <summary>The recorder's description.</summary>
        [DTOField("recdesc")]
        public string RecorderDescription { get; set; }

        /// <summary>The recorder's IP address.</summary>
        [DTOField("ipaddress")]
        public string IPAddress { get; set; }

        /// <summary>False once the recorder is taken out of service.</summary>
        [DTOField("isactive")]
        public bool IsActive { get; set; }
    }

    /// <summary>
    /// A manual recording task of a camera, stored while it runs so it can be stopped on every
    /// recorder that accepted it.
    /// </summary>
    [Serializable]
    [DTOTable("activerecordingtasks")]
    public class ActiveRecordingTaskDTO : DTO
    {
        /// <summary>The task's row id (set when stored).</summary>
        [DTOField("taskid", IsKey = true)]
        public long ID { get; set; }

        /// <summary>The id the caller stops the task with.</summary>
        [DTOField("taskguid")]
        public Guid TaskGUID { get; set; }

        /// <summary>The camera recorded.</summary>
        [DTOField("camid")]
        public int CameraID { get; set; }

        /// <summary>The user who started the task.</summary>
        [DTOField("userid")]
        public int? UserId { get; set; }

        /// <summary>The task's description.</summary>
        [DTOField("description")]
        public string Description { get; set; }

        /// <summary>Start of the task (UTC).</summary>
        [DTOField("starttime")]
        public DateTime StartTime { get; set; }

        /// <summary>End of the task (UTC).</summary>
        [DTOField("endtime")]
        public DateTime EndTime { get; set; }
    }

    /// <summary>
    /// One recorder's share of a stored manual recording task.
    /// </summary>
    [Serializable]
    [DTOTable("activerecordingtaskitems")]
    public class ActiveRecordingTaskItemDTO : DTO
    {
        /// <summary>The task's row id.</summary>
        [DTOField("taskid", IsKey = true)]
        public long TaskID { get; set; }

        /// <summary>The recorder that accepted the task.</summary>
        [DTOField("recid")]
        public int RecorderID { get; set; }

        /// <summary>The recorder's own id of the task.</summary>
        [DTOField("rectaskguid")]
        public Guid RecorderTaskGUID { get; set; }
    }
}
