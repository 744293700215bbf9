using System;

namespace Syravex.VideoSolutions
{
    /// <summary>How a user's session is connected to the site.</summary>
    public enum ConnectionModes
    {
        /// <summary>A user of the site itself.</summary>
        Standard = 0,
        /// <summary>A user forwarded from another site; seen with its remote viewing priority.</summary>
        Guest = 1,
    }

    /// <summary>What happened to a session.</summary>
    public enum SessionChangedActions
    {
        /// <summary>A session opened.</summary>
        New,
        /// <summary>A session changed.</summary>
        Update,
        /// <summary>A session closed.</summary>
        Delete,
    }

    /// <summary>Why a session was removed.</summary>
    public enum SessionRemovedReason
    {
        /// <summary>The user logged off.</summary>
        LoggedOff,
        /// <summary>An administrator disconnected the session.</summary>
        Disconnected,
        /// <summary>The session's user was deleted.</summary>
        UserDeleted,
    }

    /// <summary>One user's open session on the site.</summary>
    [Serializable]
    public class UserSession
    {
        /// <summary>The user's name.</summary>
        public string UserName { get; set; }

        /// <summary>The real name of the host the session comes from.</summary>
        public string HostName { get; set; }

        /// <summary>The host name as shown to users.</summary>
        public string FriendlyHostName { get; set; }

        /// <summary>The application the session was opened with.</summary>
        public string ApplicationName { get; set; }

        /// <summary>How the session is connected.</summary>
        public ConnectionModes ConnectionMode { get; set; }

        /// <summary>The priority of a guest session's remote viewing.</summary>
        public int RemoteViewingPriority { get; set; }

        /// <summary>When the session was opened, in <see cref="DateTime.ToBinary"/> form (UTC).</summary>
        public long LoggedTime { get; set; }
    }
}
