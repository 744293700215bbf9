using System;
using System.Collections.Generic;

namespace Syravex.Video.Services.Common
{
    /// <summary>
    /// The clips of one source, in order of their start.
    /// </summary>
    [Serializable]
    public class ClipList : List<Clip>
    {
        /// <summary>
        /// Orders the clips by start (then end) and drops the ones that add nothing: a clip whose
        /// file is already listed, and a clip lying wholly inside the clip kept before it.
        /// </summary>
        public void Optimize()
        {
            List<Clip> ordered = new List<Clip>(this);
            ordered.Sort(delegate(Clip a, Clip b)
            {
                int result = a.StartTime.CompareTo(b.StartTime);
                return result != 0 ? result : b.EndTime.CompareTo(a.EndTime);
            });

            Clear();
            HashSet<string> files = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            Clip previous = null;
            foreach (Clip clip in ordered)
            {
                if (clip.FileName != null && !files.Add(clip.FileName))
                    continue;
                if (previous != null && clip.StartTime >= previous.StartTime && clip.EndTime <= previous.EndTime)
                    continue;
                Add(clip);
                previous = clip;
            }
        }

        /// <summary>
        /// Whether the clips together cover the whole range, with no second of it left out.
        /// </summary>
        public bool ContainsRangeWithoutGaps(DateTime utcStart, DateTime utcEnd)
        {
            long start = Clip.ToUnixTime(utcStart);
            long end = Clip.ToUnixTime(utcEnd);

            List<Clip> ordered = new List<Clip>(this);
            ordered.Sort(delegate(Clip a, Clip b) { return a.StartTime.CompareTo(b.StartTime); });

            long covered = start;
            foreach (Clip clip in ordered)
            {
                if (covered >= end)
                    break;
                if (clip.StartTime > covered)
                    return false;
                if (clip.EndTime > covered)
                    covered = clip.EndTime;
            }

            return covered >= end && ordered.Count > 0;
        }
    }
}
