using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace Syravex.VideoSolutions.Business.Server
{
    /// <summary>
    /// The export jobs the server has started, kept until they are groomed.
    /// </summary>
    internal static class ExportHelper
    {
        private static readonly ConcurrentDictionary<Guid, KeyValuePair<ExportJobInfo, DateTime>> s_jobs =
            new ConcurrentDictionary<Guid, KeyValuePair<ExportJobInfo, DateTime>>();

        /// <summary>
        /// Keeps the job <paramref name="_job"/>, started now.
        /// </summary>
        public static void AddExportJob(ExportJobInfo _job)
        {
            s_jobs[_job.ExportJobId] = new KeyValuePair<ExportJobInfo, DateTime>(_job, DateTime.UtcNow);
        }

        /// <summary>
        /// Drops the jobs started more than <paramref name="_olderThan"/> ago; returns how many.
        /// </summary>
        public static int CleanExportJobsCache(TimeSpan _olderThan)
        {
            DateTime limit = DateTime.UtcNow - _olderThan;
            int removed = 0;
            foreach (KeyValuePair<Guid, KeyValuePair<ExportJobInfo, DateTime>> entry in s_jobs)
            {
                KeyValuePair<ExportJobInfo, DateTime> ignored;
                if (entry.Value.Value < limit && s_jobs.TryRemove(entry.Key, out ignored))
                {
                    removed++;
                }
            }
            return removed;
        }
    }
}
