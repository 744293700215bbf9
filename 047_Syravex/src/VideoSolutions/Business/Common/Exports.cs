using System;
using System.Runtime.InteropServices;

namespace Syravex.VideoSolutions.Business.Common
{
    /// <summary>
    /// What an export adds besides the video.
    /// </summary>
    [Flags]
    public enum ExportOptions
    {
        /// <summary>Video only.</summary>
        None = 0,
        /// <summary>Adds the video's metadata.</summary>
        IncludeMetadata = 1
    }

    /// <summary>
    /// A server-side export of one camera's recording.
    /// </summary>
    [ComVisible(true)]
    public interface IExportJob : IDataObject
    {
        /// <summary>The camera exported.</summary>
        ICamera Camera { get; }

        /// <summary>Start of the exported range.</summary>
        DateTime Start { get; }

        /// <summary>End of the exported range.</summary>
        DateTime End { get; }

        /// <summary>Name of the exported file.</summary>
        string FileName { get; }

        /// <summary>What the export adds besides the video.</summary>
        ExportOptions Options { get; }
    }

    /// <summary>
    /// Progress of an export job.
    /// </summary>
    [ComVisible(true)]
    public interface IExportJobStatus
    {
        /// <summary>The job.</summary>
        IExportJob ExportJob { get; }

        /// <summary>The stage the job has reached.</summary>
        ExportJobState State { get; }

        /// <summary>Percentage done of the current stage.</summary>
        int CurrentOperationPercentage { get; }
    }

    /// <summary>
    /// Status of an export job that failed.
    /// </summary>
    [ComVisible(true)]
    public interface IExportJobFailedStatus : IExportJobStatus
    {
        /// <summary>Why the job failed.</summary>
        Exception FailureExplanation { get; }
    }

    /// <summary>
    /// The export jobs of a site.
    /// </summary>
    [ComVisible(true)]
    public interface IExportManager : IManager
    {
        /// <summary>Raised when a job's status changes.</summary>
        event ExportJobStatusEventHandler ExportJobStatus;
    }
}
