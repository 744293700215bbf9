namespace Syravex.VideoSolutions.Media.Services.RtspServer
{
	/// <summary>
	/// The session is set up and sends nothing: PLAY starts the stream (its answer waits for
	/// the first RTP packet), TEARDOWN ends the session.
	/// </summary>
	public class RtspServerSessionStateReady : RtspServerSessionState
	{
		/// <summary>
		/// Creates the state (see <see cref="RtspServerSessionState"/>).
		/// </summary>
		public RtspServerSessionStateReady(string logPrefix, RtspServerSessionContext context)
			: base(logPrefix, context)
		{
		}

		/// <inheritdoc/>
		public override string Name
		{
			get { return "Ready"; }
		}

		/// <summary>
		/// Starts the stream: the session waits for its first RTP packet, and the media side
		/// starts sending from the range asked for. The answer is sent then, so none is returned.
		/// </summary>
		public override RtspResponse Play(RtspRequestPlay request)
		{
			Context.State = new RtspServerSessionStatePlayPending(LogPrefix, Context, request.CSeq, request.IsRangePresent, request.Range, request.Scale, request.Speed);
			Context.RequestMedia(request);
			return null;
		}

		/// <inheritdoc/>
		public override RtspResponse Teardown(RtspRequestTeardown request)
		{
			return EndSession(request);
		}
	}
}
