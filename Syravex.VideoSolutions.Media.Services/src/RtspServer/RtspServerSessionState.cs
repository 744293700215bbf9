using System;
using System.Collections.Generic;
using System.Text;
using Syravex.Logging;
using Syravex.VideoSolutions.Diagnostics.Logging;

namespace Syravex.VideoSolutions.Media.Services.RtspServer
{
	/// <summary>
	/// A state of an RTSP server session (the State pattern): each request is answered by the
	/// session's current state. Here are the answers every state gives: OPTIONS, DESCRIBE,
	/// GET_PARAMETER and SET_PARAMETER are answered in any state; SETUP, PLAY, PAUSE, TEARDOWN,
	/// TOUR_CONTROL and DYNAMIC_ZOOM get "455 Method Not Valid in This State" unless the state
	/// takes them, and the first RTP packet is not expected.
	/// </summary>
	public abstract class RtspServerSessionState
	{
		/// <summary>The GET_PARAMETER parameter that reads the session's id and state.</summary>
		public const string DiagnosticParameter = "diagnostic";

		/// <summary>The methods the server takes (OPTIONS' Public header).</summary>
		public const string PublicMethods = "OPTIONS, DESCRIBE, SETUP, PLAY, PAUSE, TEARDOWN, GET_PARAMETER, SET_PARAMETER, TOUR_CONTROL, DYNAMIC_ZOOM";

		private static readonly ILog s_logger = GlobalLogManager.GetLogger("RtspServer").SystemLogger;

		private readonly string m_logPrefix;
		private readonly RtspServerSessionContext m_context;

		/// <summary>
		/// Creates the state of the session whose context is <paramref name="context"/>.
		/// </summary>
		/// <param name="logPrefix">The prefix of the session's log lines (null for none).</param>
		/// <param name="context">The session's context.</param>
		protected RtspServerSessionState(string logPrefix, RtspServerSessionContext context)
		{
			m_logPrefix = logPrefix ?? string.Empty;
			m_context = context;
		}

		/// <summary>Gets the state's name.</summary>
		public abstract string Name { get; }

		/// <summary>Gets the prefix of the session's log lines.</summary>
		protected string LogPrefix
		{
			get { return m_logPrefix; }
		}

		/// <summary>Gets the session's context.</summary>
		protected RtspServerSessionContext Context
		{
			get { return m_context; }
		}

		/// <summary>Answers OPTIONS with the methods the server takes.</summary>
		public virtual RtspResponse Options(RtspRequestOptions request)
		{
			RtspResponse response = Ok(request);
			response.Headers["Public"] = PublicMethods;
			return response;
		}

		/// <summary>Answers DESCRIBE with the stream's session description.</summary>
		public virtual RtspResponse Describe(RtspRequestDescribe request)
		{
			RtspResponse response = Ok(request);
			response.Headers["Content-Type"] = "application/sdp";
			response.Body = m_context.SessionDescription;
			return response;
		}

		/// <summary>
		/// Answers GET_PARAMETER with "name: value" for each parameter named in the body ("451
		/// Parameter Not Understood" when one is not known); without names it is a keep-alive.
		/// </summary>
		public virtual RtspResponse GetParameter(RtspRequestGetParameter request)
		{
			StringBuilder body = new StringBuilder();
			foreach (string line in Lines(request.Body))
			{
				string value;
				if (string.Equals(line, DiagnosticParameter, StringComparison.OrdinalIgnoreCase))
				{
					value = "Session=" + m_context.SessionId + " State=" + Name;
				}
				else if (!m_context.Parameters.TryGetValue(line, out value))
				{
					return ParameterNotUnderstood(request, line);
				}
				body.Append(line).Append(": ").Append(value).Append("\r\n");
			}
			RtspResponse response = Ok(request);
			if (body.Length > 0)
			{
				response.Headers["Content-Type"] = "text/parameters";
				response.Body = body.ToString();
			}
			return response;
		}

