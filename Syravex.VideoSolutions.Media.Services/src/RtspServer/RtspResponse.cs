using System.Collections.Specialized;

namespace Syravex.VideoSolutions.Media.Services.RtspServer
{
	/// <summary>
	/// The server's answer to a request: status, the request's CSeq, headers and body.
	/// </summary>
	public class RtspResponse
	{
		/// <summary>Status 200: the request was carried out.</summary>
		public const int StatusOk = 200;

		/// <summary>Status 451: a parameter the request names is not known.</summary>
		public const int StatusParameterNotUnderstood = 451;

		/// <summary>Status 455: the request is not valid in the session's state.</summary>
		public const int StatusMethodNotValidInThisState = 455;

		private readonly NameValueCollection m_headers = new NameValueCollection();

		/// <summary>
		/// Creates the response to the request of sequence number <paramref name="cSeq"/>.
		/// </summary>
		public RtspResponse(int statusCode, string reasonPhrase, int cSeq)
		{
			StatusCode = statusCode;
			ReasonPhrase = reasonPhrase;
			CSeq = cSeq;
		}

		/// <summary>Gets the status code.</summary>
		public int StatusCode { get; private set; }

		/// <summary>Gets the status text.</summary>
		public string ReasonPhrase { get; private set; }

		/// <summary>Gets the sequence number of the request answered.</summary>
		public int CSeq { get; private set; }

		/// <summary>Gets the headers other than CSeq.</summary>
		public NameValueCollection Headers
		{
			get { return m_headers; }
		}

		/// <summary>Gets or sets the body, or null.</summary>
		public string Body { get; set; }
	}
}
