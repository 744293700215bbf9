/*
 * Declares a single analytics event under /Services/Analytics/Events. It carries the time, the
 * cameras, rule identification, the state and image attachments.
 */
using System;
using System.Collections.Generic;

namespace Syravex.VideoSolutions.Services.Common.EventManagerEvents
{
	/// <summary>
	/// eventCount and eventObjectId are nullable, so subscribers must handle missing values.
	/// </summary>
	[EventInterfaceAttribute()]
	public interface ICameraAnalyticsEvents {

		/// <summary>
		/// OnEvent event
		/// </summary>
		/// <param name="eventTime">Event time</param>
		/// <param name="cameraIds">Camera IDs</param>
		[TopicAttribute(Path = "/Services/Analytics/Events")]
		void OnEvent(DateTime eventTime, int[] cameraIds, string eventCameraName, string eventRuleType, string eventEngineRuleType, string eventRuleName, AnalyticsEventState eventState, uint? eventCount, uint? eventObjectId, String eventDescription, List<EventAttachment> eventImages);
	}
}
