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

		/// <summary>The name the control center uses for <see cref="Messaging"/> (communications).</summary>
		Comm = Messaging,

		/// <summary>The name the control center uses for <see cref="General"/>.</summary>
		Other = General,

		/// <summary>The name the control center uses for <see cref="Performance"/> (performance diagnostics).</summary>
		PerfDiag = Performance,

	}
}
