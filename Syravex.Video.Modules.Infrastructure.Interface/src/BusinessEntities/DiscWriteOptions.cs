/*
 * Bit flags for disc writing; ServerSide and BackupOnly combine to 3.
 */
using System;

namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
	[Flags]
	public enum DiscWriteOptions
	{
		None = 0,
		ServerSide = 1,
		BackupOnly = 2,
	}
}
