/*
 * Declares FindMedia, searching by camera id, start time, duration and LocalMediaType.
 */
using System;

namespace Syravex.VideoSolutions.Enterprise.Services.Common
{
	public interface IMediaDirectory
	{
        IMediaObjectCollection FindMedia( int cameraId, DateTime start, TimeSpan duration, LocalMediaType type );
	}
}
