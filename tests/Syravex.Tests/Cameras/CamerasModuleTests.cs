using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Microsoft.Practices.CompositeUI;
using Syravex.Stubs.SiteServer;
using Microsoft.Practices.CompositeUI.Services;
using Syravex.Tests.InfrastructureUI;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Library.Services;
using Syravex.Video.Modules.Services.Interface;
using Syravex.VideoSolutions.Business.Client;
using Syravex.VideoSolutions.Business.Common;
using Xunit;

namespace Syravex.Tests.Cameras
{
    /// <summary>
    /// The Cameras module loaded into a root WorkItem by the module loader, as the shell loads it
    /// (its camera group job runs through the shell's start: ShellJobsTests).
    /// </summary>
    public class CamerasModuleTests
    {
        /// <summary>
        /// Logs in to the site stand-in, loads the module into a root WorkItem that holds the site
        /// and the translator and logger services as the shell registers them (State "Site", "NextivaSite",
        /// "MultiSiteManager"), then
        /// runs the job.
        /// </summary>
        private static void WithLoadedModule(Action<WorkItem, NextivaSite> job)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            string endpoint = "net.tcp://127.0.0.1:" + port + "/";
            using (new SiteServerHost(endpoint, SiteData.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SiteServerData.xml"))))
            {
                try
                {
                    NextivaSite site = NextivaSystem.Login(endpoint, "operator", "operator");
                    SkinLoad.Ensure();
                    WorkItem root = new WorkItem();
                    root.Services.Add<IModuleLoaderService>(new ModuleLoaderService());
                    ReviewHelper.Instance.WorkItem = root;
                    root.Services.Add<IEntityTranslatorService>(new EntityTranslatorService());
                    root.Services.Add<ILoggerService>(new NoLog());
                    root.State["MultiSiteManager"] = site.MultiSiteHelper;
                    root.State["NextivaSite"] = site;
                    root.State["Site"] = new ReviewSite { SiteID = site.SiteID };
                    IModuleLoaderService loader = root.Services.Get<IModuleLoaderService>(true);
                    loader.Load(root, new ModuleInfo("Syravex.Video.Modules.Cameras.dll"));
                    Assert.Single(loader.LoadedModules);
                    job(root, site);
                }
                finally
                {
                    NextivaSystem.Logout();
                }
            }
        }

        /// <summary>The root's logger service (no part has one yet); messages are dropped.</summary>
        private class NoLog : ILoggerService
        {
            public void LogMessage(string message, System.Diagnostics.TraceLevel level) { }
            public void LogClientMessage(string message, System.Diagnostics.TraceLevel level) { }
            public void OpenReviewLogFile() { }
            public void OpenPlayerLogFile() { }
            public void OpenPlayerDiagLogFile() { }
            public void DeleteLogFiles() { }
            public void ZipLogFiles() { }
            public void SaveDxdiag() { }
        }

        [Fact]
        public void LoadAddsTheCameraServicesToTheRootWorkItem()
        {
            WithLoadedModule((root, site) =>
            {
                ICamerasManagerService cameras = root.Services.Get<ICamerasManagerService>();
                Assert.NotNull(cameras);
                Assert.Same(cameras, root.Services.Get<ICameraServiceContract>());
                Assert.NotNull(root.Services.Get<ICameraTreeBuilderService>());
                Assert.Single(root.WorkItems);
            });
        }
    }
}
