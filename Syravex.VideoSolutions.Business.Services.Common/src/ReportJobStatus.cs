using System;
using System.Collections;
using Syravex.VideoSolutions.Collections;

namespace Syravex.VideoSolutions.Business.Services.Common
{
    /// <summary>
    /// The status of a health check report job, with the report kind and who asked for it.
    /// </summary>
    [Serializable]
    public class ReportJobStatus : JobStatus
    {
        /// <summary>
        /// Creates the status of a report job.
        /// </summary>
        public ReportJobStatus(string id, ArrayList jobStatusElementList, int currentProgress, int totalProgress,
            HealthCheckReportType reportType, string hostname, int userEntityId)
            : base(id, jobStatusElementList, currentProgress, totalProgress)
        {
            ReportType = reportType;
            Hostname = hostname;
            UserEntityId = userEntityId;
        }

        /// <summary>
        /// Copies <paramref name="source"/>; the copy has its own list of result elements.
        /// </summary>
        public ReportJobStatus(ReportJobStatus source)
            : this(source.Id, source.JobStatusElementList == null ? null : new ArrayList(source.JobStatusElementList),
                   source.CurrentProgress, source.TotalProgress, source.ReportType, source.Hostname, source.UserEntityId)
        {
            State = source.State;
        }

        /// <summary>The kind of report.</summary>
        public HealthCheckReportType ReportType { get; private set; }

        /// <summary>The host the report was asked from.</summary>
        public string Hostname { get; private set; }

        /// <summary>The user the report is made for.</summary>
        public int UserEntityId { get; private set; }
    }

    /// <summary>
    /// The site a report element was gathered from.
    /// </summary>
    [Serializable]
    public class ReportInformation
    {
        /// <summary>
        /// Names the site.
        /// </summary>
        public ReportInformation(string siteGuid, string siteName, int? vmSiteId)
        {
            SiteGuid = siteGuid;
            SiteName = siteName;
            VmSiteId = vmSiteId;
        }

        /// <summary>The site's unique id.</summary>
        public string SiteGuid { get; private set; }

        /// <summary>The site's name.</summary>
        public string SiteName { get; private set; }

        /// <summary>The site's virtual matrix id, if it has one.</summary>
        public int? VmSiteId { get; private set; }
    }

    /// <summary>
    /// What a report job gathered from one site: the site, the error met and the resources read.
    /// </summary>
    [Serializable]
    public class ReportJobStatusElement
    {
        /// <summary>
        /// Holds the result of one site.
        /// </summary>
        public ReportJobStatusElement(ReportInformation reportInformation, HealthCheckReportError error, PropertyBag vmResources)
        {
            ReportInformation = reportInformation;
            Error = error;
            VmResources = vmResources;
        }

        /// <summary>The site the element was gathered from.</summary>
        public ReportInformation ReportInformation { get; private set; }

        /// <summary>The error met while gathering; NoError on success.</summary>
        public HealthCheckReportError Error { get; private set; }

        /// <summary>The "Cameras" and "Monitors" bags read from the site.</summary>
        public PropertyBag VmResources { get; private set; }
    }
}
