/*
 * Flags choosing subscription fields. All (7) combines Sender, Topic and Arguments.
 */
namespace Syravex.VideoSolutions.Services.Common
{
	[System.FlagsAttribute()]
	public enum SubscriptionParameters
	{
		None = 0,

		Sender = 1,

		Topic = 2,

		Arguments = 4,

		All = 7,
	}
}
