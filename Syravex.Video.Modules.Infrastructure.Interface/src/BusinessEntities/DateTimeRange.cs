/*
 * Provides DateTime and TimeSpan helpers plus a DateTimeRange value type for time windows. Ranges
 * are compared at the level of ticks, and operations such as Intersect, MergeRange and Offset
 * return new ranges rather than changing the existing one. IsSame and IsConsecutive build on the
 * extension methods, comparing with a tolerance or after truncating to whole seconds.
 */
using System;

namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    public static class Extentions
    {
       /// <summary>
       /// <param name="time">time to align</param>
       /// <param name="aligment">0 is for no alignment</param>
       /// </summary>
        public static DateTime Align(this DateTime time, TimeSpan aligment)
        {
            // Integer division floors the ticks down to a multiple of the alignment, so 10:07:45
            // aligned to 5 minutes becomes 10:05:00. The new DateTime is built from ticks alone,
            // so its Kind is Unspecified.
            if(aligment.Ticks <= 0) return time;

            return new DateTime(time.Ticks/aligment.Ticks*aligment.Ticks);
        }

        public static TimeSpan Multiply(this TimeSpan time, double factor)
        {
            // The cast truncates toward zero, so 3 ticks multiplied by 0.5 gives 1 tick.
            return TimeSpan.FromTicks((long)(time.Ticks * factor));
        }

        public static TimeSpan Abs(this TimeSpan time)
        {
            return TimeSpan.FromTicks(Math.Abs(time.Ticks));
        }

        public static bool IsSame(this DateTime timeA, DateTime timeB, TimeSpan marginOfError)
        {
            // The comparison is strict, so a zero margin never reports two times as the same.
            return (timeA - timeB).Abs() < marginOfError;
        }

        public static bool IsSame(this DateTimeRange rangeA, DateTimeRange rangeB, TimeSpan marginOfError)
        {
            return rangeA.StartTime.IsSame(rangeB.StartTime, marginOfError) &&
                    rangeA.EndTime.IsSame(rangeB.EndTime, marginOfError);
        }

        public static DateTime Truncate(this DateTime dateTime, TimeSpan timeSpan)
        {
            // This is the same flooring as Align, but without the guard: a zero span divides by
            // zero and throws.
            return dateTime.AddTicks( -(dateTime.Ticks % timeSpan.Ticks ));
        }
    }

    /// <summary>
    /// A start and end pair with no ordering check; when EndTime is before StartTime, Duration is
    /// negative. The default value and Empty both have both ends at DateTime.MinValue.
    /// </summary>
    public struct DateTimeRange
    {
        public DateTimeRange(DateTime start, DateTime end)
            : this()
        {
            StartTime = start;
            EndTime = end;
        }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public TimeSpan Duration { get { return EndTime - StartTime; } }

        #region Binary Operations

        public static bool operator ==(DateTimeRange a, DateTimeRange b)
        {
            return a.StartTime == b.StartTime && a.EndTime == b.EndTime;
        }

        public static bool operator !=(DateTimeRange a, DateTimeRange b)
        {
            return a.StartTime != b.StartTime || a.EndTime != b.EndTime;
        }

        #endregion

        public DateTimeRange Offset(TimeSpan timeSpan)
        {
            return new DateTimeRange(StartTime + timeSpan, EndTime + timeSpan);
        }

        public bool HasOverlap(DateTimeRange range)
        {
            // A shared instant is not an overlap. For example, 10:00–10:05 and 10:05–10:10
            // intersect as 10:05–10:05, which has zero duration and so counts as empty.
            return !Intersect(range).IsEmpty();
        }

        public bool IsEmpty()
        {
            // Only a zero length counts as empty; a reversed range has a negative Duration and is
            // not empty.
            return Duration.Ticks == 0;
        }

        private static DateTimeRange s_Empty = new DateTimeRange();
        public static DateTimeRange Empty { get { return s_Empty; } }

        public static DateTime MaxDateTime(DateTime v1, DateTime v2)
        {
            return (v1.Ticks > v2.Ticks) ? v1 : v2;
        }

        public static DateTime MinDateTime(DateTime v1, DateTime v2)
        {
            return (v1.Ticks < v2.Ticks) ? v1 : v2;
        }

        public DateTime Clip(DateTime suggestedPos)
        {
            // Clamps the time into the range with both ends inclusive; a time before the start
            // returns StartTime.
            return (suggestedPos < StartTime) ? StartTime : (suggestedPos > EndTime) ? EndTime : suggestedPos;
        }

        public DateTimeRange MergeRange(DateTimeRange range)
        {
            return new DateTimeRange(MinDateTime(StartTime, range.StartTime),
                                MaxDateTime(EndTime, range.EndTime));
        }

        public DateTimeRange TruncateFromSeconds()
        {
            return new DateTimeRange(StartTime.Truncate(TimeSpan.FromSeconds(1)), EndTime.Truncate(TimeSpan.FromSeconds(1)));
        }

        public bool IsConsecutive(DateTimeRange range)
        {
            // Truncating to whole seconds lets ranges that differ by less than a second join up.
            // For example, 10:00:00.7–10:00:05.2 followed by 10:00:05.9–10:00:09 both truncate to
            // 10:00:05 at the join, so they count as consecutive.
            DateTimeRange thisConsecutive = TruncateFromSeconds();
            DateTimeRange otherConsecutive = range.TruncateFromSeconds();

            // Either order is accepted. The second test in each pair rules out two zero-length
            // ranges at the same instant.
            return (thisConsecutive.EndTime == otherConsecutive.StartTime && thisConsecutive.StartTime != otherConsecutive.EndTime) ||
                (otherConsecutive.EndTime == thisConsecutive.StartTime && otherConsecutive.StartTime != thisConsecutive.EndTime);
        }

        public DateTimeRange Expand(TimeSpan ExtraBefore, TimeSpan ExtraAfter)
        {
            return new DateTimeRange(StartTime - ExtraBefore, EndTime + ExtraAfter);
        }

        public override string ToString()
        {
            return StartTime.ToString("G") + " - " + EndTime.ToString("G");
        }

        public DateTimeRange Intersect(DateTimeRange range)
        {
            DateTime left = MaxDateTime(StartTime, range.StartTime);
            DateTime right = MinDateTime(EndTime, range.EndTime);

            // Disjoint ranges give Empty, while ranges that only touch give a zero-length range at
            // the shared instant.
            return (left <= right) ? new DateTimeRange(left, right) : DateTimeRange.Empty;
        }

        public bool Contains(DateTime t)
        {
            return (t >= StartTime && t <= EndTime);
        }

        /// <summary>
        /// Start plus half the duration; Multiply truncates, so an odd tick count rounds toward the
        /// start.
        /// </summary>
        public DateTime HalfTime { get { return StartTime + Duration.Multiply(0.5); } }
    }
}
