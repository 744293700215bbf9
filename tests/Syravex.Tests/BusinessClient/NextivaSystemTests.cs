using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Threading;
using Syravex.Stubs.SiteServer;
using Syravex.VideoSolutions.Business.Client;
using Syravex.VideoSolutions.Business.Client.WCF.Interfaces.Managers;
using Syravex.VideoSolutions.Business.Client.MultiSite;
using Syravex.VideoSolutions.Business.Common;
using Syravex.VideoSolutions.Business.Common.Exceptions;
using Xunit;

namespace Syravex.Tests.BusinessClient
{
    /// <summary>
    /// The client SDK against the site stand-in: login through NextivaSystem, then manager calls
    /// dispatched through the login site's multi-site helper.
    /// </summary>
    public class NextivaSystemTests : IDisposable
    {
        private readonly string m_Endpoint;
        private readonly SiteServerHost m_Server;

        public NextivaSystemTests()
        {
            // Port 0 lets the system choose a free port, which is read and released for the host
            // to bind.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            m_Endpoint = "net.tcp://127.0.0.1:" + port + "/";
            string data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SiteServerData.xml");
            m_Server = new SiteServerHost(m_Endpoint, SiteData.Load(data));
        }

        public void Dispose()
        {
            NextivaSystem.Logout();
            m_Server.Dispose();
        }

        [Fact]
        public void LoginThenDispatchCameraGroupQueryThroughMultiSiteHelper()
        {
            NextivaSite site = NextivaSystem.Login(m_Endpoint, "operator", "operator");
            // Login also sets the static LoginSite to the same object.
            Assert.Same(site, NextivaSystem.LoginSite);
            Assert.Equal(NextivaStatus.Connected, site.NextivaSiteStatus);
            Assert.Equal("operator", site.LoggedInUser.Login);

            MultiSiteHelper helper = (MultiSiteHelper)site.MultiSiteHelper;
            ExecutionDispatcher<ICameraGroupManager> dispatcher =
                helper.CreateExecutionDispatcher<ICameraGroupManager>(new[] { helper.LoginSiteID }, MultiSiteExecutionMode.MultiThreading);
            int available = -1;
            dispatcher.OnResultAvailable += (s, e) => available = e.ResultIndex;
            dispatcher.Proxy.GetRootCameraGroups();
            // The dispatcher collects the results; WaitForCompletion blocks for up to 20 seconds
            // for them.
            Assert.True(dispatcher.WaitForCompletion(20000));

            ExecutionResult<ICameraGroupManager> result = dispatcher.GetResult(0);
            Assert.Null(result.Exception);
            // One site was asked, so the only result index raised is 0.
            Assert.Equal(0, available);
            // Each result's manager instance knows its site, and GetSiteID maps it back to the
            // requested ID.
            Assert.Equal(helper.LoginSiteID, helper.GetSiteID(result.Instance.NextivaSite));
            ICameraGroup root = ((DataObjectCollection)result.Result).Cast<ICameraGroup>().Single();
            Assert.Equal("All Cameras", root.Name);
            // Child groups and cameras come back in the data's order, and each child links to its
            // parent.
            Assert.Equal(new[] { "Outside", "Inside" }, root.ChildrenGroups.Cast<ICameraGroup>().Select(g => g.Name));
            ICameraGroup outside = root.ChildrenGroups.Cast<ICameraGroup>().First();
            Assert.Equal(new[] { "Parking", "Loading Dock" }, outside.Cameras.Cast<ICamera>().Select(c => c.Name));
            Assert.Equal("All Cameras", outside.Parent.Name);
        }

