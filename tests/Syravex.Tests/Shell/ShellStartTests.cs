/*
 * Drives the client from two test classes. ShellStartTests finds a free loopback port, hosts a
 * site server on it from SiteServerData.xml, and fills and submits the login dialog inside
 * MessageBoxWatcher.Run, so any message box the dialog raises is recorded. ShellJobsTests shares
 * one running shell session across all its tests through the RunningShell fixture, and the tests
 * see each other's selections and filters. It reads the tree, list and search views through that
 * session and polls them with Eventually, because they fill after the calls that trigger them. The
 * services test opens its own WCF channel to the Services module's endpoint.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.ServiceModel;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Services;
using Syravex.Stubs.SiteServer;
using Syravex.Tests.Common;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Services.Interface;
using Syravex.Video.Shell;
using Syravex.VideoSolutions.Business.Client;
using Xunit;

namespace Syravex.Tests.Shell
{
    /// <summary>
    /// The client's start against the site stand-in: the login dialog.
    /// </summary>
    public class ShellStartTests : IDisposable
    {
        private readonly string m_Endpoint;
        private readonly SiteServerHost m_Server;

        public ShellStartTests()
        {
            // Port 0 makes the system pick a free port; the listener is stopped at once so the
            // site server can bind that port.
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
            // Logging out clears the login state, so the wrong-password test can expect no login
            // site in whichever test runs next.
            NextivaSystem.Logout();
            m_Server.Dispose();
        }

        /// <summary>Fills the login dialog as a user would and presses OK; the site logged in to, or null.</summary>
        private static NextivaSite LogIn(string endpoint, string password)
        {
            // The site is read before the using block disposes the form.
            using (LoginForm form = new LoginForm(endpoint))
            {
                // Controls.Find with searchAllChildren true finds the named field anywhere in the
                // form's control tree; [0] throws if no control has that name.
                form.Controls.Find("m_UserNameTextBox", true)[0].Text = "operator";
                form.Controls.Find("m_PasswordTextBox", true)[0].Text = password;
                // The form is not shown (the watcher takes the first visible form for the box), so
                // PerformClick, which needs a selectable button, would do nothing: raise the click.
                typeof(Button).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(form.Controls.Find("m_OkButton", true)[0], new object[] { EventArgs.Empty });
                // Only an OK result gives a site; a refused login leaves the dialog result
                // elsewhere and LogIn returns null.
                return form.DialogResult == DialogResult.OK ? form.Site : null;
            }
        }

        [Fact]
        public void LoginRefusesWrongPasswordWithTheProgramsMessageAndLogsInWithTheRightOne()
        {
            // Run calls the static LogIn with these arguments; the returned box carries the text
            // of any message shown and LogIn's return value as Result.
            MessageBoxWatcher.Box refused = MessageBoxWatcher.Run(typeof(ShellStartTests), "LogIn", m_Endpoint, "wrong");
            Assert.Equal("User name and/or password invalid", refused.Text);
            // A refused login leaves the form without an OK result, so LogIn returned null.
            Assert.Null(refused.Result);
            Assert.Null(NextivaSystem.LoginSite);

            MessageBoxWatcher.Box accepted = MessageBoxWatcher.Run(typeof(ShellStartTests), "LogIn", m_Endpoint, "operator");
            // A null caption means no message box appeared during the accepted login.
            Assert.Null(accepted.Caption);
            Assert.NotNull(accepted.Result);
            Assert.Same(NextivaSystem.LoginSite, accepted.Result);
        }
    }

    /// <summary>
    /// After login, the shell and its modules at work, as a user finds them on the screen.
    /// </summary>
    public class ShellJobsTests : IClassFixture<RunningShell>
    {
        /// <summary>
        /// Shared by every test in the class, so a selection or filter one test leaves stays for
        /// the next; each test selects what it reads before reading.
        /// </summary>
        private readonly ShellSession m_Shell;

        public ShellJobsTests(RunningShell shell)
        {
            m_Shell = shell.Session;
        }

        /// <summary>What <paramref name="read"/> gives once it gives <paramref name="expected"/> (or after 30 seconds).</summary>
        private static string[] Eventually(Func<string[]> read, params string[] expected)
        {
            // Reads once before any sleep, then up to 300 more times 100 ms apart, about 30
            // seconds. It returns the last reading even when it never matched, so the caller's
            // Assert.Equal shows what was actually on screen.
            string[] seen = read();
            for (int i = 0; i < 300 && !seen.SequenceEqual(expected); i++)
            {
                Thread.Sleep(100);
                seen = read();
            }
            return seen;
        }

        [Fact]
        public void ShellHoldsWhatTheModulesAskForAndLoadsItsCatalog()
        {
            Assert.Empty(m_Shell.Missing());
        }

        [Fact]
        public void ModeTabsLieSideBySideInTheOrderTheModulesAddThem()
        {
            // Each tab's range ends where the next one's begins, which is what side by side means
            // here.
            Assert.Equal(new[] { "LiveTabView 0-65", "RecordedTabView 65-160", "InvestigationTabView 160-250" }, m_Shell.ModeTabs());
        }

        [Fact]
        public void LiveTreeShowsTheSiteWithItsCameraGroupsCamerasAndMonitors()
        {
            Assert.Equal(new[] { "Stand-in Site" }, Eventually(() => m_Shell.Tree(), "Stand-in Site"));
            Assert.Equal(new[] { "All Cameras", "Monitors" }, Eventually(() => m_Shell.Tree("Stand-in Site"), "All Cameras", "Monitors"));

            // Selecting the group lists all five cameras, while the tree under it holds only its
            // two subgroups.
            m_Shell.Select("Stand-in Site", "All Cameras");
            Assert.Equal(new[] { "Entrance", "Inside", "Loading Dock", "Outside", "Parking" },
                Eventually(m_Shell.List, "Entrance", "Inside", "Loading Dock", "Outside", "Parking"));
            Assert.Equal(new[] { "Inside", "Outside" }, Eventually(() => m_Shell.Tree("Stand-in Site", "All Cameras"), "Inside", "Outside"));
            m_Shell.Expand("Stand-in Site", "All Cameras");
            m_Shell.Select("Stand-in Site", "All Cameras", "Outside");
            Assert.Equal(new[] { "Loading Dock", "Parking" }, Eventually(m_Shell.List, "Loading Dock", "Parking"));
            m_Shell.Select("Stand-in Site", "Monitors");
            Assert.Equal(new[] { "Wall Left", "Wall Right" }, Eventually(m_Shell.List, "Wall Left", "Wall Right"));
        }

        [Fact]
        public void FilterBoxNarrowsTheList()
        {
            // Waits for the tree and the full list first, so the filter acts on a loaded list and
            // not on one still filling.
            Eventually(() => m_Shell.Tree("Stand-in Site"), "All Cameras", "Monitors");
            m_Shell.Select("Stand-in Site", "All Cameras");
            Eventually(m_Shell.List, "Entrance", "Inside", "Loading Dock", "Outside", "Parking");

            m_Shell.Filter("Pa");
            Assert.Equal(new[] { "Parking" }, Eventually(m_Shell.List, "Parking"));
            // Only the count is asserted after clearing, but Eventually still waits for all five
            // names.
            m_Shell.Filter("");
            Assert.Equal(5, Eventually(m_Shell.List, "Entrance", "Inside", "Loading Dock", "Outside", "Parking").Length);
        }

        [Fact]
        public void SearchFindsACameraByNameAndNothingForANameNoCameraHas()
        {
            Eventually(() => m_Shell.Tree(), "Stand-in Site");
            m_Shell.SearchCamera("Parking");
            Assert.Equal(new[] { "Parking" }, Eventually(m_Shell.SearchResults, "Parking"));
            m_Shell.SearchCamera("Nowhere");
            // With no match, the results show this single line, so they read as one entry.
            Assert.Equal(new[] { "No matching data found" }, Eventually(m_Shell.SearchResults, "No matching data found"));
        }

        [Fact]
        public void CameraGroupEditorSavesTheAddedAndRemovedCamerasToTheSite()
        {
            // The arguments are the group, a camera to add and a camera to remove, null for none.
            // The second call removes the camera the first added, so the shared site ends as it
            // began for the other tests.
            Assert.Equal(new[] { "Entrance", "Parking" }, m_Shell.EditCameraGroup("3", "102", null));
            Assert.Equal(new[] { "Entrance" }, m_Shell.EditCameraGroup("3", null, "102"));
        }

        /// <summary>
        /// The Services module's hosted application service (the endpoint of the program's
        /// configuration) lets in the user logged in to the client and no other password, and
        /// names the site logged in to.
        /// </summary>
        [Fact]
        public void ServicesModuleLetsTheLoggedInUserInAndRefusesAWrongPassword()
        {
            NetTcpBinding binding = new NetTcpBinding(SecurityMode.None);
            // This fixed address comes from the program's configuration, unlike the per-test port
            // of the site server.
            EndpointAddress address = new EndpointAddress("net.tcp://127.0.0.1:8742/ReviewApplication");
            ChannelFactory<IReviewApplicationService> factory = new ChannelFactory<IReviewApplicationService>(binding, address);
            try
            {
                IReviewApplicationService service = factory.CreateChannel();
                // Login comes first on this channel; the calls after it ask for the site and sites
                // of that logged-in session.
                service.Login("operator", "operator");
                Assert.False(string.IsNullOrEmpty(service.GetLoginSite().ResourceID));
                Assert.Single(service.GetAllSitesInformation());

                // A fresh channel is used, so the wrong password is tried on a session not already
                // logged in.
                Assert.Throws<FaultException>(() => factory.CreateChannel().Login("operator", "wrong"));
            }
            finally
            {
                // Abort and not Close, since a channel faulted by the refused login could make a
                // graceful close throw.
                factory.Abort();
            }
        }

        [Fact]
        public void SiteTimesShowInTheWorkstationsTimeZone()
        {
            DateTime utc = new DateTime(2024, 3, 1, 8, 0, 0, DateTimeKind.Utc);
            // Comparing against the local conversion keeps the test valid in any workstation time
            // zone.
            Assert.Equal(utc.ToLocalTime(), m_Shell.SiteTimeShown(utc));
        }
    }
}
