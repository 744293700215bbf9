/*
 * Loads the PTZ module into a root WorkItem the way the shell does and checks the work item,
 * services and tool bars it adds. Three pieces are then tested alone: manager creation for two
 * cameras against a site server hosted over net.tcp on loopback, the iris mode command, and the
 * lock overlay before it has a window. Root services are RootServiceDouble instances: Answers sets
 * their return values and Calls records the calls made to them. xUnit builds a new instance per
 * fact, so each fact gets a fresh root and fresh tool bars, while ReviewHelper.Instance is shared
 * and set by each fact that needs it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.Services;
using Microsoft.Practices.CompositeUI.UIElements;
using Microsoft.Practices.CompositeUI.WinForms;
using Syravex.Stubs.SiteServer;
using Syravex.Tests.InfrastructureUI;
using Syravex.Tests.Live;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Library.Services;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.Video.Modules.Infrastructure.UI.UIExtensions;
using Syravex.Video.Modules.Ptz;
using Syravex.Video.Modules.Ptz.Interfaces;
using Syravex.Video.Modules.Ptz.Services;
using Syravex.Video.Modules.Services.Interface.Services;
using Syravex.VideoSolutions.Business.Client;
using Syravex.VideoSolutions.Business.Common;
using Xunit;

namespace Syravex.Tests.Ptz
{
    /// <summary>
    /// The PTZ module loads into a root WorkItem the way the shell loads it (the module loader,
    /// the shell's top tool bar workspace, the tile top bar and the root services).
    /// </summary>
    public class PtzModuleTests
    {
        private readonly WorkItem m_Root = new WorkItem();
        private readonly RootServiceDouble<IAuthorizationManagerService> m_Authorization = new RootServiceDouble<IAuthorizationManagerService>();
        private readonly ExtendedToolBarStrip m_TileTopBar = new ExtendedToolBarStrip();
        private readonly DeckWorkspace m_TopToolBar = new DeckWorkspace();
        /// <summary>
        /// Filled by the loader's ModuleLoaded event with each module it loads.
        /// </summary>
        private readonly List<LoadedModuleInfo> m_Loaded = new List<LoadedModuleInfo>();

        private void LoadModule()
        {
            // Everything the module resolves while loading is put in place first. The adapter
            // catalog, with the extended tool strip factory, must be a root service before
            // RegisterSite, because CAB asks that catalog for an adapter for the tile top bar.
            SkinLoad.Ensure();
            // As ShellApplication does: the helper's WorkItem and UI control; a logger (no part has one).
            ReviewHelper.Instance.WorkItem = m_Root;
            ReviewHelper.Instance.UISyncContextControl = new Control();
            m_Root.Services.Add<ILoggerService>(new RootServiceDouble<ILoggerService>().Service);
            m_Root.Services.Add<ICommandAdapterMapService>(new CommandAdapterMapService());
            UIElementAdapterFactoryCatalog catalog = new UIElementAdapterFactoryCatalog();
            catalog.RegisterFactory(new ExtendedToolStripBarUIAdapterFactory());
            m_Root.Services.Add<IUIElementAdapterFactoryCatalog>(catalog);
            m_Root.Services.Add<IActionCatalogService>(new ActionCatalogService());
            m_Root.Services.Add<IEntityTranslatorService>(new EntityTranslatorService());
            m_Root.Services.Add<IAuthorizationManagerService>(m_Authorization.Service);
            m_Root.Workspaces.Add(m_TopToolBar, "TopToolBarWorkSpace");
            m_Root.UIExtensionSites.RegisterSite("TileTopBar", m_TileTopBar);

            ModuleLoaderService loader = new ModuleLoaderService();
            loader.ModuleLoaded += (s, e) => m_Loaded.Add(e.Data);
            // Loading the assembly by file name runs the module's initialization against m_Root.
            loader.Load(m_Root, new ModuleInfo("Syravex.Video.Modules.Ptz.dll"));
        }

        [Fact]
        public void LoadAddsThePtzWorkItemServicesButtonAndHiddenBar()
        {
            LoadModule();

            Assert.Contains(m_Loaded, m => m.ModuleType == typeof(Module));
            WorkItem ptz = m_Root.WorkItems.Get("PtzWorkItem");
            Assert.NotNull(ptz);
            Assert.NotNull(m_Root.Services.Get<IPtzStateService>());
            // Each pair of interfaces must resolve to one and the same service instance.
            Assert.Same(m_Root.Services.Get<IPtzService>(), m_Root.Services.Get<IPtzServiceContract>());
            Assert.Same(m_Root.Services.Get<IPtzPresetsService>(), m_Root.Services.Get<IPtzPresetsServiceContract>());
            Assert.NotEmpty(m_TileTopBar.Controls);
            PtzToolBarView bar = Assert.IsType<PtzToolBarView>(m_TopToolBar.ActiveSmartPart);
            // The PTZ tool bar becomes the workspace's active smart part but stays hidden after
            // loading.
            Assert.False(bar.Visible);
        }

        /// <summary>
        /// The SDK camera the translator hands to the site. The site's GetPtzManager reads IsPTZ,
        /// which waits for the gate, so the test decides when that camera's creation completes.
        /// </summary>
        private class GatedSdkCamera : RealProxy
        {
            /// <summary>
            /// Starts signalled, so calls pass straight through unless a fact resets it.
            /// </summary>
            public readonly ManualResetEvent Gate = new ManualResetEvent(true);

            public GatedSdkCamera() : base(typeof(ICamera)) { }

            public ICamera Camera { get { return (ICamera)GetTransparentProxy(); } }

            /// <summary>
            /// Every call on the camera waits for the gate, for up to 10 seconds so a forgotten Set
            /// cannot hang the test. It then answers true for bool, the default for other value
            /// types, and null for reference types and void.
            /// </summary>
            public override IMessage Invoke(IMessage msg)
            {
                IMethodCallMessage call = (IMethodCallMessage)msg;
                Gate.WaitOne(10000);
                Type returnType = ((System.Reflection.MethodInfo)call.MethodBase).ReturnType;
                object answer = returnType == typeof(bool) ? true : returnType.IsValueType && returnType != typeof(void) ? Activator.CreateInstance(returnType) : null;
                return new ReturnMessage(answer, null, 0, call.LogicalCallContext, call);
            }
        }

        [Fact]
        public void ManagersCreatedForTwoCamerasInQuickSuccessionAreKeptForBothCameras()
        {
            // Port 0 makes the OS choose a free loopback port; the listener is stopped at once so
            // the site server host can bind that port.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            string endpoint = "net.tcp://127.0.0.1:" + port + "/";
            // The site data comes from SiteServerData.xml in the test output directory; disposing
            // the host stops it after the logout in finally.
            using (new SiteServerHost(endpoint, SiteData.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SiteServerData.xml"))))
            {
                try
                {
                    NextivaSite site = NextivaSystem.Login(endpoint, "operator", "operator");
                    ReviewHelper.Instance.WorkItem = m_Root;
                    m_Root.Services.Add<ILoggerService>(new RootServiceDouble<ILoggerService>().Service);
                    RootServiceDouble<IEntityTranslatorService> translator = new RootServiceDouble<IEntityTranslatorService>();
                    m_Root.Services.Add<IEntityTranslatorService>(translator.Service);
                    // PtzService finds the site through this State entry, and it keeps its
                    // managers in State under PtzManagersDictionary, which is read back below.
                    m_Root.State["MultiSiteManager"] = site.MultiSiteHelper;
                    PtzService service = new PtzService(m_Root);
                    ReviewCamera first = new ReviewCamera("1", "First PTZ", false, true, RecordingStatus.Recording, false, 0) { SiteID = site.SiteID };
                    ReviewCamera second = new ReviewCamera("2", "Second PTZ", false, true, RecordingStatus.Recording, false, 0) { SiteID = site.SiteID };
                    GatedSdkCamera firstSdkCamera = new GatedSdkCamera();
                    // Closing the first camera's gate holds its manager creation until Set below,
                    // while the second camera's proxy keeps its gate open and finishes first.
                    firstSdkCamera.Gate.Reset();

                    // The operator opens PTZ on the second camera while the first camera's manager
                    // is still being created.
                    translator.Answers["Translate"] = firstSdkCamera.Camera;
                    service.CreatePtzCameraManager(first);
                    translator.Answers["Translate"] = new GatedSdkCamera().Camera;
                    service.CreatePtzCameraManager(second);
                    firstSdkCamera.Gate.Set();

                    SynchronizedDictionary<IReviewCamera, IPtzManager> managers = (SynchronizedDictionary<IReviewCamera, IPtzManager>)m_Root.State["PtzManagersDictionary"];
                    // Waits up to 10 seconds for both entries; the asserts after it still run if
                    // the wait times out, so a failure names which camera is missing.
                    SpinWait.SpinUntil(() => managers.ContainsKey(first) && managers.ContainsKey(second), 10000);
                    Assert.True(managers.ContainsKey(first));
                    Assert.True(managers.ContainsKey(second));
                    // Distinct instances show that each camera keeps a manager of its own even
                    // though the first creation finished last.
                    Assert.NotSame(managers[first], managers[second]);
                }
                finally
                {
                    NextivaSystem.Logout();
                }
            }
        }

        [Fact]
        public void SetIrisModeSetsTheCamerasIrisModeNotItsFocusMode()
        {
            ReviewHelper.Instance.WorkItem = m_Root;
            m_Root.Services.Add<ILoggerService>(new RootServiceDouble<ILoggerService>().Service);
            RootServiceDouble<IPtzCommandManager> commands = new RootServiceDouble<IPtzCommandManager>();
            RootServiceDouble<IPtzManager> manager = new RootServiceDouble<IPtzManager>();
            // The manager double hands out the command double, whose Calls record each command
            // sent through it.
            manager.Answers["Commands"] = commands.Service;
            ReviewCamera camera = new ReviewCamera("1", "PTZ", false, true, RecordingStatus.Recording, false, 0);
            SynchronizedDictionary<IReviewCamera, IPtzManager> managers = new SynchronizedDictionary<IReviewCamera, IPtzManager>();
            managers.Add(camera, manager.Service);
            // The commands service finds the camera's manager through this State entry, the same
            // key PtzService uses.
            m_Root.State["PtzManagersDictionary"] = managers;
            m_Root.Services.Add<IPtzStateService>(new RootServiceDouble<IPtzStateService>().Service);
            // AddNew builds the service through the root, so its dependencies come from the
            // services added above.
            IPtzCommandsService service = m_Root.Services.AddNew<PtzCommandsService, IPtzCommandsService>();

            service.SetIrisMode(camera, ReviewPtzModes.SMART);

            // Exactly one call, SetIrisMode with SMART, is expected; any other command, a focus
            // mode change included, would make the list differ.
            Assert.Equal(new[] { "SetIrisMode(SMART)" }, commands.Calls);
        }

        [Fact]
        public void LockOverlayHidesBeforeItsWindowExists()
        {
            SkinLoad.Ensure();
            RootServiceDouble<IPlayer> player = new RootServiceDouble<IPlayer>();
            // The player's extension entry maps its key to null, and the overlay is never put on a
            // form, so it has no window handle.
            player.Answers["ExtensionData"] = new Dictionary<string, object> { { "NextivaPlayerExtenstion", null } };
            using (PtzLockOverlayView overlay = new PtzLockOverlayView(player.Service))
            {
                overlay.Show(PtzLockOverlayStatus.Locked);
                Assert.True(overlay.IsShowOverlay);

                // Hiding before the window exists must still clear IsShowOverlay.
                overlay.Hide();

                Assert.False(overlay.IsShowOverlay);
            }
        }
    }
}
