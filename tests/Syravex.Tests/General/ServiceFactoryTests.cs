using System;
using System.Collections;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using Syravex.VideoSolutions;
using Syravex.VideoSolutions.Collections;
using Syravex.VideoSolutions.General.Exceptions;
using Syravex.VideoSolutions.Helpers.Networking;
using Xunit;

namespace Syravex.Tests.General
{
    /// <summary>
    /// The remote-services framework: a remote client finds a service's profile through the site's
    /// directory service and calls the service through the proxy the factory hands out.
    /// </summary>
    public class ServiceFactoryTests
    {
        public interface IEcho
        {
            string Echo(string text);
        }

        private sealed class EchoService : MarshalByRefObject, IEcho
        {
            public string Echo(string text) { return "echo:" + text; }
            /// <summary>
            /// Returning null gives the marshalled object a remoting lease that never expires, so
            /// it stays reachable for the whole test.
            /// </summary>
            public override object InitializeLifetimeService() { return null; }
        }

        /// <summary>The site's directory, as the test's remote server: answers from its own profiles.</summary>
        private sealed class Directory : MarshalByRefObject, IDirectoryService
        {
            /// <summary>
            /// Profiles are keyed by unique id. ClientAdlers records each checksum the
            /// four-argument look-up receives, in call order.
            /// </summary>
            public readonly Hashtable Profiles = new Hashtable();
            public readonly ArrayList ClientAdlers = new ArrayList();

            /// <summary>
            /// Gives the stored profile, or null for an unknown id.
            /// </summary>
            public Profile GetServiceProfile(string serviceId) { return (Profile)Profiles[serviceId]; }

            /// <summary>
            /// Available tells whether the id is known. In sync is true only when the stored
            /// profile's checksum equals the client's, and then null is returned so the client
            /// keeps its own copy. An unknown id gives false for both and a null profile.
            /// </summary>
            public Profile GetServiceProfile(string serviceId, long clientAdler, out bool isClientProfileInSync, out bool available)
            {
                ClientAdlers.Add(clientAdler);
                Profile profile = (Profile)Profiles[serviceId];
                available = profile != null;
                isClientProfileInSync = profile != null && profile.GetAdler32Value(null) == clientAdler;
                return isClientProfileInSync ? null : profile;
            }

            /// <summary>
            /// Ignores the query text and returns every stored profile.
            /// </summary>
            public LinkedList Query(string query) { return new LinkedList(Profiles.Values); }
            public bool IsAlive() { return true; }
            public bool Online { get; set; }
            /// <summary>
            /// The setter discards its value, so this is always the profile stored under
            /// DirectoryService.
            /// </summary>
            public Profile Profile { get { return (Profile)Profiles["DirectoryService"]; } set { } }
            public IReadOnlyProfile ReadOnlyProfile { get { return Profile; } }
            public object State { get; set; }
            public PropertyBag GetProperties(StringList propertyNames) { return new PropertyBag(); }
            public bool SetProperties(PropertyBag properties, out StringList errorList) { errorList = new StringList(); return true; }
            public override object InitializeLifetimeService() { return null; }
        }

        private static Profile MakeProfile(string uniqueId, string destination)
        {
            Profile profile = new Profile { UniqueId = uniqueId, Name = uniqueId };
            // One endpoint, of the private type, at the given destination.
            profile.Endpoints.Endpoint = new[] { new Endpoint { destination = destination, Type = EndpointType.Private } };
            return profile;
        }

