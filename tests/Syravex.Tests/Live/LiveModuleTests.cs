/*
 * Loads the live module into a root WorkItem that is prepared the way the shell prepares it.
 * Services that no module registers are given as RealProxy doubles, which answer by member name
 * and record every call. LoadModule must run first in each test, and each test gets fresh fields
 * because xUnit builds a new instance per test. The tests then check what the module added to the
 * root and how its filter view calls the live list service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.Services;
using Microsoft.Practices.CompositeUI.UIElements;
using Microsoft.Practices.CompositeUI.WinForms;
using Syravex.Tests.InfrastructureUI;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Library.Services;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.Video.Modules.Infrastructure.UI.UIExtensions;
using Syravex.Video.Modules.Live;
using Syravex.Video.Modules.Services.Interface;
using Xunit;

namespace Syravex.Tests.Live
{
    /// <summary>
    /// A root service no module registers: answers the calls the module makes with the values
    /// given by member name (default otherwise) and records every call.
    /// </summary>
    internal class RootServiceDouble<T> : RealProxy where T : class
    {
        /// <summary>
        /// Keyed by member name, with "get_" removed so that a property is answered under its own
        /// name.
        /// </summary>
        public readonly Dictionary<string, object> Answers = new Dictionary<string, object>();
        /// <summary>
        /// Each call is recorded as "Name(arg,arg)".
        /// </summary>
        public readonly List<string> Calls = new List<string>();

        public RootServiceDouble() : base(typeof(T)) { }

        public T Service { get { return (T)GetTransparentProxy(); } }

        public override IMessage Invoke(IMessage msg)
        {
            IMethodCallMessage call = (IMethodCallMessage)msg;
            // Convert.ToString turns a null argument into an empty string.
            Calls.Add(call.MethodName + "(" + string.Join(",", Array.ConvertAll(call.Args, a => Convert.ToString(a))) + ")");
            Type returnType = ((System.Reflection.MethodInfo)call.MethodBase).ReturnType;
            object answer;
            // Replace removes "get_" anywhere in the name, not only at the start.
            if (!Answers.TryGetValue(call.MethodName.Replace("get_", ""), out answer))
                answer = returnType.IsValueType && returnType != typeof(void) ? Activator.CreateInstance(returnType) : null;
            return new ReturnMessage(answer, null, 0, call.LogicalCallContext, call);
        }
    }

    /// <summary>
    /// The live module loads into a root WorkItem the way the shell loads it (the module loader,
    /// the root's shell workspaces, extension sites and services) and runs its jobs there.
    /// </summary>
    public class LiveModuleTests
    {
        private readonly WorkItem m_Root = new WorkItem();
        private readonly RootServiceDouble<ISitesManagerService> m_Sites = new RootServiceDouble<ISitesManagerService>();
        private readonly RootServiceDouble<IPropertyService> m_Properties = new RootServiceDouble<IPropertyService>();
        private readonly ExtendedToolBarStrip m_StatesBar = new ExtendedToolBarStrip();
        private readonly ExtendedToolBarMenuItemWrapper m_ToolsMenu = ExtendedToolBarMenuItemWrapper.CreateNewHeaderItem(new Button(), "Tools");
        private readonly List<LoadedModuleInfo> m_Loaded = new List<LoadedModuleInfo>();

        private void LoadModule()
        {
            SkinLoad.Ensure();
            m_Root.Services.Add<ICommandAdapterMapService>(new CommandAdapterMapService());
            UIElementAdapterFactoryCatalog catalog = new UIElementAdapterFactoryCatalog();
            catalog.RegisterFactory(new ExtendedToolStripBarUIAdapterFactory());
            m_Root.Services.Add<IUIElementAdapterFactoryCatalog>(catalog);
            // Sets an empty site list so the call returns a list rather than null.
            m_Sites.Answers["GetAllSiteInformations"] = new List<IReviewSiteInformation>();
            m_Root.Services.Add<ISitesManagerService>(m_Sites.Service);
            m_Root.Services.Add<IPropertyService>(m_Properties.Service);
            m_Root.Services.Add<IActionCatalogService>(new ActionCatalogService());
            m_Root.Workspaces.Add(new DeckWorkspace(), "LeftMainWorkSpace");
            m_Root.UIExtensionSites.RegisterSite("StatesBarStrip", m_StatesBar);
            // The tile top bar, with the Tools menu the module adds Play Live to.
            m_Root.UIExtensionSites.RegisterSite("TileTopBar", new ExtendedToolBarStrip());
            // The Tools menu goes into the tile top bar, so the test can later find the item the
            // module adds to it.
            m_Root.UIExtensionSites["TileTopBar"].Add(m_ToolsMenu);

            ModuleLoaderService loader = new ModuleLoaderService();
            // Records each module the loader reports as loaded.
            loader.ModuleLoaded += (s, e) => m_Loaded.Add(e.Data);
            loader.Load(m_Root, new ModuleInfo("Syravex.Video.Modules.Live.dll"));
        }

        [Fact]
        public void LoadAddsTheLiveWorkItemItsViewsTabServicesAndPreference()
        {
            LoadModule();

            Assert.Contains(m_Loaded, m => m.ModuleType == typeof(Module));
            WorkItem live = m_Root.WorkItems.Get("LiveWorkItem");
            Assert.NotNull(live);
            Assert.Equal(ApplicationMode.Live, m_Root.State["ApplicationMode"]);
            // LiveMainCenter is never added by the test, so the module must have added it.
            Assert.IsType<LivePaneView>(m_Root.Workspaces["LeftMainWorkSpace"].ActiveSmartPart);
            Assert.IsType<LiveViewPaneView>(m_Root.Workspaces["LiveMainCenter"].ActiveSmartPart);
            Assert.NotEmpty(m_StatesBar.Controls);
            Assert.Contains(m_ToolsMenu.Menu.Items.Cast<ToolStripItem>(), i => i.Text == "Play Live");
            Assert.NotNull(m_Root.Services.Get<ILiveServiceContract>());
            // The module registers its de-interlace preference through AddItem, with group and key
            // as the first two arguments.
            Assert.Contains(m_Properties.Calls, c => c.StartsWith("AddItem(Video Quality,LiveDeInterLaceMode,"));
        }
    
        /// <summary>
        /// Typing in the live list's filter box hands the whole query to the live list service.
        /// </summary>
        [Fact]
        public void FilterBoxTextFiltersTheLiveList()
        {
            LoadModule();
            WorkItem live = m_Root.WorkItems.Get("LiveWorkItem");
            RootServiceDouble<ILiveListViewService> list = new RootServiceDouble<ILiveListViewService>();
            // This double is added to the live WorkItem after loading, so the view reaches it when
            // the filter text changes.
            live.Services.Add<ILiveListViewService>(list.Service);
            LiveFilterView view = m_Root.Workspaces["LiveViewPaneBottomWorkspace"].SmartParts.OfType<LiveFilterView>().Single();

            // Finds the filter box by name, searching all child controls.
            view.Controls.Find("m_FilterText", true)[0].Text = "lobby";

            // Exactly one call is expected, with the whole text as the query.
            Assert.Equal(new[] { "Filter(lobby)" }, list.Calls);
        }
    }
}
