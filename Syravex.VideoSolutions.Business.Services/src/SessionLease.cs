using System;
using Syravex.VideoSolutions.Services.Common;

namespace Syravex.VideoSolutions.Business.Services
{
	/// <summary>
	/// The lease definition for session object.
	/// </summary>
	internal class SessionLease : Lease
	{
		/// <summary>
		/// Identifies the session that this lease keeps alive. Expiry and renewal come from the
		/// Lease base class.
		/// </summary>
		private Guid m_sessionId;

		public Guid SessionId
		{
			get { return m_sessionId; }
			set { m_sessionId = value; }
		}

		public SessionLease()
		{
		}
	}
}
