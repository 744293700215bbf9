using Microsoft.Practices.CompositeUI.WinForms;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.Video.Modules.Infrastructure.UI.Controls.NGControls;

namespace Syravex.Video.Shell
{
    partial class ShellForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.m_MainMenu = new System.Windows.Forms.MenuStrip();
            this.m_MainToolbar = new System.Windows.Forms.ToolStrip();
            this.m_ToolBarStrip = new ExtendedToolBarStrip();
            this.m_StatesBarStrip = new ExtendedToolBarStrip();
            this.m_TileTopBar = new ExtendedToolBarStrip();
            this.m_MainToolBarContainer = new Syravex.Video.Modules.Infrastructure.Interface.UI.NGToolMainBarContainer();
            this.m_ToolsHeader = new System.Windows.Forms.Button();
            this.m_ViewHeader = new System.Windows.Forms.Button();
            this.m_LayoutHeader = new System.Windows.Forms.Button();
            this.m_LeftStatus = new System.Windows.Forms.Panel();
            this.m_BottomTabs = new NGTabControl();
            this.m_BottomHotLabel = new System.Windows.Forms.Label();
            this.m_TopToolBarWorkSpace = new DeckWorkspace();
            this.m_MainStatus = new System.Windows.Forms.StatusStrip();
            this.m_ShellSplit = new System.Windows.Forms.SplitContainer();
            this.m_LeftWorkspace = new DeckWorkspace();
            this.m_ViewLeftTopWorkSpace = new DeckWorkspace();
            this.m_ViewLeftMainWorkSpace = new DeckWorkspace();
            this.m_ViewLeftBottomWorkSpace = new DeckWorkspace();
            this.m_LeftMainWorkSpace = new DeckWorkspace();
            this.m_RightWorkspace = new DeckWorkspace();
            this.m_LayoutWorkspace = new DeckWorkspace();
            this.m_TabWorkSpace = new TabWorkspace();
            this.m_InnerTopMainWorkspace = new DeckWorkspace();
            this.m_MainBottomWorkSpace = new DeckWorkspace();
            this.m_MainWorkSpace = new DeckWorkspace();
            this.m_ShellSplit.Panel1.SuspendLayout();
            this.m_ShellSplit.Panel2.SuspendLayout();
            this.m_ShellSplit.SuspendLayout();
            this.SuspendLayout();
            //
            // m_MainMenu
            //
            this.m_MainMenu.Name = "m_MainMenu";
            //
            // m_MainToolbar
            //
            this.m_MainToolbar.Name = "m_MainToolbar";
            //
            // m_ToolBarStrip
            //
            this.m_ToolBarStrip.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_ToolBarStrip.Height = 28;
            this.m_ToolBarStrip.Name = "m_ToolBarStrip";
            //
            // m_StatesBarStrip: the modes' tabs
            //
            this.m_StatesBarStrip.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_StatesBarStrip.Height = 28;
            this.m_StatesBarStrip.Name = "m_StatesBarStrip";
            //
            // m_MainToolBarContainer: the modes' state buttons
            //
            this.m_MainToolBarContainer.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_MainToolBarContainer.Height = 30;
            this.m_MainToolBarContainer.Name = "m_MainToolBarContainer";
            //
            // m_TileTopBar: the tiles' top bar, with the Tools menu the modules add to
            //
            this.m_TileTopBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_TileTopBar.Height = 28;
            this.m_TileTopBar.Name = "m_TileTopBar";
            //
            // m_ToolsHeader
            //
            this.m_ToolsHeader.Name = "m_ToolsHeader";
            this.m_ToolsHeader.Text = "Tools";
            //
            // m_ViewHeader: the View menu on the tool strip
            //
            this.m_ViewHeader.Name = "m_ViewHeader";
            this.m_ViewHeader.Text = "View";
            //
            // m_LayoutHeader: the tile layouts' menu on the tool strip
            //
            this.m_LayoutHeader.Name = "m_LayoutHeader";
            this.m_LayoutHeader.Text = "Layout";
            //
            // m_LeftStatus: the left pane's status area
            //
            this.m_LeftStatus.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_LeftStatus.Height = 24;
            this.m_LeftStatus.Name = "m_LeftStatus";
            //
            // m_BottomTabs: the bottom main workspace's tabs
            //
            this.m_BottomTabs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_BottomTabs.Name = "m_BottomTabs";
            //
            // m_BottomHotLabel
            //
            this.m_BottomHotLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_BottomHotLabel.Height = 18;
            this.m_BottomHotLabel.Name = "m_BottomHotLabel";
            //
            // m_TopToolBarWorkSpace
            //
            this.m_TopToolBarWorkSpace.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_TopToolBarWorkSpace.Height = 30;
            this.m_TopToolBarWorkSpace.Name = "TopToolBarWorkSpace";
            //
            // m_MainStatus
            //
            this.m_MainStatus.Name = "m_MainStatus";
            //
            // m_ShellSplit
            //
            this.m_ShellSplit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_ShellSplit.Name = "m_ShellSplit";
            this.m_ShellSplit.Size = new System.Drawing.Size(1024, 560);
            this.m_ShellSplit.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.m_ShellSplit.SplitterDistance = 260;
            this.m_ShellSplit.Panel1.Controls.Add(this.m_LeftMainWorkSpace);
            this.m_ShellSplit.Panel1.Controls.Add(this.m_ViewLeftMainWorkSpace);
            this.m_ShellSplit.Panel1.Controls.Add(this.m_LeftWorkspace);
            this.m_ShellSplit.Panel1.Controls.Add(this.m_ViewLeftTopWorkSpace);
            this.m_ShellSplit.Panel1.Controls.Add(this.m_ViewLeftBottomWorkSpace);
            this.m_ShellSplit.Panel1.Controls.Add(this.m_LeftStatus);
            this.m_ShellSplit.Panel2.Controls.Add(this.m_MainWorkSpace);
            this.m_ShellSplit.Panel2.Controls.Add(this.m_RightWorkspace);
            this.m_ShellSplit.Panel2.Controls.Add(this.m_LayoutWorkspace);
            this.m_ShellSplit.Panel2.Controls.Add(this.m_TabWorkSpace);
            this.m_ShellSplit.Panel2.Controls.Add(this.m_InnerTopMainWorkspace);
            this.m_ShellSplit.Panel2.Controls.Add(this.m_MainBottomWorkSpace);
            this.m_ShellSplit.Panel2.Controls.Add(this.m_TileTopBar);
            //
            // m_LeftMainWorkSpace: the pane of the current mode (live, recorded, investigation)
            //
            this.m_LeftMainWorkSpace.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_LeftMainWorkSpace.Name = "LeftMainWorkSpace";
            //
            // m_ViewLeftMainWorkSpace
            //
            this.m_ViewLeftMainWorkSpace.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_ViewLeftMainWorkSpace.Name = "ViewLeftMainWorkSpace";
            this.m_ViewLeftMainWorkSpace.Visible = false;
            //
            // m_LeftWorkspace
            //
            this.m_LeftWorkspace.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_LeftWorkspace.Name = "LeftWorkspace";
            this.m_LeftWorkspace.Visible = false;
            //
            // m_ViewLeftTopWorkSpace
            //
            this.m_ViewLeftTopWorkSpace.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_ViewLeftTopWorkSpace.Name = "ViewLeftTopWorkSpace";
            this.m_ViewLeftTopWorkSpace.Visible = false;
            //
            // m_ViewLeftBottomWorkSpace
            //
            this.m_ViewLeftBottomWorkSpace.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_ViewLeftBottomWorkSpace.Name = "ViewLeftBottomWorkSpace";
            this.m_ViewLeftBottomWorkSpace.Visible = false;
            //
            // m_MainWorkSpace: the tiles
            //
            this.m_MainWorkSpace.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_MainWorkSpace.Name = "MainWorkSpace";
            //
            // m_RightWorkspace
            //
            this.m_RightWorkspace.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_RightWorkspace.Name = "RightWorkspace";
            this.m_RightWorkspace.Visible = false;
            //
            // m_LayoutWorkspace
            //
            this.m_LayoutWorkspace.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_LayoutWorkspace.Name = "LayoutWorkspace";
            this.m_LayoutWorkspace.Visible = false;
            //
            // m_TabWorkSpace
            //
            this.m_TabWorkSpace.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_TabWorkSpace.Name = "TabWorkSpace";
            this.m_TabWorkSpace.Visible = false;
            //
            // m_InnerTopMainWorkspace
            //
            this.m_InnerTopMainWorkspace.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_InnerTopMainWorkspace.Name = "InnerTopMainWorkspace";
            this.m_InnerTopMainWorkspace.Visible = false;
            //
            // m_MainBottomWorkSpace
            //
            this.m_MainBottomWorkSpace.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_MainBottomWorkSpace.Name = "MainBottomWorkSpace";
            this.m_MainBottomWorkSpace.Height = 200;
            this.m_MainBottomWorkSpace.Controls.Add(this.m_BottomTabs);
            this.m_MainBottomWorkSpace.Controls.Add(this.m_BottomHotLabel);
            this.m_MainBottomWorkSpace.Visible = false;
            //
            // ShellForm
            //
            this.ClientSize = new System.Drawing.Size(1024, 700);
            this.Controls.Add(this.m_ShellSplit);
            this.Controls.Add(this.m_TopToolBarWorkSpace);
            this.Controls.Add(this.m_StatesBarStrip);
            this.Controls.Add(this.m_MainToolBarContainer);
            this.Controls.Add(this.m_ToolBarStrip);
            this.Controls.Add(this.m_MainToolbar);
            this.Controls.Add(this.m_MainMenu);
            this.Controls.Add(this.m_MainStatus);
            this.MainMenuStrip = this.m_MainMenu;
            this.Name = "ShellForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Syravex Review";
            this.m_ShellSplit.Panel1.ResumeLayout(false);
            this.m_ShellSplit.Panel2.ResumeLayout(false);
            this.m_ShellSplit.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.MenuStrip m_MainMenu;
        private System.Windows.Forms.ToolStrip m_MainToolbar;
        private ExtendedToolBarStrip m_ToolBarStrip;
        private ExtendedToolBarStrip m_StatesBarStrip;
        private ExtendedToolBarStrip m_TileTopBar;
        private Syravex.Video.Modules.Infrastructure.Interface.UI.NGToolMainBarContainer m_MainToolBarContainer;
        private System.Windows.Forms.Button m_ToolsHeader;
        private System.Windows.Forms.Button m_ViewHeader;
        private System.Windows.Forms.Button m_LayoutHeader;
        private System.Windows.Forms.Panel m_LeftStatus;
        private NGTabControl m_BottomTabs;
        private System.Windows.Forms.Label m_BottomHotLabel;
        private DeckWorkspace m_TopToolBarWorkSpace;
        private System.Windows.Forms.StatusStrip m_MainStatus;
        private System.Windows.Forms.SplitContainer m_ShellSplit;
        private DeckWorkspace m_LeftWorkspace;
        private DeckWorkspace m_ViewLeftTopWorkSpace;
        private DeckWorkspace m_ViewLeftMainWorkSpace;
        private DeckWorkspace m_ViewLeftBottomWorkSpace;
        private DeckWorkspace m_LeftMainWorkSpace;
        private DeckWorkspace m_RightWorkspace;
        private DeckWorkspace m_LayoutWorkspace;
        private TabWorkspace m_TabWorkSpace;
        private DeckWorkspace m_InnerTopMainWorkspace;
        private DeckWorkspace m_MainBottomWorkSpace;
        private DeckWorkspace m_MainWorkSpace;
    }
}
