using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Security;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Services;
using Syncfusion.Windows.Forms.Tools.MultiColumnTreeView;
using Syravex.Stubs.SiteServer;
using Syravex.Tests.InfrastructureUI;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;
using Syravex.Video.Shell;
using Syravex.VideoSolutions.Business.Client;
using Syravex.VideoSolutions.Business.Common;

namespace Syravex.Tests.Shell
{
    /// <summary>
    /// The client as its program starts it, run for the shell tests: the site stand-in on a free
    /// port, and in an application domain configured with the program's own configuration file,
    /// the login as operator and the shell application on its UI thread. The tests read and use
    /// its screens through the session; it ends the shell and the stand-in (the domain stays loaded).
    /// </summary>
    public sealed class RunningShell : RunningShell<ShellSession>
    {
    }

    /// <summary>
    /// The running client with the session <typeparamref name="TSession"/> in its domain, its
    /// files folder (ALLUSERSPROFILE) a new one, or with <see cref="WithFiles"/> the one given.
    /// </summary>
    public class RunningShell<TSession> : IDisposable where TSession : ShellSession
    {
        private readonly SiteServerHost m_Server;
        private readonly AppDomain m_Domain;
        private readonly bool m_OwnFiles;

        public RunningShell() : this(null)
        {
        }

        /// <summary>The running client, with its files in <paramref name="files"/>.</summary>
        public static RunningShell<TSession> WithFiles(string files)
        {
            return new RunningShell<TSession>(files);
        }

        protected RunningShell(string files)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            string endpoint = "net.tcp://127.0.0.1:" + port + "/";
            string directory = AppDomain.CurrentDomain.BaseDirectory;
            m_Server = new SiteServerHost(endpoint, SiteData.Load(Path.Combine(directory, "SiteServerData.xml")));
            m_Domain = AppDomain.CreateDomain("Shell", null, new AppDomainSetup
            {
                ApplicationBase = directory,
                ConfigurationFile = Path.Combine(directory, "Syravex.Video.Shell.exe.config"),
            });
            Session = (TSession)m_Domain.CreateInstanceAndUnwrap(typeof(TSession).Assembly.FullName, typeof(TSession).FullName);
            m_OwnFiles = files == null;
            Files = files ?? Path.Combine(Path.GetTempPath(), "syravex-files-" + Guid.NewGuid().ToString("N"));
            Session.Start(endpoint, Files);
        }

        /// <summary>The running shell's screens and services.</summary>
        public TSession Session { get; private set; }

        /// <summary>The client's files folder (ALLUSERSPROFILE).</summary>
        public string Files { get; private set; }

        /// <summary>The site stand-in the client is logged in to.</summary>
        public SiteServerHost Server
        {
            get { return m_Server; }
        }

