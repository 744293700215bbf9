using System.Collections;

namespace Syravex.VideoSolutions.Enterprise.Services.Common
{
    /// <summary>
    /// Interface that encapsulates an Association Security Manager Scan Report.
    /// </summary>
    public interface IAsmScanReport
    {
        /// <summary>
        /// Returns how many ASM classes were processed when building this report.
        /// </summary>
        int ClassCount { get; }

        /// <summary>
        /// Returns how many ASM matches were found in the Media and associated Mobile ASM class.
        /// </summary>
        int MatchCount { get; }

        /// <summary>
        /// Returns an ArrayList of GroomingCameraGroup objects, each representing a group of cameras that require grooming.
        /// </summary>
        ArrayList MatchList { get; }
    }
}
