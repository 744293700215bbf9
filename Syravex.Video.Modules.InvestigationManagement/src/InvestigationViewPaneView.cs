/*
 * A skinnable user control that lays out three workspaces: one in a top panel, and a navigation
 * strip above a scrolling center area in the panel below, with a three-pixel splitter between the
 * two panels. The presenter is injected through the write-only Presenter property, linked back to
 * this view, and told the view is ready when the control loads. The background follows the skin
 * manager's current color and is refreshed whenever the skin changes, until Dispose unhooks the
 * handler.
 */
using System;
using System.Windows.Forms;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.UIElements;
using Microsoft.Practices.ObjectBuilder;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;
using Syravex.Video.Modules.Infrastructure.UI.Interfaces;



namespace Syravex.Video.Modules.InvestigationManagement
{
    [SmartPart]
    public partial class InvestigationViewPaneView : UserControl, IInvestigationViewPaneView, ISkinnableControl
    {
        #region Private Fields

        InvestigationViewPaneViewPresenter _presenter;

        #endregion //Private Fields

        #region Constructors

        public InvestigationViewPaneView()
        {
            InitializeComponent();
            this.InvestigationViewPaneViewTopWorkspace.Name = "InvestigationViewPaneViewTopWorkspace";
            InvestigationViewPaneViewTopWorkspace.AccessibleName = "InvestigationViewPaneViewTopWorkspace";
            InvestigationViewPaneViewCenterWorkspace.Name = "InvestigationViewPaneViewCenterWorkspace";
            InvestigationViewPaneViewCenterWorkspace.AccessibleName = "InvestigationViewPaneViewCenterWorkspace";
            // Sets the color before subscribing, so the control starts with the current skin.
            InitSkin();
            // The handler is detached from the singleton again in Dispose.
            SkinManager.Instance.SkinChanged += new EventHandler(Instance_SkinChanged);

        }

        void Instance_SkinChanged(object sender, EventArgs e)
        {
            InitSkin();
        }
        public void InitSkin()
        {
            this.BackColor = SkinManager.Instance.GetColor("ModeSelector", "BackgroundColor");
        }
        #endregion //Constructors
        #region Event Callback Handlers

        protected override void OnLoad(EventArgs e)
        {
            // Runs before base.OnLoad raises Load, so the presenter is ready before other Load
            // handlers run; it relies on the presenter having been injected by then.
            _presenter.OnViewReady();
            base.OnLoad(e);
        }

        [EventSubscription("CollapseExpandInvestigationViewPaneView", ThreadOption.UserInterface)]
        public void OnCollapseExpandInvestigationViewPaneView(object sender, EventArgs args)
        {
            // With the top panel hidden, the fill-docked lower panel takes its space, and the
            // splitter stays visible.
            panel1.Visible = !panel1.Visible;
        }
        private void InvestigationViewPaneViewTopWorkspace_Click(object sender, EventArgs e)
        {

        }

        #endregion //Event Callback Handlers

        #region Disposal

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Removing the handler with a new delegate instance works because delegates are
                // compared by target and method.
                SkinManager.Instance.SkinChanged -= new EventHandler(Instance_SkinChanged);
                if (_presenter != null) { _presenter.Dispose(); }
                if (components != null) { components.Dispose(); }
            }
            base.Dispose(disposing);
        }

        #endregion //Disposal

        #region Presenter Interface

        /// <summary>
        /// ObjectBuilder creates a fresh presenter for this view and passes it in through the
        /// setter.
        /// </summary>
        [CreateNew]
        public InvestigationViewPaneViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        #endregion //Presenter Interface
    }
}