        public void Dispose()
        {
            try
            {
                Session.Stop();
            }
            finally
            {
                // The domain stays loaded until the test run ends: Mono's domain unload now and
                // then crashed the test process.
                m_Server.Dispose();
                if (m_OwnFiles && Directory.Exists(Files))
                    Directory.Delete(Files, true);
            }
        }
    }

    /// <summary>
    /// The shell application inside its domain: each member does on the shell's UI thread what a
    /// user does on the screen, or reads what the screen shows.
    /// </summary>
    public class ShellSession : MarshalByRefObject
    {
        private RecordingShell m_App;
        private string m_Directory;
        private Thread m_Thread;
        private Exception m_Failure;
        private NextivaSite m_Site;

        public override object InitializeLifetimeService()
        {
            return null;
        }

        /// <summary>The shell application, recording the modules whose Load ran to its end.</summary>
        private class RecordingShell : ShellApplication
        {
            public readonly List<string> Loaded = new List<string>();

            public RecordingShell(NextivaSite site, SecureString password) : base(site, password) { }

            protected override void AddServices()
            {
                RootWorkItem.Services.Get<IModuleLoaderService>(true).ModuleLoaded +=
                    (s, e) => Loaded.Add(Path.GetFileName(e.Data.Assembly.Location));
                base.AddServices();
            }
        }

        /// <summary>
        /// Logs in as operator / operator and runs the shell until its window is shown, from its
        /// own folder (as start.sh runs it) and with its files in <paramref name="files"/>.
        /// </summary>
        public void Start(string endpoint, string files)
        {
            m_Directory = Environment.CurrentDirectory;
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            Environment.SetEnvironmentVariable("ALLUSERSPROFILE", files);
            // The shell's thread is this domain's first WinForms thread, as the program's main
            // thread is: Mono's WindowsFormsSynchronizationContext marshals to the thread that
            // first used it (the skins' message boxes come on threads of their own, which end).
            RecordingShell app = null;
            ManualResetEvent ready = new ManualResetEvent(false), go = new ManualResetEvent(false);
            m_Thread = new Thread(() =>
            {
                new WindowsFormsSynchronizationContext();
                ready.Set();
                go.WaitOne();
                try
                {
                    if (app != null)
                        app.Run();
                }
                catch (Exception ex) { m_Failure = ex; }
            });
            m_Thread.SetApartmentState(ApartmentState.STA);
            // A shell a failed test left open does not keep the test run from ending.
            m_Thread.IsBackground = true;
            m_Thread.Start();
            ready.WaitOne();
            try
            {
                SkinLoad.Ensure();
                m_Site = NextivaSystem.Login(endpoint, "operator", "operator");
                SecureString password = new SecureString();
                foreach (char c in "operator")
                    password.AppendChar(c);
                app = new RecordingShell(m_Site, password);
            }
            finally
            {
                go.Set();
            }
            for (int i = 0; i < 600 && m_Failure == null && !(app.Shell != null && app.Shell.IsHandleCreated && app.Shell.Visible); i++)
                Thread.Sleep(100);
            if (m_Failure != null)
                throw new InvalidOperationException(m_Failure.ToString());
            m_App = app;
        }

        /// <summary>Closes the shell's window, waits for its thread and logs out.</summary>
        public void Stop()
        {
            if (m_App != null && m_App.Shell.IsHandleCreated)
                m_App.Shell.BeginInvoke((MethodInvoker)m_App.Shell.Close);
            bool ended = m_Thread == null || m_Thread.Join(30000);
            NextivaSystem.Logout();
            Environment.CurrentDirectory = m_Directory;
            if (!ended)
                throw new TimeoutException("the shell did not close");
        }

        /// <summary>The shell's root WorkItem.</summary>
        protected WorkItem Root
        {
            get { return m_App.RootWorkItem; }
        }

        /// <summary>The site the client logged in to.</summary>
        protected NextivaSite Site
        {
            get { return m_Site; }
        }

        /// <summary>The shell's main window.</summary>
        protected ShellForm Shell
        {
            get { return m_App.Shell; }
        }

        /// <summary>
        /// Runs <paramref name="job"/> on the shell's UI thread (posted there: called from this
        /// domain's other threads, Mono's Invoke can run it in place).
        /// </summary>
        protected T OnUI<T>(Func<T> job)
        {
            return (T)m_App.Shell.EndInvoke(m_App.Shell.BeginInvoke(job));
        }

        /// <summary>
        /// What the shell misses of what the modules ask for: state keys, workspaces, UI extension
        /// sites and root services that are not there, and catalog modules whose Load did not end.
        /// </summary>
        public string[] Missing()
        {
            return OnUI(() =>
            {
                List<string> missing = new List<string>();
                if (Root.State["NextivaSite"] != m_Site || Root.State["MultiSiteManager"] != m_Site.MultiSiteHelper || Root.State["MainForm"] != m_App.Shell)
                    missing.Add("state");
                IReviewSite site = Root.State["Site"] as IReviewSite;
                if (site == null || site.SiteID != m_Site.MultiSiteHelper.LoginSiteID)
                    missing.Add("Site");
                foreach (string name in new[] { "LeftMainWorkSpace", "MainWorkSpace", "TopToolBarWorkSpace", "MainBottomWorkSpace",
                    "LeftWorkspace", "RightWorkspace", "TabWorkSpace", "ModalWindows", "ExtendedModalWindow", "ExtendedModalWindowAutoDispose" })
                    if (!Root.Workspaces.Contains(name))
                        missing.Add(name);
                foreach (string name in new[] { "MainMenu", "MainToolbar", "ToolBarStrip", "StatesBarStrip", "MainStatus", "LeftStatus", "TileTopBar" })
                    if (!Root.UIExtensionSites.Contains(name))
                        missing.Add(name);
                foreach (Type service in new[] { typeof(IEntityTranslatorService), typeof(IActionCatalogService), typeof(IWorkspaceLocatorService),
                    typeof(ISitesManagerService), typeof(IAuthorizationManagerService), typeof(IPropertyService), typeof(IUserInformationService),
                    typeof(IShellLayoutViewService), typeof(IShellMainToolBarService), typeof(ISitesTreeBuilderService), typeof(IDateTimeManagerService),
                    typeof(ISiteAuthenticationService), typeof(Syravex.Video.Modules.Services.Interface.ISiteServiceContract) })
                    if (Root.Services.Get(service) == null)
                        missing.Add(service.Name);
                foreach (IModuleInfo module in Root.Services.Get<IModuleEnumerator>(true).EnumerateModules())
                    if (!m_App.Loaded.Contains(Path.GetFileName(module.AssemblyFile), StringComparer.OrdinalIgnoreCase))
                        missing.Add(module.AssemblyFile);
                return missing.ToArray();
            });
        }

        /// <summary>The mode tabs on the shell's main tool bar from left to right, each as "type left-right".</summary>
        public string[] ModeTabs()
        {
            return OnUI(() => m_App.Shell.MainToolBarContainer.Controls.Cast<Control>().OrderBy(c => c.Left)
                .Select(c => c.GetType().Name + " " + c.Left + "-" + c.Right).ToArray());
        }

        /// <summary>The texts of the live tree's nodes under the node at the path of texts (the top level for none).</summary>
        public string[] Tree(params string[] path)
        {
            return OnUI(() =>
            {
                if (path.Length == 0)
                    return Texts(Root.Services.Get<ILiveTreeViewService>().Nodes);
                TreeNodeAdv node = Find(path);
                return node == null ? new string[0] : Texts(node.Nodes.Cast<TreeNodeAdv>());
            });
        }

        /// <summary>Selects the live tree's node at the path, as a click on it does.</summary>
        public void Select(params string[] path)
        {
            OnUI(() =>
            {
                Root.Services.Get<ILiveTreeViewService>().Select((NGTreeNode)Find(path));
                return true;
            });
        }

        /// <summary>Expands the live tree's node at the path, as a click on its plus does.</summary>
        public void Expand(params string[] path)
        {
            OnUI(() =>
            {
                Find(path).Expand();
                return true;
            });
        }

        /// <summary>The texts of the live list (the content of the selected node), as it shows them.</summary>
        public string[] List()
        {
            return OnUI(() => Texts(Root.Services.Get<ILiveListViewService>().Nodes));
        }

        /// <summary>Types the text into the live pane's filter box.</summary>
        public void Filter(string text)
        {
            OnUI(() =>
            {
                Control view = Controls(m_App.Shell).Single(c => c.GetType().Name == "LiveFilterView");
                view.Controls.Find("m_FilterText", true).Single().Text = text;
                return true;
            });
        }

        /// <summary>
        /// Switches the live pane to Search, types the camera name into the cameras' criteria and
        /// presses Search; the results come in <see cref="SearchResults"/>.
        /// </summary>
        public void SearchCamera(string name)
        {
            OnUI(() =>
            {
                Root.WorkItems["LiveWorkItem"].Commands["ShowSearchPane"].Execute();
                // The recorded pane has a cameras' criteria view of its own: the live search view's is typed into.
                Control view = Controls(m_App.Shell).Single(c => c.GetType().Name == "LiveSearchView");
                Controls(view).Single(c => c.GetType().Name == "CameraSearchView").Controls.Find("m_CameraNameTextBox", true).Single().Text = name;
                Control search = view.Controls.Find("m_SearchBtn", true).Single();
                typeof(Button).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(search, new object[] { EventArgs.Empty });
                return true;
            });
        }

        /// <summary>The texts of the search results list.</summary>
        public string[] SearchResults()
        {
            return OnUI(() => Texts(Root.Services.Get<ILiveListSearchService>().Nodes));
        }

        /// <summary>
        /// Through the cameras' manager, as the camera group editor saves a group: adds the camera
        /// <paramref name="added"/> to the group, removes the camera <paramref name="removed"/> from
        /// it (either may be null) and saves it; the names of the group's cameras as the site then has them.
        /// </summary>
        public string[] EditCameraGroup(string groupID, string added, string removed)
        {
            return OnUI(() =>
            {
                ICamerasManagerService cameras = Root.Services.Get<ICamerasManagerService>();
                IReviewCameraGroup group = cameras.GetCameraGroupByResourceID(m_Site.SiteID, groupID);
                if (added != null)
                    group.Cameras.Add(cameras.GetCameraByResourceID(m_Site.SiteID, added));
                if (removed != null)
                    group.Cameras.Remove(group.Cameras.Single(c => c.ResourceID == removed));
                cameras.SaveCameraGroup(group);
                ICameraGroupManager onSite = (ICameraGroupManager)m_Site.GetObject("1C8FA405-DCD0-4312-A4A9-E6224205F1D9");
                return onSite.GetCameraGroupByResourceID(groupID).Cameras.Cast<ICamera>().Select(c => c.Name).OrderBy(n => n).ToArray();
            });
        }

        /// <summary>The site's UTC time <paramref name="utc"/> as the client shows it (ReviewHelper's date and time manager).</summary>
        public DateTime SiteTimeShown(DateTime utc)
        {
            return ReviewHelper.Instance.DateTimeManager.ToLocalTime(utc, m_Site.SiteID);
        }

        /// <summary>The live tree's node at the path of texts (null when there is none).</summary>
        protected TreeNodeAdv Find(string[] path)
        {
            IEnumerable<TreeNodeAdv> level = Root.Services.Get<ILiveTreeViewService>().Nodes.Cast<TreeNodeAdv>();
            TreeNodeAdv node = null;
            foreach (string text in path)
            {
                node = level.FirstOrDefault(n => n.Text == text);
                if (node == null)
                    return null;
                level = node.Nodes.Cast<TreeNodeAdv>();
            }
            return node;
        }

        private static string[] Texts(IEnumerable<TreeNodeAdv> nodes)
        {
            return nodes.Select(n => n.Text).OrderBy(t => t).ToArray();
        }

        /// <summary>Every control inside <paramref name="parent"/>.</summary>
        protected static IEnumerable<Control> Controls(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control inner in Controls(child))
                    yield return inner;
            }
        }
    }
}
