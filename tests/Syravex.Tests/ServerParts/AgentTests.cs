/*
 * Runs the agent as a shared xUnit class fixture. RunningAgent seeds the site database with known
 * recorders, cameras and a relay, reads the host addresses from WsService.config, and starts
 * AgentHost from vvs.config. Its Dispose stops the agent and removes the seeded rows. The tests
 * connect to each address over TCP and call the WCF contracts through Call. They also start a
 * second WsService in its own AppDomain to check that it fails while the addresses are taken.
 * Because the fixture is shared, all tests see the same running agent and data.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.ServiceModel;
using System.Xml.Linq;
using Agent;
using schemas.syravex.com._2010._04._12.NextivaWS;
using Syravex.Video.Data.DataAccess;
using Xunit;

namespace Syravex.Tests.ServerParts
{
    /// <summary>
    /// The example agent runs 010's WsService from its vvs.config: its seven hosts listen on the
    /// addresses of WsService.config, and their calls answer from the site's database. The agent
    /// starts once for the class (its addresses are fixed).
    /// </summary>
    public class AgentTests : IClassFixture<AgentTests.RunningAgent>
    {
        private readonly string[] m_addresses;

        /// <summary>
        /// xUnit creates RunningAgent once for the class and passes the same instance to every
        /// test's constructor.
        /// </summary>
        public AgentTests(RunningAgent agent)
        {
            m_addresses = agent.Addresses;
        }

        /// <summary>The site's data and the agent running WsService over it.</summary>
        public class RunningAgent : IDisposable
        {
            private readonly DataAccessBase m_site = new DataAccessBase(Syravex.VideoSolutions.Helpers.Security.GetAuthenticationToken());
            private readonly AgentHost m_agent;

            public RunningAgent()
            {
                // Clearing these tables first makes the later counts exact; the rows that refer to
                // cameras (relays, group members) are deleted before the cameras.
                m_site.CallWriter("DELETE FROM recorders; DELETE FROM outputrelays; DELETE FROM cameragroupmembers; DELETE FROM cameras;", null);
                // Recorder 502 is inactive, so the recorder query later must return only 501.
                m_site.CallWriter("INSERT INTO recorders (recid, recname, recdesc, ipaddress, isactive) VALUES (501, 'Recorder A', 'first floor', '127.0.0.1', true), (502, 'Old', NULL, NULL, false)", null);
                m_site.CallWriter("INSERT INTO cameras (camid, camname, intellistreamnumber, isptz, hasaudio) VALUES (601, 'Lobby', 1, true, false), (602, 'Yard', 2, false, true)", null);
                m_site.CallWriter("INSERT INTO outputrelays (relayid, relayname, camid, relaystate) VALUES (701, 'Gate', 601, 'on')", null);

                // Every endpoint element adds its address attribute; an endpoint without one would
                // add null, because the string cast of a missing attribute is null.
                Addresses = XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WsService.config"))
                    .Descendants("endpoint").Select(e => (string)e.Attribute("address")).ToArray();
                m_agent = new AgentHost(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "vvs.config"), "tcp://127.0.0.1:8730/");
                // Start reports failure as false instead of throwing, so it is asserted.
                Assert.True(m_agent.Start());
            }

            /// <summary>The addresses of WsService's seven hosts.</summary>
            public string[] Addresses { get; private set; }

            public void Dispose()
            {
                // The agent is stopped before its data is removed; only the seeded ids are deleted
                // here, and camera group members are left as they are.
                m_agent.Dispose();
                m_site.CallWriter("DELETE FROM recorders WHERE recid IN (501, 502); DELETE FROM outputrelays WHERE relayid = 701; DELETE FROM cameras WHERE camid IN (601, 602)", null);
            }
        }

        [Fact]
        public void Agent_OpensTheSevenHostsAndTheirCallsAnswerFromTheData()
        {
            // The config must declare seven endpoints, and each one must be listening.
            Assert.Equal(7, m_addresses.Length);
            foreach (string address in m_addresses)
            {
                Uri uri = new Uri(address);
                Assert.Equal("127.0.0.1", uri.Host);
                using (TcpClient client = new TcpClient())
                {
                    // A plain TCP connect only proves that something listens on the port; the
                    // using block closes it at once.
                    client.Connect(uri.Host, uri.Port);
                }
            }

            // The first address serves IService; Single() needs exactly one active recorder, and
            // IsReachable is false for 501 because it has no live connection.
            RecorderInfo recorder = Call<global::IService, RecorderInfo[]>(m_addresses[0], s => s.RetrieveRecorders(new RecorderSearchFilter())).Single();
            Assert.Equal(new object[] { "501", "Recorder A", "first floor", false }, new object[] { recorder.ResourceID, recorder.Name, recorder.Description, recorder.IsReachable });

            CameraBasicInfo[] cameras = Call<IConfigurationServiceOperations, CameraBasicInfo[]>(m_addresses[1], s => s.GetCameras(new CameraBasicSearchFilter()));
            Assert.Equal(new[] { "Lobby", "Yard" }, cameras.Select(c => c.Name).OrderBy(n => n));
            Assert.True(cameras.Single(c => c.Name == "Lobby").IsPtz);

            // The relay's stored state 'on' comes back as OutputRelayStates.On from the fourth
            // host (index 3).
            Assert.Equal(OutputRelayStates.On, Call<IDeviceManagementServiceOperations, OutputRelayStates>(m_addresses[3], s => s.GetOutputRelayState(new OutputRelayID { ResourceID = "701" })));
        }

        [Fact]
        public void Agent_HostRefusesAnActionItsContractDoesNotHave()
        {
            // IService's host has no GetSystemInformation action, so WCF refuses the call with
            // ActionNotSupportedException.
            Assert.Throws<ActionNotSupportedException>(() => Call<global::IService, SystemInfo>(m_addresses[0], s => s.GetSystemInformation()));
        }

        [Fact]
        public void WsService_TellsItsCallerWhenItsAddressesAreAlreadyInUse()
        {
            // The running agent holds the addresses of WsService.config; a second WsService on
            // the same settings cannot open its hosts.
            AppDomain domain = AppDomain.CreateDomain("WsService-second", null, new AppDomainSetup
            {
                ApplicationBase = AppDomain.CurrentDomain.BaseDirectory,
                ConfigurationFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WsService.config")
            });
            try
            {
                var service = (Syravex.MelroVex.WebServiceInterface.WsService)domain.CreateInstanceAndUnwrap(
                    "Syravex.MelroVex.WebServiceInterface", "Syravex.MelroVex.WebServiceInterface.WsService");
                // Any exception from Initialize is accepted; the service is disposed after it
                // fails.
                Assert.ThrowsAny<Exception>(() => service.Initialize(new Hashtable()));
                service.Dispose();
            }
            finally
            {
                // Unloading in finally frees the second domain even when the assertion fails.
                AppDomain.Unload(domain);
            }
        }

        /// <summary>
        /// Builds a new BasicHttpBinding channel factory for each call and runs one operation on a
        /// fresh channel.
        /// </summary>
        private static TResult Call<TContract, TResult>(string address, Func<TContract, TResult> call)
        {
            ChannelFactory<TContract> factory = new ChannelFactory<TContract>(new BasicHttpBinding(), address);
            try
            {
                return call(factory.CreateChannel());
            }
            finally
            {
                // Abort tears down the factory and its channel without a graceful close, even when
                // the call faulted, so a failed call leaves nothing open.
                factory.Abort();
            }
        }
    }
}
