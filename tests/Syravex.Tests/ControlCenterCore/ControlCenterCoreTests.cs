/*
 * Exercises the control center core's user, group, site, device-tree and adaptor managers against
 * a site server host and a remoting host that share one data file, and against the site database.
 * ControlCenterSite is an xUnit class fixture, built once per test class. It starts both hosts on
 * free loopback ports, sets the data access token and connects the SDK connector; Dispose
 * disconnects and then stops the hosts. The tests save into that shared site through the shared
 * UserManager.Instance and DeviceManager.Instance, so what one test saves stays visible to later
 * tests in the same class.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Syravex.Stubs.SiteServer;
using Syravex.Tests.DataAccess;
using Syravex.VideoSolutions.Adaptors.Services.Vsip.Common;
using Syravex.VideoSolutions.Business.Services.Common;
using Syravex.VideoSolutions.Collections;
using Syravex.VideoSolutions.ControlCenter.Core;
using Syravex.VideoSolutions.ControlCenter.DataAccesslayer;
using Syravex.VideoSolutions.ControlCenter.Shared;
using Xunit;

namespace Syravex.Tests.ControlCenterCore
{
    /// <summary>
    /// The control center logged in to the site stand-in (its client SDK services and, by remoting,
    /// its directory and business logic service) with the test run's site database.
    /// </summary>
    public sealed class ControlCenterSite : IDisposable
    {
        private readonly SiteServerHost m_server;
        private readonly SiteRemotingHost m_remoting;

        public ControlCenterSite()
        {
            SiteData data = SiteData.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SiteServerData.xml"));
            string endpoint = "net.tcp://127.0.0.1:" + FreePort() + "/";
            // Each FreePort call releases its port before returning, so the two hosts can bind the
            // ports afterwards.
            int remotingPort = FreePort();
            m_server = new SiteServerHost(endpoint, data);
            m_remoting = new SiteRemotingHost(remotingPort, data);
            // The data access layer gets the site database token from
            // PostgreSqlDataPathTests.SiteToken before the connector logs in.
            VulcanSdkDalManager.Instance.Token = PostgreSqlDataPathTests.SiteToken();
            // Connect runs last, once both hosts are up, using the WCF endpoint and the remoting
            // URL on the second port.
            NextivaSDKConnector.Connect(endpoint, "tcp://127.0.0.1:" + remotingPort + "/", "operator", "operator");
        }

        public BusinessLogicService BusinessLogic
        {
            get { return m_remoting.BusinessLogic; }
        }

        private static int FreePort()
        {
            // Port 0 lets the system choose an unused loopback port. Stopping the listener frees
            // it for the host that binds it next.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose()
        {
            // Disconnect runs while both hosts still answer; the hosts then stop in the reverse of
            // their start order.
            NextivaSDKConnector.Disconnect();
            m_remoting.Dispose();
            m_server.Dispose();
        }
    }

    /// <summary>The control center core's managers that the Global Settings workspace uses, each through its data path.</summary>
    public class ControlCenterCoreTests : IClassFixture<ControlCenterSite>
    {
        private readonly ControlCenterSite m_site;

        public ControlCenterCoreTests(ControlCenterSite site)
        {
            // xUnit passes the same fixture instance to every test of this class, so all of them
            // use one logged-in site.
            m_site = site;
        }

        [Fact]
        public void UsersAndGroupsLoadSaveAndRefuseWrongValues()
        {
            UserManager users = UserManager.Instance;
            Load(users);
            // The site's data must already hold the user guard and the group Administrators.
            Assert.Contains("guard", users.GetAllUsers().Values.Select(u => u.Name));
            Assert.Contains("Administrators", users.GetAllSecurityGroups().Values.Select(g => g.Name));

            UserSecurityEntity user = users.GenerateUser();
            user.Name = "night-guard";
            user.Password = "secret";
            Assert.True(users.Save(user, true));
            // A second Load reads users from the site again, so night-guard has to come from what
            // Save stored.
            Load(users);
            Assert.Contains("night-guard", users.GetAllUsers().Values.Select(u => u.Name));

            // An empty user name is refused by the site; nothing is saved.
            UserSecurityEntity nameless = users.GenerateUser();
            nameless.Name = string.Empty;
            nameless.Password = "secret";
            Assert.False(users.Save(nameless, true));

            // A second group of the same name is refused with the control center's message.
            GroupSecurityEntity group = users.GenerateGroup();
            group.Name = "Guards";
            // Unlike the nameless user, which Save rejects by returning false, the duplicate group
            // surfaces as an exception. Assert.Throws<Exception> requires its type to be exactly
            // Exception, not a subclass.
            Exception refused = Assert.Throws<Exception>(() => users.Save(group, true));
            Assert.Equal((string)Syravex.VideoSolutions.ControlCenter.Workspaces.AssemblyStrings.UserInterface.NameAlreadyUsed, refused.Message);
        }

        [Fact]
        public void CancellingAGroupsParameterEditKeepsTheLoadedValue()
        {
            UserManager users = UserManager.Instance;
            Load(users);
            GroupSecurityEntity guards = users.GetAllSecurityGroups().Values.Single(g => g.Name == "Guards");
            string bandwidth = Syravex.VideoSolutions.Business.Common.PrivilegeParameterTypes.RemoteViewingAccess.MaximumBandwidth.UniqueID;
            int min = 0, max = 0;
            // GetParameterValue fills min and max by ref and returns whether the group has the
            // parameter; Guards loads with 1024.
            Assert.True(guards.GetParameterValue(bandwidth, ref min, ref max));
            Assert.Equal(1024, min);

            Assert.True(guards.SetParameterValue(bandwidth, 2048));
            // SetParameterValue changes only the loaded group. Reset discards that edit, so 1024
            // reads back and IsModified is false.
            guards.Reset();
            Assert.True(guards.GetParameterValue(bandwidth, ref min, ref max));
            Assert.Equal(1024, min);
            Assert.False(guards.IsModified);
        }

        [Fact]
        public void AnAlarmNameNoAlarmMatchesIsKeptAsARemoteAlarm()
        {
            RecipientGroupFilter filter = new RecipientGroupFilter(null, "Night");
            // The alarm dictionary is empty, so North gate matches no alarm, yet parsing still
            // succeeds; after MirrorData, FormatAlarmNames returns the name unchanged.
            Assert.True(filter.ParseAlarmNames("North gate", new System.Collections.Generic.Dictionary<int, NextivaAlarmResponse>()));
            filter.MirrorData();
            Assert.Equal("North gate", filter.FormatAlarmNames());
        }

        /// <summary>Loads the users and groups again from the site, as the workspace does.</summary>
        private static void Load(UserManager users)
        {
            // Initialize reports through DataLoadedEvent; the handler stores the success flag and
            // sets the event, and the wait allows 30 seconds.
            using (ManualResetEvent loaded = new ManualResetEvent(false))
            {
                bool success = false;
                UserManager.OnDataLoaded handler = s => { success = s; loaded.Set(); };
                users.DataLoadedEvent += handler;
                users.Initialize();
                Assert.True(loaded.WaitOne(30000));
                // Removed after each load so repeated Loads on the shared UserManager.Instance do
                // not pile up handlers.
                users.DataLoadedEvent -= handler;
                Assert.True(success);
            }
        }

        [Fact]
        public void CurrentSiteIsReadAndSaved()
        {
            MultiSitesManager sites = new MultiSitesManager();
            // GetCurrentSite(true) is called again after the change, and that second read must
            // return the saved name and country.
            SiteEntity site = sites.GetCurrentSite(true);
            Assert.Equal("Canada", site.Premises.Country);

            site.Premises.Country = "France";
            site.Name = "Harbour";
            Assert.Equal(MultiSiteError.None, sites.ModifyCurrentSite(site));
            SiteEntity saved = sites.GetCurrentSite(true);
            Assert.Equal("Harbour", saved.Name);
            Assert.Equal("France", saved.Premises.Country);
        }

        [Fact]
        public void CamerasLogicalTreeLoadsAndSavesAGroup()
        {
            DeviceManager devices = DeviceManager.Instance;
            // The tree must be loaded before GetTree. Names are compared sorted, so the order of
            // the children does not matter.
            devices.LoadLogicalTree(DeviceManager.LOGICAL);
            DataNode cameras = devices.GetTree(DeviceManager.LOGICAL).GetChildByName("CAMERAS", true);
            DataNode all = cameras.GetChildByName("All Cameras", true);
            Assert.Equal(new[] { "Entrance", "Loading Dock", "Outside", "Inside", "Parking" }.OrderBy(n => n), all.Childs.Select(c => c.NodeName).OrderBy(n => n));

            DataNode added = devices.AddSubGroupNode(DeviceManager.LOGICAL, all, "Lobby");
            Assert.NotNull(added);
            // Reloading the tree and finding Lobby with the same NodeID shows the group was
            // stored, not only added to the loaded tree.
            devices.LoadLogicalTree(DeviceManager.LOGICAL);
            all = devices.GetTree(DeviceManager.LOGICAL).GetChildByName("CAMERAS", true).GetChildByName("All Cameras", true);
            Assert.Equal(added.NodeID, all.GetChildByName("Lobby", true).NodeID);
        }

        [Fact]
        public void DevicesPhysicalTreeLoadsAndSavesAGroupInTheDatabase()
        {
            DeviceManager devices = DeviceManager.Instance;
            devices.LoadPhysicalTree(DeviceManager.PHYSICAL, false);
            DataNode equipment = devices.GetTree(DeviceManager.PHYSICAL);
            DataNode encoder = equipment.GetChildByName("Encoder North", true);
            Assert.Equal(new[] { "Video Input 1", "Video Input 2" }, encoder.Childs.Select(c => c.NodeName));

            DataNode added = devices.AddSubGroupNode(DeviceManager.PHYSICAL, equipment, "Rack B");
            // The new group is checked directly in the database through VulcanSdkDalManager, by
            // name and by GroupId, whose string form must equal the node's NodeID.
            Assert.Contains(VulcanSdkDalManager.Instance.GetEquipmentGroups().EquipmentGroups, g => g.GroupName == "Rack B" && g.GroupId.ToString() == added.NodeID);
        }

        [Fact]
        public void AdaptorsAreListedAndTheirSettingsSavedOrRefused()
        {
            AdaptorManager adaptors = new AdaptorManager();
            adaptors.Initialize();
            // Single requires exactly one adaptor under ADAPTORS, and its NodeGUID must be the
            // main VSIP service id.
            DataNode vsip = adaptors.GetTree(AdaptorManager.ADAPTORS).Childs.Single();
            Assert.Equal("Syravex VSIP", vsip.NodeName);
            Assert.Equal(VsipServiceUniqueId.MainVsipServiceGenerator, vsip.NodeGUID);

            PropertyBag settings = adaptors.GetPropertyBag(vsip.NodeGUID);
            settings["DiscoveryPort"] = 5600;
            Assert.True(adaptors.SetPropertyBag(vsip.NodeGUID, settings));
            // GetSystemVsipPort reads back the 5600 just saved.
            Assert.Equal(5600, adaptors.GetSystemVsipPort());

            // A port out of range is refused and the saved one stays.
            settings["DiscoveryPort"] = 70000;
            // 70000 is above 65535, the largest TCP or UDP port number. SetPropertyBag returns
            // false and the port read back is still 5600.
            Assert.False(adaptors.SetPropertyBag(vsip.NodeGUID, settings));
            Assert.Equal(5600, adaptors.GetSystemVsipPort());
        }
    }
}
