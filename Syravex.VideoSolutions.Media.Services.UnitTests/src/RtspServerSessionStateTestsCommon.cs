namespace Syravex.VideoSolutions.Media.Services.UnitTests.RtspServerTests
{
    using System.Collections.Generic;

    using Microsoft.VisualStudio.TestTools.UnitTesting;

    using Syravex.VideoSolutions.Media.Services.RtspServer;

    /// <summary>
    /// Builds the state under test on a new session context, handed back through
    /// <paramref name="context"/>.
    /// </summary>
    internal delegate RtspServerSessionState CreateSessionState(out RtspServerSessionContext context);

    /// <summary>
    /// The checks of the requests that every state of a session answers alike.
    /// </summary>
    internal static class RtspServerSessionStateTestsCommon
    {
        /// <summary>DESCRIBE is answered with the stream's session description.</summary>
        internal static void TestDescribe(CreateSessionState create)
        {
            RtspServerSessionContext context;
            RtspServerSessionState state = create(out context);

            RtspResponse response = state.Describe(new RtspRequestDescribe(RtspServerTestsCommon.s_cSeq));

            AssertOk(response);
            Assert.AreEqual("application/sdp", response.Headers["Content-Type"]);
            Assert.AreEqual(RtspServerTestsCommon.SessionDescription, response.Body);
        }

        /// <summary>OPTIONS names the methods the server takes.</summary>
        internal static void TestOptions(CreateSessionState create)
        {
            RtspServerSessionContext context;
            RtspServerSessionState state = create(out context);

            RtspResponse response = state.Options(new RtspRequestOptions(RtspServerTestsCommon.s_cSeq));

            AssertOk(response);
            StringAssert.Contains(response.Headers["Public"], "PLAY");
            StringAssert.Contains(response.Headers["Public"], "TEARDOWN");
        }

        /// <summary>SET_PARAMETER sets a known parameter and hands the request to the media side.</summary>
        internal static void TestSetParameter(CreateSessionState create)
        {
            RtspServerSessionContext context;
            RtspServerSessionState state = create(out context);
            List<RtspRequest> mediaRequests = new List<RtspRequest>();
            context.MediaRequested += mediaRequests.Add;
            RtspRequestSetParameter request = new RtspRequestSetParameter(RtspServerTestsCommon.s_cSeq, "Quality: Low\r\n");

            AssertOk(state.SetParameter(request));
            Assert.AreEqual("Low", context.Parameters[RtspServerTestsCommon.QualityParameter]);
            CollectionAssert.AreEqual(new RtspRequest[] { request }, mediaRequests);
        }

        /// <summary>SET_PARAMETER with an unknown name sets nothing, not even the known one beside it.</summary>
        internal static void TestSetParameterUnknownParameter(CreateSessionState create)
        {
            RtspServerSessionContext context;
            RtspServerSessionState state = create(out context);
            List<RtspRequest> mediaRequests = new List<RtspRequest>();
            context.MediaRequested += mediaRequests.Add;

            RtspResponse response = state.SetParameter(new RtspRequestSetParameter(RtspServerTestsCommon.s_cSeq, "quality: Low\r\nbrightness: 5\r\n"));

            Assert.AreEqual(RtspResponse.StatusParameterNotUnderstood, response.StatusCode);
            Assert.AreEqual(RtspServerTestsCommon.QualityValue, context.Parameters[RtspServerTestsCommon.QualityParameter]);
            Assert.AreEqual(0, mediaRequests.Count);
        }

        /// <summary>GET_PARAMETER without a body is a keep-alive.</summary>
        internal static void TestGetParameterNull(CreateSessionState create)
        {
            TestKeepAlive(create, null);
        }

        /// <summary>GET_PARAMETER with an empty body is a keep-alive.</summary>
        internal static void TestGetParameterEmpty(CreateSessionState create)
        {
            TestKeepAlive(create, string.Empty);
        }

        /// <summary>GET_PARAMETER "diagnostic" reads the session's id and state.</summary>
        internal static void TestGetParameterDiagnostic(CreateSessionState create)
        {
            RtspServerSessionContext context;
            RtspServerSessionState state = create(out context);

            RtspResponse response = state.GetParameter(new RtspRequestGetParameter(RtspServerTestsCommon.s_cSeq, "diagnostic\r\nquality\r\n"));

            AssertOk(response);
            Assert.AreEqual("diagnostic: Session=" + RtspServerTestsCommon.SessionId + " State=" + state.Name + "\r\nquality: " + RtspServerTestsCommon.QualityValue + "\r\n", response.Body);
        }

        /// <summary>GET_PARAMETER of an unknown name is not understood.</summary>
        internal static void TestGetParameterUnknownParameter(CreateSessionState create)
        {
            RtspServerSessionContext context;
            RtspServerSessionState state = create(out context);

            RtspResponse response = state.GetParameter(new RtspRequestGetParameter(RtspServerTestsCommon.s_cSeq, "brightness\r\n"));

            Assert.AreEqual(RtspResponse.StatusParameterNotUnderstood, response.StatusCode);
            Assert.AreEqual(RtspServerTestsCommon.s_cSeq, response.CSeq);
        }

        /// <summary>
        /// TEARDOWN ends the session: it is closed, the media side stops, and the session takes
        /// no PLAY any more.
        /// </summary>
        internal static void TestTeardown(CreateSessionState create)
        {
            RtspServerSessionContext context;
            RtspServerSessionState state = create(out context);
            List<RtspRequest> mediaRequests = new List<RtspRequest>();
            context.MediaRequested += mediaRequests.Add;
            RtspRequestTeardown request = new RtspRequestTeardown(RtspServerTestsCommon.s_cSeq);

            AssertOk(state.Teardown(request));
            Assert.AreEqual(new RtspServerSessionStateClosed(null, context).Name, context.State.Name);
            CollectionAssert.AreEqual(new RtspRequest[] { request }, mediaRequests);
            RtspServerTestsCommon.TestInvalidTriggerForState(context.State, request, () => context.State.Play(new RtspRequestPlay(RtspServerTestsCommon.s_cSeq, null, 1, 1)));
        }

        private static void TestKeepAlive(CreateSessionState create, string body)
        {
            RtspServerSessionContext context;
            RtspServerSessionState state = create(out context);

            RtspResponse response = state.GetParameter(new RtspRequestGetParameter(RtspServerTestsCommon.s_cSeq, body));

            AssertOk(response);
            Assert.IsNull(response.Body);
        }

        private static void AssertOk(RtspResponse response)
        {
            Assert.AreEqual(RtspResponse.StatusOk, response.StatusCode);
            Assert.AreEqual(RtspServerTestsCommon.s_cSeq, response.CSeq);
            Assert.AreEqual(RtspServerTestsCommon.SessionId, response.Headers["Session"]);
        }
    }
}
