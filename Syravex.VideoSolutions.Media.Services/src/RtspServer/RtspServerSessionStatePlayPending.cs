using System.Globalization;

namespace Syravex.VideoSolutions.Media.Services.RtspServer
{
	/// <summary>
	/// PLAY was accepted and the stream is starting: the answer to PLAY, which tells the client
	/// the range, scale and speed played and the first packet's RTP timestamp and sequence
	/// number, goes out once the first RTP packet is out; then the session plays.
	/// </summary>
	public class RtspServerSessionStatePlayPending : RtspServerSessionState
	{
		private readonly int m_cSeq;
		private readonly bool m_isRangePresent;
		private readonly RtspRange m_range;
		private readonly double m_scale;
		private readonly double m_speed;

		/// <summary>
		/// Creates the state for the PLAY request of sequence number <paramref name="cSeq"/>.
		/// </summary>
		/// <param name="logPrefix">The prefix of the session's log lines.</param>
		/// <param name="context">The session's context.</param>
		/// <param name="cSeq">The PLAY request's sequence number.</param>
		/// <param name="isRangePresent">Whether the PLAY request named a range.</param>
		/// <param name="range">The range the PLAY request named.</param>
		/// <param name="scale">The scale asked for.</param>
		/// <param name="speed">The speed asked for.</param>
		public RtspServerSessionStatePlayPending(string logPrefix, RtspServerSessionContext context, int cSeq, bool isRangePresent, RtspRange range, double scale, double speed)
			: base(logPrefix, context)
		{
			m_cSeq = cSeq;
			m_isRangePresent = isRangePresent;
			m_range = range;
			m_scale = scale;
			m_speed = speed;
		}

		/// <inheritdoc/>
		public override string Name
		{
			get { return "PlayPending"; }
		}

		/// <summary>
		/// Sends the answer to PLAY: the range asked for (or, when none was, the one the first
		/// packet starts), scale, speed and RTP-Info; the session then plays.
		/// </summary>
		public override void FirstRtpPacketReceived(RtspRange range, uint rtpTimestamp, ushort sequenceNumber)
		{
			RtspResponse response = new RtspResponse(RtspResponse.StatusOk, "OK", m_cSeq);
			response.Headers["Session"] = Context.SessionId;
			response.Headers["Range"] = (m_isRangePresent ? m_range : range).ToString();
			response.Headers["Scale"] = m_scale.ToString(CultureInfo.InvariantCulture);
			response.Headers["Speed"] = m_speed.ToString(CultureInfo.InvariantCulture);
			response.Headers["RTP-Info"] = string.Format(CultureInfo.InvariantCulture, "seq={0};rtptime={1}", sequenceNumber, rtpTimestamp);
			Context.State = new RtspServerSessionStatePlaying(LogPrefix, Context);
			Context.SendResponse(response);
		}

		/// <inheritdoc/>
		public override RtspResponse Teardown(RtspRequestTeardown request)
		{
			return EndSession(request);
		}
	}
}
