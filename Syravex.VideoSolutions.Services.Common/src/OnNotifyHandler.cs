/*
 * Callback that receives a notification's endpoint, style, sender, time, topic and arguments.
 */
namespace Syravex.VideoSolutions.Services.Common
{
	public delegate void OnNotifyHandler(string endpoint, Syravex.VideoSolutions.Services.Common.NotificationStyle notifStyle, string sender, System.DateTime timestamp, string topicPath, System.Collections.IDictionary args);
}
