namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
	/// <summary>
	/// Kind of content in a tile. None is last, not zero.
	/// </summary>
	public enum ContentType
	{
		Live,
		Recorded,
		Designation,
		Site,
		Tour,
		File,
		Alarm,
		Map,
		Bookmark,
		ScheduleRestore,
		POSEntity,
        Tracking,
        None	
	}
}
