using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using CameraStandIn;
using Syravex.CommonFoundation.MediaCommon;
using Syravex.Vms.CameraAdaptors.CCTVTech.StreamConsumer;
using Syravex.Vms.CameraAdaptors.StreamConsumer.Common;
using Syravex.Vms.ServiceSDK.Common.SdkHelpers;
using Syravex.Vms.Streaming.Adaptors.Common;
using Syravex.Vms.ServiceSDK.Common;
using Syravex.Vms.Streaming.Common;
using Xunit;
using MobotixUtils = Syravex.Vms.CameraAdaptors.Mobotix.StreamConsumer.Utils;
using S5000 = Syravex.Vms.CameraAdaptors.S5000.StreamConsumer;
using Rcp = Syravex.Vms.CameraAdaptors.Bosch.StreamConsumer.Rcp;

namespace Syravex.Tests.Streaming
{
    /// <summary>
    /// Adaptors that talk HTTP to the camera (CGI requests, MJPEG over HTTP) against the camera
    /// stand-ins on 127.0.0.1.
    /// </summary>
    public class HttpCameraAdaptorTests
    {
        /// <summary>
        /// Reads the facade's callback results as soon as Create returns, so it needs the callback
        /// to have run by then; a reported error is rethrown, otherwise the created controller
        /// (null if the callback never ran) comes back.
        /// </summary>
        private static IStreamController Create(IInitializableStreamController controller, int httpPort, ECompression compression, Dictionary<string, object> info)
        {
            var config = new StreamingConfig("model", Guid.NewGuid(), Guid.NewGuid(), IPAddress.Loopback, httpPort, "user", "pass", compression, info);
            IStreamController created = null;
            Exception error = null;
            StreamControllerFacade.Create(controller, new StreamId(Guid.NewGuid()), config, ETransmissionMode.Unicast,
                new StreamDestination(EStreamClientType.Viewer, IPAddress.Loopback), null,
                (id, c, e) => { created = c; error = e; });
            if (error != null) throw error;
            return created;
        }

        /// <summary>
        /// The handler locks the list because frames may arrive on a thread other than the test's;
        /// done is set when the count is first reached, and a timeout after 10 seconds fails the
        /// test with the number received so far.
        /// </summary>
        private static List<FrameReceivedEventArgs> Read(IStreamController controller, int count)
        {
            var frames = new List<FrameReceivedEventArgs>();
            var done = new ManualResetEvent(false);
            controller.Consumer.FrameReceived += f => { lock (frames) { frames.Add(f); if (frames.Count == count) done.Set(); } };
            controller.Start();
            Assert.True(done.WaitOne(TimeSpan.FromSeconds(10)), "frames received: " + frames.Count);
            controller.Close();
            return frames;
        }

        [Fact]
        public void CCTVTechH264_TakesRtspPathOfItsEncoderFromCameraNetworkPage()
        {
            using (var rtsp = new RtspCamera("live1", 3))
            using (var http = new HttpCamera("GetStream.cgi", 0))
            {
                http.SetPage("GetNetwork.cgi", "Path_Live0=rtsp://127.0.0.1:1/none<br>Path_Live1=rtsp://127.0.0.1:" + rtsp.Port + "/live1<br>");
                var info = new Dictionary<string, object> { { StreamConsumerInfoConstants.EncoderId, 1 } };

                List<FrameReceivedEventArgs> frames = Read(Create(new CCTVTechStreamController(), http.Port, ECompression.H264, info), 3);

                Assert.Equal(EFrameType.IFrame, frames[0].FrameType);
                // The adaptor's first RTSP request describes exactly the path read from the page,
                // and its first HTTP request was for that page.
                Assert.Equal("DESCRIBE rtsp://127.0.0.1:" + rtsp.Port + "/live1", rtsp.Requests[0]);
                Assert.Equal("/GetNetwork.cgi", http.Requests[0]);
            }
        }

        [Fact]
        public void CCTVTechMjpeg_ReadsEachPictureOfTheHttpStream_WithOrWithoutLength()
        {
            using (var http = new HttpCamera("GetStream.cgi", 3))
            {
                var info = new Dictionary<string, object> { { StreamConsumerInfoConstants.EncoderId, 2 } };
                IStreamController controller = Create(new CCTVTechStreamController(), http.Port, ECompression.Mjpeg, info);
                Assert.Equal(CCTVTechConstants.CCTVTechHttpUnicastMJpegProtocol, controller.Transport);

                List<FrameReceivedEventArgs> frames = Read(controller, 3);

                // EncoderId 2 becomes the Video=2 query, and the whole stream arrives over that
                // one request.
                Assert.Equal(new[] { "/GetStream.cgi?Video=2" }, http.Requests);
                for (int i = 0; i < 3; i++)
                {
                    Assert.Equal(HttpCamera.PictureSize(i), frames[i].Data.Length);
                    Assert.Equal(new byte[] { 0xFF, 0xD8 }, frames[i].Data.Take(2).ToArray());
                    Assert.Equal(EFrameType.IFrame, frames[i].FrameType);
                }
            }
        }

        [Fact]
        public void CCTVTechMjpeg_StartFailsWhenCameraRefusesStream()
        {
            using (var http = new HttpCamera("GetStream.cgi", 1))
            {
                http.Dispose();
                IStreamController controller = Create(new CCTVTechStreamController(), http.Port, ECompression.Mjpeg,
                    new Dictionary<string, object> { { StreamConsumerInfoConstants.EncoderId, 1 } });
                Assert.Throws<InvalidOperationException>(() => controller.Start());
            }
        }

