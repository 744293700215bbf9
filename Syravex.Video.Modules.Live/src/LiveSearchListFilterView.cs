using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Syravex.Video.Modules.Infrastructure.Interface;



namespace Syravex.Video.Modules.Live
{
    [SmartPart]
    public partial class LiveSearchListFilterView : UserControl, ILiveSearchListFilterView
    {
        #region ISearchListFilterView Members

        /// <summary>
        /// Show the presentor in the object builder.
        /// </summary>
        [CreateNew]
        public LiveSearchListFilterViewPresenter Presenter
        {
            get { return _presenter; }
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        #endregion

        /// <summary>
        /// Instance of the presenter
        /// </summary>
        private LiveSearchListFilterViewPresenter _presenter;

        /// <summary>
        /// Construct the <see cref="LiveSearchListFilterView"/>
        /// </summary>
        public LiveSearchListFilterView()
        {
            InitializeComponent();
            // Attached in the constructor, before ObjectBuilder injects the presenter. Text
            // changes that arrive before injection would hit a null presenter.
            m_Filter.FilterTextChanged += new GenericEventHandler<string>(m_Filter_FilterTextChanged);
        }

        void m_Filter_FilterTextChanged(string query)
        {
            // Every text change is forwarded as it arrives, including an empty query.
            _presenter.UpdateFilter(query);
        }

        /// <summary>
        /// Called when [load].
        /// </summary>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            // The presenter is notified before base.OnLoad raises the Load event.
            _presenter.OnViewReady();
            base.OnLoad(e);
        }

        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {

            // The presenter and the designer components are disposed before the base class
            // releases the control.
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