        [Fact]
        public void ASubscriberThatFailsOnAResultDoesNotKeepTheOperationFromCompleting()
        {
            MultiSiteHelper helper = (MultiSiteHelper)NextivaSystem.Login(m_Endpoint, "operator", "operator").MultiSiteHelper;
            ExecutionDispatcher<ICameraGroupManager> dispatcher =
                helper.CreateExecutionDispatcher<ICameraGroupManager>(new[] { helper.LoginSiteID }, MultiSiteExecutionMode.MultiThreading);
            ManualResetEvent completed = new ManualResetEvent(false);
            // This subscriber throws on every result.
            dispatcher.OnResultAvailable += (s, e) => { throw new NullReferenceException(); };
            dispatcher.OnOperationCompleted += (s, e) => completed.Set();
            dispatcher.Proxy.GetRootCameraGroups();
            Assert.True(completed.WaitOne(20000));
            // Completion is still signalled and the result has no exception, so a failing
            // subscriber is not recorded against the call.
            Assert.Null(dispatcher.GetResult(0).Exception);
        }

        [Fact]
        public void ACallIsAnsweredWhileAnotherChannelToTheSiteIsMadeAndNotYetOpened()
        {
            NextivaSite site = NextivaSystem.Login(m_Endpoint, "operator", "operator");
            // A channel connects when it is made, and sends its preamble when it opens.
            ICommunicationObject made = (ICommunicationObject)site.CreateChannel<ILoginManagerService>(NextivaSite.LoginServiceName);
            try
            {
                MultiSiteHelper helper = (MultiSiteHelper)site.MultiSiteHelper;
                ExecutionDispatcher<ICameraGroupManager> dispatcher =
                    helper.CreateExecutionDispatcher<ICameraGroupManager>(new[] { helper.LoginSiteID }, MultiSiteExecutionMode.MultiThreading);
                dispatcher.Proxy.GetRootCameraGroups();
                Assert.True(dispatcher.WaitForCompletion(20000));
                Assert.Null(dispatcher.GetResult(0).Exception);
            }
            finally
            {
                // Abort tears down the never-opened channel without a graceful close.
                made.Abort();
            }
        }

        [Fact]
        public void RefusedPasswordThrowsTheSdkAuthenticationError()
        {
            ClientSDKException error = Assert.Throws<ClientSDKException>(() => NextivaSystem.Login(m_Endpoint, "operator", "wrong"));
            Assert.Equal(ClientSDKErrors.AuthenticationFailedException, error.HResult);
            // A refused login leaves no login site behind.
            Assert.Null(NextivaSystem.LoginSite);
        }

        [Fact]
        public void SiteWithRefusedLoginIsReportedAndItsResultIsNotLoggedIn()
        {
            NextivaSite site = NextivaSystem.Login(m_Endpoint, "operator", "operator");
            MultiSiteHelper helper = (MultiSiteHelper)site.MultiSiteHelper;
            // Adds a second entry for the same server with a bad password; AddSite returns the new
            // site's ID.
            string added = helper.AddSite(m_Endpoint, "operator", "wrong");
            string failedSite = null;
            // Subscribed before PerformLogin, so the failure event for that ID is caught.
            helper.OnAuthenticationFailed += (s, e) => failedSite = e.SiteID;
            helper.PerformLogin(added);
            Assert.Equal(added, failedSite);

            ExecutionDispatcher<ICameraGroupManager> skipping =
                helper.CreateExecutionDispatcher<ICameraGroupManager>(helper.GetAllSiteIDs(), MultiSiteExecutionMode.SkipNotLoggedIn);
            // SkipNotLoggedIn leaves out sites that are not logged in, so of the two IDs only the
            // login site gets a result slot.
            Assert.Equal(1, skipping.ResultsCount);

            ExecutionDispatcher<ICameraGroupManager> all =
                helper.CreateExecutionDispatcher<ICameraGroupManager>(helper.GetAllSiteIDs(), MultiSiteExecutionMode.Normal);
            all.Proxy.GetCameraGroupsByName("Inside");
            Assert.True(all.WaitForCompletion(20000));
            Assert.Single(((DataObjectCollection)all.GetResult(0).Result).Cast<ICameraGroup>());
            // The slot of the site that is not logged in holds an exception instead of a result,
            // while the other site's query still succeeds.
            Assert.IsType<NextivaSiteMustBeLoggedException>(all.GetResult(1).Exception);
        }
    }
}
