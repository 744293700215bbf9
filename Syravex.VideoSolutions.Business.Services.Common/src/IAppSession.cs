using System;

namespace Syravex.VideoSolutions.Business.Services.Common
{
	/// <summary>
	/// Represents a communications session.
	/// </summary>
	public interface IAppSession
	{
        #region Public Methods
		/// <summary>
		/// Renews the session.
		/// </summary>
        /// <param name="userActivity">True to renew both the session timeout and the user activity timeout.
        /// Otherwise, only the session timeout will be renewed.</param>
		/// <returns>True if session renewing succeeded.</returns>
		bool RenewSession(bool userActivity);

		/// <summary>
		/// Starts the session.
		/// </summary>
		void Start();
        #endregion Public Methods

	    #region Public Accessors
		/// <summary>
		/// Gets the session ID.
		/// </summary>
		Guid SessionId { get; }

		/// <summary>
		/// Gets the name of the client application.
		/// </summary>
		string ApplicationName { get; }

		/// <summary>
		/// Gets the name of the host.
		/// </summary>
		string HostName { get; }

		/// <summary>
		/// Gets the user name.
		/// </summary>
		string UserName { get; }

		/// <summary>
		/// Gets the user id.
		/// </summary>
		long UserId { get; }

		/// <summary>
		/// Gets the user activity timeout.
		/// </summary>
		TimeSpan UserActivityTimeout { get; }

		/// <summary>
		/// Gets the session timeout.
		/// </summary>
		TimeSpan SessionTimeout { get; }

		/// <summary>
		/// Gets the user activity lease.
		/// </summary>
		ILease UserActivityLease { get; }

		/// <summary>
		/// Gets the session lease.
		/// </summary>
		ILease SessionTimeoutLease { get; }
        #endregion Public Accessors
	}
}
