/*
 * Runs two RTSP adaptors' controllers against a local RTSP camera on loopback. Create builds a
 * configuration that puts the per-camera settings in the info dictionary, applies the chosen
 * transmission mode, lets the facade make the controller and rethrows any error its callback
 * reports. The generic adaptor's test reads every frame the camera sends and checks the rebuilt
 * key frame and the RTSP request sequence. The other test checks that the stream location comes
 * from the info and that Start fails without it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using CameraStandIn;
using Syravex.CommonFoundation.MediaCommon;
using Syravex.Vms.CameraAdaptors.RTSPGeneric.StreamConsumer;
using Syravex.Vms.CameraAdaptors.ScallopImaging.StreamConsumer;
using Syravex.Vms.CameraAdaptors.StreamConsumer.Common;
using Syravex.Vms.Streaming.Adaptors.Common;
using Syravex.Vms.ServiceSDK.Common;
using Syravex.Vms.Streaming.Common;
using Xunit;

namespace Syravex.Tests.Streaming
{
    /// <summary>
    /// Camera adaptors' stream controllers, created by the streaming parts' creation process,
    /// read frames from the camera stand-in on 127.0.0.1.
    /// </summary>
    public class StreamConsumerTests
    {
        private static IStreamController Create(IInitializableStreamController controller, Dictionary<string, object> info, ETransmissionMode mode)
        {
            // Port 0 in the configuration; the tests give the camera's port through the info
            // instead.
            var config = new StreamingConfig("model", Guid.NewGuid(), Guid.NewGuid(), IPAddress.Loopback, 0, "user", "pass", ECompression.H264, info);
            IStreamController created = null;
            Exception error = null;
            StreamControllerFacade.Create(controller, new StreamId(Guid.NewGuid()), config, mode,
                new StreamDestination(EStreamClientType.Viewer, IPAddress.Loopback), null,
                (id, c, e) => { created = c; error = e; });
            if (error != null) throw error;
            return created;
        }

        [Fact]
        public void RtspGenericController_ReadsWholeFramesFromCamera_AndTearsDownOnClose()
        {
            using (var camera = new RtspCamera("live/main", 5))
            {
                var info = new Dictionary<string, object> { { RTSPGenericConstants.RTSP_CommandString, "rtsp://127.0.0.1:" + camera.Port + "/live/main" } };
                IStreamController controller = Create(new RTSPGenericStreamController(), info, ETransmissionMode.Multicast);
                Assert.Equal(@"RTSPGenericH264\rtp\udp\multicast", controller.Transport);

                // The unicast transport is used when the source forces it.
                controller = Create(new RTSPGenericStreamController(), info, ETransmissionMode.Unicast);
                Assert.True(controller.IsStreamConsumer());

                var frames = new List<FrameReceivedEventArgs>();
                var done = new ManualResetEvent(false);
                // Done when the count reaches the camera's frame count, so every frame it sends is
                // awaited.
                controller.Consumer.FrameReceived += f => { lock (frames) { frames.Add(f); if (frames.Count == camera.FrameCount) done.Set(); } };
                controller.Start();
                Assert.True(done.WaitOne(TimeSpan.FromSeconds(10)), "frames received: " + frames.Count);
                controller.Close();

                FrameReceivedEventArgs key = frames[0];
                Assert.Equal(EFrameType.IFrame, key.FrameType);
                // SPS, PPS and the IDR slice rebuilt from its FU-A fragments, each after a start code.
                Assert.Equal(3 * 4 + 4 + 4 + RtspCamera.IdrSize, key.Data.Length);
                Assert.Equal(new byte[] { 0, 0, 0, 1, 0x67 }, key.Data.Take(5).ToArray());
                // Offset 20 is the first byte after the slice's start code; 0x65 is an H.264 NAL
                // header of type 5, an IDR slice, just as 0x67 above is type 7, an SPS.
                Assert.Equal(0x65, key.Data[4 + 4 + 4 + 4 + 4]);
                Assert.All(frames.Skip(1), f => Assert.Equal(EFrameType.PFrame, f.FrameType));
                // Close must send TEARDOWN, so it is the last of the four requests.
                Assert.Equal(new[] { "DESCRIBE", "SETUP", "PLAY", "TEARDOWN" }, camera.Requests.Select(r => r.Split(' ')[0]).ToArray());
                Assert.False(controller.IsOnline());
            }
        }

        [Fact]
        public void ScallopController_TakesRtspPortAndPathFromPinInfo_AndFailsWithoutThem()
        {
            using (var camera = new RtspCamera("h264", 1))
            {
                IStreamController missing = Create(new ScallopImagingStreamController(), new Dictionary<string, object>(), ETransmissionMode.Unicast);
                // Creating succeeds without the info; only Start fails, and the message is matched
                // by substring.
                var e = Assert.Throws<Exception>(() => missing.Start());
                Assert.Contains("RTSP Querry", e.Message);

                // The value is port and path only; the adaptor adds the loopback host, as the
                // DESCRIBE checked below shows.
                var info = new Dictionary<string, object> { { StreamConsumerInfoConstants.RtspUri, camera.Port + "/h264" } };
                IStreamController controller = Create(new ScallopImagingStreamController(), info, ETransmissionMode.Unicast);
                var got = new ManualResetEvent(false);
                controller.Consumer.FrameReceived += f => got.Set();
                controller.Start();
                Assert.True(got.WaitOne(TimeSpan.FromSeconds(10)));
                controller.Close();
                Assert.Equal("DESCRIBE rtsp://127.0.0.1:" + camera.Port + "/h264", camera.Requests[0]);
            }
        }
    }
}
