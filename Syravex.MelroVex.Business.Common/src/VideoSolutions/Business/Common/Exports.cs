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
        IncludeMetadata = 1,
        /// <summary>Adds the codec files the video needs.</summary>
        ExportCodec = 2,
        /// <summary>Adds the snapshots taken of the video.</summary>
        ExportSnapshots = 4,
        /// <summary>Adds the review player's files.</summary>
        ExportReviewFiles = 8,
        /// <summary>The export is made of several files (one per recorded span).</summary>
        MultipleFiles = 16,
        /// <summary>Keeps no intermediate file of the export.</summary>
        IgnoreIntermediateFiles = 32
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

        /// <summary>
        /// Starts on the site an export of <paramref name="camera"/>'s recording from
        /// <paramref name="start"/> to <paramref name="end"/> into <paramref name="fileName"/>.
        /// </summary>
        IExportJob CreateExport(ICamera camera, DateTime start, DateTime end, string fileName, ExportOptions options);

        /// <summary>
        /// Downloads the exported media of a job the site has made ready (InProgress) into the
        /// folder <paramref name="destination"/>.
        /// </summary>
        void SaveExport(IExportJob exportJob, string destination);

        /// <summary>Cancels a job.</summary>
        void CancelExport(IExportJob exportJob);

        /// <summary>The site's export jobs (IExportJob items).</summary>
        System.Collections.Generic.IEnumerable<IExportJob> GetExportJobs();
    }
}
