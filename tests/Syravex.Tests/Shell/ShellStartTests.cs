using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Services;
using Syravex.Stubs.SiteServer;
using Syravex.Tests.Common;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Shell;
using Syravex.VideoSolutions.Business.Client;
using Xunit;

namespace Syravex.Tests.Shell
{
    /// <summary>
    /// The client's start against the site stand-in: the login dialog, then the shell application
    /// with its root WorkItem, workspaces, UI extension sites and the modules of its catalog.
    /// </summary>
    public class ShellStartTests : IDisposable
    {
        private readonly string m_Endpoint;
        private readonly SiteServerHost m_Server;

        public ShellStartTests()
        {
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

        /// <summary>The shell application, recording the modules whose Load ran to its end.</summary>
        private class RecordingShell : ShellApplication
        {
            public readonly List<string> Loaded = new List<string>();

            public RecordingShell(NextivaSite site) : base(site) { }

            protected override void AddServices()
            {
                RootWorkItem.Services.Get<IModuleLoaderService>(true).ModuleLoaded +=
                    (s, e) => Loaded.Add(Path.GetFileName(e.Data.Assembly.Location));
                base.AddServices();
            }
        }

        /// <summary>Fills the login dialog as a user would and presses OK; the site logged in to, or null.</summary>
        private static NextivaSite LogIn(string endpoint, string password)
        {
            using (LoginForm form = new LoginForm(endpoint))
            {
                form.Controls.Find("m_UserNameTextBox", true)[0].Text = "operator";
                form.Controls.Find("m_PasswordTextBox", true)[0].Text = password;
                // The form is not shown (the watcher takes the first visible form for the box), so
                // PerformClick, which needs a selectable button, would do nothing: raise the click.
                typeof(Button).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(form.Controls.Find("m_OkButton", true)[0], new object[] { EventArgs.Empty });
                return form.DialogResult == DialogResult.OK ? form.Site : null;
            }
        }

        [Fact]
        public void LoginRefusesWrongPasswordWithTheProgramsMessageAndLogsInWithTheRightOne()
        {
            MessageBoxWatcher.Box refused = MessageBoxWatcher.Run(typeof(ShellStartTests), "LogIn", m_Endpoint, "wrong");
            Assert.Equal("User name and/or password invalid", refused.Text);
            Assert.Null(refused.Result);
            Assert.Null(NextivaSystem.LoginSite);

            MessageBoxWatcher.Box accepted = MessageBoxWatcher.Run(typeof(ShellStartTests), "LogIn", m_Endpoint, "operator");
            Assert.Null(accepted.Caption);
            Assert.NotNull(accepted.Result);
            Assert.Same(NextivaSystem.LoginSite, accepted.Result);
        }

        [Fact]
        public void ShellPutsTheSiteInStateHostsTheWorkspacesAndSitesAndLoadsTheCatalogModules()
        {
            Syravex.Tests.InfrastructureUI.SkinLoad.Ensure();
            NextivaSite site = NextivaSystem.Login(m_Endpoint, "operator", "operator");
            RecordingShell app = new RecordingShell(site);
            Dictionary<string, object> state = new Dictionary<string, object>();
            List<string> missing = new List<string>();
            string[] catalog = null;
            List<Type> services = new List<Type>();
            bool shown = false;
            Exception failure = null;
            Thread thread = new Thread(() =>
            {
                EventHandler idle = null;
                idle = delegate
                {
                    Application.Idle -= idle;
                    WorkItem root = app.RootWorkItem;
                    shown = app.Shell.Visible;
                    foreach (string key in new[] { "NextivaSite", "MultiSiteManager", "MainForm" })
                        state[key] = root.State[key];
                    foreach (string name in new[] { "LeftMainWorkSpace", "MainWorkSpace", "TopToolBarWorkSpace", "MainBottomWorkSpace",
                        "LeftWorkspace", "RightWorkspace", "TabWorkSpace", "ModalWindows", "ExtendedModalWindow", "ExtendedModalWindowAutoDispose" })
                        if (!root.Workspaces.Contains(name))
                            missing.Add(name);
                    foreach (string name in new[] { "MainMenu", "MainToolbar", "ToolBarStrip", "StatesBarStrip", "MainStatus", "LeftStatus", "TileTopBar" })
                        if (!root.UIExtensionSites.Contains(name))
                            missing.Add(name);
                    catalog = root.Services.Get<IModuleEnumerator>(true).EnumerateModules().Select(m => Path.GetFileName(m.AssemblyFile)).ToArray();
                    foreach (Type service in new[] { typeof(IEntityTranslatorService), typeof(IActionCatalogService), typeof(IWorkspaceLocatorService),
                        typeof(ISitesManagerService), typeof(IAuthorizationManagerService), typeof(IPropertyService), typeof(IUserInformationService),
                        typeof(IShellLayoutViewService), typeof(IShellMainToolBarService) })
                        if (root.Services.Get(service) == null)
                            services.Add(service);
                    state["Site"] = root.State["Site"];
                    app.Shell.Close();
                };
                Application.Idle += idle;
                try { app.Run(); }
                catch (Exception ex) { failure = ex; }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Assert.True(thread.Join(30000), "the shell did not close");
            Assert.Null(failure);

            Assert.True(shown);
            Assert.Same(site, state["NextivaSite"]);
            Assert.Same(site.MultiSiteHelper, state["MultiSiteManager"]);
            Assert.Same(app.Shell, state["MainForm"]);
            Assert.Equal(site.MultiSiteHelper.LoginSiteID, ((IReviewSite)state["Site"]).SiteID);
            Assert.Empty(missing);
            Assert.Empty(services);
            Assert.NotEmpty(catalog);
            Assert.Empty(catalog.Except(app.Loaded, StringComparer.OrdinalIgnoreCase));
        }
    }
}
