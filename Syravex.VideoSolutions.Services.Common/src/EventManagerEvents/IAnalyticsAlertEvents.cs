/*
 * Declares the analytics alert and health-alert events, each published on its own fixed topic
 * path.
 */
using System;
using System.Collections.Generic;
using Syravex.VideoSolutions.Services.Common.EventManagerEvents;

namespace Syravex.VideoSolutions.Services.Common.EventManagerEvents
{
	[EventInterfaceAttribute()]
	public interface IAnalyticsAlertEvents {

		/// <summary>
		/// Rule alert that carries camera IDs, names, rule, description, extra info and image
		/// attachments.
		/// </summary>
		[TopicAttribute(Path = "/Services/Analytics/Alerts")]
		void OnAlert(DateTime alertTime, int[] cameraIds, AnalyticsSourceType sourceType, string alertCameraName, string alertViewName, String alertRuleName, String alertDescription, AnalyticsAdditionalInfo additionalInfo, List<EventAttachment> alertImages);

		/// <summary>
		/// Camera name comes before source type here, the reverse of OnAlert's order.
		/// isProblemActive tells whether the problem is current.
		/// </summary>
		[TopicAttribute(Path = "/Services/Analytics/HealthAlerts")]
		void OnHealthAlert(DateTime alertTime, int[] cameraIds, String alertCameraName, AnalyticsSourceType sourceType, ProblemTypeInfo problemType, Boolean isProblemActive);

	}
}
