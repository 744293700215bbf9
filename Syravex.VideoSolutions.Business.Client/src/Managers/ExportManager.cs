/*
 * Starts, cancels, lists and downloads export jobs through the site's export service, and follows
 * the jobs it started by polling their status on a timer. CreateExport records each new job in
 * m_Followed and starts the timer if none runs. Each tick runs FollowStatuses, which fetches all
 * followed statuses in one call, raises ExportJobStatus only when a job's state or percentage
 * moved, and drops a job once its state is final. The timer is disposed when nothing is left to
 * follow or the status call fails; the next CreateExport starts a new one.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using Syravex.VideoSolutions.Business.Common;
using Syravex.VideoSolutions.Business.Client.WCF.DataObjectDCs;
using Syravex.VideoSolutions.Business.Client.WCF.Interfaces.Managers;

namespace Syravex.VideoSolutions.Business.Client.Managers
{
    /// <summary>
    /// The export jobs of a site, run by the site's export service. The manager follows the
    /// status of each job it started until the job ends (succeeded, canceled, aborted or failed)
    /// and raises <see cref="ExportJobStatus"/> at each change.
    /// </summary>
    [SDKCreatable]
    [Guid("09855D50-247A-43fd-919E-F1B70D97E3B8")]
    internal class ExportManager : ManagerSkeleton, IExportManager
    {
        internal const string ServiceName = "ExportManager";
        private const string CameraManagerID = "730FFF56-0FD7-4AA1-BAC4-32C58E599DDE";
        /// <summary>
        /// Milliseconds before the first status pass and between later passes.
        /// </summary>
        private const int StatusPeriod = 200;

        /// <summary>
        /// Jobs this manager started and still follows, keyed by JobID; locking this dictionary
        /// also guards m_LastStatus and m_Timer.
        /// </summary>
        private readonly Dictionary<int, ExportJob> m_Followed = new Dictionary<int, ExportJob>();
        /// <summary>
        /// The status last raised for each followed job, used to skip unchanged statuses; an entry
        /// is removed together with its job.
        /// </summary>
        private readonly Dictionary<int, ExportJobStatusDC> m_LastStatus = new Dictionary<int, ExportJobStatusDC>();
        /// <summary>
        /// Held for a whole FollowStatuses pass, so a timer tick that overlaps a slow pass skips
        /// instead of running a second pass.
        /// </summary>
        private readonly object m_StatusLock = new object();
        /// <summary>
        /// Null whenever no job is followed; CreateExport creates it and FollowStatuses disposes
        /// it.
        /// </summary>
        private Timer m_Timer;

        /// <inheritdoc/>
        public event ExportJobStatusEventHandler ExportJobStatus;

        /// <inheritdoc/>
        public IExportJob CreateExport(ICamera camera, DateTime start, DateTime end, string fileName, ExportOptions options)
        {
            if (camera == null)
            {
                throw new ClientSDKException(ClientSDKErrors.InvalidArgument, "No camera to export.", null);
            }
            // The camera's ResourceID must be an integer in invariant format, or int.Parse throws
            // before the service is called.
            int cameraID = int.Parse(camera.ResourceID, CultureInfo.InvariantCulture);
            ExportJobDC data = Call<IExportManagerService, ExportJobDC>(ServiceName, s => s.CreateExport(cameraID, start, end, fileName, options));
            // The caller's camera is kept, so reading Camera later needs no lookup on the site.
            ExportJob job = new ExportJob(this, data) { KnownCamera = camera };
            lock (m_Followed)
            {
                // A JobID that is already followed gets the new wrapper, so its status events
                // carry that wrapper.
                m_Followed[data.JobID] = job;
                // Only the first followed job starts the timer; later jobs join the passes already
                // running.
                if (m_Timer == null)
                {
                    m_Timer = new Timer(s => FollowStatuses(), null, StatusPeriod, StatusPeriod);
                }
            }
            return job;
        }

        /// <inheritdoc/>
        public void SaveExport(IExportJob exportJob, string destination)
        {
            ExportJob job = Of(exportJob);
            byte[] file = Call<IExportManagerService, byte[]>(ServiceName, s => s.GetExportFile(job.Data.JobID));
            // The saved name always ends in .avi: "clip" becomes "clip.avi", while "clip.AVI" is
            // kept as it is because the test ignores case.
            string name = job.FileName.EndsWith(".avi", StringComparison.OrdinalIgnoreCase) ? job.FileName : job.FileName + ".avi";
            // Creates the folder and any missing parents when absent; File.WriteAllBytes then
            // replaces any file of the same name.
            Directory.CreateDirectory(destination);
            File.WriteAllBytes(Path.Combine(destination, name), file);
        }

        /// <inheritdoc/>
        public void CancelExport(IExportJob exportJob)
        {
            ExportJob job = Of(exportJob);
            // Call needs a result type, so the lambda returns null. The job stays followed, and
            // its Canceled state reaches ExportJobStatus on a later pass, which then stops
            // following it.
            Call<IExportManagerService, object>(ServiceName, s => { s.CancelExport(job.Data.JobID); return null; });
        }

        /// <inheritdoc/>
        public IEnumerable<IExportJob> GetExportJobs()
        {
            List<ExportJobDC> jobs = Call<IExportManagerService, List<ExportJobDC>>(ServiceName, s => s.GetExportJobs());
            // These wrappers are not followed and carry no camera, so Camera is looked up on the
            // site at first read.
            return jobs.Select(j => (IExportJob)new ExportJob(this, j)).ToList();
        }

        /// <summary>
        /// The camera <paramref name="_cameraID"/> of this manager's site.
        /// </summary>
        internal ICamera GetCamera(int _cameraID)
        {
            // Gets the camera manager of the same site by its fixed ID and asks it for the camera
            // by ResourceID in invariant format.
            return ((ICameraManager)NextivaSite.GetObject(CameraManagerID)).GetCameraByResourceID(_cameraID.ToString(CultureInfo.InvariantCulture));
        }

        private static ExportJob Of(IExportJob _job)
        {
            // Only ExportJob objects carry the service data the calls need; any other IExportJob,
            // or null, is rejected.
            ExportJob job = _job as ExportJob;
            if (job == null)
            {
                throw new ClientSDKException(ClientSDKErrors.InvalidArgument, "The object is no export job of this SDK.", null);
            }
            return job;
        }

        /// <summary>
        /// Asks the site the status of the jobs followed, raises ExportJobStatus for each change
        /// and stops following the jobs that ended. One pass at a time.
        /// </summary>
        private void FollowStatuses()
        {
            // Timer callbacks run on pool threads and can overlap when a service call takes longer
            // than StatusPeriod; a tick that finds a pass running returns at once.
            if (!System.Threading.Monitor.TryEnter(m_StatusLock))
            {
                return;
            }
            try
            {
                List<int> ids;
                lock (m_Followed)
                {
                    // Takes a snapshot of the IDs so the service call runs without the lock and
                    // CreateExport is not blocked meanwhile.
                    ids = m_Followed.Keys.ToList();
                }
                List<ExportJobStatusDC> statuses;
                try
                {
                    // With nothing followed, no call is made, and the empty list leads to the
                    // timer being stopped below.
                    statuses = ids.Count == 0 ? new List<ExportJobStatusDC>()
                        : Call<IExportManagerService, List<ExportJobStatusDC>>(ServiceName, s => s.GetExportJobStatuses(ids));
                }
                catch (Exception)
                {
                    // The site is gone or logged out: nothing more can be followed.
                    statuses = null;
                }
                // A failed call leaves statuses null: no events are raised, and the cleanup below
                // stops following every job.
                foreach (ExportJobStatusDC status in statuses ?? new List<ExportJobStatusDC>())
                {
                    ExportJob job;
                    ExportJobStatusDC last;
                    lock (m_Followed)
                    {
                        if (!m_Followed.TryGetValue(status.JobID, out job))
                        {
                            // The job was dropped meanwhile, for example after an earlier pass saw
                            // it end.
                            continue;
                        }
                        // Raises only on change: if Running at 40% was last raised, a new Running
                        // at 40% is skipped and Running at 45% is raised.
                        if (m_LastStatus.TryGetValue(status.JobID, out last) && last.State == status.State && last.Percentage == status.Percentage)
                        {
                            continue;
                        }
                        m_LastStatus[status.JobID] = status;
                        // A final state is raised once and then forgotten, so the job is not asked
                        // for again.
                        if (IsFinal(status.State))
                        {
                            m_Followed.Remove(status.JobID);
                            m_LastStatus.Remove(status.JobID);
                        }
                    }
                    // Subscribers run outside the lock, so CreateExport on other threads is not
                    // held up; the local copy keeps a concurrent unsubscribe from causing a null
                    // call.
                    ExportJobStatusEventHandler handler = ExportJobStatus;
                    if (handler != null)
                    {
                        // A failed status carries the site's failure message as an exception;
                        // every other state gets the plain status.
                        IExportJobStatus args = status.State == ExportJobState.Failed
                            ? new ExportJobFailedStatus(job, status)
                            : new ExportJobStatusInfo(job, status);
                        handler(this, new ExportJobStatusEventArgs(args));
                    }
                }
                lock (m_Followed)
                {
                    // Stops the timer when every job has ended or the site could not be asked; a
                    // later CreateExport sees m_Timer as null and starts a new one.
                    if (statuses == null || m_Followed.Count == 0)
                    {
                        m_Followed.Clear();
                        m_LastStatus.Clear();
                        if (m_Timer != null)
                        {
                            m_Timer.Dispose();
                            m_Timer = null;
                        }
                    }
                }
            }
            finally
            {
                // Released in finally, so a throwing event handler does not make every later tick
                // skip.
                System.Threading.Monitor.Exit(m_StatusLock);
            }
        }

        private static bool IsFinal(ExportJobState _state)
        {
            // Succeeded, Canceled, Aborted and Failed end a job; any other state keeps it
            // followed.
            return _state == ExportJobState.Succeeded || _state == ExportJobState.Canceled
                || _state == ExportJobState.Aborted || _state == ExportJobState.Failed;
        }
    }

    /// <summary>
    /// An export job of a site, as its site's export service described it.
    /// </summary>
    internal class ExportJob : IExportJob
    {
        private readonly ExportManager m_Manager;

        public ExportJob(ExportManager _manager, ExportJobDC _data)
        {
            m_Manager = _manager;
            Data = _data;
        }

        internal ExportJobDC Data { get; private set; }

        internal ICamera KnownCamera { get; set; }

        public ICamera Camera
        {
            // Looks the camera up once by the job's CameraID and keeps it for later reads.
            get { return KnownCamera ?? (KnownCamera = m_Manager.GetCamera(Data.CameraID)); }
        }

        public DateTime Start
        {
            get { return Data.Start; }
        }

        public DateTime End
        {
            get { return Data.End; }
        }

        public string FileName
        {
            get { return Data.FileName; }
        }

        public ExportOptions Options
        {
            get { return Data.Options; }
        }

        public string ResourceID
        {
            get { return Data.JobID.ToString(CultureInfo.InvariantCulture); }
        }

        public DataObjectIdentifier Identifier
        {
            get { return new DataObjectIdentifier(m_Manager.NextivaSite.SiteID, ResourceID); }
        }

        public INextivaSite NextivaSite
        {
            get { return m_Manager.NextivaSite; }
        }
    }

    /// <summary>
    /// A status of an export job, as the site reported it.
    /// </summary>
    internal class ExportJobStatusInfo : IExportJobStatus
    {
        public ExportJobStatusInfo(IExportJob _job, ExportJobStatusDC _status)
        {
            ExportJob = _job;
            // State and percentage are copied when the event is built, so the arguments keep
            // describing that moment after the job moves on.
            State = _status.State;
            CurrentOperationPercentage = _status.Percentage;
        }

        public IExportJob ExportJob { get; private set; }

        public ExportJobState State { get; private set; }

        public int CurrentOperationPercentage { get; private set; }
    }

    /// <summary>
    /// The status of an export job that failed, with the site's reason.
    /// </summary>
    internal class ExportJobFailedStatus : ExportJobStatusInfo, IExportJobFailedStatus
    {
        public ExportJobFailedStatus(IExportJob _job, ExportJobStatusDC _status)
            : base(_job, _status)
        {
            // The site's message becomes a ClientSDKException with the ExportOperationFailed code
            // and no inner exception.
            FailureExplanation = new ClientSDKException(ClientSDKErrors.ExportOperationFailed, _status.FailureMessage, null);
        }

        public Exception FailureExplanation { get; private set; }
    }
}
