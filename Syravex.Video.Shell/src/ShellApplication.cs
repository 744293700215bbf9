using System;
using System.Security;
using System.Threading;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.UIElements;
using Microsoft.Practices.CompositeUI.WinForms;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.Constants;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Syravex.Video.Modules.Infrastructure.Library.Services;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.Video.Modules.Infrastructure.UI.UIExtensions;
using Syravex.Video.Modules.Infrastructure.UI.WorkSpaces;
using Syravex.Video.Modules.Services.Interface;
using Syravex.VideoSolutions.Business.Client;

namespace Syravex.Video.Shell
{
    /// <summary>
    /// The client's Composite UI application: creates the root WorkItem and the shell form, puts
    /// the logged-in site where the modules read it, registers the root services, the shell's
    /// window workspaces and UI extension sites, then loads the modules of ProfileCatalog.xml and
    /// runs the shell form; the modules hear when it is shown and when it closes.
    /// </summary>
    public class ShellApplication : FormShellApplication<WorkItem, ShellForm>
    {
        private readonly NextivaSite m_Site;
        private readonly SecureString m_Password;
        private SitesManagerService m_SitesService;

        /// <summary>
        /// The application for the site the user logged in to.
        /// </summary>
        public ShellApplication(NextivaSite site)
            : this(site, null)
        {
        }

        /// <summary>
        /// The application for the site the user logged in to with <paramref name="password"/>.
        /// </summary>
        public ShellApplication(NextivaSite site, SecureString password)
        {
            m_Site = site;
            m_Password = password;
        }

        /// <summary>
        /// The root services the modules ask for: the log and extended traces, the Library's
        /// translator, action catalog and
        /// workspace locator, the sites (also as the hosted site contract), privileges,
        /// preferences, user and authentication of the login, the sites' tree nodes, the date and
        /// time conversions, and the adapters of 019's tool bars, combo boxes and menu items. The
        /// client's files folder (workspaces, layouts) is made where it is missing.
        /// </summary>
        protected override void AddServices()
        {
            base.AddServices();
            ReviewHelper.Instance.WorkItem = RootWorkItem;
            System.IO.Directory.CreateDirectory(ReviewHelper.Instance.ReviewFilesFolder);
            RootWorkItem.Services.Add<ILoggerService>(new LoggerService());
            RootWorkItem.Services.Add<IExtendedTraceService>(new ExtendedTraceService());

            RootWorkItem.Services.Add<IEntityTranslatorService>(new EntityTranslatorService());
            RootWorkItem.Services.Add<IActionCatalogService>(new ActionCatalogService());
            RootWorkItem.Services.Add<IWorkspaceLocatorService>(new WorkspaceLocatorService());

            m_SitesService = new SitesManagerService(m_Site);
            RootWorkItem.Services.Add<ISitesManagerService>(m_SitesService);
            RootWorkItem.Services.Add<IAuthorizationManagerService>(new AuthorizationManagerService(m_Site.MultiSiteHelper));
            RootWorkItem.Services.Add<IPropertyService>(new PropertyService(RootWorkItem));
            UserInformationService userInformation = new UserInformationService();
            userInformation.AddUserInformation(
                new ReviewUser(m_Site.LoggedInUser.ResourceID, m_Site.UserName, AuthenticationMode.NextivaAuthentication),
                m_SitesService.GetLoginSite(), m_Password);
            RootWorkItem.Services.Add<IUserInformationService>(userInformation);
            RootWorkItem.Services.Add<ISiteServiceContract>(m_SitesService);
            RootWorkItem.Services.Add<ISiteAuthenticationService>(new SiteAuthenticationService(userInformation));
            RootWorkItem.Services.Add<ISitesTreeBuilderService>(new SitesTreeBuilderService(m_SitesService));
            RootWorkItem.Services.Add<IDateTimeManagerService>(new DateTimeManagerService(m_SitesService, RootWorkItem.Services.Get<IPropertyService>()));

            IUIElementAdapterFactoryCatalog factories = RootWorkItem.Services.Get<IUIElementAdapterFactoryCatalog>(true);
            factories.RegisterFactory(new ExtendedToolStripBarUIAdapterFactory());
            factories.RegisterFactory(new ExtendedComboBoxUIAdapterFactory());
            ICommandAdapterMapService adapters = RootWorkItem.Services.Get<ICommandAdapterMapService>(true);
            adapters.Register(typeof(NGToolStripMenuItem), typeof(ExtendedBarControlCommandAdapter));
            adapters.Register(typeof(ExtendedComboBoxItem), typeof(ExtendedComboBoxCommandAdapter));
        }

