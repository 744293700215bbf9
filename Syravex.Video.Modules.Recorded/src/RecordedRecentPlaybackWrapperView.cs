/*
 * Wraps the recent-playback tree with a toolbar that holds a localized "clear all" button. A
 * custom renderer draws the toolbar with the skin's colour blend. InitSkin reapplies the skin
 * colours at construction and on every skin change. A click on the button goes to the presenter,
 * which publishes a clear-all event; this view does not remove any nodes itself.
 */
using System;
using System.ComponentModel;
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
    public partial class RecordedRecentPlaybackWrapperView : UserControl, IRecordedRecentPlaybackWrapperView
    {
        #region Private Fields (2) 

        /// <summary>
        /// The renderer is kept as a field so InitSkin can change its background blend after
        /// construction.
        /// </summary>
        private ToolStripExtendedRenderer m_Renderer;
        private RecordedRecentPlaybackWrapperViewPresenter _presenter;

        #endregion Private Fields 

        #region Constructors (1) 

        public RecordedRecentPlaybackWrapperView()
        {
            InitializeComponent();

            // The renderer must exist and be attached before InitSkin runs, because InitSkin
            // writes to its BackGroundBlend.
            m_Renderer = new ToolStripExtendedRenderer();
            this.ActionsToolStrip.Renderer = m_Renderer;
            InitSkin();
            SkinManager.Instance.SkinChanged +=new EventHandler(Instance_SkinChanged);
            // The designer's button text is replaced with localized strings. The accessible name
            // reuses the control name "m_btnClearAll".
            m_btnClearAll.Text = ReviewLocalizationManager.Instance.LocalizeString("clear all");
            m_btnClearAll.AccessibleName = m_btnClearAll.Name;
            m_btnClearAll.ToolTipText = ReviewLocalizationManager.Instance.LocalizeString("clear all recent playbacks");
        }

        #endregion Constructors 

        #region Properties (3) 

        [CreateNew()]
        public RecordedRecentPlaybackWrapperViewPresenter Presenter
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

        /// <summary>
        /// Gives outside code the inner tree control that the designer created.
        /// </summary>
        public RecordedRecentPlaybackView RecentPlaybackView
        {
            get
            {
                return m_RecordedRecentPlaybackView;
            }
        }

        public ToolStrip ActionsToolStrip
        {
            get
            {
                return m_ToolStrip;
            }
        }

        #endregion Properties 

        #region Overridden Methods (1) 

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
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

        # region UI skins support logics

        public void InitSkin()
        {
            // LicenseManager.UsageMode is DesignTime in the designer, so there the blend and
            // repaint are skipped. The button's fore colour is still set in both modes.
            if (LicenseManager.UsageMode == LicenseUsageMode.Runtime)
            {
                // The toolbar blend is read from the "LoggerView" section under
                // "ToolStripBackgroundColor".
                m_Renderer.BackGroundBlend = SkinManager.Instance.GetColorBlend("LoggerView", "ToolStripBackgroundColor");
                this.Invalidate();
                m_ToolStrip.Invalidate();
            }

            m_btnClearAll.ForeColor = SkinManager.Instance.GetColor("RecentPlaybackButton", "ForeColor");
        }

        private void Instance_SkinChanged(object sender, EventArgs e)
        {
            InitSkin();
        }

        private void m_btnClearAll_Click(object sender, EventArgs e)
        {
            // The handler goes through the Presenter property, so a click works only once a
            // presenter has been injected.
            this.Presenter.ClearAll();
        }
        #endregion
        #endregion Overridden Methods 
    }
}
