using System;

namespace Syravex.VideoSolutions.Services.Common.EventManagerEvents
{
    /// <summary>
    /// All three events publish on separate topic paths; OnAlarm and OnSchedule are excluded from
    /// workflows.
    /// </summary>
    [EventInterfaceAttribute()]
	public interface ICameraTamperingAlertEvents {

		/// <summary>
		/// OnAlert event
		/// </summary>
		/// <param name="alertTime">Alert time</param>
		/// <param name="cameraIds">Camera IDs</param>
		/// <param name="alertCameraName">Name of the camera</param>
		/// <param name="alertServiceName">Name of the raised tampering service</param>
		/// <param name="alertState">The parameter holds a string which indicates the tampering state.</param>
		[TopicAttribute(Path = "/Services/Analytics/CameraTampering")]
		void OnAlert(DateTime alertTime, int[] cameraIds, string alertCameraName, string alertServiceName, string alertState);

		/// <summary>
		/// OnAlarm event
		/// </summary>
		/// <param name="time">Alert time</param>
		/// <param name="cameraId">Camera ID</param>
		/// <param name="cameraName">Name of the camera</param>
		/// <param name="alarmState">The parameter holds a string which indicates the alarm state.</param>
		[TopicAttribute(Path = "/Services/Analytics/CameraTamperingAlarm",
		Description = "This event is triggered by a service when its alarm status change.",
		DisplayName = "Service Alarm Status changed",
		WorkflowEnabled = false)]
		void OnAlarm(DateTime time, int cameraId, string cameraName, string alarmState);

		/// <summary>
		/// OnSchedule event
		/// </summary>
		/// <param name="alertTime">Alert time</param>
		/// <param name="cameraId">Camera ID</param>
		/// <param name="alertCameraName">Name of the camera</param>
		/// <param name="scheduleState">The parameter holds a string which indicates the schedule state.</param>
		[TopicAttribute(Path = "/Services/Analytics/CameraTamperingSchedule",
		Description = "This event is triggered by a service when its schedule change of state.",
		DisplayName = "Schedule State Changed",
		WorkflowEnabled = false)]
		void OnSchedule(DateTime alertTime, int cameraId, string alertCameraName, string scheduleState);

	}
}
