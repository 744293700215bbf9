/*
 * Modes the application can be in, with None as the zero default.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
	public enum ApplicationMode
	{
		None,
		Live,
		Recorded,
		/// <summary>
		/// Review has the same value as Recorded, so a switch cannot list both as separate cases.
		/// </summary>
		Review = Recorded,
		Alarm,
		InvestigationManagement,
		POS,
		Designation,
		Tracking,
		FaceFinder,
        ExportedMedia,
        Browser,
        // The investigation module's names for its mode.
        Investigation = InvestigationManagement,
        INVESTIGATION = InvestigationManagement,
        InvestigationManagment = InvestigationManagement,
        Find = InvestigationManagement
	}
}
