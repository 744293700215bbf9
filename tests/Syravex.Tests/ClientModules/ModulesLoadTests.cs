/*
 * Loads client module assemblies into a prepared Composite UI root WorkItem and checks what each
 * one adds: services, tile top bar buttons, child WorkItems and commands. Every test goes through
 * LoadModule, which registers the loader and logger services and the TileTopBar site before the
 * module is loaded. The output relays round trip first hosts a site server on a free loopback port
 * and logs in, so that the root's State holds a site. The Services module runs in a second
 * application domain that uses the module's own configuration file, where ServicesRun subscribes
 * over net.tcp as a duplex callback and collects the application statuses it is sent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Threading;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Services;
using Syravex.Stubs.SiteServer;
using Syravex.Tests.InfrastructureUI;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.Video.Modules.Infrastructure.UI.UIExtensions;
using Syravex.Video.Modules.Services.Interface;
using Syravex.Video.Modules.Services.Interface.Data;
using Syravex.VideoSolutions.Business.Client;
using Xunit;

namespace Syravex.Tests.ClientModules
{
    /// <summary>
    /// The Services, ImageToolKit, OutputRelays and DiscWriter modules loaded into a root WorkItem
    /// by the Composite UI module loader, as the shell loads the modules of its catalog.
    /// </summary>
    public class ModulesLoadTests
    {
        /// <summary>
        /// A root WorkItem as the shell prepares it (the loader service, the site's multi-site
        /// helper in State, the shared tile top bar site), then the module assembly loaded into it.
        /// </summary>
        internal static WorkItem LoadModule(string assemblyFile, NextivaSite site)
        {
            SkinLoad.Ensure();
            WorkItem root = new WorkItem();
            // The loader is registered here and fetched back below, so the module is loaded
            // through the very instance the root holds and LoadedModules reflects that load.
            root.Services.Add<IModuleLoaderService>(new ModuleLoaderService());
            // What the modules log through: the root WorkItem's logger service (no part has one yet).
            ReviewHelper.Instance.WorkItem = root;
            root.Services.Add<ILoggerService>(new NoLog());
            // With a null site, State gets neither key; only the round-trip relay test passes a
            // site.
            if (site != null)
            {
                root.State["NextivaSite"] = site;
                root.State["MultiSiteManager"] = site.MultiSiteHelper;
            }
            // Registered under the name OnTileTopBar reads, so a button a module adds to this site
            // can be found afterwards.
            root.UIExtensionSites.RegisterSite("TileTopBar", new ExtendedToolStripBarItemCollection(new ExtendedToolBarStrip()));
            // Passing true makes Get fail at once if the loader service is absent, instead of
            // returning null.
            IModuleLoaderService loader = root.Services.Get<IModuleLoaderService>(true);
            loader.Load(root, new ModuleInfo(assemblyFile));
            // Exactly one loaded module is required, so the caller gets a root holding that single
            // module.
            Assert.Single(loader.LoadedModules);
            return root;
        }

        /// <summary>The root's logger service; the messages go to ReviewHelper's own trace only.</summary>
        private class NoLog : ILoggerService
        {
            /// <summary>
            /// Every member does nothing, so the modules' logging through this service has no
            /// effect on the test.
            /// </summary>
            public void LogMessage(string message, System.Diagnostics.TraceLevel level) { }
            public void LogClientMessage(string message, System.Diagnostics.TraceLevel level) { }
            public void OpenReviewLogFile() { }
            public void OpenPlayerLogFile() { }
            public void OpenPlayerDiagLogFile() { }
            public void DeleteLogFiles() { }
            public void ZipLogFiles() { }
            public void SaveDxdiag() { }
        }

        private static bool OnTileTopBar(WorkItem root, string header)
        {
            // Each item is cast to ExtendedToolBarMenuItemWrapper, so any other kind of item in
            // the site throws instead of being skipped; the header must match exactly.
            return root.UIExtensionSites["TileTopBar"].Find(w => ((ExtendedToolBarMenuItemWrapper)w).HeaderName == header) != null;
        }

        [Fact]
        public void ImageToolKitRegistersItsServiceAndPutsItsButtonOnTheTileTopBar()
        {
            // No site is given: the ImageToolKit module is loaded with no site keys in State.
            WorkItem root = LoadModule("Syravex.Video.Modules.ImageToolKit.dll", null);

            Assert.NotNull(root.Services.Get<IImageToolkitService>());
            Assert.True(OnTileTopBar(root, "Image ToolKit"));
            // The module is expected to add exactly one child WorkItem to the root.
            Assert.Single(root.WorkItems);
        }

        [Fact]
        public void DiscWriterRegistersItsManagerAndFindsNoRecorderOnThisMachine()
        {
            WorkItem root = LoadModule("Syravex.Video.Modules.DiscWriter.dll", null);

            IDiscWriterManagerService writer = root.Services.Get<IDiscWriterManagerService>();
            Assert.NotNull(writer);
            // A null or empty drive name is taken to mean no recordable drive was found.
            Assert.True(string.IsNullOrEmpty(writer.GetRecordableDriveName(true)));
        }

        /// <summary>A camera of the site stand-in's data file, as the client modules see it.</summary>
        private class SiteCamera : DisplayableReviewObject, IReviewCamera
        {
            /// <summary>
            /// Plain auto-properties that the module may read; CameraGroups is always null, and
            /// PropertyChanged is never raised by this class.
            /// </summary>
            public bool IsPTZ { get; set; }
            public bool IsPanomorph { get; set; }
            public bool HasAudioAssociated { get; set; }
            public int IntelliStreamCameraNumber { get; set; }
            public RecordingStatus RecordingStatus { get; set; }
            public ConnectionState ConnectionState { get; set; }
            public IList<IReviewCameraGroup> CameraGroups { get { return null; } }
            public DateTime Start { get; set; }
            public DateTime End { get; set; }
            public DateTime Seek { get; set; }
            public bool ContinuousPlayback { get; set; }
            public ReviewTimeZoneMode TimeZoneMode { get; set; }
            public event PropertyChangedEventHandler PropertyChanged;
        }

        [Fact]
        public void OutputRelaysLoadsAndReadsAndSwitchesTheRelaysOfACameraOnItsSite()
        {
            // Binding port 0 lets the system choose a free port; the listener is stopped so the
            // site server can bind the same port.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            string endpoint = "net.tcp://127.0.0.1:" + port + "/";
            // The site server serves the data in SiteServerData.xml beside the tests and is
            // disposed at the end of the block.
            using (new SiteServerHost(endpoint, SiteData.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SiteServerData.xml"))))
            {
                try
                {
                    NextivaSite site = NextivaSystem.Login(endpoint, "operator", "operator");
                    WorkItem root = LoadModule("Syravex.Video.Modules.OutputRelays.dll", site);
                    Assert.True(OnTileTopBar(root, "OutputRelays"));

                    IOutputRelayService relays = root.Services.Get<IOutputRelayService>();
                    // Only the site and resource ids are set; the data file is expected to give
                    // camera 101 exactly the two relays checked below.
                    SiteCamera camera = new SiteCamera { SiteID = site.SiteID, ResourceID = "101" };
                    List<IReviewOutputRelay> found = relays.GetOutputRelaysFromCamera(camera);
                    // Names are sorted so the check does not depend on the order the service
                    // returns them in.
                    Assert.Equal(new[] { "Door Strike", "Siren" }, found.Select(r => r.Name).OrderBy(n => n).ToArray());
                    IReviewOutputRelay door = found.Single(r => r.Name == "Door Strike");
                    Assert.False(door.State);

                    // Setting State changes only the local relay object; SetOutputRelayState sends
                    // it, and the fresh read below shows the server kept it.
                    door.State = true;
                    Assert.True(relays.SetOutputRelayState(door));
                    Assert.True(relays.GetOutputRelaysFromCamera(camera).Single(r => r.Name == "Door Strike").State);
                }
                finally
                {
                    // In finally, so a failed assertion still ends the session before the site
                    // server is disposed.
                    NextivaSystem.Logout();
                }
            }
        }

        /// <summary>
        /// The output relays button of a tile that plays nothing opens no window and raises no
        /// error.
        /// </summary>
        [Fact]
        public void OutputRelaysCommandOnATileThatPlaysNothingDoesNothing()
        {
            WorkItem root = LoadModule("Syravex.Video.Modules.OutputRelays.dll", null);
            // The child WorkItem is found by the command it holds, not by its name or type.
            WorkItem controller = root.WorkItems.Select(w => w.Value).Single(w => w.Commands.Contains("ToggleOutputRelayCommand"));
            Syravex.Video.Modules.Infrastructure.Interface.IPlayerTile tile = new Syravex.Tests.Live.RootServiceDouble<Syravex.Video.Modules.Infrastructure.Interface.IPlayerTile>().Service;

            // Record.Exception gives null when the command runs without throwing.
            Assert.Null(Record.Exception(() => controller.Commands["ToggleOutputRelayCommand"].Execute(
                new Syravex.Video.Modules.Infrastructure.Interface.EventArgs<Syravex.Video.Modules.Infrastructure.Interface.ITile>(tile))));
        }

        /// <summary>
        /// Runs the Services module in an application domain whose configuration file is the one
        /// the module ships (ReviewServices.config), as in a program configured with it.
        /// </summary>
        public class ServicesRun : MarshalByRefObject, IReviewSubscriptionServiceCallback
        {
            /// <summary>
            /// Filled on the callback's threads and read by WaitFor and Run, so every access takes
            /// this lock.
            /// </summary>
            private readonly List<ApplicationStatus> m_Received = new List<ApplicationStatus>();

            /// <summary>
            /// Loads the module, subscribes through its hosted subscription service to the
            /// application status, raises the shell's start and logging-out topics and returns
            /// what reached the subscriber, then whether the hosts were closed.
            /// </summary>
            public string Run()
            {
                WorkItem root = LoadModule("Syravex.Video.Modules.Services.dll", null);
                // A missing service is reported as text, which then fails the caller's equality
                // check with a readable value.
                if (root.Services.Get<IReviewApplicationService>() == null || root.Services.Get<IReviewSubscriptionService>() == null)
                    return "services not registered";

                NetTcpBinding binding = new NetTcpBinding(SecurityMode.None);
                // InstanceContext(this) makes this object the receiver of the service's callbacks.
                DuplexChannelFactory<IReviewSubscriptionService> factory = new DuplexChannelFactory<IReviewSubscriptionService>(
                    new InstanceContext(this), binding, new EndpointAddress("net.tcp://127.0.0.1:8743/ReviewSubscription"));
                IReviewSubscriptionService subscription = factory.CreateChannel();
                // Only the status topic is subscribed, so the other callback methods below stay
                // empty.
                subscription.SubscribeEventTopic(EventTopics.ApplicationStatusChanged);

                // Each topic is fired only after the previous status has arrived, so the received
                // list keeps the order start, then logging out.
                root.EventTopics["ApplicationStart"].Fire(this, EventArgs.Empty, root, Microsoft.Practices.CompositeUI.EventBroker.PublicationScope.Global);
                WaitFor(1);
                root.EventTopics["ApplicationLoggingOut"].Fire(this, EventArgs.Empty, root, Microsoft.Practices.CompositeUI.EventBroker.PublicationScope.Global);
                WaitFor(2);
                // Abort drops the subscription channel at once, without a graceful close.
                factory.Abort();

                bool closed;
                try
                {
                    // A login that goes through means the application host still listens; a
                    // communication or socket failure means it was closed.
                    ChannelFactory<IReviewApplicationService> app = new ChannelFactory<IReviewApplicationService>(binding, new EndpointAddress("net.tcp://127.0.0.1:8742/ReviewApplication"));
                    app.CreateChannel().Login("operator", "operator");
                    closed = false;
                }
                catch (Exception ex) when (ex is CommunicationException || ex is SocketException)
                {
                    closed = true;
                }
                lock (m_Received)
                    return string.Join(",", m_Received) + ";" + closed;
            }

            private void WaitFor(int count)
            {
                // Waits at most 100 rounds of 100 ms, about ten seconds, and then returns without
                // failing; a shortfall shows up in Run's result.
                for (int i = 0; i < 100; i++)
                {
                    lock (m_Received)
                        if (m_Received.Count >= count)
                            return;
                    Thread.Sleep(100);
                }
            }

            /// <summary>
            /// Called for each ApplicationStatusChanged event the service sends to this subscriber.
            /// </summary>
            public void OnApplicationStatusChanged(ApplicationStatusChangedEventInfo args)
            {
                lock (m_Received)
                    m_Received.Add(args.Status);
            }

            public void OnTileClosed(TileEventInfo args) { }
            public void OnTileOpened(TileEventInfo args) { }
            public void OnTileSelectedChanged(TileEventInfo args) { }
            public void OnLayoutChanged(LayoutInfo args) { }
            public void OnLiveTaskChanged(TaskChangedEventInfo args) { }
            public void OnRecordedTaskChanged(TaskChangedEventInfo args) { }
            public void OnVideoDisplayTaskChanged(TaskChangedEventInfo args) { }
            public void OnCamerasTaskChanged(TaskChangedEventInfo args) { }
            public void OnAlarmsTaskChanged(TaskChangedEventInfo args) { }
            public void OnTourTaskChanged(TaskChangedEventInfo args) { }
            public void OnBookmarkTaskChanged(TaskChangedEventInfo args) { }
            public void OnMapTaskChanged(TaskChangedEventInfo args) { }
            public void OnMonitorTaskChanged(TaskChangedEventInfo args) { }
            public void OnExportTaskChanged(TaskChangedEventInfo args) { }
            public void OnPlayerMouseClicked(PlayerTileInfo info, MouseEventInfo args) { }
            public void OnApplicationLoadingProgressChanged(ApplicationLoadingProgressChangedEventInfo args) { }
            public void OnTrackingTaskChanged(TaskChangedEventInfo args) { }
            public void OnWorskapceViewChanged(ReviewWorkspaceID newView) { }
            public void OnAttachVideoRequested(TileAttachmanetInfo info) { }
            public void OnAttachPlayerImageRequested(TileAttachmanetInfo info) { }
            public void OnAddSiteTaskChanged(TaskChangedEventInfo args) { }
            public void OnCreateIncidentRequested(TileAttachmanetInfo info) { }
            public void OnStartTrackingSessionRequested(TileAttachmanetInfo info) { }
        }

        [Fact]
        public void StandardAviExportOptionIsNeitherAutoRunNorSiteName()
        {
            ReviewExportOptionsInfo options = ReviewExportOptionsInfo.StandardAvi;

            // The AND is zero only if neither the AutoRun nor the IncludeSiteName bit is set in
            // StandardAvi.
            Assert.Equal(0, (int)(options & (ReviewExportOptionsInfo.AutoRun | ReviewExportOptionsInfo.IncludeSiteName)));
        }

        [Fact]
        public void ServicesHostsItsServicesAndTellsSubscribersTheApplicationStartedAndIsLoggingOut()
        {
            // Same base directory as this domain, so the same assemblies load; only the
            // configuration file differs.
            AppDomainSetup setup = new AppDomainSetup
            {
                ApplicationBase = AppDomain.CurrentDomain.BaseDirectory,
                ConfigurationFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ReviewServices.config"),
            };
            // The domain stays loaded until the test run ends: Mono's domain unload now and then
            // crashed the test process.
            AppDomain domain = AppDomain.CreateDomain("ReviewServices", null, setup);
            // ServicesRun derives from MarshalByRefObject, so this returns a proxy and Run
            // executes inside the new domain.
            ServicesRun run = (ServicesRun)domain.CreateInstanceAndUnwrap(typeof(ServicesRun).Assembly.FullName, typeof(ServicesRun).FullName);
            Assert.Equal("Login,Logout;True", run.Run());
        }
    }
}
