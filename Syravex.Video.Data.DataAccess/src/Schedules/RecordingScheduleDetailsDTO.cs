using System;

using Syravex.Video.Data.DataAccess.DataTransferObjects;

namespace Syravex.Video.Data.DataAccess.Schedules
{
    /// <summary>
    /// One time range of a recording schedule (a coverage): a row of scheddetails joined to the
    /// coverage through schedgroups, with one flag per day of the week it applies to. The
    /// coverage id is the key, so details group by coverage.
    /// </summary>
    [Serializable]
    public class RecordingScheduleDetailsDTO : DTO
    {
        /// <summary>The coverage (schedule) the range belongs to.</summary>
        [DTOField("schedid", IsKey = true)]
        public int CoverageID { get; set; }

        /// <summary>The range's own id.</summary>
        [DTOField("detailid")]
        public int DetailID { get; set; }

        /// <summary>Start of the range (its time of day counts).</summary>
        [DTOField("begtime")]
        public DateTime BeginTime { get; set; }

        /// <summary>End of the range (its time of day counts).</summary>
        [DTOField("endtime")]
        public DateTime EndTime { get; set; }

        /// <summary>The range applies on Sundays.</summary>
        [DTOField("sunflg")]
        public bool Sunday { get; set; }

        /// <summary>The range applies on Mondays.</summary>
        [DTOField("monflg")]
        public bool Monday { get; set; }

        /// <summary>The range applies on Tuesdays.</summary>
        [DTOField("tueflg")]
        public bool Tuesday { get; set; }

        /// <summary>The range applies on Wednesdays.</summary>
        [DTOField("wedflg")]
        public bool Wednesday { get; set; }

        /// <summary>The range applies on Thursdays.</summary>
        [DTOField("thuflg")]
        public bool Thursday { get; set; }

        /// <summary>The range applies on Fridays.</summary>
        [DTOField("friflg")]
        public bool Friday { get; set; }

        /// <summary>The range applies on Saturdays.</summary>
        [DTOField("satflg")]
        public bool Saturday { get; set; }
    }
}
