/*
 * Builds the live mode layout: a top deck workspace, a toolbar panel under it and a center deck
 * workspace filling the rest. The background color comes from the skin manager and is re-read on
 * every skin change. The presenter is injected through the Presenter property, whose setter links
 * the presenter back to this view. On load the presenter is told the view is ready, then the base
 * load runs, then the toolbar panel is filled or hidden. RegisterWorkSpaces publishes both
 * workspaces to the root work item by name.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.Video.Modules.Infrastructure.UI.Interfaces;

namespace Syravex.Video.Modules.Live
{
    [SmartPart]
    public class LivePaneView : UserControl, ILivePaneView, ISkinnableControl
    {
        #region Private Attributes
        private WorkItem m_RootWorkItem;
        private LinearGradientBrush m_Brush;
        private ColorBlend m_BackgroundBlend;
        private LivePanePresenter _presenter;
        private System.ComponentModel.IContainer components;
        private Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace m_CenterDeckWorkspace;
        private Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace m_TopDeckWorkspace;
        private System.Windows.Forms.Panel pnlToolBar;
        #endregion

        #region public constructor

        public LivePaneView()
        {
            InitializeComponent();
            // Renames the designer-named workspaces to the same strings RegisterWorkSpaces uses as
            // workspace keys.
            m_CenterDeckWorkspace.Name = "LiveMainCenter";

            m_TopDeckWorkspace.Name = "LiveMainTop";
            m_TopDeckWorkspace.AccessibleName = "LiveMainTop";

            // Turns on owner painting in WM_PAINT only with double buffering, and allows a
            // transparent BackColor.
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            InitSkin();
            Infrastructure.Interface.UI.SkinManager.Instance.SkinChanged += new EventHandler(Instance_SkinChanged);
        }
        #endregion

        #region Private Functions

        /// <summary>
        /// When the sites service reports multi-store support, the controller's extension strip is
        /// enabled, docked left and added to the toolbar panel, which is shown; otherwise the panel
        /// is hidden. The presenter's work item must be a ControlledWorkItem of
        /// LiveModuleController.
        /// </summary>
        private void InitUiExtensions()
        {
            var c = _presenter.WorkItem as ControlledWorkItem<LiveModuleController>;
            if (c.Controller.SitesService.IsMultiStoreSupported)
            {
                ExtendedToolBarStrip extToolbar = c.Controller.GetUIExtentionStripBar();
                pnlToolBar.Visible = true;
                extToolbar.Enabled = true;
                extToolbar.Dock = DockStyle.Left;
                pnlToolBar.Controls.Add(extToolbar);
            }
            else
            {
                pnlToolBar.Visible = false;
            }
        }

        private void Instance_SkinChanged(object sender, EventArgs e)
        {
            InitSkin();
        }

        public void InitSkin()
        {
            BackColor = SkinManager.Instance.GetColor("LiveViewPaneView", "BackgroundColor");
            Invalidate();
        }

        #endregion

        /// <summary>
        /// The presenter must already be set here; it is told the view is ready before the base
        /// Load event is raised, and the toolbar is built after that.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            _presenter.OnViewReady();
            base.OnLoad(e);
            InitUiExtensions();
        }

        [CreateNew]
        public LivePanePresenter Presenter
        {
            get { return _presenter; }
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        /// <summary>
        /// Adds the center and top deck workspaces to the root work item under LiveMainCenter and
        /// LiveMainTop; needs the presenter set.
        /// </summary>
        public void RegisterWorkSpaces()
        {
            _presenter.WorkItem.RootWorkItem.Workspaces.Add(m_CenterDeckWorkspace, "LiveMainCenter");
            _presenter.WorkItem.RootWorkItem.Workspaces.Add(m_TopDeckWorkspace, "LiveMainTop");
        }

       #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_presenter != null)
                {
                    _presenter.Dispose();
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        /// <summary>
        /// Controls are added center, toolbar, then top; WinForms docks the last added first, so
        /// the top workspace takes the top edge, the toolbar panel sits under it at y 39, and the
        /// center fills the rest.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_CenterDeckWorkspace = new Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace();
            this.m_TopDeckWorkspace = new Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace();
            this.pnlToolBar = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // m_CenterDeckWorkspace
            // 
            this.m_CenterDeckWorkspace.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_CenterDeckWorkspace.Location = new System.Drawing.Point(0, 67);
            this.m_CenterDeckWorkspace.Name = "m_CenterDeckWorkspace";
            this.m_CenterDeckWorkspace.Size = new System.Drawing.Size(263, 488);
            this.m_CenterDeckWorkspace.TabIndex = 3;
            // 
            // m_TopDeckWorkspace
            // 
            this.m_TopDeckWorkspace.BackColor = System.Drawing.Color.Lime;
            this.m_TopDeckWorkspace.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_TopDeckWorkspace.Location = new System.Drawing.Point(0, 0);
            this.m_TopDeckWorkspace.Name = "m_TopDeckWorkspace";
            this.m_TopDeckWorkspace.Size = new System.Drawing.Size(263, 39);
            this.m_TopDeckWorkspace.TabIndex = 4;
            // 
            // pnlToolBar
            // 
            this.pnlToolBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlToolBar.Location = new System.Drawing.Point(0, 39);
            this.pnlToolBar.Name = "pnlToolBar";
            this.pnlToolBar.Padding = new System.Windows.Forms.Padding(5, 2, 0, 0);
            this.pnlToolBar.Size = new System.Drawing.Size(263, 28);
            this.pnlToolBar.TabIndex = 8;
            // 
            // LivePaneView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.m_CenterDeckWorkspace);
            this.Controls.Add(this.pnlToolBar);
            this.Controls.Add(this.m_TopDeckWorkspace);
            this.Name = "LivePaneView";
            this.AccessibleName = "LivePaneView";
            this.Size = new System.Drawing.Size(263, 555);
            this.ResumeLayout(false);

        } 
    }
}
