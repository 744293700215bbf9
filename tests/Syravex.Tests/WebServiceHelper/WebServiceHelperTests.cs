/*
 * Hosts a minimal SOAP service on loopback that answers two of the web service's operations. It
 * then checks that a ServiceClient built by ThinWebServiceHelper from a list of site endpoints
 * logs in and reads cameras from it. The service contract reuses the client's contract name,
 * namespace and action URIs so that the client's requests reach these methods. The service object
 * records the token it received so the test can compare it with what was sent. A separate test
 * checks that CameraBasicInfo keeps its runtime type when DataContractSerializer writes and reads
 * it as an ObjectID.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization;
using System.ServiceModel;
using schemas.syravex.com._2010._04._12.NextivaWS;
using Syravex.VideoSolutions.WebServiceHelper;
using Xunit;

namespace Syravex.Tests.WebServiceHelper
{
    /// <summary>
    /// The site side of the NextivaWS core service as it appears on the wire, for the operations
    /// the ServiceClient sends.
    /// </summary>
    [ServiceContract(Name = "IService", Namespace = "http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public interface ISiteWebService
    {
        /// <summary>
        /// Actions and reply actions are spelled out because the client sends these exact URIs, and
        /// WCF routes an incoming message by its action.
        /// </summary>
        [OperationContract(Action = "http://schemas.syravex.com/2010/04/12/NextivaWS/IService/TokenLogin", ReplyAction = "http://schemas.syravex.com/2010/04/12/NextivaWS/IService/TokenLoginResponse")]
        LoginInfo TokenLogin(byte[] authenticationToken);

        [OperationContract(Action = "http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetCameraInfo", ReplyAction = "http://schemas.syravex.com/2010/04/12/NextivaWS/IService/GetCameraInfoResponse")]
        CameraInfo[] GetCameraInfo(CameraInfo filter);
    }

    /// <summary>
    /// ServiceHost accepts a ready-made service instance only in single-instance mode. This is also
    /// what lets the test read ReceivedToken from the same object it passed in.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class SiteWebService : ISiteWebService
    {
        /// <summary>
        /// This holds the token of the last TokenLogin call. It stays null until the client logs
        /// in.
        /// </summary>
        public byte[] ReceivedToken;

        public LoginInfo TokenLogin(byte[] authenticationToken)
        {
            ReceivedToken = authenticationToken;
            // The session ID is fixed so the client side can assert on it after the round trip.
            return new LoginInfo { SessionID = "session-1" };
        }

        public CameraInfo[] GetCameraInfo(CameraInfo filter)
        {
            // Every field the test asserts on is set, so that each one is checked to survive the
            // SOAP serialization both ways.
            return new[] { new CameraInfo { ResourceID = "cam-7", SiteResourceID = "site-1", Name = "Lobby", IntelliStreamCameraNumber = 7, IsPtz = true } };
        }
    }

    public class WebServiceHelperTests
    {
        /// <summary>
        /// Binds to port 0 so the OS picks a free port, reads the port number back, and releases
        /// the port so the service host can open it.
        /// </summary>
        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        [Fact]
        public void ClientFromSiteEndpointsLogsInAndReadsCamerasOverSoap()
        {
            int port = FreePort();
            var service = new SiteWebService();
            // The base address ends in a slash, and the endpoint below is added with an empty
            // relative address, so the service listens at the root of the chosen port.
            var host = new ServiceHost(service, new Uri("http://127.0.0.1:" + port + "/"));
            host.AddServiceEndpoint(typeof(ISiteWebService), new BasicHttpBinding(), "");
            host.Open();
            try
            {
                var endpoints = new List<ThinWebServiceHelper.SiteEndpoint>
                {
                    new ThinWebServiceHelper.SiteEndpoint { Host = "127.0.0.2", Port = 1, Rank = 2 },
                    new ThinWebServiceHelper.SiteEndpoint { Host = "127.0.0.1", Port = port, Rank = 1 },
                };
                // The client is disposed inside the try, before the finally closes the host.
                using (ServiceClient client = ThinWebServiceHelper.GetWebServiceClient(5, endpoints))
                {
                    Assert.Equal("session-1", client.TokenLogin(new byte[] { 1, 2, 3 }).SessionID);
                    // A null filter is sent as it is. The service ignores it and always returns
                    // its one camera.
                    CameraInfo[] cameras = client.GetCameraInfo(null);

                    // The token bytes are compared with what the service actually received, not
                    // just with the login reply.
                    Assert.Equal(new byte[] { 1, 2, 3 }, service.ReceivedToken);
                    CameraInfo camera = Assert.Single(cameras);
                    Assert.Equal("cam-7", camera.ResourceID);
                    Assert.Equal("site-1", camera.SiteResourceID);
                    Assert.Equal("Lobby", camera.Name);
                    Assert.Equal(7, camera.IntelliStreamCameraNumber);
                    Assert.True(camera.IsPtz);
                }
            }
            finally
            {
                // The host is closed even when an assertion fails, so the port is not left held.
                host.Close();
            }
        }

        [Fact]
        public void SiteWithoutEndpointGetsNoClient()
        {
            // An empty endpoint list makes GetWebServiceClient throw ArgumentException instead of
            // returning a client.
            Assert.Throws<ArgumentException>(() => ThinWebServiceHelper.GetWebServiceClient(5, new List<ThinWebServiceHelper.SiteEndpoint>()));
        }

        [Fact]
        public void CameraInfoSentWhereAnObjectIDIsDeclaredKeepsItsType()
        {
            // e.g. a content item (ObjectID) or RetainVideo's CameraID argument holding a camera's info
            var serializer = new DataContractSerializer(typeof(ObjectID));
            var stream = new MemoryStream();
            serializer.WriteObject(stream, new CameraBasicInfo { ResourceID = "cam-7", SiteResourceID = "site-1", Name = "Lobby", IsAudio = true });
            stream.Position = 0;

            // IsType checks the exact runtime type and returns the cast object, so the field
            // checks below run on CameraBasicInfo.
            var camera = Assert.IsType<CameraBasicInfo>(serializer.ReadObject(stream));
            Assert.Equal("cam-7", camera.ResourceID);
            Assert.Equal("site-1", camera.SiteResourceID);
            Assert.Equal("Lobby", camera.Name);
            Assert.True(camera.IsAudio);
        }
    }
}