        /// <summary>
        /// Before the modules load: the root WorkItem's state gets the site, its multi-site helper
        /// and the main form (the keys the modules read), the shell's layout services, window
        /// workspaces and UI extension sites are registered; ApplicationStart is published once
        /// the shell is shown. The shell's docked workspaces register
        /// themselves by their control names when the shell is built into the root WorkItem.
        /// </summary>
        protected override void AfterShellCreated()
        {
            base.AfterShellCreated();
            ReviewHelper.Instance.UISyncContext = SynchronizationContext.Current;
            ReviewHelper.Instance.UISyncContextControl = Shell;

            RootWorkItem.State[StateNames.NEXTIVA_SITE] = m_Site;
            RootWorkItem.State[StateNames.SITE] = m_SitesService.GetLoginSite();
            RootWorkItem.State[StateNames.MultiSiteManager] = m_Site.MultiSiteHelper;
            RootWorkItem.State["MainForm"] = Shell;

            RootWorkItem.Services.Add<IShellLayoutViewService>(new ShellLayoutViewService(Shell.MainBottomWorkSpace, Shell.BottomTabs, Shell.BottomHotLabel));
            RootWorkItem.Services.Add<IShellMainToolBarService>(new ShellMainToolBarService(Shell.MainToolBarContainer));

            RootWorkItem.Workspaces.Add(new WindowWorkspace(Shell), WorkspaceNames.ModalWindows);
            RootWorkItem.Workspaces.Add(new ExtendedWindowWorkSpace(Shell), WorkspaceNames.ExtendedModalWindow);
            RootWorkItem.Workspaces.Add(new ExtendedWindowWorkSpaceAutoDispose(Shell), WorkspaceNames.ExtendedModalWindowAutoDispose);

            RootWorkItem.UIExtensionSites.RegisterSite(UIExtensionSiteNames.MainMenu, Shell.MainMenuStrip);
            RootWorkItem.UIExtensionSites.RegisterSite(UIExtensionSiteNames.MainToolbar, Shell.MainToolbar);
            RootWorkItem.UIExtensionSites.RegisterSite(UIExtensionSiteNames.ToolBarStrip, Shell.ToolBarStrip);
            RootWorkItem.UIExtensionSites.RegisterSite(UIExtensionSiteNames.StatesBarStrip, Shell.StatesBarStrip);
            RootWorkItem.UIExtensionSites.RegisterSite(UIExtensionSiteNames.MainStatus, Shell.MainStatus);
            RootWorkItem.UIExtensionSites.RegisterSite(UIExtensionSiteNames.LeftStatus, new UserControlAdapter(Shell.LeftStatus));
            RootWorkItem.UIExtensionSites.RegisterSite(UIExtensionSiteNames.TileTopBar, Shell.TileTopBar);
            RootWorkItem.UIExtensionSites[UIExtensionSiteNames.TileTopBar].Add(
                ExtendedToolBarMenuItemWrapper.CreateNewHeaderItem(Shell.ToolsHeader, UIExtensionSiteNames.MenuTools));
            RootWorkItem.UIExtensionSites[UIExtensionSiteNames.ToolBarStrip].Add(
                ExtendedToolBarMenuItemWrapper.CreateNewHeaderItem(Shell.ViewHeader, UIExtensionSiteNames.ViewMenuHeader));
            RootWorkItem.UIExtensionSites[UIExtensionSiteNames.ToolBarStrip].Add(
                ExtendedToolBarMenuItemWrapper.CreateNewHeaderItem(Shell.LayoutHeader, UIExtensionSiteNames.LeayoutOptionsMenuHeader));

            // The mode tabs (Live, Recorded) change the application's mode through the action
            // catalog: once the modules' conditions allow it, the mode is set and announced.
            RootWorkItem.Services.Get<IActionCatalogService>().RegisterActionImplementation(ActionNames.ChangeApplicationMode, ChangeApplicationMode);
            // Once the window is up (the modules loaded), the modules start their work: the sites'
            // trees, the keyboards, the services they offer.
            Shell.Shown += delegate
            {
                RootWorkItem.EventTopics[EventTopicNames.ApplicationStart].Fire(this, EventArgs.Empty, RootWorkItem, PublicationScope.Global);
            };
            // Once it closes, they end theirs (the services they host, the devices they hold).
            Shell.FormClosed += delegate
            {
                RootWorkItem.EventTopics[EventTopicNames.ApplicationExit].Fire(this, EventArgs.Empty, RootWorkItem, PublicationScope.Global);
            };
        }

        /// <summary>
        /// The implementation of the ChangeApplicationMode action: sets the root state's
        /// ApplicationMode to <paramref name="target"/> and publishes ApplicationStateChangedEvent
        /// with the new and the former mode.
        /// </summary>
        private void ChangeApplicationMode(object caller, object target)
        {
            object former = RootWorkItem.State[StateNames.ApplicationMode];
            ApplicationMode mode = (ApplicationMode)target;
            RootWorkItem.State[StateNames.ApplicationMode] = mode;
            RootWorkItem.EventTopics[EventTopicNames.ApplicationStateChangedEvent].Fire(caller,
                new StateChangedEventArgs<ApplicationMode>(mode, former == null ? ApplicationMode.None : (ApplicationMode)former), RootWorkItem, PublicationScope.Global);
        }
    }
}
