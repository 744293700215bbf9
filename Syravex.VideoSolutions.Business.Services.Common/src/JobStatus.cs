using System;
using System.Collections;

namespace Syravex.VideoSolutions.Business.Services.Common
{
    /// <summary>
    /// The state of a server job.
    /// </summary>
    [Serializable]
    public enum JobState
    {
        /// <summary>The job is created and not started yet.</summary>
        JobCreated,
        /// <summary>The job is running.</summary>
        JobExecuting,
        /// <summary>The job ran to its end.</summary>
        JobCompleted,
        /// <summary>The job was cancelled.</summary>
        JobCancelled
    }

    /// <summary>
    /// The status of a server job: its id, state, progress and the result elements gathered so far.
    /// </summary>
    [Serializable]
    public class JobStatus
    {
        /// <summary>
        /// Creates the status of a job.
        /// </summary>
        public JobStatus(string id, ArrayList jobStatusElementList, int currentProgress, int totalProgress)
        {
            Id = id;
            JobStatusElementList = jobStatusElementList;
            CurrentProgress = currentProgress;
            TotalProgress = totalProgress;
            State = JobState.JobCreated;
        }

        /// <summary>The job id.</summary>
        public string Id { get; private set; }

        /// <summary>The state of the job.</summary>
        public JobState State { get; set; }

        /// <summary>The result elements gathered so far.</summary>
        public ArrayList JobStatusElementList { get; set; }

        /// <summary>The steps done.</summary>
        public int CurrentProgress { get; set; }

        /// <summary>The steps to do.</summary>
        public int TotalProgress { get; set; }
    }
}