        /// <summary>
        /// Binding to port 0 lets the system pick an unused port, which is read back and released
        /// for the caller.
        /// </summary>
        private static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        [Fact]
        public void RemoteClientResolvesServiceThroughDirectoryAndReusesCurrentProfile()
        {
            int port = FreePort();
            string endpoint = "tcp://127.0.0.1:" + port + "/";
            // A channel name built from the port keeps this channel from clashing with other
            // registered channels. bindTo limits it to loopback.
            Hashtable props = new Hashtable { { "name", "site-" + port }, { "port", port }, { "bindTo", "127.0.0.1" } };
            // Full type filtering lets the server's formatter deserialize any serializable type
            // rather than only the low-level set.
            TcpChannel channel = new TcpChannel(props, null, new BinaryServerFormatterSinkProvider { TypeFilterLevel = System.Runtime.Serialization.Formatters.TypeFilterLevel.Full });
            ChannelServices.RegisterChannel(channel, false);
            Directory directory = new Directory();
            EchoService echo = new EchoService();
            string echoId = "Echo" + Guid.NewGuid().ToString("N");
            try
            {
                // The directory's profile and the echo service's profile share one endpoint. Each
                // object is then marshalled with its id as its URI.
                directory.Profiles["DirectoryService"] = MakeProfile("DirectoryService", endpoint);
                directory.Profiles[echoId] = MakeProfile(echoId, endpoint);
                RemotingServices.Marshal(directory, "DirectoryService");
                RemotingServices.Marshal(echo, echoId);

                // With no copy kept yet, this look-up sends -1, the first value the directory
                // records.
                IEcho first = (IEcho)ServiceFactory.GetService(typeof(IEcho), new Uri(endpoint), echoId);
                Assert.Equal("echo:a", first.Echo("a"));

                // The second look-up sends the checksum of the cached copy and is told it is current.
                IEcho second = (IEcho)ServiceFactory.GetService(typeof(IEcho), new Uri(endpoint), echoId);
                Assert.Equal("echo:b", second.Echo("b"));
                // The checksum of the profile the directory holds, which the second look-up must
                // have sent unchanged.
                long cached = directory.Profiles[echoId] is Profile p ? p.GetAdler32Value(null) : 0;
                Assert.Equal(new object[] { -1L, cached }, directory.ClientAdlers.ToArray());

                // An unknown service gives no proxy.
                Assert.Null(ServiceFactory.GetService(typeof(IEcho), new Uri(endpoint), "NoSuchService"));
            }
            finally
            {
                // Disconnecting both objects and unregistering the channel in finally frees the
                // port and the URIs even when an assertion fails.
                RemotingServices.Disconnect(directory);
                RemotingServices.Disconnect(echo);
                ChannelServices.UnregisterChannel(channel);
            }
        }

        [Fact]
        public void InProcessServiceOutsideAnAgentIsNotFound()
        {
            // The in-process look-up throws NotFoundException here. With a null site and an
            // endpoint on port 1, GetService returns null rather than throwing.
            Assert.Throws<NotFoundException<string>>(() => ServiceFactory.GetServiceInCurrentProcess("AnyService"));
            Assert.Null(ServiceFactory.GetService(typeof(IEcho), MakeProfile("X", "tcp://127.0.0.1:1/"), (Site)null));
        }
    }

    /// <summary>The rules of a service profile that the framework and the services rest on.</summary>
    public class ProfileTests
    {
        [Fact]
        public void ProfileRules()
        {
            Profile profile = new Profile { UniqueId = "Cam1", Version = 3 };
            profile.Categories.Category = new[] { new Category { name = "47C81806-69B8-49DA-9917-768A941903BF" } };
            profile.Endpoints.Endpoint = new[]
            {
                new Endpoint { destination = "http://10.0.0.1/", Type = EndpointType.Public },
                new Endpoint { destination = "tcp://127.0.0.1:8000/", Type = EndpointType.Private },
            };
            profile.Initialization.Param = new[] { new VideoSolutions.Helpers.Param { name = "SessionId", Value = Guid.Empty } };

            // The category match ignores case: the stored uppercase GUID text matches its
            // lowercase form.
            Assert.True(profile.IsCategorySupported("47c81806-69b8-49da-9917-768a941903bf"));
            Assert.False(profile.IsCategorySupported("F2E1923C-227D-4f0f-AE8C-CE4DEB42D0C0"));
            // GetPrivateEndpoint picks the endpoint typed Private, here the second of the two.
            Assert.Equal("tcp://127.0.0.1:8000/", profile.Endpoints.GetPrivateEndpoint().destination);

            // A copy through XML is the same registration, with the same checksum.
            Profile copy = Profile.Parse(profile.ToXml());
            Assert.Equal(profile.GetAdler32Value(null), copy.GetAdler32Value(null));
            Assert.Equal(Guid.Empty.ToString(), copy.Initialization.GetParam("SessionId").Value);

            // Only the version differs: equivalent unless versions are compared.
            copy.Version = 4;
            // With only the version changed, IsEquivalentTo holds when its second argument is
            // false and fails when it is true.
            Assert.True(copy.IsEquivalentTo(profile, false));
            Assert.False(copy.IsEquivalentTo(profile, true));
            Assert.Equal(4, copy.Version);
            // A changed friendly name breaks equivalence even without version comparison, and it
            // changes the checksum.
            copy.FriendlyName = "moved";
            Assert.False(copy.IsEquivalentTo(profile, false));
            Assert.NotEqual(profile.GetAdler32Value(null), copy.GetAdler32Value(null));
        }
    }

