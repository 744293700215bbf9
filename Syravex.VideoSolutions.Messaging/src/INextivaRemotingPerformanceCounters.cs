/*
 * Declares the remoting counters as read-only PerformanceCounter properties, with attributes
 * giving each one's name, counter type and help text. Incoming and outgoing calls each get a
 * total, a per-second rate and a bytes-per-call average. Every average counter is paired with a
 * Base counter, and both must be updated together for the average to read correctly.
 */
using System;
using System.Diagnostics;
using Syravex.VideoSolutions.Diagnostics.Performance;

namespace Syravex.VideoSolutions.Messaging
{
	[NextivaPerformanceInterface("Remoting")]
	public interface INextivaRemotingPerformanceCounters : IDisposable
	{
		[PerformanceCounterInfo(Help = "Total number of incoming remoting calls.")]
		PerformanceCounter IncomingCalls { get; }

		[PerformanceCounterInfo(Help = "Total number of outgoing remoting calls.")]
		PerformanceCounter OutgoingCalls { get; }

		/// <summary>
		/// RateOfCountsPerSecond32 shows the change in raw count between two samples divided by the
		/// seconds elapsed, so callers just increment it once per call.
		/// </summary>
		[PerformanceCounterInfo("Incoming Calls/sec", CounterType = PerformanceCounterType.RateOfCountsPerSecond32,
			Help = "This counter displays the number of incoming remote procedure calls per second.")]
		PerformanceCounter IncomingCallsPerSec { get; }

		[PerformanceCounterInfo("Outgoing Calls/sec", CounterType = PerformanceCounterType.RateOfCountsPerSecond32,
			Help = "This counter displays the number of outgoing remote procedure calls per second.")]
		PerformanceCounter OutgoingCallsPerSec { get; }

		/// <summary>
		/// AverageCount64 shows the change in this counter divided by the change in its Base
		/// counter; for three calls of 300, 500 and 400 bytes, this gains 1200, the base gains 3,
		/// and the counter reads 400.
		/// </summary>
		[PerformanceCounterInfo("Incoming Calls Avg Bytes Transfered per call", CounterType = PerformanceCounterType.AverageCount64,
			Help = "This counter displays the average number of bytes transfered for each incoming remote procedure call. " +
			       "AllowStatisticsDataInRemotingHeaders must be set to \"true\" in app settings on both ends for this counter to show data.")]
		PerformanceCounter IncomingAvgBytesTransferedPerCall { get; }

		/// <summary>
		/// Denominator for the average above: add one per call, in step with each byte amount added
		/// there.
		/// </summary>
		[PerformanceCounterInfo("Incoming Calls Avg Bytes Transfered per call Base", CounterType = PerformanceCounterType.AverageBase)]
		PerformanceCounter IncomingAvgBytesTransferedPerCallBase { get; }

		[PerformanceCounterInfo("Outgoing Calls Avg Bytes Transfered per call", CounterType = PerformanceCounterType.AverageCount64,
			Help = "This counter displays the average number of bytes transfered for each outgoing remote procedure call. " +
			       "AllowStatisticsDataInRemotingHeaders must be set to \"true\" in app settings on both ends for this counter to show data.")]
		PerformanceCounter OutgoingAvgBytesTransferedPerCall { get; }

		[PerformanceCounterInfo("Outgoing Calls Avg Bytes Transfered per call Base", CounterType = PerformanceCounterType.AverageBase)]
		PerformanceCounter OutgoingAvgBytesTransferedPerCallBase { get; }

		/// <summary>
		/// AverageTimer32 divides the ticks added here by the change in its base, then converts to
		/// seconds with the counter frequency, so added values must be in ticks.
		/// </summary>
		[PerformanceCounterInfo("Outgoing Average Server Processing Time", CounterType = PerformanceCounterType.AverageTimer32,
			Help = "Average server processing time of a single remoting call. " +
			       "AllowStatisticsDataInRemotingHeaders must be set to \"true\" in app settings on server end for this counter to show data.")]
		PerformanceCounter OutgoingAverageServerProcessingTime { get; }

		[PerformanceCounterInfo("Outgoing Average Server Processing Time Base", CounterType = PerformanceCounterType.AverageBase)]
		PerformanceCounter OutgoingAverageServerProcessingTimeBase { get; }

		[PerformanceCounterInfo("Outgoing Average Latency Time", CounterType = PerformanceCounterType.AverageTimer32,
			Help = "Average duration of a single remoting call excluding the server processing time. " +
			       "AllowStatisticsDataInRemotingHeaders must be set to \"true\" in app settings on server end for this counter to show data.")]
		PerformanceCounter OutgoingAverageLatencyTime { get; }

		[PerformanceCounterInfo("Outgoing Average Latency Time Base", CounterType = PerformanceCounterType.AverageBase)]
		PerformanceCounter OutgoingAverageLatencyTimeBase { get; }
	}
}
