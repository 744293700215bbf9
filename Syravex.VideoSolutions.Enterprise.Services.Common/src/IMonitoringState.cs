/*
 * Reports a monitoring state, optionally with a free-text note, to an implementer.
 */
using Syravex.VideoSolutions.Services.Common;

namespace Syravex.VideoSolutions.Enterprise.Services.Common
{
    public interface IMonitoringState
    {
        void ReportStatus(MonitoringState state);
        void ReportStatus(MonitoringState state, string additionalInformation);
    }
}
