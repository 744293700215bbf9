using System;
using System.Collections;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Remoting.Services;
using System.Runtime.Serialization.Formatters;
using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.VideoSolutions.Helpers.Networking;

namespace Syravex.VideoSolutions.Remoting
{
    /// <summary>The remoting set-up every process that talks to the site's services shares.</summary>
    public static class RemotingHelper
    {
        /// <summary>The name of the channel <see cref="CreateVvsChannel"/> registers.</summary>
        public const string VvsChannelName = "vvs";

        private static readonly object s_lock = new object();

        /// <summary>
        /// Registers, once per AppDomain, the binary TCP channel the services are reached over. It
        /// also listens (on a port the system picks) so that objects handed to a service, such as
        /// event subscribers, can be called back.
        /// </summary>
        public static void CreateVvsChannel()
        {
            lock (s_lock)
            {
                if (ChannelServices.GetChannel(VvsChannelName) != null) return;

                IDictionary properties = new Hashtable();
                properties["name"] = VvsChannelName;
                properties["port"] = 0;
                BinaryServerFormatterSinkProvider server = new BinaryServerFormatterSinkProvider();
                server.TypeFilterLevel = TypeFilterLevel.Full;
                ChannelServices.RegisterChannel(new TcpChannel(properties, new BinaryClientFormatterSinkProvider(), server), false);
            }
        }

        /// <summary>
        /// True when the agent's ping listener at <paramref name="host"/>:<paramref name="port"/>
        /// answers (one try).
        /// </summary>
        public static bool Ping(string host, int port, int sendTimeout, int receiveTimeout)
        {
            return NextivaPingSender.Send(host, port, receiveTimeout, sendTimeout, 1);
        }
    }

    /// <summary>Reports the objects this process hands out and receives over remoting to the log.</summary>
    public static class TrackingHandlerHelper
    {
        private static readonly object s_lock = new object();
        private static bool s_created;

        /// <summary>Registers the logging tracking handler, once per AppDomain.</summary>
        public static void CreateRemotingTrackingHandler()
        {
            lock (s_lock)
            {
                if (s_created) return;
                TrackingServices.RegisterTrackingHandler(new LoggingTrackingHandler());
                s_created = true;
            }
        }

        private sealed class LoggingTrackingHandler : ITrackingHandler
        {
            private static readonly IExtendedLog s_logger = GlobalLogManager.GetLogger(typeof(TrackingHandlerHelper));

            public void MarshaledObject(object obj, ObjRef or)
            {
                if (s_logger.SystemLogger.IsDebugEnabled)
                    s_logger.SystemLogger.Debug(string.Format("Marshaled {0} as {1}", obj.GetType().FullName, or.URI));
            }

            public void UnmarshaledObject(object obj, ObjRef or)
            {
                if (s_logger.SystemLogger.IsDebugEnabled)
                    s_logger.SystemLogger.Debug(string.Format("Unmarshaled {0}", or.URI));
            }

            public void DisconnectedObject(object obj)
            {
                if (s_logger.SystemLogger.IsDebugEnabled)
                    s_logger.SystemLogger.Debug(string.Format("Disconnected {0}", obj.GetType().FullName));
            }
        }
    }

    /// <summary>Names shared by the services' HTTP endpoints and their callers.</summary>
    public static class Constants
    {
        /// <summary>
        /// The HTTP header a request names a service in, and the answer says whether it is
        /// available ("true"/"false").
        /// </summary>
        public const string ServiceAvailable = "X-Syravex-ServiceAvailable";
    }
}
