using System;

namespace Syravex.VideoSolutions.Services.Common
{
	/// <summary>
	/// Describes the topic a method of an event interface publishes on. A method without a
	/// <see cref="Path"/> publishes on the path made from its interface and its name.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method, Inherited = false)]
	public sealed class TopicAttribute : Attribute
	{
		private bool m_workflowEnabled = true;

		/// <summary>
		/// The topic path, e.g. "/Syravex/Vms/EventManager/OnScenarioChange".
		/// </summary>
		public string Path { get; set; }

		/// <summary>
		/// What the topic reports.
		/// </summary>
		public string Description { get; set; }

		/// <summary>
		/// The name shown for the topic.
		/// </summary>
		public string DisplayName { get; set; }

		/// <summary>
		/// Whether workflows may be triggered by the topic; true unless set.
		/// </summary>
		public bool WorkflowEnabled
		{
			get { return m_workflowEnabled; }
			set { m_workflowEnabled = value; }
		}

		/// <summary>
		/// Whether the topic is delivered regardless of the subscriber's session.
		/// </summary>
		public bool IsSessionIndependent { get; set; }
	}
}
