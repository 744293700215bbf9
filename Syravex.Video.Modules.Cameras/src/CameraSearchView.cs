/*
 * A WinForms user control that collects a camera name as search text and passes search and cancel
 * requests on to its presenter. The presenter arrives through the Presenter setter, which also
 * points the presenter's View back at this control, so the presenter can read CameraName when
 * Search runs. Each edit of the text raises ResourceValueChanged, and on load the presenter is
 * told the view is ready before the expander collapses. Disposing the control also disposes the
 * presenter it holds.
 */
namespace Syravex.Video.Modules.Cameras
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Microsoft.Practices.CompositeUI.SmartParts;
    using Microsoft.Practices.ObjectBuilder;
    using Syncfusion.Windows.Forms.Tools;
    using Syravex.Video.Modules.Cameras.BusinessEntities;
    using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
    using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
    using Syravex.Video.Modules.Infrastructure.UI.Controls;
    using VideoSolutions.Business.Common;

    [SmartPart]
    public partial class CameraSearchView : UserControl, ICameraSearchView
    {
        #region constructor

        public CameraSearchView()
        {
            InitializeComponent();
            // Size and location are replaced after InitializeComponent, so the localization
            // manager's values override the designer's fixed 165x20 box at (10, 6).
            m_CameraNameTextBox.Size = ReviewLocalizationManager.Instance.GetDynamicSize(m_CameraNameTextBox, "Syravex.Video.Modules.Cameras");
            m_CameraNameTextBox.Location = ReviewLocalizationManager.Instance.GetDynamicLocation(m_CameraNameTextBox, "Syravex.Video.Modules.Cameras");
            Init();
        }

        #endregion

        #region methods

        private void Init()
        {
            m_CameraNameExpander.Text = ReviewLocalizationManager.Instance.LocalizeString("Camera Name");
            m_CameraNameExpander.CollapsedStateChanged += m_CameraNameExpander_CollapsedStateChanged;
            m_CameraNameTextBox.TextChanged += m_CameraNameTextBox_TextChanged;
        }
#pragma warning disable 67
        public event EventHandler ResourceValueChanged;
#pragma warning restore 67

        /// <summary>
        /// Forwards every text change, with the text box's own EventArgs, to subscribers of
        /// ResourceValueChanged; with no subscribers nothing happens.
        /// </summary>
        private void m_CameraNameTextBox_TextChanged(object sender, EventArgs e)
        {
            if (this.ResourceValueChanged != null)
            {
                this.ResourceValueChanged(this, e);
            }
        }

        private void m_CameraNameExpander_CollapsedStateChanged(object sender, EventArgs e)
        {
        }

        #endregion

        #region protected methods

        protected override void OnLoad(EventArgs e)
        {
            // The presenter must already be set through Presenter before the control loads; the
            // expander is collapsed after base loading, so the panel starts out closed.
            _presenter.OnViewReady();
            base.OnLoad(e);
            m_CameraNameExpander.Collapsed = true;
        }

        #endregion

        #region public ICameraSearchView implementation

        public string CameraName { get { return m_CameraNameTextBox.Text; } }

        public void Clear()
        {
            // Called from a non-UI thread, Clear queues itself onto the UI thread with BeginInvoke
            // and returns at once, so the text is cleared later rather than before the call
            // returns.
            if (InvokeRequired)
            {
                MethodInvoker taskDelegate = new MethodInvoker(Clear);
                BeginInvoke(taskDelegate);
                return;
            }

            m_CameraNameTextBox.Clear();
        }

        public bool IsValidData()
        {
            // Whitespace-only input is invalid: "   " trims to an empty string, so this returns
            // false.
            return !string.IsNullOrEmpty(m_CameraNameTextBox.Text.Trim());
        }

        public void Search(string[] sites)
        {
            _presenter.Search(sites);
        }

        public void Cancel()
        {
            _presenter.Cancel();
        }
        #endregion

        #region properties

        /// <summary>
        /// The ObjectBuilder CreateNew attribute has a new presenter built and passed to this
        /// setter when the view is built up.
        /// </summary>
        [CreateNew]
        public CameraSearchViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }
        #endregion

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // dispose managed resources
                if (_presenter != null)
                {
                    _presenter.Dispose();
                }
                if (components != null)
                {
                    components.Dispose();
                }
            }

            // call base class
            base.Dispose(disposing);
        }
        #endregion

        #region member data

        /// <summary>
        /// Presenter owned by this view; it is set only through Presenter and disposed in Dispose.
        /// </summary>
        private CameraSearchViewPresenter _presenter;

        #endregion
    }
}
