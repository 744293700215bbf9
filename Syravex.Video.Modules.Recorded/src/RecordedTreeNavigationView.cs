/*
 * Tree navigation view for recorded video. Clicking its root header publishes the
 * CollapseExpandRecordedView topic globally through the presenter's work item. ObjectBuilder
 * injects the presenter through the write-only Presenter property. The presenter gets OnViewReady
 * before the Load event and is disposed along with the view.
 */
using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Infra = Syravex.Video.Modules.Infrastructure;
using Microsoft.Practices.CompositeUI;

namespace Syravex.Video.Modules.Recorded
{
    [SmartPart]
    public partial class RecordedTreeNavigationView : NGTreeNavigationView, IRecordedTreeNavigationView
    {
        private RecordedTreeNavigationViewPresenter _presenter;

        #region Ctor
        public RecordedTreeNavigationView()
        {
            InitializeComponent();
            m_RootHeader.Click+=new EventHandler(m_RootHeader_Click);
        }
        #endregion

        #region Public Methods
        private void m_RootHeader_Click(object sender, EventArgs e)
        {
            // The click's EventArgs are forwarded unchanged, and PublicationScope.Global lets
            // subscribers in any work item receive the topic.
            _presenter.WorkItem.EventTopics["CollapseExpandRecordedView"].Fire(this, e, _presenter.WorkItem, PublicationScope.Global);
        }
        #endregion //Public Methods

        #region Properties

        [CreateNew]
        public RecordedTreeNavigationViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                // Links the injected presenter back to this view; the click handler and OnLoad
                // both rely on it being set.
                _presenter.View = this;
            }
        }

        #endregion Properties

        #region Overrides

        protected override void OnLoad(EventArgs e)
        {
            // Needs the injected presenter, and calls it before base.OnLoad raises Load.
            _presenter.OnViewReady();            
            base.OnLoad(e);
        }

        #endregion //Overrides

        #region Dispose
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
        #endregion //Dispose
    }
}
