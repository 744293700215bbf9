/*
 * Runs the streaming service end to end against local RTSP and HTTP cameras on 127.0.0.1. A
 * sources file names four cameras of known models and one of an unknown model; the service is
 * initialized with it, and each camera is opened through a StreamConsumer. Open connects, listens
 * until three frames arrive, checks that the camera has exactly one stream and that the first
 * frame is a key frame, runs an optional check, then disconnects and waits for the camera's stream
 * to end. The single fact covers unicast RTSP, MJPEG with a one-connection limit, multicast, a
 * refused stream path and an unknown camera, then disposes the service and deletes the file.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using CameraStandIn;
using Syravex.VideoSolutions;
using Syravex.VideoSolutions.Enterprise.Services.Common;
using Syravex.VideoSolutions.Enterprise.Services.Common.Helpers;
using Syravex.VideoSolutions.Security;
using Syravex.VideoSolutions.Services;
using Xunit;

namespace Syravex.Tests.StreamingService
{
    /// <summary>
    /// The streaming service (051's stream manager, started as an agent starts it) publishes the
    /// cameras of its sources file with each model's stream controller; a client's StreamConsumer
    /// opens a camera's stream through it, receives its frames and closes it.
    /// </summary>
    public class StreamManagerServiceTests
    {
        /// <summary>
        /// New ids on each run; WrongPath's source points at a path the RTSP camera does not serve.
        /// </summary>
        private static readonly Guid RtspCamera = Guid.NewGuid(), MjpegCamera = Guid.NewGuid(), MulticastCamera = Guid.NewGuid(), WrongPath = Guid.NewGuid();

        private static string SourcesFile(RtspCamera rtsp, HttpCamera http)
        {
            string rtspUri = "rtsp://127.0.0.1:" + rtsp.Port + "/";
            // A unique temp name keeps runs from sharing a file; the test's finally block deletes
            // it.
            string file = Path.Combine(Path.GetTempPath(), "w21-sources-" + Guid.NewGuid().ToString("N") + ".xml");
            // The MJPEG source's EncoderId of 1 is what the later check expects as "Video=1" in
            // the camera's request; the last source's model is unknown, so five sources are
            // written and four should load.
            File.WriteAllText(file,
                "<streamingSources>" +
                "<source id='" + RtspCamera + "' model='RTSP-Compatible' address='127.0.0.1' compression='H264' transmission='Unicast'>" +
                "<info key='RTSP_CommandString' value='" + rtspUri + rtsp.Path + "' /></source>" +
                "<source id='" + MjpegCamera + "' model='CCTVTech' address='127.0.0.1' port='" + http.Port + "' user='admin' password='pw' compression='Mjpeg'>" +
                "<info key='EncoderId' value='1' /></source>" +
                "<source id='" + MulticastCamera + "' model='ONVIF-Generic' address='127.0.0.1' compression='H264' maxConnections='2'>" +
                "<info key='RtspUri' value='" + rtspUri + rtsp.Path + "' /></source>" +
                "<source id='" + WrongPath + "' model='RTSP-Compatible' address='127.0.0.1' compression='H264'>" +
                "<info key='RTSP_CommandString' value='" + rtspUri + "no/such/stream' /></source>" +
                "<source id='" + Guid.NewGuid() + "' model='No such model' address='127.0.0.1' compression='H264' />" +
                "</streamingSources>");
            return file;
        }

        private static StreamConsumer Consumer(Site site, List<Hashtable> frames, ManualResetEvent enough, int count)
        {
            StreamConsumer consumer = new StreamConsumer();
            Assert.True(consumer.Init(site, true));
            consumer.OnReceiveData += (data, info) =>
            {
                // The lock makes each add and its count check one step, so the event is set once,
                // when the count-th frame is added (the third, for Open).
                lock (frames)
                {
                    frames.Add(new Hashtable(info) { { "Length", data.Length } });
                    if (frames.Count == count) enough.Set();
                }
            };
            return consumer;
        }

        private static void Open(Site site, Guid camera, string transport, Func<int> cameraStreams, Action whileListening = null)
        {
            var frames = new List<Hashtable>();
            var enough = new ManualResetEvent(false);
            StreamConsumer consumer = Consumer(site, frames, enough, 3);
            // With no transport the list stays null and the consumer is given none; otherwise a
            // one-item list.
            var transports = transport == null ? null : new VideoSolutions.Collections.StringList { transport };
            Assert.True(consumer.Connect(camera.ToString().ToUpperInvariant(), null, transports, null));
            Assert.True(consumer.StartListen());
            Assert.True(consumer.IsListening);
            // Waits up to ten seconds; on failure the message gives how many frames did arrive.
            Assert.True(enough.WaitOne(TimeSpan.FromSeconds(10)), "frames received: " + frames.Count);
            // cameraStreams counts streams open at the camera, so one means a single session for
            // this client.
            Assert.Equal(1, cameraStreams());
            // The first frame is a key frame (a JPEG picture, or the H.264 SPS, PPS and IDR slice).
            Assert.Equal("IFrame", frames[0][StreamingSourceService.FrameTypeKey]);
            if (whileListening != null) whileListening();

            Assert.True(consumer.Disconnect());
            Assert.Equal(StreamConsumer.FlowState.Initialized, consumer.State);
            // The stream at the camera may end after Disconnect returns, so this polls up to 50
            // times 100 ms, five seconds, before requiring zero.
            for (int i = 0; i < 50 && cameraStreams() > 0; i++) Thread.Sleep(100);
            Assert.Equal(0, cameraStreams());
            consumer.Dispose();
        }

        [Fact]
        public void ClientOpensEachModelsStreamThroughTheStreamingService_AndClosingEndsItAtTheCamera()
        {
            // The profile manager is put on the AppDomain before the service is created and
            // cleared again in finally.
            AppDomain.CurrentDomain.SetData("profile.manager", ProfileManager.GetInstance());
            var service = new StreamManagerService();
            using (var rtsp = new RtspCamera("live/main", 100000))
            using (var http = new HttpCamera("GetStream.cgi", 100000))
            {
                string sources = SourcesFile(rtsp, http);
                try
                {
                    service.Initialize(new Hashtable { { StreamManagerService.SourcesFileParameter, sources }, { "MulticastEnabled", true } });
                    Assert.True(service.IsAlive());
                    // The source of an unknown model is left out.
                    Assert.Equal(4, service.Sources.Count);
                    // MulticastEnabled, passed at initialization, is read back through the
                    // service's properties.
                    Assert.Equal(true, service.GetProperties(new VideoSolutions.Collections.StringList { "MulticastEnabled" })["MulticastEnabled"]);

                    Site site = Site.Create(new[] { new Uri("tcp://127.0.0.1:1/") });
                    site.Identity = new SyravexIdentity("operator", Guid.NewGuid(), null, true);

                    // RTSP H.264, unicast: the key frame comes first; TEARDOWN ends it at the camera.
                    Open(site, RtspCamera, null, () => rtsp.ActiveStreams);
                    // Each recorded request line starts with its method, so the first
                    // space-separated token is compared.
                    Assert.Equal(new[] { "DESCRIBE", "SETUP", "PLAY", "TEARDOWN" }, rtsp.Requests.Select(r => r.Split(' ')[0]).ToArray());

                    // MJPEG over HTTP: the camera's stream CGI with the encoder id; closing drops the connection.
                    // The source takes one connection: a second client is refused while the first listens.
                    Open(site, MjpegCamera, null, () => http.ActiveStreams, () =>
                    {
                        StreamConsumer second = Consumer(site, new List<Hashtable>(), new ManualResetEvent(false), 1);
                        // Runs inside whileListening, so the first consumer still holds the
                        // source's one connection when the second asks.
                        Assert.Equal(StreamConsumer.ConnectionErrorCodes.CameraOutOfConnections, second.ConnectEx(MjpegCamera.ToString().ToUpperInvariant(), null, null, null));
                        second.Dispose();
                    });
                    Assert.Equal("/GetStream.cgi?Video=1", http.Requests.Single());

                    // Multicast: asked for by the client's transport, sent by the camera to its group.
                    Open(site, MulticastCamera, @"*\*\*\multicast", () => rtsp.ActiveStreams);
                    // The same RTSP camera serves both sources; Skip(4) passes over the unicast
                    // session's four requests.
                    Assert.Equal(new[] { "DESCRIBE", "SETUP", "PLAY", "TEARDOWN" }, rtsp.Requests.Skip(4).Select(r => r.Split(' ')[0]).ToArray());

                    // A wrong stream path: the camera refuses the DESCRIBE, so listening does not start.
                    StreamConsumer wrong = Consumer(site, new List<Hashtable>(), new ManualResetEvent(false), 1);
                    Assert.True(wrong.Connect(WrongPath.ToString().ToUpperInvariant()));
                    // The last request is the DESCRIBE to the wrong path, so no SETUP or PLAY
                    // followed it.
                    Assert.False(wrong.StartListen());
                    Assert.Equal("DESCRIBE rtsp://127.0.0.1:" + rtsp.Port + "/no/such/stream", rtsp.Requests.Last());
                    Assert.True(wrong.Disconnect());
                    wrong.Dispose();

                    // An unknown camera: the device is offline.
                    StreamConsumer unknown = Consumer(site, new List<Hashtable>(), new ManualResetEvent(false), 1);
                    // A fresh id matches no source, which the consumer reports as DeviceOffline.
                    Assert.Equal(StreamConsumer.ConnectionErrorCodes.DeviceOffline, unknown.ConnectEx(Guid.NewGuid().ToString(), null, null, null));
                    unknown.Dispose();
                }
                finally
                {
                    service.Dispose();
                    AppDomain.CurrentDomain.SetData("profile.manager", null);
                    File.Delete(sources);
                }
                // Outside the try, so it is only checked when the body passed; after Dispose the
                // service is no longer alive.
                Assert.False(service.IsAlive());
            }
        }
    }
}