    /// <summary>Endpoint checks: the datagram ping and the validator's ordering of endpoints.</summary>
    public class EndpointValidatorTests
    {
        [Fact]
        public void AgentPingAnswersOnlyItsToken()
        {
            // Binding a datagram socket to port 0 finds a free UDP port, which is released before
            // the listener takes it.
            IPEndPoint ep = new IPEndPoint(IPAddress.Loopback, 0);
            Socket probe = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            probe.Bind(ep);
            int port = ((IPEndPoint)probe.LocalEndPoint).Port;
            probe.Close();

            // The listener answers only datagrams that carry NextivaPingSender's token.
            CustomPingListener listener = new CustomPingListener(NextivaPingSender.PingToken, new IPEndPoint(IPAddress.Loopback, port), 250, 250);
            listener.StartListening();
            try
            {
                Assert.True(NextivaPingSender.Send("127.0.0.1", port, 500, 250, 1));
                // A sender with a different token gets no answer, so Send returns false.
                Assert.False(CustomPingSender.Send("OtherToken", "127.0.0.1", port, 250, 250, 1));

                // With only the datagram listener on that port, the validator for a tcp endpoint
                // there still reports it valid.
                EndpointValidator validator = EndpointValidator.GetValidator("tcp://127.0.0.1:" + port + "/");
                Assert.True(validator.IsEndpointValid());
            }
            finally
            {
                listener.StopListening();
            }
            // Once the listener has stopped, the same ping fails.
            Assert.False(NextivaPingSender.Send("127.0.0.1", port, 250, 250, 1));
        }

        [Fact]
        public void KnownValidEndpointsAreSearchedFirst()
        {
            Uri dead = new Uri("tcp://127.0.0.1:1/");
            Uri alive = new Uri("tcp://127.0.0.2:2/");
            // The endpoint collection is shared static state, so it is locked while the alive
            // endpoint's info is marked valid. The mark stays in place for later look-ups.
            lock (EndpointValidator.EndpointValidatorCollection)
            {
                EndpointInfoCollection infos = EndpointValidator.GetEndpointInfoCollection();
                EndpointValidator.GetEndpointInfo(infos, alive.Authority, alive.Host, alive.Port).m_valid = true;
            }
            // The known-valid endpoint moves ahead: the input [dead, alive] comes back as [alive,
            // dead].
            Assert.Equal(new[] { alive, dead }, EndpointValidator.GetOptimizedSearchingUriList(new[] { dead, alive }, null).ToArray());
            // An ftp address gets no validator.
            Assert.Null(EndpointValidator.GetValidator("ftp://127.0.0.1/"));
        }

        [Fact]
        public void HostnameEndpointIsResolvedWithoutADirectorySetting()
        {
            // The host name is turned into its address when the validator is made, with no
            // directory setting present.
            Assert.Equal("127.0.0.1", EndpointValidator.GetValidator("tcp://localhost:8000/").Endpoint.Host);
        }
    }
}
