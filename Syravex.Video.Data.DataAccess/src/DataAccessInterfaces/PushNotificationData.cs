using System;

namespace Syravex.Video.Data.DataAccessInterfaces
{
    /// <summary>
    /// One mobile device registered to receive push notifications for a user.
    /// </summary>
    [Serializable]
    public class PushNotificationData
    {
        /// <summary>The device token the notification server sends to.</summary>
        public string Token { get; set; }

        /// <summary>The id of the user the device belongs to.</summary>
        public int UserId { get; set; }

        /// <summary>The name of the user the device belongs to.</summary>
        public string UserName { get; set; }

        /// <summary>The kind of device (1 is Android; the others are Apple).</summary>
        public int Type { get; set; }

        /// <summary>How many notifications the device has been sent.</summary>
        public int NotificationCount { get; set; }
    }
}
