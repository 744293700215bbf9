using System;
using System.Runtime.Serialization;

namespace Syravex.VideoSolutions.ADBridge.Service.Common
{
    /// <summary>
    /// The bridge to the Windows directory (the ADBridge service, a process of its own): it
    /// answers for the directory's user accounts. Published over the services' TCP remoting.
    /// </summary>
    public interface IADBridge
    {
        /// <summary>
        /// The directory's user accounts; throws an <see cref="ADBridgeException"/> with the
        /// directory's error code when the directory cannot answer.
        /// </summary>
        ICredential[] GetUsers();
    }

    /// <summary>A user account of the Windows directory.</summary>
    public interface ICredential
    {
        /// <summary>The account's logon name, "domain\account".</summary>
        string Username { get; }

        /// <summary>The account's security identifier ("S-1-5-21-...").</summary>
        string SID { get; }

        /// <summary>True while the account is enabled in the directory.</summary>
        bool IsActive { get; }
    }

    /// <summary>A user account as the bridge hands it on (by value).</summary>
    [Serializable]
    public class Credential : ICredential
    {
        /// <summary>The account <paramref name="username"/> of that SID, enabled when <paramref name="isActive"/>.</summary>
        public Credential(string username, string sid, bool isActive)
        {
            Username = username;
            SID = sid;
            IsActive = isActive;
        }

        /// <inheritdoc/>
        public string Username { get; private set; }

        /// <inheritdoc/>
        public string SID { get; private set; }

        /// <inheritdoc/>
        public bool IsActive { get; private set; }
    }

    /// <summary>
    /// An error the bridge reports, with the directory's (LDAP) error code: 52 (unavailable) and
    /// 81 (server down) mean the directory cannot be reached.
    /// </summary>
    [Serializable]
    public class ADBridgeException : Exception
    {
        /// <summary>A bridge error with that message and directory error code.</summary>
        public ADBridgeException(string message, int error) : base(message)
        {
            Error = error;
        }

        /// <summary>Serialization constructor.</summary>
        protected ADBridgeException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            Error = info.GetInt32("Error");
        }

        /// <summary>The directory's error code.</summary>
        public int Error { get; private set; }

        /// <inheritdoc/>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Error", Error);
        }
    }

    /// <summary>Thrown when the directory server cannot be used; carries the directory's error code.</summary>
    [Serializable]
    public class DirectoryServerException : Exception
    {
        /// <summary>The directory server failed with that error code.</summary>
        public DirectoryServerException(int error) : base(string.Format("The directory server is unavailable (error {0}).", error))
        {
            Error = error;
        }

        /// <summary>Serialization constructor.</summary>
        protected DirectoryServerException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            Error = info.GetInt32("Error");
        }

        /// <summary>The directory's error code.</summary>
        public int Error { get; private set; }

        /// <inheritdoc/>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Error", Error);
        }
    }
}
