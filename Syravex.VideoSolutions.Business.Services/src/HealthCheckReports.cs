/*
 * Runs health-check reports as low-priority server jobs and tracks their progress so callers can
 * poll for it. InitiateServerJobForReport creates and starts a job whose callback,
 * ProcessJobReportHandler, reads the request table and, for the VM-resources report type, loads
 * every site and queues work items on a pool group capped at five concurrent items. Each work item
 * walks its sites and builds one result element per site. For a remote site it logs in to the
 * site's web service, fetches cameras and monitors, then logs out; for the local site it reads the
 * local virtual matrix service. Each element is added to the job's record, and that step also
 * advances the job's progress. All job records live in m_reportRunningJobs, which every method
 * reads or changes only while holding a lock on that dictionary. GetReportsJobStatus hands callers
 * new ReportJobStatus objects built from the stored ones, and RemoveReportJob drops a record and
 * cancels its job.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Linq;
using STP.Threading;
using Syravex.Logging;
using Syravex.VideoSolutions.Business.Services.Common;
using Syravex.VideoSolutions.Collections;
using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.VideoSolutions.Helpers;
using Syravex.VideoSolutions.Media.Common;
using Syravex.VideoSolutions.Security.ACL;
using Syravex.VideoSolutions.WebServiceHelper;
using Syravex.VideoSolutions.Threading;
using Syravex.Video.Data.DataAccess;
using Syravex.Video.Data.TypedDataSet;
using Syravex.VideoSolutions.VirtualMatrix.Services.Common;
using schemas.syravex.com._2010._04._12.NextivaWS;

namespace Syravex.VideoSolutions.Business.Services
{
    /// <summary>
    /// Job records are held per instance, so the initiate, poll and remove calls for a job must all
    /// reach the same instance for the job to be found.
    /// </summary>
    public class HealthCheckReports : IHealthCheckReports
    {
        /// <summary>
        /// Caps two things: the concurrency of the work-items group created in the constructor, and
        /// the number of blocks that sites are split into when there are more sites than this.
        /// </summary>
        private const int cMaxThreadsForReports = 5;
        /// <summary>
        /// Static so that the static ProcessWebServiceException can log without an instance.
        /// </summary>
        private static IExtendedLog m_logger = GlobalLogManager.GetLogger(typeof(BusinessLogic));
        /// <summary>
        /// Header names for the outgoing WCF message headers. The session key header is sent only
        /// on calls made after login, while the application id header is sent on both the login
        /// call and the data call.
        /// </summary>
        private const string cSessionKeyName = "SessionKey";
        private const string cSessionKeyNameSpace = "http://schemas.syravex.com/2010/04/12/NextivaWS/";
        private const string cApplicationIdName = "ApplicationId";

        /// <summary>
        /// Supplies the low-priority job manager and the authentication tokens that the data-access
        /// objects are built with.
        /// </summary>
        private Utilities m_utilities;
        /// <summary>
        /// Group on the shared pool where each queued GetSiteVmResourcesThread runs, at most
        /// cMaxThreadsForReports at a time.
        /// </summary>
        private ISmartThreadPool m_reportsThreadPool;
        /// <summary>
        /// Records for the jobs started by this instance, keyed by the job manager's id. The
        /// dictionary is also the lock object, because the job callback, the pool threads and the
        /// callers' threads all read and change these records.
        /// </summary>
        private Dictionary<string, ReportJobStatus> m_reportRunningJobs = new Dictionary<string, ReportJobStatus>();
        /// <summary>
        /// Local machine name, looked up on the first site that has no VMID and then reused by
        /// every work item. It stays empty, and is looked up again next time, if the DNS lookup
        /// throws.
        /// </summary>
        private string m_localHostName;

        #region Ctor / Dtor
        public HealthCheckReports(Utilities utilities)
        {
            m_utilities = utilities;
            // Creates a named work-items group on the shared pool instance, with concurrency
            // limited to cMaxThreadsForReports.
            m_reportsThreadPool = ThreadPool.Instance.CreateWorkItemsGroup(cMaxThreadsForReports, "BusinessLogic_HealthCheckReports");
        }
        #endregion

        #region IHealthCheckReports Members
        /// <summary>
        /// Creates and starts a job whose callback is ProcessJobReportHandler, with
        /// reportsInfoTable as its state, then records a ReportJobStatus for it. Returns a new
        /// ReportJobStatus built from the stored one. Returns null when the job has no id or when
        /// its id is already recorded.
        /// </summary>
        public ReportJobStatus InitiateServerJobForReport(Hashtable reportsInfoTable)
        {
            ReportJobStatus reportStatus = null;
            // create a server job and start the job.
            string jobDescription = string.Format("Processing HealthCheck Reports.");
            ProcessJobCallback jobCallbackDelegate = new ProcessJobCallback(ProcessJobReportHandler);
            // The table goes to the job manager as the job's state; the callback reads
            // UserEntityId and ReportType from it again and ignores the job unless both keys are
            // present.
            JobStatus job = m_utilities.LowPriorityJobManager.CreateJob(jobDescription, jobCallbackDelegate, reportsInfoTable);
            m_utilities.LowPriorityJobManager.StartJob(job);

            // The job is already started by this point, and its record does not exist yet. The
            // callback's site step only sets up progress when it finds the record under job.Id.
            if (job != null && job.Id != null && job.Id != string.Empty)
            {
                lock (m_reportRunningJobs)
                {
                    // For a duplicate id, the error is logged, the existing record is left as it
                    // is, and reportStatus stays null, so the method returns null.
                    if (!m_reportRunningJobs.ContainsKey(job.Id))
                    {
                        // Defaults used when reportsInfoTable lacks a key: -1 for the user, null
                        // host name and ReportType Undefined.
                        int userEntityId = -1;
                        string hostName = null;
                        HealthCheckReportType rptType = HealthCheckReportType.Undefined;
                        if (reportsInfoTable != null)
                        {
                            if (reportsInfoTable.ContainsKey("ReportType"))
                            {
                                // An unboxing cast: a stored value of an unrelated boxed type
                                // throws InvalidCastException, which is not caught here and leaves
                                // the method after the job has already started.
                                rptType = (HealthCheckReportType)reportsInfoTable["ReportType"];
                            }
                            if (reportsInfoTable.ContainsKey("HostName"))
                            {
                                hostName = (string)reportsInfoTable["HostName"];
                            }
                            if (reportsInfoTable.ContainsKey("UserEntityId"))
                            {
                                // Needs a boxed int; a boxed long, for example, throws
                                // InvalidCastException.
                                userEntityId = (int)reportsInfoTable["UserEntityId"];
                            }
                        }

                        // The progress values are copied from the job as it was just created;
                        // StartGetSiteVmResourcesThreads later resets CurrentProgress to 0 and
                        // sets TotalProgress to the site count.
                        reportStatus = new ReportJobStatus(job.Id, job.JobStatusElementList, job.CurrentProgress, job.TotalProgress, rptType, hostName, userEntityId);
                        m_reportRunningJobs.Add(job.Id, reportStatus);
                        if (m_logger.IsInfoEnabled)
                        {
                            string msg = "InitiateServerJobForReport: ReportType = " + rptType + ", hostname = " + hostName + ", userEntityId = " + userEntityId;
                            m_logger.SystemLogger.Info(msg);
                        }
                    }
                    else
                    {
                        m_logger.SystemLogger.Error("Duplicate Report job ID detected: " + job.Id);
                    }
                }
            }
            else
            {
                m_logger.SystemLogger.Error("NULL or EMPTY job detected.");
            }

            // if BLL API cannot create a job then reportStatus will be null.
            if (reportStatus == null)
            {
                return null;
            }

            // with duplicate parameters ... just return a copy.
            return new ReportJobStatus(reportStatus);
        }

        /// <summary>
        /// Returns new ReportJobStatus objects for the recorded jobs whose Hostname equals
        /// hostname, or for all jobs when hostname is null or empty. Returns null when no jobs are
        /// recorded at all, but an empty list when jobs exist and none of them match.
        /// </summary>
        public List<ReportJobStatus> GetReportsJobStatus(string hostname)
        {
            // NOTE: return a brand new copy of the reportStatus instances
            List<ReportJobStatus> jobStatusList = null;

            lock (m_reportRunningJobs)
            {
                if (m_logger.IsInfoEnabled)
                {
                    string msg = "GetReportsJobStatus: hostname = " + hostname + ", RunningJobCount = " + m_reportRunningJobs.Count;
                    m_logger.SystemLogger.Info(msg);
                }
                if (m_reportRunningJobs.Count > 0)
                {
                    jobStatusList = new List<ReportJobStatus>();
                    foreach (string jobId in m_reportRunningJobs.Keys)
                    {
                        // Uses the string == operator, which is case-sensitive: "HOST1" does not
                        // match a record whose Hostname is "host1".
                        bool addThisReport = string.IsNullOrEmpty(hostname) || hostname == m_reportRunningJobs[jobId].Hostname;
                        if (addThisReport && !string.IsNullOrEmpty(jobId))
                        {
                            ReportJobStatus reportStatus = m_reportRunningJobs[jobId];

                            // return a brand new copy
                            jobStatusList.Add(new ReportJobStatus(reportStatus));
                            if (m_logger.IsInfoEnabled)
                            {
                                string msg = "GetReportsJobStatus: Add a brand new copy to the list for reportJobId " + jobId + ", JobStatus = " + reportStatus.State + ", CurrentProgress = " + reportStatus.CurrentProgress + ", TotalProgress = " + reportStatus.TotalProgress;
                                m_logger.SystemLogger.Info(msg);
                            }
                        }
                        else
                        {
                            // This branch also runs for every record that the host-name filter
                            // skips, not only for empty ids.
                            m_logger.SystemLogger.Warn("GetJobStatus return unknown job.");
                        }
                    }
                }
            }

            return jobStatusList;
        }

        /// <summary>
        /// Drops the record and asks the job manager to cancel the job. Returns true whenever a
        /// record existed, whatever CancelJob returns. Returns false for a null, empty or unknown
        /// id.
        /// </summary>
        public bool RemoveReportJob(string jobId)
        {
            bool jobWasRemoved = false;
            if (!string.IsNullOrEmpty(jobId))
            {
                lock (m_reportRunningJobs)
                {
                    if (m_reportRunningJobs.ContainsKey(jobId))
                    {
                        // Once the record is gone, the queuing loops in
                        // StartGetSiteVmResourcesThreads stop at their next check.
                        // UpdateRunningJobProgress then logs an unknown id, records no more
                        // results and no longer reports the job as cancelled.
                        m_reportRunningJobs.Remove(jobId); // remove job from our records
                        m_logger.SystemLogger.Info("Remove Report ID: " + jobId + " is successfully removed from running jobs.");

                        // Called while the lock is still held; a false result only skips the log
                        // line below.
                        if (m_utilities.LowPriorityJobManager.CancelJob(jobId)) // remove job from job manager's records
                        {
                            m_logger.SystemLogger.Info("Remove Report ID: " + jobId + " has also been removed from the job manager.");
                        }
                        jobWasRemoved = true;
                    }
                    else
                    {
                        m_logger.SystemLogger.Info("Failed to remove Report ID: " + jobId + ". Unknown job ID.");
                    }
                }
            }
            else
            {
                m_logger.SystemLogger.Info("Remove Report ID: null job ID detected.");
            }
            return jobWasRemoved;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Job callback run by the low-priority job manager. It checks that the state table has
        /// both keys, then acts on ReportType; only VmResourcesVisibility does any work. It returns
        /// as soon as the site work items are queued, without waiting for them, and it always
        /// returns null. Exceptions are logged, not rethrown.
        /// </summary>
        private object ProcessJobReportHandler(IJobManager jobManager, string jobId, object state)
        {
            string allMsg = string.Empty;
            // NOTE: example messages:
            // jobId = b1e48d1d-6fe8-4d09-8acc-84597badbcde ... started.
            // jobId = b1e48d1d-6fe8-4d09-8acc-84597badbcde ... finished.
            allMsg = string.Format("ProcessJobReportHandler jobId = {0} ... started.", jobId);
            m_logger.SystemLogger.Info(allMsg);
            try
            {
                // validate arguments:
                Hashtable reportsInfo = state as Hashtable;
                // A state that is null or not a Hashtable only produces the warning below.
                if (reportsInfo != null)
                {
                    if (!reportsInfo.ContainsKey("UserEntityId"))
                    {
                        m_logger.SystemLogger.Warn("ProcessJobReportHandler: 'UserEntityId' key not found in reportsInfo ... job (" + jobId + ") is ignored.");
                        // Returning early from inside the try still runs the finally block, so the
                        // "finished" line is logged on every path.
                        return null;
                    }
                    if (!reportsInfo.ContainsKey("ReportType"))
                    {
                        m_logger.SystemLogger.Warn("ProcessJobReportHandler: 'ReportType' key not found in reportsInfo ... job (" + jobId + ") is ignored.");
                        return null;
                    }
                    // These unboxing casts throw InvalidCastException for values of another type;
                    // the catch below logs it.
                    int userEntityId = (int)reportsInfo["UserEntityId"];
                    HealthCheckReportType rptType = (HealthCheckReportType)reportsInfo["ReportType"];

                    m_logger.SystemLogger.Info("ProcessJobReportHandler report type: " + rptType.ToString() + " for JobID: " + jobId);
                    if (rptType == HealthCheckReportType.VmResourcesVisibility)
                    {
                        StartGetSiteVmResourcesThreads(jobId, userEntityId);
                    }
                    else
                    {
                        m_logger.SystemLogger.Warn("ProcessJobReportHandler: Skipping an unknown report type: " + rptType.ToString());
                    }
                }
                else
                {
                    m_logger.SystemLogger.Warn("ProcessJobReportHandler: expected as 'Hashtable' for reportsInfo ... job (" + jobId + ") is ignored.");
                }
            }
            catch (Exception ex)
            {
                m_logger.SystemLogger.Error("Error detected in ProcessJobReportHandler", ex);
            }
            finally
            {
                allMsg = string.Format("ProcessJobReportHandler jobId = {0} ... finished.", jobId);
                m_logger.SystemLogger.Info(allMsg);
            }
            return null;
        }

        /// <summary>
        /// Loads all sites, sets the job's progress total to the site count, then queues
        /// GetSiteVmResourcesThread work items. Each site gets its own item when there are at most
        /// cMaxThreadsForReports sites; otherwise the sites are split into cMaxThreadsForReports
        /// blocks. Before queuing each item it checks the record again, and it stops queuing once
        /// the job is cancelled or removed.
        /// </summary>
        private void StartGetSiteVmResourcesThreads(string jobId, int userEntityId)
        {
            try
            {
                // The same dmSite object is passed to every queued work item, which uses it for
                // its GetSiteEndPoints calls.
                SiteDM dmSite = new SiteDM(m_utilities.GetAuthenticationToken());
                List<SiteInfoDTO> siteDetails = dmSite.GetAllSites();

                // With no sites, nothing is queued and the record keeps the progress values it was
                // created with.
                if (siteDetails != null && siteDetails.Count > 0)
                {
                    lock (m_reportRunningJobs)
                    {
                        if (m_reportRunningJobs.ContainsKey(jobId)) // validate jobId
                        {
                            // update progress to indicate number of sites.
                            ReportJobStatus reportStatus = m_reportRunningJobs[jobId];
                            // This must happen before any item is queued; UpdateRunningJobProgress
                            // marks the job completed once CurrentProgress reaches this total.
                            reportStatus.CurrentProgress = 0;
                            reportStatus.TotalProgress = siteDetails.Count;
                            if (m_logger.IsInfoEnabled)
                            {
                                string msg = "StartGetSiteVmResourcesThreads: JobId " + jobId + ", JobStatus = " + reportStatus.State + ", TotalProgress = " + reportStatus.TotalProgress;
                                m_logger.SystemLogger.Info(msg);
                            }
                        }
                        else
                        {
                            m_logger.SystemLogger.Warn("StartGetSiteVmResourcesThreads: unknown job ID detected: " + jobId);
                            return;
                        }
                    }
                    // Worked example with 12 sites: numSitesPerThread is 12 / 5 = 2. Blocks 0 to 3
                    // take indices 0-1, 2-3, 4-5 and 6-7, and the last block takes 8-11, so it
                    // holds 4 sites.
                    if (siteDetails.Count > cMaxThreadsForReports)
                    {
                        int numSitesPerThread = siteDetails.Count / cMaxThreadsForReports;
                        int count = 0;
                        for (int i = 0; i < cMaxThreadsForReports; i++)
                        {
                            List<SiteInfoDTO> eSites = new List<SiteInfoDTO>();
                            if (m_logger.IsInfoEnabled)
                            {
                                m_logger.SystemLogger.Info("StartGetSiteVmResourcesThreads_1: building thread pool block #" + i);
                            }
                            // Every block but the last ends after numSitesPerThread sites; the
                            // last block runs to the end of the list so that the remainder of the
                            // integer division is not lost.
                            int blockEnd = (i == cMaxThreadsForReports - 1) ? siteDetails.Count : count + numSitesPerThread;
                            for (int j = count; j < blockEnd; j++)
                            {
                                // Null entries in the site list are skipped.
                                SiteInfoDTO site = (j < siteDetails.Count ? siteDetails[j] : null);
                                if (site != null)
                                {
                                    eSites.Add(site);
                                    if (m_logger.IsInfoEnabled)
                                    {
                                        string msg = "StartGetSiteVmResourcesThreads_1: adding site #" + j + " to thread pool block #" + i + ", site name = " + site.Name + ", site VMID = " + site.VMSiteId;
                                        m_logger.SystemLogger.Info(msg);
                                    }
                                }
                            }
                            // Moves the start of the next block forward by the block size. The
                            // last block ignores this and ends at siteDetails.Count.
                            count = count + numSitesPerThread;

                            {
                                bool jobCancelled = false;
                                lock (m_reportRunningJobs)
                                {
                                    if (m_reportRunningJobs.ContainsKey(jobId)) // validate jobId
                                    {
                                        ReportJobStatus reportStatus = m_reportRunningJobs[jobId];
                                        jobCancelled = reportStatus.State == JobState.JobCancelled;
                                    }
                                    else
                                    {
                                        m_logger.SystemLogger.Warn("StartGetSiteVmResourcesThreads_1: unknown job ID detected: " + jobId);
                                        // The bare braces above are not a loop, so this break,
                                        // like the one below, leaves the for loop and no later
                                        // blocks are queued.
                                        break;
                                    }
                                }
                                if (jobCancelled)
                                {
                                    m_logger.SystemLogger.Warn("StartGetSiteVmResourcesThreads_1: Job (" + jobId + ") manually cancelled by the user.");
                                    break; 
                                }
                                // The array order (jobId, dmSite, site list, userEntityId) must
                                // match the unpacking order in GetSiteVmResourcesThread.
                                m_reportsThreadPool.QueueWorkItem(new WorkItemCallback(GetSiteVmResourcesThread), new object[] { jobId, dmSite, eSites, userEntityId });
                            }
                        }
                    }
                    else
                    {
                        // With at most cMaxThreadsForReports sites, each site becomes its own work
                        // item: for example, 3 sites give 3 items, each holding a one-site list.
                        int count = 0;
                        foreach (SiteInfoDTO site in siteDetails)
                        {
                            List<SiteInfoDTO> eSites = new List<SiteInfoDTO>(1);
                            eSites.Add(site);
                            bool jobCancelled = false;
                            lock (m_reportRunningJobs)
                            {
                                if (m_reportRunningJobs.ContainsKey(jobId)) // validate jobId
                                {
                                    ReportJobStatus reportStatus = m_reportRunningJobs[jobId];
                                    jobCancelled = reportStatus.State == JobState.JobCancelled;
                                }
                                else
                                {
                                    m_logger.SystemLogger.Warn("StartGetSiteVmResourcesThreads_2: unknown job ID detected: " + jobId);
                                    // Leaves the foreach, so the remaining sites are not queued.
                                    break;
                                }
                            }
                            if (jobCancelled)
                            {
                                m_logger.SystemLogger.Warn("StartGetSiteVmResourcesThreads_2: Job (" + jobId + ") manually cancelled by the user.");
                                break;
                            }
                            if (m_logger.IsInfoEnabled)
                            {
                                string msg = "StartGetSiteVmResourcesThreads_2: queueing site thread#" + count + ", site name = " + site.Name + ", site VMID = " + site.VMSiteId;
                                m_logger.SystemLogger.Info(msg);
                            }
                            // Uses the same argument order as the block case above.
                            m_reportsThreadPool.QueueWorkItem(new WorkItemCallback(GetSiteVmResourcesThread), new object[] { jobId, dmSite, eSites, userEntityId });
                            count++;
                        }
                    }
                }
                else
                {
                    m_logger.SystemLogger.Warn("StartGetSiteVmResourcesThreads: No sites found!");
                }
            }
            catch (Exception ex)
            {
                m_logger.SystemLogger.Error("Cannot StartGetSiteVmResourcesThreads.", ex);
            }
        }

        /// <summary>
        /// Pool work item for one block of sites. It unpacks its arguments, then for each site
        /// builds a ReportJobStatusElement, either remotely or locally, and records it through
        /// UpdateRunningJobProgress. Progress advances by one for each site visited, even when no
        /// element was produced. It stops after the first site whose update reports the job as
        /// cancelled.
        /// </summary>
        private object GetSiteVmResourcesThread(object state)
        {
            object[] args = null;
            string jobId = null;
            SiteDM dmSite = null;
            List<SiteInfoDTO> sites = null;
            int userEntityId = -1;
            try
            {
                // If the state does not have the expected shape, one of these lines throws and the
                // catch below handles it.
                args = state as Object[];
                jobId = args[0] as string;
                dmSite = args[1] as SiteDM;
                sites = args[2] as List<SiteInfoDTO>;
                userEntityId = (int)args[3];
            }
            catch (Exception ex)
            {
                m_logger.SystemLogger.Error("GetSiteVmResourcesThread: Invalid parameters detected. Cancelling job ...", ex);
                // Passes jobCancelled as true. If jobId is set and recorded, the stored state
                // replaces that flag and progress still advances by one; if jobId is null, nothing
                // is recorded.
                UpdateRunningJobProgress(jobId, null, true, null);
                return null;
            }

            try
            {
                if (m_logger.IsInfoEnabled)
                {
                    string msg = "GetSiteVmResourcesThread: for jobID" + jobId;
                    if (sites != null && sites.Count > 0)
                    {
                        foreach (SiteInfoDTO sInfo in sites)
                        {
                            msg += "; site name = " + sInfo.Name + ", VMID = " + sInfo.VMSiteId;
                        }
                    }
                    else
                    {
                        msg += "; NO SITES FOUND";
                    }
                    m_logger.SystemLogger.Info(msg);
                }
                if (sites != null && sites.Count > 0)
                {
                    foreach (SiteInfoDTO siteInfo in sites)
                    {
                        ReportJobStatusElement reportStatusElement = null;
                        // A site with a VMID other than -1 is queried through its web service; any
                        // other site is handled only if it turns out to be this machine.
                        if (siteInfo.VMSiteId.HasValue && siteInfo.VMSiteId.Value != -1)
                        {
                            // site has VMID assigned ... start a thread to consume web service API.
                            List<SiteEndPointDTO> siteEndPoints = dmSite.GetSiteEndPoints(siteInfo.SiteGuid);
                            if (m_logger.IsInfoEnabled)
                            {
                                string msg = "GetSiteVmResourcesThread: BEGIN processing site via WEB service for site " + siteInfo.Name + ", VMID = " + siteInfo.VMSiteId;
                                if (siteEndPoints != null)
                                {
                                    foreach (SiteEndPointDTO endpoint in siteEndPoints)
                                    {
                                        msg += "; siteEndPoint GUID = " + endpoint.SiteGUID + ", Host = " + endpoint.Host + ", Port = " + endpoint.Port + ", Rank = " + endpoint.Rank;
                                    }
                                }
                                m_logger.SystemLogger.Info(msg);
                            }
                            reportStatusElement = ExecuteWebServiceCommand(siteInfo, siteEndPoints, userEntityId, HealthCheckWebServiceCommand.GetVmResources);
                            if (m_logger.IsInfoEnabled)
                            {
                                m_logger.SystemLogger.Info("GetSiteVmResourcesThread FINISHED processing site via WEB service for site " + siteInfo.Name + ", VMID = " + siteInfo.VMSiteId);
                            }
                        }
                        else
                        {
                            // site does not have VMID assigned ... see if this is a local site instead.
                            if (string.IsNullOrEmpty(m_localHostName))
                            {
                                // try to get the local host name
                                try
                                {
                                    m_localHostName = System.Net.Dns.GetHostName();
                                }
                                catch (Exception ex)
                                {
                                    m_logger.SystemLogger.Warn("Failed to get local host name.", ex);
                                }
                            }
                            // string.Compare with ignoreCase true, so a host name "SERVER01"
                            // matches a site named "server01".
                            if (!string.IsNullOrEmpty(m_localHostName) && string.Compare(m_localHostName, siteInfo.Name, true) == 0)
                            {
                                m_logger.SystemLogger.Info("Getting VM info for local site: " + m_localHostName);
                                reportStatusElement = GetVmResourcesFromLocalSite(siteInfo);
                            }
                            else
                            {
                                // A skipped site leaves reportStatusElement null, so no element is
                                // added, but the site still counts toward progress below.
                                string localHostName = m_localHostName ?? "<null>";
                                m_logger.SystemLogger.Warn("Site " + siteInfo.Name + " has no VMID defined and local host name " + localHostName + " does not match site name ... skipping.");
                            }

                        }
                        // Called for every site, skipped or not, so CurrentProgress reaches
                        // TotalProgress only after every site has been visited.
                        bool jobCancelled = UpdateRunningJobProgress(jobId, siteInfo, false, reportStatusElement);
                        if (jobCancelled)
                        {
                            m_logger.SystemLogger.Warn("GetSiteVmResourcesThread: Job (" + jobId + ") manually cancelled by the user.");
                            break;
                        }
                    }
                }
                else
                {
                    m_logger.SystemLogger.Warn("GetSiteVmResourcesThread: site list is null or empty for job ID: " + jobId);
                }
            }
            catch (Exception ex)
            {
                m_logger.SystemLogger.Error("Cannot GetSiteVmResources.", ex);
            }

            return null;
        }

        /// <summary>
        /// Records one site's result under the lock and returns whether the job is cancelled. For a
        /// known id, the stored state replaces the jobCancelled argument. For a null, empty or
        /// unknown id, nothing changes and the argument is returned as passed.
        /// </summary>
        private bool UpdateRunningJobProgress(string jobId, SiteInfoDTO siteInfo, bool jobCancelled, ReportJobStatusElement reportStatusElement)
        {
            if (!string.IsNullOrEmpty(jobId))
            {
                lock (m_reportRunningJobs)
                {
                    if (m_reportRunningJobs.ContainsKey(jobId)) // validate jobId
                    {
                        ReportJobStatus reportStatus = m_reportRunningJobs[jobId];

                        // check for job cancellation
                        jobCancelled = reportStatus.State == JobState.JobCancelled;

                        // The element list is created the first time a result is recorded.
                        if (reportStatus.JobStatusElementList == null)
                        {
                            reportStatus.JobStatusElementList = new ArrayList();
                        }
                        if (reportStatusElement != null)
                        {
                            reportStatus.JobStatusElementList.Add(reportStatusElement);
                        }
                        reportStatus.CurrentProgress += 1;
                        // The state is recomputed after each site. With TotalProgress 12, updates
                        // 1 to 11 leave the job at JobExecuting and update 12 sets JobCompleted. A
                        // job already marked cancelled stays JobCancelled.
                        reportStatus.State = jobCancelled ? JobState.JobCancelled : (reportStatus.CurrentProgress < reportStatus.TotalProgress ? JobState.JobExecuting : JobState.JobCompleted);

                        if (siteInfo != null && m_logger.IsInfoEnabled)
                        {
                            string progressMsg = "GetSiteVmResourcesThread: Updating Progress counters for site " + siteInfo.Name + ", VMID = " + siteInfo.VMSiteId;
                            progressMsg += ", CurrentProgress = " + reportStatus.CurrentProgress + ", TotalProgress = " + reportStatus.TotalProgress + ", State = " + reportStatus.State;
                            m_logger.SystemLogger.Info(progressMsg);
                        }
                    }
                    else
                    {
                        m_logger.SystemLogger.Error("GetSiteVmResourcesThread: unknown job ID detected: " + jobId);
                    }
                }
            }
            return jobCancelled;
        }

        /// <summary>
        /// Runs one command against a remote site using two WCF calls on one client: TokenLogin
        /// under an application-id header, then the command and Logout under session and
        /// application-id headers. It always returns an element that carries the site info, an
        /// error code and the fetched bag; the bag stays null when the fetch fails.
        /// </summary>
        private ReportJobStatusElement ExecuteWebServiceCommand(SiteInfoDTO siteInfo, List<SiteEndPointDTO> endpointDtos, int userEntityId, HealthCheckWebServiceCommand webServiceCommand)
        {
            PropertyBag vmResources = null;
            HealthCheckReportError error = HealthCheckReportError.NoError;
            ReportInformation reportInfo = null;

            try
            {
                if (m_logger.IsInfoEnabled)
                {
                    string endMsg = "ExecuteWebServiceCommand for site " + siteInfo.Name + ", VMID = " + siteInfo.VMSiteId;
                    m_logger.SystemLogger.Info(endMsg);
                }
                // Built before any remote work, so the element returned after a later failure
                // still identifies the site.
                reportInfo = new ReportInformation(siteInfo.SiteGuid.ToString(), siteInfo.Name, siteInfo.VMSiteId);

                // Select runs lazily and is enumerated twice, once by the logging loop and once by
                // ToList. A null endpointDtos throws ArgumentNullException here, which the last
                // catch maps to Unknown.
                var endpoints = endpointDtos.Select(s => new ThinWebServiceHelper.SiteEndpoint { Host = s.Host, Port = s.Port, Rank = (int)s.Rank });
                if (m_logger.IsInfoEnabled)
                {
                    string msg = "ExecuteWebServiceCommand for site " + siteInfo.Name + ", VMID = " + siteInfo.VMSiteId;
                    if (endpoints != null)
                    {
                        foreach (ThinWebServiceHelper.SiteEndpoint endpoint in endpoints)
                        {
                            msg += "; siteEndPoint Host = " + endpoint.Host + ", Port = " + endpoint.Port + ", Rank = " + endpoint.Rank;
                        }
                    }
                    m_logger.SystemLogger.Info(msg);
                }
                // VMSiteId.Value is safe here only because the caller checks HasValue first. The
                // using block disposes the client once the data call and the logout are done.
                using (var client = ThinWebServiceHelper.GetWebServiceClient(siteInfo.VMSiteId.Value, endpoints.ToList()))
                {
                    string sessionID = null;
                    // first operation - login!
                    using (OperationContextScope ooperationContext = new OperationContextScope(client.InnerChannel))
                    {
                        MessageHeader applicationHeader = MessageHeader.CreateHeader(cApplicationIdName, cSessionKeyNameSpace, ACLPrivilegeTypes.Applications.NextivaApplications.Internal.ToString());
                        OperationContext.Current.OutgoingMessageHeaders.Add(applicationHeader);

                        try
                        {
                            // The token is built from the requesting user's id, so the remote
                            // login runs as that user.
                            byte[] tokenData = Utilities.CreateAuthenticationToken(userEntityId);
                            var loginResult = client.TokenLogin(tokenData);
                            sessionID = loginResult.SessionID;
                            m_logger.SystemLogger.Info("ExecuteWebServiceCommand logged in site " + siteInfo.Name + ", User = " + userEntityId);
                        }
                        catch (Exception ex)
                        {
                            // Any error set here is replaced below, because a failed login leaves
                            // sessionID empty.
                            error = ProcessWebServiceException(ex, HealthCheckWebServiceCommand.DoLogin);
                        }
                    }
                    if (string.IsNullOrEmpty(sessionID))
                    {
                        // Replaces any earlier code: for example, a login timeout first maps to
                        // Timeout and ends up reported as CannotLogin.
                        error = HealthCheckReportError.CannotLogin;
                    }
                    else
                    {
                        try
                        {
                            // second operation - get data
                            using (OperationContextScope oooperationContext = new OperationContextScope(client.InnerChannel))
                            {
                                try
                                {
                                    MessageHeader sessionHeader = MessageHeader.CreateHeader(cSessionKeyName, cSessionKeyNameSpace, sessionID);
                                    MessageHeader applicationHeader = MessageHeader.CreateHeader(cApplicationIdName, cSessionKeyNameSpace, ACLPrivilegeTypes.Applications.NextivaApplications.Internal);

                                    OperationContext.Current.OutgoingMessageHeaders.Add(sessionHeader);
                                    OperationContext.Current.OutgoingMessageHeaders.Add(applicationHeader);

                                    if (webServiceCommand == HealthCheckWebServiceCommand.GetVmResources)
                                    {
                                        m_logger.SystemLogger.Info("ExecuteWebServiceCommand BEGIN getting VM Resources from site " + siteInfo.Name);
                                        // Makes two remote calls, one for cameras and one for
                                        // monitors; any exception from them goes to the catch just
                                        // below.
                                        vmResources = GetVmResourcesFromSite(client);
                                        m_logger.SystemLogger.Info("ExecuteWebServiceCommand END getting VM Resources from site " + siteInfo.Name);
                                    }
                                    else
                                    {
                                        m_logger.SystemLogger.Warn("ExecuteWebServiceCommand ... unknown command: " + webServiceCommand.ToString());
                                        error = HealthCheckReportError.UnknownCommand;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    error = ProcessWebServiceException(ex, webServiceCommand);
                                }
                                finally
                                {
                                    // Logout runs inside the same scope, so it carries the session
                                    // header. If Logout throws, the outer catch replaces the error
                                    // code, and any vmResources already fetched is still returned.
                                    client.Logout();
                                }
                            }
                        }
                        catch (Exception operationEx)
                        {
                            error = ProcessWebServiceException(operationEx, webServiceCommand);
                        }
                    }                    
                }
            }
            catch (WebServiceException wsEx)
            {
                // WebServiceException is handled separately and maps directly to WebServiceError
                // instead of going through ProcessWebServiceException.
                error = HealthCheckReportError.WebServiceError;
                m_logger.SystemLogger.Error("Failed to ExecuteWebServiceCommand.", wsEx);
            }
            catch (Exception ex)
            {
                error = ProcessWebServiceException(ex, webServiceCommand);
            }

            // assemble a ReportStatusElement.
            return new ReportJobStatusElement(reportInfo, error, vmResources); 
        }

        /// <summary>
        /// Builds the same Cameras and Monitors bag shape as GetVmResourcesFromSite, using the
        /// local virtual matrix service for ids and the database for names. The error code returned
        /// is always NoError; failures are only logged and show up as missing or empty sub-bags.
        /// reportInfo stays null if building it throws.
        /// </summary>
        private ReportJobStatusElement GetVmResourcesFromLocalSite(SiteInfoDTO siteInfo)
        {
            PropertyBag vmResourcesBag = new PropertyBag();
            HealthCheckReportError error = HealthCheckReportError.NoError;
            ReportInformation reportInfo = null;
            try
            {
                // first create a ReportInformation object.
                reportInfo = new ReportInformation(siteInfo.SiteGuid.ToString(), siteInfo.Name, siteInfo.VMSiteId);

                // get handle to VM service on local site
                var vmService = Syravex.VideoSolutions.ServiceFactory.GetService(typeof(IVirtualMatrix), "VirtualMatrix") as IVirtualMatrix;
                // If the service cannot be found, only a warning is logged and an empty bag is
                // returned.
                if (vmService != null)
                {
                    // then create a sub-PropertyBag with Cameras and Monitors as child bags.
                    var bag = vmService.GetProperties(null);
                    // A value under this key that is not a PropertyBag throws
                    // InvalidCastException, which the outer catch logs.
                    var vmBag = (PropertyBag)bag[PropertyBagConstants.VirtualMatrixConfiguration];
                    if (vmBag != null)
                    {
                        var camerasInfoBag = vmBag["VideoSourcesBag"] as PropertyBag;
                        if (camerasInfoBag != null)
                        {
                            // Keys in this bag are the internal camera id as a string; the
                            // assignable id is stored inside as "VmID".
                            var camerasBag = new PropertyBag(); // <VMID, (VMID, Name, SiteGUID)>

                            // get a list of all cameras from DB along with camera names.
                            var dmAV = new AudioVideo(m_utilities.GetAuthenticationToken());
                            CameraListDS dsCameras = dmAV.GetCameraList();
                            // A null camera list still adds an empty Cameras bag below.
                            if (dsCameras != null)
                            {
                                // iterate thru the *Cameras* property bag obtained from VMD.
                                var itCamerasInfoBag = camerasInfoBag.GetEnumerator();
                                while (itCamerasInfoBag.MoveNext())
                                {
                                    var camerasInfo = (PropertyBag)itCamerasInfoBag.Value;
                                    int camInternal = (int)camerasInfo["VideoSourceInternal"];
                                    // A typed-dataset primary-key lookup that returns null when no
                                    // row matches, so cameras not found in the database are left
                                    // out.
                                    var dsCameraRow = dsCameras.CameraList.FindByCamId(camInternal);
                                    if (dsCameraRow != null)
                                    {
                                        string camName = dsCameraRow.CamDesc;
                                        int camIdAssignable = (int)camerasInfo["VideoSourceAssignable"];
                                        // Only assignable ids above -1 are kept.
                                        if (camIdAssignable > -1)
                                        {
                                            // store the VM_ID, Name and SiteGUID
                                            var cameraChildBag = new PropertyBag();
                                            cameraChildBag.Add("VmID", camIdAssignable);
                                            cameraChildBag.Add("Name", camName);
                                            cameraChildBag.Add("SiteGUID", siteInfo.SiteGuid.ToString());

                                            camerasBag.Add(camInternal.ToString(), cameraChildBag);
                                        }
                                    }
                                }
                            }

                            // store all Cameras in vmResourcesBag as a sub-PropertyBag (<VMID, (VMID, Name, SiteGUID)>).
                            vmResourcesBag.Add("Cameras", camerasBag);
                        }

                        var monitorsInfoBag = vmBag["MonitorsBag"] as PropertyBag;
                        if (monitorsInfoBag != null)
                        {
                            var monitorsBag = new PropertyBag(); // <VMID, (VMID, Name, SiteGUID)>
                            // get a list of all monitors from DB along with monitor names.
                            var dmMonitors = new MonitorsDM(m_utilities.GetAuthenticationToken());
                            List<MonitorsDTO> monitorsList = dmMonitors.GetAllMonitorsList();
                            // A null or empty monitor list skips the loop, but an empty Monitors
                            // bag is still added below.
                            if (monitorsList != null && monitorsList.Count > 0)
                            {
                                var monMap = new Dictionary<int, MonitorsDTO>(monitorsList.Count);
                                foreach (var mon in monitorsList)
                                {
                                    // Uses the indexer, so if two monitors share a UniqueID the
                                    // later one wins.
                                    monMap[mon.UniqueID] = mon;
                                }

                                // iterate thru the *Monitors* property bag obtained from VMD.
                                var itMonitorsInfoBag = monitorsInfoBag.GetEnumerator();
                                while (itMonitorsInfoBag.MoveNext())
                                {
                                    var monitorsInfo = (PropertyBag)itMonitorsInfoBag.Value;

                                        // Assignable ids of -1 or below are filtered out before
                                        // the internal id is read.
                                        int monIdAssignable = (int)monitorsInfo["MonitorAssignable"]; // VM_ID
                                        if (monIdAssignable > -1)
                                        {
                                            int monInternal = (int)monitorsInfo["MonitorInternal"]; // Mon_ID
                                            // Monitors with no database entry are left out.
                                            if (monMap.ContainsKey(monInternal))
                                            {
                                                var dsMonUniqueId = monMap[monInternal];
                                                // store the VM_ID, Name and SiteGUID
                                                var monitorChildBag = new PropertyBag();
                                                monitorChildBag.Add("VmID", monIdAssignable);
                                                monitorChildBag.Add("Name", dsMonUniqueId.Name);
                                                monitorChildBag.Add("SiteGUID", siteInfo.SiteGuid.ToString());

                                                monitorsBag.Add(monInternal.ToString(), monitorChildBag);
                                            }
                                        }
                                }
                            }

                            // store all Monitors in vmResourcesBag as a sub-PropertyBag (<VMID, (VMID, Name, SiteGUID)>).
                            vmResourcesBag.Add("Monitors", monitorsBag);
                        }
                    }
                }
                else
                {
                    m_logger.SystemLogger.Warn("GetVmResourcesFromLocalSite: cannot get a handle on the VM service.");
                }
            }
            catch (Exception ex)
            {
                m_logger.SystemLogger.Error("GetVmResourcesFromLocalSite: Failed to get local site VM info.", ex);
            }
            // assemble a ReportStatusElement.
            return new ReportJobStatusElement(reportInfo, error, vmResourcesBag); 
        }

        /// <summary>
        /// Fetches all cameras and all monitors from the remote site in two calls and builds bags
        /// keyed by each item's ResourceID. The Cameras or Monitors entry is left out when none
        /// come back. Exceptions are not caught here; ExecuteWebServiceCommand maps them to error
        /// codes.
        /// </summary>
        private PropertyBag GetVmResourcesFromSite(ServiceClient client)
        {
            var propertyBag = new PropertyBag();

            var cameras = new List<CameraInfo>();
            // If the call returns null, AddRange throws ArgumentNullException, which reaches the
            // caller's catch.
            cameras.AddRange(client.GetCameraInfo(null));
            if (cameras.Count > 0)
            {
                // <VMID, (VMID, Name, SiteGUID)>
                var camerasBag = new PropertyBag();
                foreach (var camera in cameras)
                {
                    // store the VM_ID, Name and SiteGUID
                    var cameraBag = new PropertyBag();
                    // The camera number becomes "VmID", matching the child-bag layout of
                    // GetVmResourcesFromLocalSite.
                    cameraBag.Add("VmID", camera.IntelliStreamCameraNumber);
                    cameraBag.Add("Name", camera.Name);
                    cameraBag.Add("SiteGUID", camera.SiteResourceID);

                    camerasBag.Add(camera.ResourceID, cameraBag);
                }
                // store all Cameras in vmResourcesBag as a sub-PropertyBag (<VMID, (VMID, Name, SiteGUID)>).
                propertyBag.Add("Cameras", camerasBag);
            }
            else
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.SystemLogger.Info("GetVmResourcesFromSite: no cameras found.");
                }
            }
            var monitors = new List<MonitorInfo>();
            monitors.AddRange(client.GetMonitorInfo(null));
            if (monitors.Count > 0)
            {
                // <VMID, (VMID, Name, SiteGUID)>
                var monitorsBag = new PropertyBag();
                foreach (var monitor in monitors)
                {
                    // store the VM_ID, Name and SiteGUID
                    var monitorBag = new PropertyBag();
                    // The monitor number becomes "VmID", matching the child-bag layout of
                    // GetVmResourcesFromLocalSite.
                    monitorBag.Add("VmID", monitor.IntelliStreamMonitorNumber);
                    monitorBag.Add("Name", monitor.Name);
                    monitorBag.Add("SiteGUID", monitor.SiteResourceID);

                    monitorsBag.Add(monitor.ResourceID, monitorBag);
                }
                // store all Monitors in vmResourcesBag as a sub-PropertyBag (<VMID, (VMID, Name, SiteGUID)>).
                propertyBag.Add("Monitors", monitorsBag);
            }
            else
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.SystemLogger.Info("GetVmResourcesFromSite: no monitors found.");
                }
            }
            return propertyBag;
        }

        /// <summary>
        /// Maps an exception to a report error code and logs it with the command name.
        /// TimeoutException is checked first and maps to Timeout. Any CommunicationException,
        /// including FaultException, which derives from it, maps to CommunicationError. Everything
        /// else maps to Unknown.
        /// </summary>
        private static HealthCheckReportError ProcessWebServiceException(Exception ex, HealthCheckWebServiceCommand command)
        {
            HealthCheckReportError error;
            if (ex is TimeoutException)
            {
                // likely that the service did not respond on time! ... treat as service (which was not found) instead of operation exceptions.
                var timeoutEx = (TimeoutException)ex;
                m_logger.SystemLogger.Error(command.ToString() + ": The service operation timed out. " + timeoutEx.Message);
                error = HealthCheckReportError.Timeout;
            }
            else if (ex is CommunicationException)
            {
                // likely that this is a service fault exception ... or NextivaWS service faulted (ab)normally ... treat as service (which was not found).
                m_logger.SystemLogger.Error(command.ToString() + ": Communication Exception. " + ex.Message);
                error = HealthCheckReportError.CommunicationError;
            }
            else
            {
                // spell out the unknown errors ...
                m_logger.SystemLogger.Error(command.ToString() + ": Unknown error. " + ex.Message);
                error = HealthCheckReportError.Unknown;
            }
            return error;
        }
        #endregion
    }
}
