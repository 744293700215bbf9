using System.Windows.Forms;
using Syravex.Video.Modules.Infrastructure.Interface.Services;

namespace Syravex.Video.Modules.Infrastructure.Library.Services
{
    /// <summary>
    /// The <see cref="IShellMainToolBarService"/> the shell registers in the root WorkItem: puts
    /// the modules' controls (their mode tabs, state buttons) on the shell's main tool bar.
    /// </summary>
    public class ShellMainToolBarService : IShellMainToolBarService
    {
        private readonly Control m_ToolBar;

        /// <summary>
        /// The service for the shell's main tool bar <paramref name="toolBar"/> (an
        /// NGToolMainBarContainer, which lays out the state buttons it holds).
        /// </summary>
        public ShellMainToolBarService(Control toolBar)
        {
            m_ToolBar = toolBar;
        }

        /// <summary>Adds <paramref name="control"/> to the tool bar.</summary>
        public void AddControl(Control control)
        {
            m_ToolBar.Controls.Add(control);
        }
    }
}
