namespace Syravex.VideoSolutions.Media.Services.RtspServer
{
	/// <summary>
	/// A request a client sent on an RTSP session; its kind is its class.
	/// </summary>
	public abstract class RtspRequest
	{
		/// <summary>
		/// Creates the request with its sequence number.
		/// </summary>
		protected RtspRequest(int cSeq)
		{
			m_cSeq = cSeq;
		}

		private readonly int m_cSeq;

		/// <summary>Gets the request's sequence number (CSeq), which its response repeats.</summary>
		public virtual int CSeq
		{
			get { return m_cSeq; }
		}
	}

	/// <summary>An OPTIONS request: which methods the server takes (also a keep-alive).</summary>
	public class RtspRequestOptions : RtspRequest
	{
		/// <summary>Creates the request.</summary>
		public RtspRequestOptions(int cSeq) : base(cSeq) { }
	}

	/// <summary>A DESCRIBE request: the session description (SDP) of the stream.</summary>
	public class RtspRequestDescribe : RtspRequest
	{
		/// <summary>Creates the request.</summary>
		public RtspRequestDescribe(int cSeq) : base(cSeq) { }
	}

	/// <summary>A SETUP request: sets up the transport of a stream.</summary>
	public class RtspRequestSetup : RtspRequest
	{
		/// <summary>Creates the request.</summary>
		public RtspRequestSetup(int cSeq) : base(cSeq) { }
	}

	/// <summary>A PLAY request: starts sending, from a range when one is given, at a scale and speed.</summary>
	public class RtspRequestPlay : RtspRequest
	{
		private readonly RtspRange m_range;
		private readonly double m_scale;
		private readonly double m_speed;

		/// <summary>
		/// Creates the request; <paramref name="range"/> is null when the request has no Range.
		/// </summary>
		public RtspRequestPlay(int cSeq, RtspRange range, double scale, double speed)
			: base(cSeq)
		{
			m_range = range;
			m_scale = scale;
			m_speed = speed;
		}

		/// <summary>Gets whether the request names a range.</summary>
		public virtual bool IsRangePresent
		{
			get { return m_range != null; }
		}

		/// <summary>Gets the range asked for, or null.</summary>
		public virtual RtspRange Range
		{
			get { return m_range; }
		}

		/// <summary>Gets the play direction and rate (Scale: 1 normal, negative backwards).</summary>
		public virtual double Scale
		{
			get { return m_scale; }
		}

		/// <summary>Gets the delivery rate (Speed: 1 real time).</summary>
		public virtual double Speed
		{
			get { return m_speed; }
		}
	}

	/// <summary>A PAUSE request: stops sending and keeps the position.</summary>
	public class RtspRequestPause : RtspRequest
	{
		/// <summary>Creates the request.</summary>
		public RtspRequestPause(int cSeq) : base(cSeq) { }
	}

	/// <summary>A TEARDOWN request: ends the session.</summary>
	public class RtspRequestTeardown : RtspRequest
	{
		/// <summary>Creates the request.</summary>
		public RtspRequestTeardown(int cSeq) : base(cSeq) { }
	}

	/// <summary>
	/// A GET_PARAMETER request: the values of the parameters named in its body, one a line; with
	/// no body it only keeps the session alive.
	/// </summary>
	public class RtspRequestGetParameter : RtspRequest
	{
		private readonly string m_body;

		/// <summary>Creates the request with its body (null for none).</summary>
		public RtspRequestGetParameter(int cSeq, string body)
			: base(cSeq)
		{
			m_body = body;
		}

		/// <summary>Gets the request's body, or null.</summary>
		public virtual string Body
		{
			get { return m_body; }
		}
	}

	/// <summary>A SET_PARAMETER request: sets the parameters its body gives, one "name: value" a line.</summary>
	public class RtspRequestSetParameter : RtspRequest
	{
		private readonly string m_body;

		/// <summary>Creates the request with its body.</summary>
		public RtspRequestSetParameter(int cSeq, string body)
			: base(cSeq)
		{
			m_body = body;
		}

		/// <summary>Gets the request's body, or null.</summary>
		public virtual string Body
		{
			get { return m_body; }
		}
	}

	/// <summary>A TOUR_CONTROL request: steps or holds the tour that a playing session shows.</summary>
	public class RtspRequestTourControl : RtspRequest
	{
		/// <summary>Creates the request.</summary>
		public RtspRequestTourControl(int cSeq) : base(cSeq) { }
	}

	/// <summary>A DYNAMIC_ZOOM request: changes the part of the picture that a playing session sends.</summary>
	public class RtspRequestDynamicZoom : RtspRequest
	{
		/// <summary>Creates the request.</summary>
		public RtspRequestDynamicZoom(int cSeq) : base(cSeq) { }
	}
}
