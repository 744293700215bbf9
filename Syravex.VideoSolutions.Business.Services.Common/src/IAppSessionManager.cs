using System;
using System.Collections.Generic;
using Syravex.VideoSolutions.Collections;
using Syravex.Video.Data.DataAccessInterfaces;

namespace Syravex.VideoSolutions.Business.Services.Common
{
	/// <summary>
	/// Tracks client sessions and the devices registered for push notifications.
	/// </summary>
	public interface IAppSessionManager
	{
        #region Public Methods
		/// <summary>
		/// Gets the admin session info.
		/// </summary>
		/// <returns>A string array with session info for the administrator.</returns>
		string[] GetAdminSessionInfo();

		/// <summary>
		/// Gets the session matching the session ID.
		/// </summary>
		/// <param name="sessionId">The session ID.</param>
		/// <returns>The <see cref="IAppSession"/>.</returns>
		IAppSession GetSession(Guid sessionId);

		/// <summary>
		/// Determines if the specified session ID is that of the administrator session.
		/// </summary>
		/// <param name="sessionId">The session ID.</param>
		/// <returns>True if it is the session ID of the administrator session.</returns>
		bool IsAdminSession(Guid sessionId);

		/// <summary>
		/// Closes a session based on session id.
		/// </summary>
		/// <param name="sessionId">The session id.</param>
		/// <returns>True if succeeded.</returns>
		bool CloseSession(System.Guid sessionId);

		/// <summary>
		/// Gets all the sessions.
		/// </summary>
		/// <returns>A Dictionary containing a UserSession for each session, keyed by session ID.</returns>
		Dictionary<Guid, UserSession> GetSessions();

		/// <summary>
		/// Removes a session matching the session ID.
		/// </summary>
		/// <param name="sessionId">The session ID to remove.</param>
        /// <param name="reason"> reason for closing</param>
		void RemoveSession(Guid sessionId, SessionRemovedReason reason);
        #endregion Public Methods

        #region Public Accessors
        #region Public Accessors
        /// <summary>
        /// IsClientSDKSessionExpirationBackwardCompatibilityModeEnabled
        /// </summary>
        bool IsClientSDKSessionExpirationBackwardCompatibilityModeEnabled { get; set; }
		#endregion Public Accessors
        #endregion Public Accessors

        /// <summary>
        /// Lists every device registered to receive push notifications.
        /// </summary>
        List<PushNotificationData> GetAllNotificationDevices();
        void RemoveNotificationDevice(PushNotificationData data);
        /// <summary>
        /// Reports whether the push notification server is currently running.
        /// </summary>
        bool GetPushNotificationState();
        /// <summary>
        /// Starting and stopping the notification server are separate calls, so callers pair them
        /// themselves.
        /// </summary>
        void StartNotificationServer();
        void StopNotificationServer();
    }
}
