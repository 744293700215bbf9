/*
 * Hosts a list filter control and passes each change of filter text to its presenter. The
 * presenter applies the text through the recorded-list search service. It is injected through
 * Presenter and linked back to this view, told the view is ready in OnLoad, and disposed with the
 * control.
 */
using System;
using System.Windows.Forms;

using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

namespace Syravex.Video.Modules.Recorded
{
    [SmartPart()]
    public partial class RecordedSearchListFilterView : UserControl, IRecordedSearchListFilterView
    {
        #region Private Fields (1) 

        private RecordedSearchListFilterViewPresenter _presenter;

        #endregion Private Fields 

        #region Constructors (1) 

        public RecordedSearchListFilterView()
        {
            InitializeComponent();
            // Every text change raised by the filter control reaches m_Filter_FilterTextChanged
            // with the current query string.
            m_Filter.FilterTextChanged += new Syravex.Video.Modules.Infrastructure.Interface.GenericEventHandler<string>(m_Filter_FilterTextChanged);
        }

        #endregion Constructors 

        #region Properties (1) 

        [CreateNew()]
        public RecordedSearchListFilterViewPresenter Presenter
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
            // The presenter is notified before base OnLoad raises the Load event.
            _presenter.OnViewReady();
            base.OnLoad(e);
        }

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

        #endregion Overridden Methods 

        #region Event Handlers (1) 

        void m_Filter_FilterTextChanged(string query)
        {
            // The query is passed on unchanged. This handler relies on a presenter having been
            // injected before the first text change.
            _presenter.UpdateFilter(query);
        }

        #endregion Event Handlers 
    }
}
