/*
 * Tree control (an NGTree) for recorded search results. It holds only its presenter: the presenter
 * is linked back to this view when injected and disposed with the control.
 */
using System.Windows.Forms;

using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.UI.Controls;

namespace Syravex.Video.Modules.Recorded
{
    [SmartPart()]
    public partial class RecordedSearchListView : NGTree, IRecordedSearchListView
    {
        #region Private Fields (1) 

        private RecordedSearchListViewPresenter _presenter;

        #endregion Private Fields 

        #region Constructors (1) 

        public RecordedSearchListView()
        {
            InitializeComponent();
        }

        #endregion Constructors 

        #region Properties (1) 

        /// <summary>
        /// CreateNew lets ObjectBuilder create the presenter. The property is write-only, so only
        /// this view keeps a reference to it.
        /// </summary>
        [CreateNew()]
        public RecordedSearchListViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        #endregion Properties 

        #region Overridden Methods (1) 

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The presenter is disposed first, then the designer components, then the base
                // tree control.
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
    }
}
