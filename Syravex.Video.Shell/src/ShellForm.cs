using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.EventBroker;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.Video.Modules.Infrastructure.UI.Controls.NGControls;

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
        /// Creates the main window. The keys its menus take no shortcut for go to the modules'
        /// hotkeys (View > Show Tile Toolbar's F4, ...), as a torn-off tile's window hands them on.
        /// </summary>
        public ShellForm()
        {
            InitializeComponent();
            KeyPreview = true;
            KeyDown += delegate(object sender, KeyEventArgs e) { e.Handled = ReviewHelper.Instance.HandleHotKey(e); };
        }

        /// <summary>
        /// View > Show Tile Toolbar: shows or hides the tiles' top bar.
        /// </summary>
        [EventSubscription("ToogleTileToolBarEvent", ThreadOption.UserInterface)]
        public void OnToogleTileToolBar(object sender, EventArgs<bool> e)
        {
            m_TileTopBar.Visible = e.Data;
        }

        /// <summary>The main tool strip (the MainToolbar site).</summary>
        public ToolStrip MainToolbar
        {
            get { return m_MainToolbar; }
        }

        /// <summary>The tool strip the modules add their menus and buttons to (the ToolBarStrip site).</summary>
        public ExtendedToolBarStrip ToolBarStrip
        {
            get { return m_ToolBarStrip; }
        }

        /// <summary>The strip of the application's modes (the StatesBarStrip site).</summary>
        public ExtendedToolBarStrip StatesBarStrip
        {
            get { return m_StatesBarStrip; }
        }

        /// <summary>The bar of the modes' state buttons (the shell main tool bar service's).</summary>
        public Control MainToolBarContainer
        {
            get { return m_MainToolBarContainer; }
        }

        /// <summary>The tiles' top bar (the TileTopBar site).</summary>
        public ExtendedToolBarStrip TileTopBar
        {
            get { return m_TileTopBar; }
        }

        /// <summary>The header of the tiles' Tools menu, on the tiles' top bar.</summary>
        public Button ToolsHeader
        {
            get { return m_ToolsHeader; }
        }

        /// <summary>The header of the View menu, on the tool strip.</summary>
        public Button ViewHeader
        {
            get { return m_ViewHeader; }
        }

        /// <summary>The header of the tile layouts' menu, on the tool strip.</summary>
        public Button LayoutHeader
        {
            get { return m_LayoutHeader; }
        }

        /// <summary>The left pane's status area (the LeftStatus site).</summary>
        public Panel LeftStatus
        {
            get { return m_LeftStatus; }
        }

        /// <summary>The bottom main workspace (shown and hidden by the shell layout service).</summary>
        public Control MainBottomWorkSpace
        {
            get { return m_MainBottomWorkSpace; }
        }

        /// <summary>The tabs of the bottom main workspace.</summary>
        public NGTabControl BottomTabs
        {
            get { return m_BottomTabs; }
        }

        /// <summary>The label of the bottom main workspace.</summary>
        public Label BottomHotLabel
        {
            get { return m_BottomHotLabel; }
        }

        /// <summary>The status strip (the MainStatus site).</summary>
        public StatusStrip MainStatus
        {
            get { return m_MainStatus; }
        }
    }
}
