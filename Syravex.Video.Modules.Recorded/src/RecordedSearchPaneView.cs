/*
 * Hosts the recorded-search pane, a horizontal split with a top deck workspace and a centre deck
 * workspace. A bottom workspace sits inside the triangle footer. All three are published to the
 * root work item under fixed names so other parts can be shown in them. A label above the centre
 * workspace shows or hides the top panel. Skin colours and margins are reapplied each time the
 * skin manager raises SkinChanged. The presenter is injected through the Presenter property and
 * must be set before OnLoad, RegisterWorkSpaces or Dispose use it.
 */
using System;
using System.Windows.Forms;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Syravex.Video.Modules.Infrastructure.Interface.UI;

namespace Syravex.Video.Modules.Recorded
{
    [SmartPart]
    public partial class RecordedSearchPaneView : UserControl, IRecordedSearchPaneView
    {
        #region Members

        private System.Drawing.Drawing2D.LinearGradientBrush m_Brush;
        private System.Drawing.Drawing2D.ColorBlend m_BackgroundBlend;
        private RecordedSearchPaneViewPresenter _presenter;

        #endregion //Members
              
        #region Ctor
        public RecordedSearchPaneView()
        {
            InitializeComponent();
            InitSkin();

            SkinManager.Instance.SkinChanged+=new EventHandler(Instance_SkinChanged);
            m_ExtenderButton.Text = ReviewLocalizationManager.Instance.LocalizeString("Search Results");
            // RightHeight takes each control's height as laid out by InitializeComponent, which is
            // 38 for the footer and 25 for the container at the designer sizes.
            this.ngTriangleShape1.RightHeight = this.ngTriangleShape1.Height;

            this.ngTriangleControlContainer1.RightHeight = this.ngTriangleControlContainer1.Height;

        }
        #endregion //Ctor

        #region Public Methods

        private void Instance_SkinChanged(object sender, EventArgs e)
        {
            InitSkin();
        }


        public void InitSkin()
        {
            this.BackColor = SkinManager.Instance.GetColor("RecordedSearchPaneView", "BackgroundColor");
            // With the skin flag set, the panel holding the label gets 6 pixels of left padding
            // and 7 of right; otherwise it gets none.
            if (SkinManager.Instance.GetBool("NGHotLabel", "AddMargin"))
                panel1.Padding = new System.Windows.Forms.Padding(6, 0, 7, 0);
            else
                panel1.Padding = new System.Windows.Forms.Padding(0);
            this.Invalidate();
        }
       

        #endregion //Public Methods

        #region Overrides Methods
        protected override void OnLoad(EventArgs e)
        {
            // The presenter runs before base.OnLoad raises the Load event, so its setup comes
            // before any Load handlers.
            _presenter.OnViewReady();            
            base.OnLoad(e);
        }
        #endregion //Overrides Methods

        #region IRecordedSearchPaneView Members


        public void RegisterWorkSpaces()
        {
            // These workspaces are registered on the root work item rather than the presenter's
            // own, so the names reach beyond this view. The names are the keys other code uses to
            // find the workspaces.
            _presenter.WorkItem.RootWorkItem.Workspaces.Add(this.m_TopWorkspace, "RecordedSearchPaneTopWorkspace");
            _presenter.WorkItem.RootWorkItem.Workspaces.Add(this.m_CenterWorkspace, "RecordedSearchPaneCenterWorkspace");
            _presenter.WorkItem.RootWorkItem.Workspaces.Add(this.m_BottomWorkspace, "RecordedSearchPaneBottomWorkspace");
        }

        #endregion

        #region Event Handlers

        private void m_ExtenderButton_Click(object sender, EventArgs e)
        {
            // Collapsing Panel1 hides the top workspace and gives its height to Panel2, which
            // holds the results label and the centre workspace. A second click brings it back.
            m_SplitContainer.Panel1Collapsed = !m_SplitContainer.Panel1Collapsed;
        }

        #endregion //Event Handlers

        #region Protected Methods
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_presenter != null)
                    _presenter.Dispose();

                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #region Public Properties
        [CreateNew]
        public RecordedSearchPaneViewPresenter Presenter
        {
            get
            {
                return _presenter;
            }
            set
            {
                _presenter = value;
                // [CreateNew] has ObjectBuilder create a new presenter and pass it here, and this
                // setter points the presenter's View back at this control.
                _presenter.View = this;
            }
        }
        #endregion  //Public Properties 
    }
}
