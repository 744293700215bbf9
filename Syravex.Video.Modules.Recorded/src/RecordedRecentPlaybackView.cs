/*
 * Tree control (an NGTree) that lists recent playbacks and forwards help requests to its
 * presenter. The presenter is injected write-only through Presenter, which links it back to this
 * view. The presenter is disposed together with the control.
 */
using System.Windows.Forms;

using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.UI.Controls;

namespace Syravex.Video.Modules.Recorded
{
    [SmartPart()]
    public partial class RecordedRecentPlaybackView : NGTree, IRecordedRecentPlaybackView
    {
        #region Private Fields (1) 

        private RecordedRecentPlaybackViewPresenter _presenter;

        #endregion Private Fields 

        #region Constructors (1) 

        public RecordedRecentPlaybackView()
        {
            InitializeComponent();

            // This is the same accessible name the wrapper's designer gives this control.
            this.AccessibleName = "RecordedRecentPlaybackView";
            // Help requests go to HelpRequested, which passes them to the presenter. The presenter
            // publishes them as an event, so _presenter must be set before any help request
            // arrives.
            this.HelpRequested += new HelpEventHandler(RecordedRecentPlaybackView_HelpRequested);
        }

        #endregion Constructors 

        #region Properties (1) 

        /// <summary>
        /// CreateNew lets ObjectBuilder create a new presenter for this view. There is no getter,
        /// so only this view holds the reference.
        /// </summary>
        [CreateNew()]
        public RecordedRecentPlaybackViewPresenter Presenter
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

        private void RecordedRecentPlaybackView_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            _presenter.HelpRequested();
        }
        #endregion
    }
}
