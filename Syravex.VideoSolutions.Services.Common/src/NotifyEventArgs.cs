using System;
using System.Collections;

namespace Syravex.VideoSolutions.Services.Common
{
	/// <summary>
	/// One notification as the filters of a subscription see it.
	/// </summary>
	public class NotifyEventArgs : EventArgs
	{
		/// <summary>
		/// Creates the arguments of one notification.
		/// </summary>
		public NotifyEventArgs(string sender, DateTime timestamp, string topicPath, IDictionary args)
		{
			Sender = sender;
			Timestamp = timestamp;
			TopicPath = topicPath;
			Args = args;
		}

		/// <summary>The provider that published the notification.</summary>
		public string Sender { get; private set; }

		/// <summary>When the notification was published (UTC).</summary>
		public DateTime Timestamp { get; private set; }

		/// <summary>The path of the topic published on.</summary>
		public string TopicPath { get; private set; }

		/// <summary>The arguments, keyed by topic parameter name.</summary>
		public IDictionary Args { get; private set; }
	}
}
