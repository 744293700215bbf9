using System.Windows.Forms;

namespace Syravex.Video.Shell
{
    /// <summary>
    /// The client's main window. Its workspaces carry the names the modules show their views in
    /// (the Constants' WorkspaceNames) and are registered under them when the form is built into
    /// the root WorkItem; its menu, tool and status strips are the shell's UI extension sites.
    /// Workspaces no module shows a view in yet are hosted hidden, in their place.
    /// </summary>
    public partial class ShellForm : Form
    {
        /// <summary>
        /// Creates the main window.
        /// </summary>
        public ShellForm()
        {
            InitializeComponent();
        }

        /// <summary>The main tool strip (the MainToolbar site).</summary>
        public ToolStrip MainToolbar
        {
            get { return m_MainToolbar; }
        }

        /// <summary>The tool strip the modules add their menus and buttons to (the ToolBarStrip site).</summary>
        public ToolStrip ToolBarStrip
        {
            get { return m_ToolBarStrip; }
        }

        /// <summary>The strip of the application's modes (the StatesBarStrip site).</summary>
        public ToolStrip StatesBarStrip
        {
            get { return m_StatesBarStrip; }
        }

        /// <summary>The status strip (the MainStatus site).</summary>
        public StatusStrip MainStatus
        {
            get { return m_MainStatus; }
        }
    }
}
