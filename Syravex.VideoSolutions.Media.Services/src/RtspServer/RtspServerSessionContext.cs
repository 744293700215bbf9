using System;
using System.Collections.Generic;

namespace Syravex.VideoSolutions.Media.Services.RtspServer
{
	/// <summary>
	/// What the states of one RTSP server session share: the session's id, description and
	/// parameters, its current state, and the two ways out to the media side: the requests it
	/// must carry out and the responses that are sent later than their request.
	/// </summary>
	public class RtspServerSessionContext
	{
		private readonly Dictionary<string, string> m_parameters;

		/// <summary>
		/// Creates the context of a session that has been set up; it starts in the Ready state.
		/// </summary>
		/// <param name="logPrefix">The prefix of the session's log lines (see LogPrefix).</param>
		/// <param name="sessionId">The session's id (the Session header).</param>
		/// <param name="sessionDescription">The stream's session description (SDP), answered to DESCRIBE.</param>
		/// <param name="parameters">The parameters a client may read and set, with their values.</param>
		public RtspServerSessionContext(string logPrefix, string sessionId, string sessionDescription, IDictionary<string, string> parameters)
		{
			SessionId = sessionId;
			SessionDescription = sessionDescription;
			m_parameters = new Dictionary<string, string>(parameters ?? new Dictionary<string, string>(), StringComparer.OrdinalIgnoreCase);
			State = new RtspServerSessionStateReady(logPrefix, this);
		}

		/// <summary>
		/// Raised with each request a state accepted that the media side carries out: PLAY (from
		/// its range, at its scale and speed), PAUSE, TEARDOWN, TOUR_CONTROL, DYNAMIC_ZOOM, and
		/// SET_PARAMETER (the new values are in <see cref="Parameters"/>).
		/// </summary>
		public event Action<RtspRequest> MediaRequested;

		/// <summary>
		/// Raised with a response sent later than its request: PLAY's, once the first RTP packet
		/// of the stream is out.
		/// </summary>
		public event Action<RtspResponse> ResponseReady;

		/// <summary>Gets the session's id.</summary>
		public string SessionId { get; private set; }

		/// <summary>Gets the stream's session description (SDP).</summary>
		public string SessionDescription { get; private set; }

		/// <summary>Gets or sets the session's current state.</summary>
		public RtspServerSessionState State { get; set; }

		/// <summary>Gets the parameters a client may read and set, by name (case ignored).</summary>
		public IDictionary<string, string> Parameters
		{
			get { return m_parameters; }
		}

		/// <summary>
		/// Hands an accepted request to the media side.
		/// </summary>
		internal void RequestMedia(RtspRequest request)
		{
			Action<RtspRequest> handler = MediaRequested;
			if (handler != null)
			{
				handler(request);
			}
		}

		/// <summary>
		/// Sends a response that was held back.
		/// </summary>
		internal void SendResponse(RtspResponse response)
		{
			Action<RtspResponse> handler = ResponseReady;
			if (handler != null)
			{
				handler(response);
			}
		}
	}
}
