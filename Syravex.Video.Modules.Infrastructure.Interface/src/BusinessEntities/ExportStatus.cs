namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
	/// <summary>
	/// Export queue item status
	/// </summary>
	public enum ExportStatus
	{
		/// <summary>
		/// Export is not running
		/// </summary>
		NotStarted,

		/// <summary>
		/// Export is in progress
		/// </summary>
		InProgress,

		/// <summary>
		/// Exporte successfull, no additional files are to be added
		/// </summary>
		ExportSuccessfull,

		/// <summary>
		/// Export successfull, additional files are to be
		/// </summary>
		ExportSuccessfull_AddFiles,

		/// <summary>
		/// Export failed
		/// </summary>
		ExportNotSuccessfull,
	}
}
