/*
 * User control for the investigation pane, built on a horizontal split container. The top half
 * holds the mode-selector workspace, a toolbar panel, an optional connect-to-site panel and the
 * main deck workspace; the bottom half holds the details workspace. Skin colours are applied at
 * construction and again on every skin change. On load, the presenter is readied and then toolbar
 * strips from the module controller are docked into their panels. An event-broker subscription
 * toggles the bottom half between collapsed and restored, keeping the previous minimum size and
 * splitter distance in fields between calls.
 */
namespace Syravex.Video.Modules.InvestigationManagement
{
	using System;
	using System.Windows.Forms;

	using Microsoft.Practices.CompositeUI.EventBroker;
	using Microsoft.Practices.CompositeUI.SmartParts;
	using Microsoft.Practices.ObjectBuilder;

    using Syravex.Video.Modules.Infrastructure.Interface;
    using Syravex.Video.Modules.Infrastructure.Interface.UI;
    using Syravex.Video.Modules.Infrastructure.UI.Controls;
    using Syravex.Video.Modules.Infrastructure.UI.Interfaces;

	[SmartPart]
    public partial class InvestigationPaneView : UserControl, IInvestigationPane, ISkinnableControl
	{
        /// <summary>
        /// Triangle shape height recorded when the pane loads.
        /// </summary>
        int m_TriangleOrigHeight;
        /// <summary>
        /// Panel2MinSize saved on collapse and restored on the next expand.
        /// </summary>
        int m_PrevMinSize;
        /// <summary>
        /// SplitterDistance saved on collapse and restored on the next expand.
        /// </summary>
        int m_SplitterDistance;

        InvestigationPanePresenter _presenter;

		public InvestigationPaneView()
		{
			InitializeComponent();

            InitSkin();
            SkinManager.Instance.SkinChanged += new EventHandler(Instance_SkinChanged);

            Load += new EventHandler(InvestigationPaneView_Load);

            // F1 help is forwarded to the presenter, which publishes the help event topic.
            HelpRequested += new HelpEventHandler(InvestigationPaneView_HelpRequested);
        }

        void InvestigationPaneView_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            _presenter.HelpRequested();
        }

        /// <summary>
        /// Called when pane is loaded.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void InvestigationPaneView_Load(object sender, EventArgs e)
        {
            InvestigationModuleController controller = (_presenter.WorkItem as ControlledWorkItem<InvestigationModuleController>).Controller;
            m_TriangleOrigHeight = ngTriangleShape1.Height;
        }
        
        /// <summary>
        /// Save button click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSave_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Skin changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Instance_SkinChanged(object sender, EventArgs e)
        {
            InitSkin();
        }

        /// <summary>
        /// Init skin
        /// </summary>
        public void InitSkin()
        {
            this.BackColor = SkinManager.Instance.GetColor("InvestigationPaneView", "BackgroundColor");
            this.ForeColor = SkinManager.Instance.GetColor("InvestigationPaneView", "FontColor");
            
            Invalidate();
        }

        #region IInvestigationPane Members

        /// <summary>
        /// Registers all available work spaces.
        /// </summary>
        public void RegisterWorkSpaces()
        {
            // Registers only the main workspace, under its own name, in the root work item's
            // Workspaces collection so it can be looked up by that name.
            _presenter.WorkItem.RootWorkItem.Workspaces.Add(this.InvestigationPaneMainWorkspace, "InvestigationPaneMainWorkspace");            
        }

        #endregion

		/// <summary>
		/// The presenter is readied before base.OnLoad raises Load, so InvestigationPaneView_Load
		/// sees a ready presenter; the toolbar strips are added after both.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			_presenter.OnViewReady();
			base.OnLoad(e);
			InitUiExtensions();
		}

		private void InitUiExtensions()
		{
			ControlledWorkItem<InvestigationModuleController> wi = _presenter.WorkItem as ControlledWorkItem<InvestigationModuleController>;
			// The controller supplies the header toolbar strip, which is docked left inside the
			// top button panel.
			ExtendedToolBarStrip m_InvestigationTopHeaderStrip = wi.Controller.GetUIExtentionStripBar();
			m_InvestigationTopHeaderStrip.Enabled = true;
			m_InvestigationTopHeaderStrip.Dock = DockStyle.Left;

			pnlInvestigationButtons.Controls.Add(m_InvestigationTopHeaderStrip);

            //connect to site button on sub pane
            if (wi.Controller.SitesService.IsMultiStoreSupported == true)
            {
                ExtendedToolBarStrip m_ConnToSiteStrip = wi.Controller.GetUIConnectToSiteExtentionStripBar();
                m_ConnToSiteStrip.Enabled = true;
                m_ConnToSiteStrip.Dock = DockStyle.Left;

                pnlConnectToSite.Controls.Add(m_ConnToSiteStrip);
            }
            else
            {
                // When multi-store is off, the top-docked panel collapses to zero height so the
                // main workspace takes its space.
                pnlConnectToSite.Height = 0;
            }
        }

        private void m_SplitterBtn_Click(object sender, EventArgs e)
        {
           splitContainer1.Panel1Collapsed = !splitContainer1.Panel1Collapsed;
        }

        private void ngTriangleShape1_Click(object sender, EventArgs e)
        {
            splitContainer1.SplitterDistance = 700;
        }


        #region IInvestigationPane Members


        [EventSubscription("CollapseExpandInvestigationView")]
        public void OnCollapseExpandInvestigationView(object sender, EventArgs e)
        {
            
            // A Panel2MinSize of zero marks the collapsed state for the next call; a collapse
            // zeroes it and a restore puts back the saved value and distance.
            if (splitContainer1.Panel2MinSize == 0)
            {
                splitContainer1.Panel2MinSize = m_PrevMinSize;
                splitContainer1.SplitterDistance = m_SplitterDistance;
                splitContainer1.IsSplitterFixed = false;
            }
            else
            {
                m_PrevMinSize = splitContainer1.Panel2MinSize;
                m_SplitterDistance = splitContainer1.SplitterDistance;
                splitContainer1.IsSplitterFixed = true;
                splitContainer1.Panel2MinSize = 0;
                // Moves the splitter down so that about 35 pixels of the bottom half stay visible;
                // at distance 369 with a bottom height of 134 it becomes 468.
                splitContainer1.SplitterDistance = splitContainer1.SplitterDistance + splitContainer1.Panel2.Height - 35;
            }
        }
        #endregion
        #region IView Members
        /// <summary>
        /// Presenter property.
        /// This is a "Dependency Injection" style injection of the presenter into
        /// the view.
        /// </summary>
        [CreateNew]
        public InvestigationPanePresenter Presenter
        {
            // The injected presenter is linked back to this view; OnLoad and the help handler
            // depend on it being set.
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }
        #endregion
	}
}