        /// <summary>
        /// The request's text ends with the payload's string, URL-encoded, so the space in "Lobby
        /// 1" becomes %20.
        /// </summary>
        [Fact]
        public void BoschRcpRequest_SendsAUnicodePayloadAsItsText()
        {
            var payload = new Rcp.RcpPayload();
            payload.WriteUnicode("Lobby 1");

            var request = new Rcp.RcpRequest(Rcp.RcpOpCodes.UnitId, Rcp.RcpDirection.WRITE, Rcp.RcpType.P_UNICODE, 0, payload);

            Assert.EndsWith("&payload=Lobby%201", request.ToString());
        }

        [Fact]
        public void Mobotix_ReadsNetworkSettingsAndDisplayModes_AndDefaultsWhenCameraFails()
        {
            using (var http = new HttpCamera("none", 0))
            {
                var helper = new HttpCommunicationHelper(AdaptorLogHelper.TraceLog, "Mobotix", "127.0.0.1", http.Port, "admin", "meinsm");
                string gateway, mask;
                MobotixUtils.GetNetworkPropreties(helper, out gateway, out mask);
                Assert.Equal("0.0.0.0", gateway);
                Assert.Equal("0.0.0.0", mask);
                Assert.Empty(MobotixUtils.GetPossibleDisplayModes(helper));

                // Once the pages exist, the gateway comes from the default entry of ETH_ROUTE, the
                // mask from ETH_NETMASK, and the modes from the comma-separated display_mode list.
                http.SetPage("admin/showconfig", "ETH_IP=10.1.2.3\nETH_NETMASK=255.255.255.0\nETH_ROUTE=default:10.1.2.254\n");
                http.SetPage("control/control", "camera=right\ndisplay_mode=simple,surround,panorama\n");
                MobotixUtils.GetNetworkPropreties(helper, out gateway, out mask);
                Assert.Equal("10.1.2.254", gateway);
                Assert.Equal("255.255.255.0", mask);
                Assert.Equal(new[] { "simple", "surround", "panorama" }, MobotixUtils.GetPossibleDisplayModes(helper));
                Assert.Contains("/control/control?list&section=general", http.Requests);
            }
        }

        [Fact]
        public void S5000SerialPortHalfDuplexSlave_AnswersEachDeviceFrameAndKeepsReading()
        {
            // The listener stands in for the camera's tunnel endpoint, and its port is passed as
            // the adaptor's HTTP port. The adaptor opens two connections to it, a download and
            // then an upload.
            var tunnel = new TcpListener(IPAddress.Loopback, 0);
            tunnel.Start();
            try
            {
                var info = new Dictionary<string, object>
                {
                    { S5000.S5000Constants.UART_MODE_KEY, S5000.S5000Constants.SERIAL_PORT_HALF_DUPLEX_SLAVE },
                    { S5000.S5000Constants.UART_RECEIVE_TIMEOUT_KEY, 2000 },
                };
                IStreamController controller = Create(new S5000.S5000SerialPortStreamController(), ((IPEndPoint)tunnel.LocalEndpoint).Port, ECompression.Unknown, info);
                var frames = new List<byte>();
                // The server answers each frame at once, from within the frame's delivery.
                controller.SerialDataConsumer.SerialDataReceived += e => { lock (frames) frames.Add(e.Data[0]); controller.SerialDataConsumer.SendData(new byte[] { 0xA0, e.Data[0] }); };
                controller.Start();

                using (TcpClient download = Accept(tunnel))
                {
                    NetworkStream get = download.GetStream();
                    get.ReadTimeout = 5000;
                    // Skips the request's header lines up to the empty one; the 5-second read
                    // timeout makes a missing header fail the test instead of hanging it.
                    while (ReadLine(get) != "") { }
                    // 19 is the byte length of the status line plus the blank line that ends the
                    // headers.
                    get.Write(Encoding.ASCII.GetBytes("HTTP/1.0 200 OK\r\n\r\n"), 0, 19);
                    using (TcpClient upload = Accept(tunnel))
                    {
                        NetworkStream post = upload.GetStream();
                        post.ReadTimeout = 5000;
                        while (ReadLine(post) != "") { }
                        // 18 is the length of "http tunnel accept", the reply that completes the
                        // tunnel on the upload connection.
                        post.Write(Encoding.ASCII.GetBytes("http tunnel accept"), 0, 18);

                        // Two frames in turn prove the adaptor keeps reading after its first
                        // answer. Each answer is read one byte per Read call, so a short read
                        // cannot mix the two bytes.
                        for (byte frame = 1; frame <= 2; frame++)
                        {
                            get.Write(new[] { frame }, 0, 1);
                            var answer = new byte[2];
                            Assert.Equal(1, post.Read(answer, 0, 1));
                            Assert.Equal(1, post.Read(answer, 1, 1));
                            Assert.Equal(new byte[] { 0xA0, frame }, answer);
                        }
                        // The handler saw the frames in the order they were sent, once each.
                        lock (frames) Assert.Equal(new byte[] { 1, 2 }, frames);
                        controller.Close();
                    }
                }
            }
            finally
            {
                tunnel.Stop();
            }
        }

        private static TcpClient Accept(TcpListener listener)
        {
            // Waits at most 10 seconds for the adaptor's next connection.
            var accepted = listener.AcceptTcpClientAsync();
            Assert.True(accepted.Wait(TimeSpan.FromSeconds(10)), "the adaptor did not open its tunnel");
            return accepted.Result;
        }

        /// <summary>
        /// Reads one byte at a time up to a newline or the end of the stream and drops a trailing
        /// carriage return. At the end of the stream it returns what it has read, which may be
        /// empty and so ends the callers' header loops.
        /// </summary>
        private static string ReadLine(NetworkStream stream)
        {
            var line = new StringBuilder();
            int b;
            while ((b = stream.ReadByte()) >= 0 && b != '\n') line.Append((char)b);
            return line.ToString().TrimEnd('\r');
        }
    }
}
