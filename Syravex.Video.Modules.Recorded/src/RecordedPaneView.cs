/*
 * Hosts the recorded-video pane: a top deck workspace, a toolbar panel and a center deck
 * workspace, stacked in that order. The center workspace fills the rest of the space. The
 * presenter is injected through the Presenter setter, which links it back to this view. OnLoad
 * then notifies the presenter and shows or hides the toolbar panel based on the controller's
 * multi-store setting. RegisterWorkSpaces adds both workspaces to the root work item under fixed
 * names. The background follows the skin manager's colour and is updated again on each skin
 * change.
 */
using System;
using System.Windows.Forms;

using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Syravex.Video.Modules.Infrastructure.UI.Controls;

namespace Syravex.Video.Modules.Recorded
{
    [SmartPart()]
    public partial class RecordedPaneView :UserControl, IRecordedPaneView, Infrastructure.UI.Interfaces.ISkinnableControl
    {
        #region Private Fields (1) 

        private RecordedPaneViewPresenter _presenter;

        #endregion Private Fields 

        #region Constructors (1) 

        public RecordedPaneView()
        {
            InitializeComponent();

            // These names are the same strings RegisterWorkSpaces uses as keys when it adds the
            // two workspaces to the root work item.
            m_CenterDeckWorkspace.Name = "RecordedMainCenter";
            m_TopDeckWorkspace.Name = "RecordedMainTop";
            // InitSkin, called a few lines below, sets BackColor again from the skin manager, so
            // this colour only lasts until that call.
            this.BackColor = ReviewHelper.Instance.MenuColors.TreeviewBackColor;

            // UserPaint, AllPaintingInWmPaint and OptimizedDoubleBuffer together make the control
            // paint itself in WM_PAINT through a back buffer, which cuts flicker.
            // SupportsTransparentBackColor lets BackColor take a transparent value.
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            InitSkin();

            // Each SkinChanged event from the skin manager reruns InitSkin, so the background
            // picks up the new skin.
            SkinManager.Instance.SkinChanged += new EventHandler(Instance_SkinChanged);
           
        }

        #endregion Constructors 

        #region Properties (1) 

        /// <summary>
        /// CreateNew makes ObjectBuilder build a fresh presenter and assign it here. The setter
        /// then points the presenter's View at this control, so the pair is linked before OnLoad
        /// uses _presenter.
        /// </summary>
        [CreateNew()]
        public RecordedPaneViewPresenter Presenter
        {
            get
            {
                return _presenter;
            }
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        #endregion Properties 

        #region Overridden Methods (2) 

        protected override void OnLoad(EventArgs e)
        {
            // The presenter hears that the view is ready before base OnLoad raises Load.
            // InitUiExtensions then reads _presenter.WorkItem, so a presenter must already be
            // injected at this point.
            _presenter.OnViewReady();
            base.OnLoad(e);
            InitUiExtensions();
        }

        private void InitUiExtensions()
        {
            // The cast to the controller-carrying work item is what gives access to the module
            // controller, its sites service and its extension toolbar.
            ControlledWorkItem<RecordedModuleController> wi = _presenter.WorkItem as ControlledWorkItem<RecordedModuleController>;

            // With multi-store support, the controller's extension toolbar is enabled, docked left
            // and put into the panel. Without it, the panel is hidden and the center workspace
            // takes up the freed space.
            if(wi.Controller.SitesService.IsMultiStoreSupported)
            {
                ExtendedToolBarStrip toolbar = wi.Controller.GetUIExtentionStripBar();
                this.pnlToolBar.Visible = true;
                toolbar.Enabled = true;
                toolbar.Dock = DockStyle.Left;
                this.pnlToolBar.Controls.Add(toolbar);
            }
            else
            {
                this.pnlToolBar.Visible = false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Disposing this view also disposes the presenter that ObjectBuilder created for
                // it.
                if (_presenter != null)
                {
                    _presenter.Dispose();
                }

                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion Overridden Methods 

       #region IRecordedPaneView Members

        public void RegisterWorkSpaces()
        {
            // The workspaces go into the root work item's collection, not the presenter's own work
            // item, under the names set in the constructor.
            _presenter.WorkItem.RootWorkItem.Workspaces.Add(m_CenterDeckWorkspace, "RecordedMainCenter");
            _presenter.WorkItem.RootWorkItem.Workspaces.Add(m_TopDeckWorkspace, "RecordedMainTop");
        }

        #endregion

        # region UI skins support logics
        public void InitSkin()
        {
            // The colour is looked up under the "RecordedViewPaneView" section and
            // "BackgroundColor" key. Invalidate forces a repaint so the new colour shows at once.
            this.BackColor = SkinManager.Instance.GetColor("RecordedViewPaneView", "BackgroundColor");

            this.Invalidate();
        }

        private void Instance_SkinChanged(object sender, EventArgs e)
        {
            InitSkin();
        }
        #endregion

    }
}
