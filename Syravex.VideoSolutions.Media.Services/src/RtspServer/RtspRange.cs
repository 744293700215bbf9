using System;
using System.Globalization;

namespace Syravex.VideoSolutions.Media.Services.RtspServer
{
	/// <summary>
	/// A span of recorded (or live) media in absolute time, as an RTSP Range header carries it
	/// ("clock=" UTC times).
	/// </summary>
	public class RtspRange
	{
		private const string ClockFormat = "yyyyMMdd'T'HHmmss.fff'Z'";

		/// <summary>
		/// Creates the range from <paramref name="start"/> to <paramref name="end"/>.
		/// </summary>
		public RtspRange(DateTime start, DateTime end)
		{
			Start = start;
			End = end;
		}

		/// <summary>Gets where the range starts.</summary>
		public DateTime Start { get; private set; }

		/// <summary>Gets where the range ends.</summary>
		public DateTime End { get; private set; }

		/// <summary>
		/// The range as the value of a Range header: "clock=start-end", in UTC.
		/// </summary>
		public override string ToString()
		{
			return "clock=" + Start.ToUniversalTime().ToString(ClockFormat, CultureInfo.InvariantCulture)
				+ "-" + End.ToUniversalTime().ToString(ClockFormat, CultureInfo.InvariantCulture);
		}
	}
}
