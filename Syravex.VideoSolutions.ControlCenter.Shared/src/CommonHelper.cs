using System;
using Syravex.Video.Data.TypedDataSet;

namespace Syravex.VideoSolutions.ControlCenter.Shared
{
    /// <summary>
    /// Checks the schedules (coverages) the control center edits share.
    /// </summary>
    public static class CommonHelper
    {
        /// <summary>How a time range of a schedule stands against another.</summary>
        public enum ConflictType
        {
            /// <summary>They do not overlap.</summary>
            None,
            /// <summary>They overlap: the other schedule conflicts.</summary>
            NameConflict,
            /// <summary>They are the same range: the other schedule already holds it.</summary>
            OldName,
        }

        /// <summary>How saving a schedule ended.</summary>
        public enum SaveStatus
        {
            /// <summary>Saved.</summary>
            Saved,
            /// <summary>Not saved: an error.</summary>
            Failed,
            /// <summary>Not saved: the coverage went back to what it was.</summary>
            CoverageReverted,
            /// <summary>Not saved: every camera would record on conflicting schedules.</summary>
            AllCamerasConflict,
            /// <summary>Not saved: the name is taken by a recording profile.</summary>
            RecProfileNamingConflict,
        }

        /// <summary>
        /// How the range <paramref name="start"/>-<paramref name="end"/> of the day
        /// <paramref name="dayIndex"/> (0 for Sunday, 6 for Saturday) stands against the time range
        /// <paramref name="detail"/> of another schedule.
        /// </summary>
        public static ConflictType CoverageConflictExists(ScheduleListDS.scheddetailsRow detail, DateTime start, DateTime end, int dayIndex)
        {
            bool[] days = { detail.sunday, detail.monday, detail.tuesday, detail.wednesday, detail.thursday, detail.friday, detail.saturday };
            if (dayIndex < 0 || dayIndex > 6 || !days[dayIndex])
            {
                return ConflictType.None;
            }
            TimeSpan otherStart = detail.starttime.TimeOfDay;
            TimeSpan otherEnd = detail.endtime.TimeOfDay;
            if (otherStart == start.TimeOfDay && otherEnd == end.TimeOfDay)
            {
                return ConflictType.OldName;
            }
            return otherStart < end.TimeOfDay && start.TimeOfDay < otherEnd ? ConflictType.NameConflict : ConflictType.None;
        }
    }
}
