/*
 * Stores each camera's motion detection settings per schedule in the motiondetections table.
 * MotionDetectionDTO maps a row through its DTOField attributes, and MotionDetectionDM reads rows
 * with GetDTO and GetDTOList and writes them with parameterised SQL whose column list is Columns
 * and whose parameters come from Values. Keys and Values build fresh parameter lists that callers
 * may extend. The image mask lives in the same row but is read and written apart from the other
 * settings, located by camera and schedule rather than by motionid.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Syravex.Video.Data.DataAccess.DataTransferObjects;
using Syravex.VideoSolutions;

namespace Syravex.Video.Data.DataAccess
{
    /// <summary>
    /// A camera's motion detection settings under one schedule.
    /// </summary>
    [Serializable]
    public class MotionDetectionDTO : DTO
    {
        /// <summary>An empty DTO, filled from a row.</summary>
        public MotionDetectionDTO()
        {
        }

        /// <summary>Settings not stored yet.</summary>
        public MotionDetectionDTO(int cameraID, int scheduleID, DateTime setTime, int blockSize, int sensitivity, int consecFrames,
            int contiguousBlocks, int sampleRate, int minTimeBetweenConsecMotionEvents, int coverage, int lowerThreshold, string provider,
            int vectorLength, string customParameters, int? regionType, int? regionCount)
        {
            // The constructor leaves ID at 0; AddMotionDetection returns the new ID but does not
            // write it back into the DTO.
            CameraID = cameraID;
            ScheduleID = scheduleID;
            SetTime = setTime;
            BlockSize = blockSize;
            Sensitivity = sensitivity;
            ConsecFrames = consecFrames;
            ContiguousBlocks = contiguousBlocks;
            SampleRate = sampleRate;
            MinTimeBetweenConsecMotionEvents = minTimeBetweenConsecMotionEvents;
            Coverage = coverage;
            LowerThreshold = lowerThreshold;
            Provider = provider;
            VectorLength = vectorLength;
            CustomParameters = customParameters;
            // RegionType and RegionCount are the only nullable integers; Values stores a null as a
            // database null.
            RegionType = regionType;
            RegionCount = regionCount;
        }

        /// <summary>The settings' ID.</summary>
        [DTOField("motionid", IsKey = true)] public int ID { get; set; }
        /// <summary>The camera.</summary>
        [DTOField("camid")] public int CameraID { get; set; }
        /// <summary>The schedule.</summary>
        [DTOField("scheduleid")] public int ScheduleID { get; set; }
        /// <summary>When the settings were set.</summary>
        [DTOField("settime")] public DateTime SetTime { get; set; }
        /// <summary>The detection block size.</summary>
        [DTOField("blocksize")] public int BlockSize { get; set; }
        /// <summary>The sensitivity.</summary>
        [DTOField("sensitivity")] public int Sensitivity { get; set; }
        /// <summary>The consecutive frames that make a motion.</summary>
        [DTOField("consecframes")] public int ConsecFrames { get; set; }
        /// <summary>The contiguous blocks that make a motion.</summary>
        [DTOField("contiguousblocks")] public int ContiguousBlocks { get; set; }
        /// <summary>The sample rate.</summary>
        [DTOField("samplerate")] public int SampleRate { get; set; }
        /// <summary>The least time between two motion events.</summary>
        [DTOField("mintimebetweenevents")] public int MinTimeBetweenConsecMotionEvents { get; set; }
        /// <summary>The coverage.</summary>
        [DTOField("coverage")] public int Coverage { get; set; }
        /// <summary>The lower threshold.</summary>
        [DTOField("lowerthreshold")] public int LowerThreshold { get; set; }
        /// <summary>The detection provider.</summary>
        [DTOField("provider")] public string Provider { get; set; }
        /// <summary>The vector length.</summary>
        [DTOField("vectorlength")] public int VectorLength { get; set; }
        /// <summary>The provider's own parameters.</summary>
        [DTOField("customparameters")] public string CustomParameters { get; set; }
        /// <summary>The region type.</summary>
        [DTOField("regiontype")] public int? RegionType { get; set; }
        /// <summary>The number of regions.</summary>
        [DTOField("regioncount")] public int? RegionCount { get; set; }
    }

    /// <summary>
    /// Stores the cameras' motion detection settings and masks.
    /// </summary>
    public class MotionDetectionDM : DataAccessBase
    {
        /// <summary>
        /// Every stored column except motionid and imagemask, in the order the VALUES placeholders
        /// of AddMotionDetection follow; adding a column means changing this list, those
        /// placeholders, the UPDATE in ModifyMotionDetection and Values together.
        /// </summary>
        private const string Columns = "camid, scheduleid, settime, blocksize, sensitivity, consecframes, contiguousblocks, samplerate, " +
            "mintimebetweenevents, coverage, lowerthreshold, provider, vectorlength, customparameters, regiontype, regioncount";
        /// <summary>
        /// Leaves imagemask out, so DTO reads never load the mask.
        /// </summary>
        private const string Select = "SELECT motionid, " + Columns + " FROM motiondetections";

        /// <summary>
        /// A store working on behalf of <paramref name="securityToken"/>.
        /// </summary>
        public MotionDetectionDM(ISecurityToken securityToken)
            : base(securityToken)
        {
        }

        /// <summary>The camera's settings under the schedule; null when none are stored.</summary>
        public MotionDetectionDTO GetMotionDetectionFromCameraIDScheduleID(int cameraId, int scheduleId)
        {
            // Keys supplies @camid and @scheduleid, the same pair that locates the mask.
            return GetDTO<MotionDetectionDTO>(Select + " WHERE camid = @camid AND scheduleid = @scheduleid", Keys(cameraId, scheduleId));
        }

        /// <summary>Every stored setting, by ID.</summary>
        public List<MotionDetectionDTO> GetAllMotionDetections()
        {
            // A null parameter list, as the query has no parameters.
            return GetDTOList<MotionDetectionDTO>(Select + " ORDER BY motionid", null);
        }

        /// <summary>The camera's settings under each of its schedules, by ID.</summary>
        public List<MotionDetectionDTO> GetAllMotionDetectionsFromCameraID(int cameraId)
        {
            return GetDTOList<MotionDetectionDTO>(Select + " WHERE camid = @camid ORDER BY motionid", new ArrayList { new SyravexSqlParameter("@camid", cameraId) });
        }

        /// <summary>Stores new settings; returns their ID.</summary>
        public int AddMotionDetection(MotionDetectionDTO motionDetection)
        {
            // The insert and SCOPE_IDENTITY run as one batch, so the scalar is the identity made
            // by this insert; imagemask is not set here and has to be stored afterwards with
            // UpdateImageMask.
            return Convert.ToInt32(CallGetScalar("INSERT INTO motiondetections (" + Columns + ") VALUES (@camid, @scheduleid, @settime, @blocksize, " +
                "@sensitivity, @consecframes, @contiguousblocks, @samplerate, @mintimebetweenevents, @coverage, @lowerthreshold, @provider, " +
                "@vectorlength, @customparameters, @regiontype, @regioncount); SELECT CAST(SCOPE_IDENTITY() AS INT)", Values(motionDetection)));
        }

        /// <summary>Replaces the settings <paramref name="motionId"/>.</summary>
        public void ModifyMotionDetection(int motionId, MotionDetectionDTO motionDetection)
        {
            // motionId, not the DTO's own ID, picks the row; dto.ID is never read here.
            IList sqlparams = Values(motionDetection);
            sqlparams.Add(new SyravexSqlParameter("@motionid", motionId));
            // Every column but imagemask is overwritten, so a stored mask survives a settings
            // change.
            CallWriter("UPDATE motiondetections SET camid = @camid, scheduleid = @scheduleid, settime = @settime, blocksize = @blocksize, " +
                "sensitivity = @sensitivity, consecframes = @consecframes, contiguousblocks = @contiguousblocks, samplerate = @samplerate, " +
                "mintimebetweenevents = @mintimebetweenevents, coverage = @coverage, lowerthreshold = @lowerthreshold, provider = @provider, " +
                "vectorlength = @vectorlength, customparameters = @customparameters, regiontype = @regiontype, regioncount = @regioncount " +
                "WHERE motionid = @motionid", sqlparams);
        }

        /// <summary>Removes the settings <paramref name="motionId"/>.</summary>
        public void DeleteMotionDetection(int motionId)
        {
            // Deleting the row also removes its mask, since both are stored in it.
            CallWriter("DELETE FROM motiondetections WHERE motionid = @motionid", new ArrayList { new SyravexSqlParameter("@motionid", motionId) });
        }

        /// <summary>The camera's detection mask under the schedule; null when none is stored.</summary>
        public byte[] GetImageMask(int cameraId, int scheduleId)
        {
            object mask = CallGetScalar("SELECT imagemask FROM motiondetections WHERE camid = @camid AND scheduleid = @scheduleid", Keys(cameraId, scheduleId));
            // as turns a database null, or a result that is not a byte array, into null instead of
            // throwing.
            return mask as byte[];
        }

        /// <summary>Stores the camera's detection mask under the schedule.</summary>
        public void UpdateImageMask(int cameraId, int scheduleId, byte[] imageMask)
        {
            IList sqlparams = Keys(cameraId, scheduleId);
            // A null mask is sent as DBNull and clears the stored one; DbType.Binary is given
            // explicitly so the parameter keeps its type even when the value is DBNull.
            sqlparams.Add(new SyravexSqlParameter("@imagemask", System.Data.DbType.Binary, (object)imageMask ?? DBNull.Value));
            // An UPDATE, so when no settings row exists for the camera and schedule nothing is
            // stored; the row has to be added first.
            CallWriter("UPDATE motiondetections SET imagemask = @imagemask WHERE camid = @camid AND scheduleid = @scheduleid", sqlparams);
        }

        private static IList Keys(int cameraId, int scheduleId)
        {
            // A new list each call, because UpdateImageMask appends to it.
            return new ArrayList { new SyravexSqlParameter("@camid", cameraId), new SyravexSqlParameter("@scheduleid", scheduleId) };
        }

        private static IList Values(MotionDetectionDTO dto)
        {
            // The string and nullable fields map null to DBNull, while the plain integers and
            // SetTime are always sent as they are; a new list each call, as ModifyMotionDetection
            // appends @motionid to it.
            return new ArrayList
            {
                new SyravexSqlParameter("@camid", dto.CameraID), new SyravexSqlParameter("@scheduleid", dto.ScheduleID),
                new SyravexSqlParameter("@settime", dto.SetTime), new SyravexSqlParameter("@blocksize", dto.BlockSize),
                new SyravexSqlParameter("@sensitivity", dto.Sensitivity), new SyravexSqlParameter("@consecframes", dto.ConsecFrames),
                new SyravexSqlParameter("@contiguousblocks", dto.ContiguousBlocks), new SyravexSqlParameter("@samplerate", dto.SampleRate),
                new SyravexSqlParameter("@mintimebetweenevents", dto.MinTimeBetweenConsecMotionEvents), new SyravexSqlParameter("@coverage", dto.Coverage),
                new SyravexSqlParameter("@lowerthreshold", dto.LowerThreshold), new SyravexSqlParameter("@provider", (object)dto.Provider ?? DBNull.Value),
                new SyravexSqlParameter("@vectorlength", dto.VectorLength), new SyravexSqlParameter("@customparameters", (object)dto.CustomParameters ?? DBNull.Value),
                new SyravexSqlParameter("@regiontype", (object)dto.RegionType ?? DBNull.Value), new SyravexSqlParameter("@regioncount", (object)dto.RegionCount ?? DBNull.Value)
            };
        }
    }
}
