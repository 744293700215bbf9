// Runs the camera stand-in alone: an RTSP camera (H.264 at rtsp://127.0.0.1:<rtsp port>/live/main)
// and a camera web server (MJPEG at http://127.0.0.1:<http port>/GetStream.cgi), streaming until
// Enter is pressed (or the input ends).
using System;
using System.Globalization;

namespace CameraStandIn
{
    internal static class Program
    {
        /// <summary>Arguments: the RTSP port and the HTTP port (8554 and 8080 when not given).</summary>
        private static int Main(string[] args)
        {
            int rtspPort = args.Length > 0 ? int.Parse(args[0], CultureInfo.InvariantCulture) : 8554;
            int httpPort = args.Length > 1 ? int.Parse(args[1], CultureInfo.InvariantCulture) : 8080;
            using (var rtsp = new RtspCamera("live/main", int.MaxValue, rtspPort))
            using (var http = new HttpCamera("GetStream.cgi", int.MaxValue, httpPort))
            {
                Console.WriteLine("Camera stand-in: rtsp://127.0.0.1:{0}/{1} (multicast group {2}), http://127.0.0.1:{3}/{4}; press Enter to stop.",
                    rtsp.Port, rtsp.Path, rtsp.MulticastGroup, http.Port, http.MjpegCgi);
                Console.ReadLine();
                Console.WriteLine("RTSP requests: {0}", string.Join(", ", rtsp.Requests));
                Console.WriteLine("HTTP requests: {0}", string.Join(", ", http.Requests));
            }
            return 0;
        }
    }
}
