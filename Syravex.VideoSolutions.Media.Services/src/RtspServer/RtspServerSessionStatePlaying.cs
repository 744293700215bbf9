namespace Syravex.VideoSolutions.Media.Services.RtspServer
{
	/// <summary>
	/// The stream is being sent: PAUSE stops it (the session is ready again), TOUR_CONTROL and
	/// DYNAMIC_ZOOM are handed to the media side, TEARDOWN ends the session.
	/// </summary>
	public class RtspServerSessionStatePlaying : RtspServerSessionState
	{
		/// <summary>
		/// Creates the state (see <see cref="RtspServerSessionState"/>).
		/// </summary>
		public RtspServerSessionStatePlaying(string logPrefix, RtspServerSessionContext context)
			: base(logPrefix, context)
		{
		}

		/// <inheritdoc/>
		public override string Name
		{
			get { return "Playing"; }
		}

		/// <summary>Stops sending; the session is ready for the next PLAY.</summary>
		public override RtspResponse Pause(RtspRequestPause request)
		{
			Context.State = new RtspServerSessionStateReady(LogPrefix, Context);
			Context.RequestMedia(request);
			return Ok(request);
		}

		/// <summary>Hands the tour command to the media side.</summary>
		public override RtspResponse TourControl(RtspRequestTourControl request)
		{
			Context.RequestMedia(request);
			return Ok(request);
		}

		/// <summary>Hands the zoom to the media side.</summary>
		public override RtspResponse DynamicZoom(RtspRequestDynamicZoom request)
		{
			Context.RequestMedia(request);
			return Ok(request);
		}

		/// <inheritdoc/>
		public override RtspResponse Teardown(RtspRequestTeardown request)
		{
			return EndSession(request);
		}
	}
}
