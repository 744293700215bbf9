/*
 * Outcomes of setting the system video standard; Failed is zero, the default.
 */
namespace Syravex.VideoSolutions.Business.Services.Common
{
    public enum SetSystemVideoStandardResults
    {
        Failed = 0,
        Success = 1,
        OfflineDevices = 2,
        /// <summary>
        /// An alias, so it equals Success (1).
        /// </summary>
        ServiceSucceeded = Success,
    }
}
