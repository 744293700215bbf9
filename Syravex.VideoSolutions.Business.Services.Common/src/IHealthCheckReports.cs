/*
 * Starts report jobs from a Hashtable of report info, lists job statuses for a hostname, and
 * removes jobs by string id.
 */
using System.Collections;
using System.Collections.Generic;

namespace Syravex.VideoSolutions.Business.Services.Common
{
    public interface IHealthCheckReports
    {
        ReportJobStatus InitiateServerJobForReport(Hashtable reportsInfoTable);
        List<ReportJobStatus> GetReportsJobStatus(string hostname);
        bool RemoveReportJob(string jobId);
    }
}