		/// <summary>
		/// Answers SET_PARAMETER: sets each "name: value" of the body and hands the request to
		/// the media side; when one name is not known, none is set and the answer is "451
		/// Parameter Not Understood".
		/// </summary>
		public virtual RtspResponse SetParameter(RtspRequestSetParameter request)
		{
			List<KeyValuePair<string, string>> values = new List<KeyValuePair<string, string>>();
			foreach (string line in Lines(request.Body))
			{
				int colon = line.IndexOf(':');
				string name = (colon < 0 ? line : line.Substring(0, colon)).Trim();
				if (colon < 0 || !m_context.Parameters.ContainsKey(name))
				{
					return ParameterNotUnderstood(request, name);
				}
				values.Add(new KeyValuePair<string, string>(name, line.Substring(colon + 1).Trim()));
			}
			foreach (KeyValuePair<string, string> value in values)
			{
				m_context.Parameters[value.Key] = value.Value;
			}
			m_context.RequestMedia(request);
			return Ok(request);
		}

		/// <summary>Answers SETUP; not valid unless the state takes it.</summary>
		public virtual RtspResponse Setup(RtspRequestSetup request)
		{
			return InvalidTrigger(request);
		}

		/// <summary>Answers PLAY (null when the answer is sent later); not valid unless the state takes it.</summary>
		public virtual RtspResponse Play(RtspRequestPlay request)
		{
			return InvalidTrigger(request);
		}

		/// <summary>Answers PAUSE; not valid unless the state takes it.</summary>
		public virtual RtspResponse Pause(RtspRequestPause request)
		{
			return InvalidTrigger(request);
		}

		/// <summary>Answers TEARDOWN; not valid unless the state takes it.</summary>
		public virtual RtspResponse Teardown(RtspRequestTeardown request)
		{
			return InvalidTrigger(request);
		}

		/// <summary>Answers TOUR_CONTROL; not valid unless the state takes it.</summary>
		public virtual RtspResponse TourControl(RtspRequestTourControl request)
		{
			return InvalidTrigger(request);
		}

		/// <summary>Answers DYNAMIC_ZOOM; not valid unless the state takes it.</summary>
		public virtual RtspResponse DynamicZoom(RtspRequestDynamicZoom request)
		{
			return InvalidTrigger(request);
		}

		/// <summary>
		/// Called when the first RTP packet of a started play is out, with the range it starts,
		/// its RTP timestamp and sequence number.
		/// </summary>
		/// <exception cref="InvalidOperationException">The state waits for no first packet.</exception>
		public virtual void FirstRtpPacketReceived(RtspRange range, uint rtpTimestamp, ushort sequenceNumber)
		{
			throw new InvalidOperationException(m_logPrefix + "A first RTP packet is not expected in the state " + Name + ".");
		}

		/// <summary>
		/// The "200 OK" answer to a request, with the session's id.
		/// </summary>
		protected RtspResponse Ok(RtspRequest request)
		{
			RtspResponse response = new RtspResponse(RtspResponse.StatusOk, "OK", request.CSeq);
			response.Headers["Session"] = m_context.SessionId;
			return response;
		}

		/// <summary>
		/// Ends the session on TEARDOWN: the session is closed, the media side stops.
		/// </summary>
		protected RtspResponse EndSession(RtspRequestTeardown request)
		{
			m_context.State = new RtspServerSessionStateClosed(m_logPrefix, m_context);
			m_context.RequestMedia(request);
			return Ok(request);
		}

		/// <summary>
		/// The answer to a request the state does not take.
		/// </summary>
		private RtspResponse InvalidTrigger(RtspRequest request)
		{
			s_logger.Warn(() => string.Format("{0}{1} is not valid in the state {2}.", m_logPrefix, request.GetType().Name, Name));
			return new RtspResponse(RtspResponse.StatusMethodNotValidInThisState, "Method Not Valid in This State", request.CSeq);
		}

		private RtspResponse ParameterNotUnderstood(RtspRequest request, string name)
		{
			s_logger.Warn(() => string.Format("{0}The parameter \"{1}\" is not known.", m_logPrefix, name));
			return new RtspResponse(RtspResponse.StatusParameterNotUnderstood, "Parameter Not Understood", request.CSeq);
		}

		/// <summary>
		/// The non-blank lines of a body, trimmed.
		/// </summary>
		private static IEnumerable<string> Lines(string body)
		{
			foreach (string line in (body ?? string.Empty).Split('\n'))
			{
				if (line.Trim().Length > 0)
				{
					yield return line.Trim();
				}
			}
		}
	}
}
