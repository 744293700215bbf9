using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.UI.Controls;



namespace Syravex.Video.Modules.Live
{
    [SmartPart]
    public partial class LiveNavigationBarView : NGTreeNavigationView, ILiveNavigationBarView
    {
        #region INavigationBarView Members

        /// <summary>
        /// Show the presentor in the object builder.
        /// </summary>
        [CreateNew]
        public LiveNavigationBarViewPresenter Presenter
        {
            // Returns the presenter that ObjectBuilder injected through the setter below.
            get { return _presenter; }
            set
            {
                // The view is handed to the presenter as soon as it is injected.
                _presenter = value;
                _presenter.View = this;
            }
        }

        #endregion

        /// <summary>
        /// Instance of the presenter
        /// </summary>
        private LiveNavigationBarViewPresenter _presenter;

        /// <summary>
        /// Construct the <see cref="LiveNavigationBarView"/>
        /// </summary>
        public LiveNavigationBarView()
        {
            InitializeComponent();
        }

        private void m_RootHeader_Click(object sender, EventArgs e)
        {
            // A header click broadcasts the collapse/expand request at global scope. Any
            // subscriber can toggle the live view, and the original click args are passed through.
            _presenter.WorkItem.EventTopics["CollapseExpandLiveView"].Fire(this, e, _presenter.WorkItem, PublicationScope.Global);
        }

        /// <summary>
        /// Called when [load].
        /// </summary>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            // The presenter is readied before base.OnLoad raises Load.
            _presenter.OnViewReady();
            base.OnLoad(e);
        }

        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The presenter is disposed only on the explicit dispose path.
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

    }
}
