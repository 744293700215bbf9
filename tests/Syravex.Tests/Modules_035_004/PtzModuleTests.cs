using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.Services;
using Microsoft.Practices.CompositeUI.UIElements;
using Microsoft.Practices.CompositeUI.WinForms;
using Syravex.Tests.InfrastructureUI;
using Syravex.Tests.Modules3;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Library.Services;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.Video.Modules.Infrastructure.UI.UIExtensions;
using Syravex.Video.Modules.Ptz;
using Syravex.Video.Modules.Ptz.Interfaces;
using Syravex.Video.Modules.Services.Interface.Services;
using Xunit;

namespace Syravex.Tests.Modules7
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
        private readonly List<LoadedModuleInfo> m_Loaded = new List<LoadedModuleInfo>();

        private void LoadModule()
        {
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
            Assert.Same(m_Root.Services.Get<IPtzService>(), m_Root.Services.Get<IPtzServiceContract>());
            Assert.Same(m_Root.Services.Get<IPtzPresetsService>(), m_Root.Services.Get<IPtzPresetsServiceContract>());
            Assert.NotEmpty(m_TileTopBar.Controls);
            PtzToolBarView bar = Assert.IsType<PtzToolBarView>(m_TopToolBar.ActiveSmartPart);
            Assert.False(bar.Visible);
        }
    }
}
