namespace Syravex.VideoSolutions.Threading
{
	using System;

	/// <summary>
	/// Represents the command sequencer stats interface.
	/// </summary>
	public interface ICommandSequencerStats
	{
		/// <summary>
		/// Gets the name.
		/// </summary>
		string Name { get; }

		/// <summary>
		/// Gets the unique id (useful in case of multiple AppDomain, to understand
		/// who is printing the info when looking at the logs).
		/// </summary>
		string UniqueId { get; }

		/// <summary>
		/// Gets the count.
		/// </summary>
		int Count { get; }

		/// <summary>
		/// Gets the total command count.
		/// </summary>
		long TotalCount { get; }

		/// <summary>
		/// Gets the total replaced command count.
		/// </summary>
		long TotalReplaced { get; }

		/// <summary>
		/// Gets the total cancelled command count.
		/// </summary>
		long TotalCancelled { get; }

		/// <summary>
		/// Gets the total deleted command count.
		/// </summary>
		long TotalDeleted { get; }
	}

	/// <summary>
	/// Represents the command sequencer interface.
	/// </summary>
	/// <typeparam name="TCommandType">The type of the command type.</typeparam>
	public interface ICommandSequencer<TCommandType> : IDisposable, ICommandSequencerStats
	{
		/// <summary>
		/// Adds the specified command.
		/// </summary>
		/// <param name="command">The command.</param>
		void Add(TCommandType command);

		/// <summary>
		/// Adds or replace an existing command.
		/// </summary>
		/// <param name="command">The command.</param>
		void AddOrReplace(TCommandType command);

		/// <summary>
		/// Cancels the specified command.
		/// </summary>
		/// <param name="command">The command.</param>
		bool Cancel(TCommandType command);

		/// <summary>
		/// Clears this instance.
		/// </summary>
		void Clear();

		/// <summary>
		/// Waits for being idle, for a given amout of time.
		/// </summary>
		/// <param name="timeout">The timeout.</param>
		bool WaitForIdle(TimeSpan timeout);

		/// <summary>
		/// Determines whether the command is already in queue.
		/// </summary>
		/// <param name="command">The command.</param>
		/// <returns>
		///     <c>true</c> if [is already in queue] [the specified command]; otherwise, <c>false</c>.
		/// </returns>
		bool IsAlreadyInQueue(TCommandType command);
	}
}
