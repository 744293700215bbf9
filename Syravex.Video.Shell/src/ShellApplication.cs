using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.WinForms;
using Syravex.VideoSolutions.Business.Client;

namespace Syravex.Video.Shell
{
    /// <summary>
    /// The client's Composite UI application: creates the root WorkItem and the shell form, puts
    /// the logged-in site where the modules read it, registers the shell's window workspaces and
    /// UI extension sites, then loads the modules of ProfileCatalog.xml and runs the shell form.
    /// </summary>
    public class ShellApplication : FormShellApplication<WorkItem, ShellForm>
    {
        private readonly NextivaSite m_Site;

        /// <summary>
        /// The application for the site the user logged in to.
        /// </summary>
        public ShellApplication(NextivaSite site)
        {
            m_Site = site;
        }

        /// <summary>
        /// Before the modules load: the root WorkItem's state gets the site, its multi-site helper
        /// and the main form (the keys the modules read), and the shell's window workspaces and
        /// UI extension sites are registered. The shell's docked workspaces register themselves
        /// by their control names when the shell is built into the root WorkItem.
        /// </summary>
        protected override void AfterShellCreated()
        {
            base.AfterShellCreated();

            RootWorkItem.State["NextivaSite"] = m_Site;
            RootWorkItem.State["MultiSiteManager"] = m_Site.MultiSiteHelper;
            RootWorkItem.State["MainForm"] = Shell;

            RootWorkItem.Workspaces.Add(new WindowWorkspace(Shell), "ModalWindows");
            RootWorkItem.Workspaces.Add(new WindowWorkspace(Shell), "ExtendedModalWindow");
            RootWorkItem.Workspaces.Add(new WindowWorkspace(Shell), "ExtendedModalWindowAutoDispose");

            RootWorkItem.UIExtensionSites.RegisterSite("MainMenu", Shell.MainMenuStrip);
            RootWorkItem.UIExtensionSites.RegisterSite("MainToolbar", Shell.MainToolbar);
            RootWorkItem.UIExtensionSites.RegisterSite("ToolBarStrip", Shell.ToolBarStrip);
            RootWorkItem.UIExtensionSites.RegisterSite("StatesBarStrip", Shell.StatesBarStrip);
            RootWorkItem.UIExtensionSites.RegisterSite("MainStatus", Shell.MainStatus);
        }
    }
}
