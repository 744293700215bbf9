using System;

namespace Syravex.VideoSolutions.Services.Common
{
	/// <summary>
	/// Raised by the process manager when it has started a process.
	/// </summary>
	public class ProcessStartedEventArgs : EventArgs
	{
	}
}
