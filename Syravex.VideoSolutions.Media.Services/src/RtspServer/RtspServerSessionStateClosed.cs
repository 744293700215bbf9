namespace Syravex.VideoSolutions.Media.Services.RtspServer
{
	/// <summary>
	/// The session was torn down: it takes no SETUP, PLAY, PAUSE or TEARDOWN any more.
	/// </summary>
	public class RtspServerSessionStateClosed : RtspServerSessionState
	{
		/// <summary>
		/// Creates the state (see <see cref="RtspServerSessionState"/>).
		/// </summary>
		public RtspServerSessionStateClosed(string logPrefix, RtspServerSessionContext context)
			: base(logPrefix, context)
		{
		}

		/// <inheritdoc/>
		public override string Name
		{
			get { return "Closed"; }
		}
	}
}
