/*
 * Gives each event source a fixed number, from SDK at 0 up to Manual at 5.
 */
using Syravex.VideoSolutions.Messaging;

namespace Syravex.VideoSolutions.Services.Common
{
	public enum EventPriority {SDK=0, Motion=1, SystemFlag=2, EventManager=3, Normal=4, Manual=5};
}
