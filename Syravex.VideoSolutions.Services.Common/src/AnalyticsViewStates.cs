/*
 * Numbered states for an analytics view; Unknown is zero, the default value of the enum.
 */
namespace Syravex.VideoSolutions.Services.Common
{
	public enum AnalyticsViewStates
	{
		Unknown = 0,
	    Disabled = 1,
		KnownView = 2,
		UnknownView = 3,
		BadSignal = 4,
		SearchingForView = 5,
		LostCommunication = 6
	};
}
