namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
	/// <summary>
	/// These values follow the Windows drive type codes, from 0 to 6. Keep the numbers unchanged if
	/// the values are cast from that source.
	/// </summary>
	public enum DriveTypes
	{
		Drive_Unknown   = 0,	 // The drive type cannot be determined.
		Drive_No_Root_Dir = 1,	 // The root directory does not exist.
		Drive_Removable = 2,	 // The drive can be removed from the drive.
		Drive_Fixed     = 3,	 // The disk cannot be removed from the drive.
		Drive_Remote    = 4,	 //  The drive is a remote (network) drive.
		Drive_CDrom     = 5,	 //  The drive is a CD-ROM drive.
		Drive_Ramdisk   = 6,	 //  The drive is a RAM disk.,
		CD = Drive_CDrom,
		FixedDrive = Drive_Fixed,
		Removable = Drive_Removable,
	}
}
