/*
 * Walks one RTSP server session through PLAY and PAUSE by calling the current state object and
 * capturing the context's ResponseReady and MediaRequested events. A PLAY is not answered at once:
 * it is passed on as a media request. The reply is built from the first RTP packet's range,
 * timestamp and sequence number and is sent only when that packet arrives, which moves the state
 * to Playing.
 */
using System;
using System.Collections.Generic;
using Syravex.VideoSolutions.Media.Services.RtspServer;
using Xunit;

namespace Syravex.Tests.MediaServices
{
    /// <summary>An RTSP server session from PLAY to PAUSE (054 tests the Ready state's answers).</summary>
    public class RtspServerSessionTests
    {
        [Fact]
        public void PlayIsAnsweredOnTheFirstRtpPacketThenPausesBackToReady()
        {
            var context = new RtspServerSessionContext("[test] ", "12", "v=0\r\n", null);
            var responses = new List<RtspResponse>();
            var mediaRequests = new List<RtspRequest>();
            context.ResponseReady += responses.Add;
            context.MediaRequested += mediaRequests.Add;
            var play = new RtspRequestPlay(3, null, -2, 1);

            // Null because the answer is held back until the first packet arrives.
            Assert.Null(context.State.Play(play));
            Assert.Equal(new[] { (RtspRequest)play }, mediaRequests);
            Assert.Empty(responses);

            var firstPacket = new RtspRange(new DateTime(2011, 5, 3, 10, 0, 0, DateTimeKind.Utc), new DateTime(2011, 5, 3, 9, 0, 0, DateTimeKind.Utc));
            context.State.FirstRtpPacketReceived(firstPacket, 90000, 17);

            RtspResponse response = Assert.Single(responses);
            Assert.Equal(3, response.CSeq);
            Assert.Equal("12", response.Headers["Session"]);
            // The range is written as compact UTC timestamps with milliseconds; here the end is
            // earlier than the start, matching the negative scale of reverse play.
            Assert.Equal("clock=20110503T100000.000Z-20110503T090000.000Z", response.Headers["Range"]);
            Assert.Equal("-2", response.Headers["Scale"]);
            // seq and rtptime come from FirstRtpPacketReceived's last two arguments, 17 and 90000.
            Assert.Equal("seq=17;rtptime=90000", response.Headers["RTP-Info"]);
            Assert.Equal("Playing", context.State.Name);
            // Once Playing, a second first-packet notice is refused.
            Assert.Throws<InvalidOperationException>(() => context.State.FirstRtpPacketReceived(firstPacket, 0, 0));

            Assert.Equal(RtspResponse.StatusOk, context.State.Pause(new RtspRequestPause(4)).StatusCode);
            Assert.Equal("Ready", context.State.Name);
        }
    }
}
