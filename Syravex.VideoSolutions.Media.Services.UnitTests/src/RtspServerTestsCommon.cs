namespace Syravex.VideoSolutions.Media.Services.UnitTests.RtspServerTests
{
    using System;
    using System.Collections.Generic;

    using Microsoft.VisualStudio.TestTools.UnitTesting;

    using Syravex.VideoSolutions.Media.Services.RtspServer;

    /// <summary>
    /// What the RTSP server tests share: a session context and the request values, and the check
    /// of a request that a state does not take.
    /// </summary>
    internal static class RtspServerTestsCommon
    {
        internal const int s_cSeq = 7;
        internal const double s_scale = 2.0;
        internal const double s_speed = 1.0;
        internal static readonly RtspRange s_range = new RtspRange(new DateTime(2011, 5, 3, 10, 0, 0, DateTimeKind.Utc), new DateTime(2011, 5, 3, 10, 5, 0, DateTimeKind.Utc));

        internal const string SessionId = "47114711";
        internal const string SessionDescription = "v=0\r\no=- 0 0 IN IP4 127.0.0.1\r\ns=camera\r\nm=video 0 RTP/AVP 96\r\na=rtpmap:96 H264/90000\r\n";
        internal const string QualityParameter = "quality";
        internal const string QualityValue = "Full";

        /// <summary>
        /// A new session context: the test session's id and description, and one parameter a
        /// client may set.
        /// </summary>
        internal static RtspServerSessionContext CreateFakeSessionContext()
        {
            return new RtspServerSessionContext(null, SessionId, SessionDescription, new Dictionary<string, string> { { QualityParameter, QualityValue } });
        }

        /// <summary>
        /// Runs a request that <paramref name="state"/> must not take: it is answered "455 Method
        /// Not Valid in This State" with the request's CSeq.
        /// </summary>
        internal static void TestInvalidTriggerForState(RtspServerSessionState state, RtspRequest request, Func<RtspResponse> trigger)
        {
            RtspResponse response = trigger();

            Assert.IsNotNull(response, state.Name + " gave no answer.");
            Assert.AreEqual(RtspResponse.StatusMethodNotValidInThisState, response.StatusCode);
            Assert.AreEqual(request.CSeq, response.CSeq);
        }
    }
}
