namespace Syravex.VideoSolutions.Services.Common.Diagnostics.Logging
{
	/// <summary>
	/// Values are explicit, so new categories must take new numbers and existing ones must keep
	/// theirs.
	/// </summary>
	public enum LogCategory {
		General = 0,

		Performance = 1,

		ControlCenterEditor = 2,

		Maps = 3,

		Database = 4,

		SystemInformation = 5,

		GlobalSettings = 6,

		SystemComponents = 7,

		HealthCheck = 8,

		Intelliview = 9,

		Proxy = 10,

		Messaging = 11,

	}
}
