/*
 * Exercises the server managers against the site's database. The client tests log in through a
 * SiteServerHost that is started for each test on a free loopback port with the data in
 * SiteServerData.xml, while the bookmark and media gateway tests call the managers in-process. The
 * constructor starts the host and Dispose stops it; because xUnit creates a new instance for each
 * test, every test gets its own host. m_database seeds rows before the calls and reads results
 * back after them.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.ServiceModel;
using Syravex.Stubs.SiteServer;
using Syravex.Video.Data.DataAccess;
using Syravex.VideoSolutions;
using Syravex.VideoSolutions.Business.Client;
using Syravex.VideoSolutions.Business.Common;
using Syravex.VideoSolutions.Business.Common.Exceptions;
using Syravex.VideoSolutions.Business.Server;
using Syravex.VideoSolutions.Business.Server.Managers.Extended;
using Syravex.VideoSolutions.Business.Server.WCF;
using Syravex.VideoSolutions.Business.Server.WCF.Constants;
using Syravex.VideoSolutions.Business.Server.WCF.DataObjectDCs;
using Syravex.VideoSolutions.Business.Server.WCF.DataObjectDCs.Extended;
using Syravex.VideoSolutions.Media.Common;
using Syravex.VideoSolutions.Services;
using Xunit;

namespace Syravex.Tests.BusinessServer
{
    /// <summary>
    /// The client SDK, logged in through the site-server stand-in, gets its cameras and camera
    /// groups from 048's managers over the site's database; 048's bookmark and media gateway
    /// managers work over the same database.
    /// </summary>
    public class ServerManagersTests : IDisposable
    {
        /// <summary>
        /// Object IDs passed to GetObject; the tests cast what comes back to the camera manager and
        /// the camera group manager interfaces.
        /// </summary>
        private const string CameraManagerID = "730FFF56-0FD7-4AA1-BAC4-32C58E599DDE";
        private const string CameraGroupManagerID = "1C8FA405-DCD0-4312-A4A9-E6224205F1D9";

        /// <summary>
        /// Direct database access, authenticated with the security helper's token, used to seed and
        /// check rows outside the managers.
        /// </summary>
        private readonly DataAccessBase m_database = new DataAccessBase(Syravex.VideoSolutions.Helpers.Security.GetAuthenticationToken());
        private readonly string m_Endpoint;
        private readonly SiteServerHost m_Server;

        public ServerManagersTests()
        {
            // Port 0 lets the system pick a free port. The listener is stopped at once so that the
            // host can bind that same port.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            m_Endpoint = "net.tcp://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/";
            listener.Stop();
            // SiteServerData.xml is read from the test output directory.
            m_Server = new SiteServerHost(m_Endpoint, SiteData.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SiteServerData.xml")));
        }

        public void Dispose()
        {
            m_Server.Dispose();
        }

        [Fact]
        public void ClientReadsTheCamerasAndGroupsOfTheSiteDatabase()
        {
            // These writes rename camera 103 and add group 4 under group 1 holding camera 102, so
            // the expected names come from rows written here.
            m_database.CallWriter("UPDATE cameras SET camname = 'Dock B' WHERE camid = 103", null);
            m_database.CallWriter("INSERT INTO cameragroups (groupid, parentgroupid, groupname) VALUES (4, 1, 'Roof')", null);
            m_database.CallWriter("INSERT INTO cameragroupmembers (groupid, camid) VALUES (4, 102)", null);

            using (NextivaSite site = new NextivaSite(m_Endpoint))
            {
                site.Login("operator", "operator");
                // Stream number 3 should resolve to camera 103: the expected values are its
                // resource ID "103", the new name "Dock B" and Disconnected.
                ICamera dock = ((ICameraManager)site.GetObject(CameraManagerID)).GetCameraByIntelliStreamNumber(3);
                Assert.Equal(new object[] { "103", "Dock B", CameraConnectionStates.Disconnected }, new object[] { dock.ResourceID, dock.Name, dock.ConnectionState });

                // Single() fails unless exactly one root group exists.
                ICameraGroup root = ((ICameraGroupManager)site.GetObject(CameraGroupManagerID)).GetRootCameraGroups().Cast<ICameraGroup>().Single();
                ICameraGroup roof = root.ChildrenGroups.Cast<ICameraGroup>().Single(g => g.Name == "Roof");
                // The new Roof group holds only camera 102, whose name is expected to be
                // "Parking".
                Assert.Equal(new[] { "Parking" }, roof.Cameras.Cast<ICamera>().Select(c => c.Name));
                // The count of 6 includes the Roof group added above.
                Assert.Equal(6, root.GroupChildCount);
            }
        }

        [Fact]
        public void SavingAGroupNeedsTheCameraGroupPrivilegeAndLeavesTheRootGroupAlone()
        {
            // The guard login may read groups but not save them: adding camera 102 to group 3 and
            // saving must fail with AccessDenied.
            using (NextivaSite guard = new NextivaSite(m_Endpoint))
            {
                guard.Login("guard", "guard");
                ICameraGroupManager groups = (ICameraGroupManager)guard.GetObject(CameraGroupManagerID);
                ICameraGroup inside = groups.GetCameraGroupByResourceID("3");
                inside.Cameras.Add(((ICameraManager)guard.GetObject(CameraManagerID)).GetCameraByResourceID("102"));
                ClientSDKException denied = Assert.Throws<ClientSDKException>(() => groups.Save(inside));
                Assert.Equal(ClientSDKErrors.AccessDenied, denied.HResult);
            }
            using (NextivaSite operatorSite = new NextivaSite(m_Endpoint))
            {
                operatorSite.Login("operator", "operator");
                ICameraGroupManager groups = (ICameraGroupManager)operatorSite.GetObject(CameraGroupManagerID);
                ICameraGroup root = groups.GetCameraGroupByResourceID("1");
                // Removing a camera from the root group 1 and saving must be refused with
                // CannotModifyDefaultCameraGroups.
                root.Cameras.Remove(root.Cameras[0]);
                ClientSDKException refused = Assert.Throws<ClientSDKException>(() => groups.Save(root));
                Assert.Equal(ClientSDKErrors.CannotModifyDefaultCameraGroups, refused.HResult);
                // Reading group 1 again still shows 3 cameras, so the refused save changed
                // nothing.
                Assert.Equal(3, groups.GetCameraGroupByResourceID("1").Cameras.Count);
            }
        }

        /// <summary>The channel of a WCF call of a session of its own, as the managers see a call.</summary>
        private sealed class SessionChannel : RealProxy
        {
            /// <summary>
            /// Each channel gets its own new GUID as its session ID.
            /// </summary>
            private readonly string m_Session = Guid.NewGuid().ToString();

            public SessionChannel() : base(typeof(IContextChannel)) { }

            /// <summary>
            /// Answers every call made on the proxied IContextChannel: get_SessionId returns this
            /// channel's GUID, and any other member returns null. This lets an
            /// OperationContextScope give the managers a session without a real WCF channel.
            /// </summary>
            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                return new ReturnMessage(call.MethodName == "get_SessionId" ? m_Session : null, null, 0, call.LogicalCallContext, call);
            }
        }

        [Fact]
        public void ABookmarkIsChangedOrDeletedOnlyByTheUserWhoMadeIt_WhateverOwnerTheCallerNames()
        {
            // The bookmark belongs to userid 2 and has the annotation 'theirs'. RETURNING gives
            // back its new ID.
            int bookmark = Convert.ToInt32(m_database.CallGetScalar("INSERT INTO bookmarks (camid, title, annotation, bookmarktime, querystarttime, queryendtime, userid, expirationtime) " +
                "VALUES (101, 'Gate', 'theirs', now(), now(), now(), 2, now()) RETURNING bookmarkid", null));
            // Adds permission rows for security object 1 with two privilege IDs and a permissions
            // value of 1.
            m_database.CallWriter("INSERT INTO aclprivilegepermissions (securityobjectid, privilegeid, permissions) VALUES " +
                "(1, 'fb6029ce-aa3b-464e-aae7-a7f33135df28', 1), (1, 'f7c7571c-94b3-4fa3-8c7f-8f3b473e4fc3', 1)", null);
            Guid session = Guid.NewGuid();
            // The session is for user 1, who differs from the bookmark's owner, user 2.
            ContextMapper.OpenSession(new SessionIdentity { SessionId = session, Name = "operator", UserId = 1 });
            // Inside this scope, OperationContext.Current is backed by the proxy channel, so the
            // managers see this call's session ID.
            using (new OperationContextScope((IContextChannel)new SessionChannel().GetTransparentProxy()))
            {
                // JoinSession must tie the current context to the session opened above before the
                // managers are called.
                Assert.True(ContextMapper.JoinSession(session));
                // The request claims user 1 as the owner, yet both calls are expected to throw, so
                // naming a different owner does not get past the check.
                var request = new BookmarkDC(bookmark, "Gate", DateTime.UtcNow, "mine", 0, 0, "101", new UserDC(1, "operator"));
                Assert.Throws<CannotModifyBookmarkCreatedByOtherUserException>(() => new BookmarkManagerServer().Save(request));
                Assert.Throws<CannotDeleteBookmarkCreatedByOtherUserException>(() => new BookmarkManagerServer().DeleteBookmark(request));
            }
            // The session is closed only after the scope has ended.
            ContextMapper.CloseSession(session);
            // The annotation is still 'theirs', so the refused save did not write 'mine'.
            Assert.Equal("theirs", m_database.CallGetScalar("SELECT annotation FROM bookmarks WHERE bookmarkid = " + bookmark, null));
        }

        [Fact]
        public void MediaGatewaysListTheirStoredNetworkLimit_AndOnesSavedWithoutACpuLimit()
        {
            // Registers profiles for gw-a and gw-b in the media gateway category, so the service
            // manager lists both.
            foreach (string id in new[] { "gw-a", "gw-b" })
                ProfileManager.GetInstance().SetProfile(Profile.Parse("<Profile><UniqueId>" + id + "</UniqueId><Categories><Category name=\"" +
                    MediaServicesProfileCategories.MediaGatewayServiceCategory + "\" /></Categories></Profile>"));
            // Publishes the profile manager in the AppDomain data under "profile.manager"; the
            // finally block clears it again.
            AppDomain.CurrentDomain.SetData("profile.manager", ProfileManager.GetInstance());
            // gw-a gets a stored row with a CPU limit of 80 and a network limit of 40.
            m_database.CallWriter("INSERT INTO mediagateways (serviceid, maxsystemcpuusage, maxnetworkinterfaceusage) VALUES ('gw-a', 80, 40)", null);
            // gw-b is saved through the data manager without a CPU limit; the test then expects
            // its MaximumPassthroughtStreams to be 4.
            new MediaGatewayDM(Syravex.VideoSolutions.Helpers.Security.GetAuthenticationToken()).SetPublicMediaGateway("gw-b", 2, 4, true);
            try
            {
                // Keys the gateways by ObjectID; ToDictionary throws if two gateways share one ID.
                var gateways = new ExNextivaServiceManagerServer().GetNextivaServices(NextivaServiceTypes.MediaGateway).Cast<ExMediaGatewayServiceDC>().ToDictionary(g => g.ObjectID);
                Assert.Equal(new[] { 80, 40 }, new[] { gateways["gw-a"].MaximumSystemCpuUsage, gateways["gw-a"].MaximumNetworkInterfaceUsage });
                Assert.Equal(4, gateways["gw-b"].MaximumPassthroughtStreams);
            }
            finally
            {
                // Removes the profiles, the AppDomain entry and both mediagateways rows even when
                // an assertion fails, so later tests don't see them.
                ProfileManager.GetInstance().RemoveProfile("gw-a");
                ProfileManager.GetInstance().RemoveProfile("gw-b");
                AppDomain.CurrentDomain.SetData("profile.manager", null);
                m_database.CallWriter("DELETE FROM mediagateways WHERE serviceid IN ('gw-a', 'gw-b')", null);
            }
        }
    }
}
