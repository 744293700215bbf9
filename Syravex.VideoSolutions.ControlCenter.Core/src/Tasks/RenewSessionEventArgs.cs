namespace Syravex.VideoSolutions.ControlCenter.Core.Tasks
{
    using System;

    using Syravex.VideoSolutions.Business.Services.Common;

    /// <summary>
    /// Result of one session renewal attempt, passed to the renewal and error events. Setters are
    /// internal so listeners cannot change it.
    /// </summary>
    public class RenewSessionEventArgs : EventArgs
    {
        #region Code

        /// <summary>
        /// Success only when renewed; ServerUnreachable when the call threw; SessionExpired when
        /// the server declined the renewal.
        /// </summary>
        public enum Code
        {
            Success = 0,
            ServerUnreachable = 1,
            SessionExpired = 2
        }

        #endregion Code

        public RenewSessionEventArgs(IAppSession session, Code error, string reason, bool userActive)
        {
            Session = session;
            Reason = reason;
            Error = error;
            Active = userActive;
        }

        #region Properties

        /// <summary>
        /// Get the session that was renewed
        /// </summary>
        public IAppSession Session
        {
            get;
            internal set;
        }

        /// <summary>
        /// Get the reason of an error
        /// </summary>
        public string Reason
        {
            get;
            internal set;
        }

        /// <summary>
        /// Get the error code
        /// </summary>
        public Code Error
        {
            get;
            internal set;
        }

        /// <summary>
        /// Get whether the user is active
        /// </summary>
        public bool Active
        {
            get;
            internal set;
        }

        #endregion Properties
    }
}
