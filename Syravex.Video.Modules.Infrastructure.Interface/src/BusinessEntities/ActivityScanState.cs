namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
	/// <summary>
	/// Represents the state of an activity scan.
	/// </summary>
	public enum ActivityScanState
	{
		/// <summary>
		/// The scan is finished, results might be not empty.
		/// </summary>
		Finished,
		/// <summary>
		/// the scan was aborted by the user.
		/// </summary>
		Canceled,
		/// <summary>
		/// The scan failed, results are empty.
		/// </summary>
		Failed,
		/// <summary>
		/// The scan is still running
		/// </summary>
		Transfering,
		/// <summary>
		/// The scan finished, but no clips were found 
		/// </summary>
		NoClipsFound,
	}
}
